/*
 * Serializable data kept in ViewState between postbacks. A Titulo holds the title amount and its
 * receipts, and each Recebimento holds four parts plus their sum, each as a ValorDetalhado with a
 * 25% and a 75% share.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace webCalcVALVAREX.Models
{
    [Serializable]
    public class Recebimento
    {
        #region PROPRIEDADES
        public int ID { get; set; }
        public ValorDetalhado Valor { get; set; }
        public ValorDetalhado Juros { get; set; }
        public  ValorDetalhado Multa { get; set; }
        public ValorDetalhado Correcao { get; set; }
        public ValorDetalhado Soma { get; set; }
        public string TaxaDescricao { get; set; }
        public string TaxaAno { get; set; }
        public string TaxaPessoa { get; set; }
        public string TaxaDA { get; set; }
        #endregion
    }

    [Serializable]
    public class ValorDetalhado
    {

        public decimal _Valor { get; set; }
        public decimal _25 { get; set; }
        public decimal _75 { get; set; }
        /// <summary>
        /// 0 means no spare cent, 1 means the 75% share holds a spare cent, and 2 means that cent
        /// has moved to the 25% share.
        /// </summary>
        public int _PM { get; set; }

    }

    [Serializable]
    public class Titulo
    {
        public ValorDetalhado _Titulo { get; set; }
        public List<Recebimento> _Recebimentos { get; set; }
    }
}
