using System;

namespace webCalcVALVAREX.Models
{
    /// <summary>
    /// This attribute serializes the private fields below, so renaming them changes the stored
    /// data.
    /// </summary>
    [Serializable]
    public class Taxa
    {
        private decimal _valor;
        private decimal _25p;
        private decimal _75p;
        private int _primeira;

        /// <summary>
        /// These properties pass values through unchecked, so negatives and zero are stored as
        /// given.
        /// </summary>
        public decimal _Valor { get => _valor; set => _valor = value; }
        public decimal _25 { get => _25p; set => _25p = value; }
        public decimal _75 { get => _75p; set => _75p = value; }
        public int _PM { get => _primeira; set => _primeira = value; }
    }
}
