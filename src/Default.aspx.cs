/*
 * Splits a title amount and each recorded receipt into 25% and 75% shares at cent precision, then
 * moves stray cents so the shares add up. All page state is one Titulo object kept in ViewState.
 * LimparFormulario creates it, txtValorTitulo_TextChanged stores the title split, and
 * btnRecebimentoSalvar_Click appends receipts whose four parts and their sum are each split by
 * CalcularPercentual. btnCalcular_Click moves cents from 75% to 25% through CorrigirRecebimento
 * and its own loop, then shows the rows built by ConverterListaRecebimentos in grdTotal. A _PM of
 * 1 marks a value whose 75% share holds a spare cent; moving that cent sets _PM to 2.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using webCalcVALVAREX;
using webCalcVALVAREX.Models;

namespace webCalcVALVAREX
{
    public partial class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request resets the form; on postbacks the ViewState Titulo and the
            // control values must survive, and resetting again would drop the recorded receipts.
            if (!IsPostBack)
            {
                LimparFormulario();
            }
        }

        #region MÉTODOS

        /// <summary>
        /// Resets inputs and grids and replaces the ViewState Titulo with an empty one, so every
        /// receipt recorded so far is discarded; btnLimpar_Click calls it too.
        /// </summary>
        private void LimparFormulario()
        {
            txt25Titulo.Text = "";
            txt75Titulo.Text = "";
            txtValorTitulo.Text = "";

            txtRecCorrecao.Text = "";
            txtRecJuros.Text = "";
            txtRecMulta.Text = "";
            txtRecValor.Text = "";

            // Years run from the current year down to 2000, newest first; the blank item inserted
            // at index 0 after binding is the default selection.
            List<string> lstAno = new List<string>();
            for (int i = DateTime.Now.Year; i >= 2000; i--)
            {
                lstAno.Add(i.ToString());
            }
            ddlRecTaxaAno.DataSource = lstAno;
            ddlRecTaxaAno.DataBind();
            ddlRecTaxaAno.Items.Insert(0, "");
            ddlRecTaxaAno.SelectedIndex = 0;

            ddlRecTaxaDA.SelectedIndex = 0;
            ddlRecTaxaDescricao.SelectedIndex = 0;
            ddlRecTaxaPessoa.SelectedIndex = 0;

            // Binding empty tables clears any rows shown from earlier receipts.
            grdRecebimento.DataSource = new DataTable();
            grdRecebimento.DataBind();

            grdTotal.DataSource = new DataTable();
            grdTotal.DataBind();

            // The list and the title ValorDetalhado are created here because the event handlers
            // read them from ViewState without null checks.
            Titulo _titulo = new Titulo();
            _titulo._Recebimentos = new List<Recebimento>();
            _titulo._Titulo = new ValorDetalhado();

            ViewState["Titulo"] = _titulo;

            txtValorTitulo.Focus();
        }

        /// <summary>
        /// Splits a value into a 25% and a 75% share, both truncated to cents, and gives any cent
        /// lost to truncation to the 75% share, marking it with _PM = 1. For non-negative input the
        /// shares always add up to the input truncated to cents: the 25% share drops 0, 0.0025,
        /// 0.005 or 0.0075 and the 75% share drops the complement, so the drops total 0 or exactly
        /// 0.01. Example: 10.01 gives 2.5025 and 7.5075, truncated to 2.50 and 7.50; _75 becomes
        /// 7.51 and _PM 1.
        /// </summary>
        private void CalcularPercentual(decimal _valor, out decimal _25, out decimal _75, out int _PM)
        {
            // The input is first truncated to cents, so digits past the second decimal reach
            // neither share.
            decimal vn25 = (Math.Truncate(_valor * 100) / 100 * new decimal(0.25));
            decimal vn75 = (Math.Truncate(_valor * 100) / 100 * new decimal(0.75));

            _25 = SignificantTruncate(vn25, 2);
            _PM = 0;
            // Only the 25% share's loss is tested; whenever it lost something, the 75% share lost
            // the rest of a cent, so adding 0.01 restores the total.
            if (_25 < vn25)
            {
                _PM = 1;
                _75 = (SignificantTruncate(vn75, 2) + new decimal(0.01));
                return;
            }
            else
            {
                _PM = 0;
                _75 = (SignificantTruncate(vn75, 2));
            }
        }

        /// <summary>
        /// Truncates toward zero to the given number of decimal places: with 2, 2.5075 becomes 2.50
        /// and -2.5075 becomes -2.50.
        /// </summary>
        public static decimal SignificantTruncate(decimal num, int significantDigits)
        {
            decimal n = Convert.ToDecimal(Math.Pow(10, significantDigits));
            return Math.Truncate(num * n) / n;
        }
        #endregion

        #region EVENTOS

        /// <summary>
        /// Parses the title amount with the current culture, treating empty and unparsable text as
        /// 0 because TryParse yields 0 on failure. It shows the split and stores the amount and
        /// both shares in the ViewState Titulo; the title's _PM is not recorded.
        /// </summary>
        protected void txtValorTitulo_TextChanged(object sender, EventArgs e)
        {
            decimal vT;
            decimal.TryParse(txtValorTitulo.Text == string.Empty ? "0" : txtValorTitulo.Text, out vT);
            decimal n25;
            decimal n75;
            int PM;
            CalcularPercentual(vT, out n25, out n75, out PM);
            txt25Titulo.Text = string.Format("{0:n0}", n25.ToString());
            txt75Titulo.Text = string.Format("{0:n0}", n75.ToString());

            // Writing the object back under the same key keeps the title for later postbacks,
            // where btnCalcular_Click compares the receipts' 25% shares with _25.
            var titulo = (Titulo)ViewState["Titulo"];
            titulo._Titulo._25 = n25;
            titulo._Titulo._75 = n75;
            titulo._Titulo._Valor = vT;
            ViewState["Titulo"] = titulo;
            ddlRecTaxaDescricao.Focus();
        }

        /// <summary>
        /// Records one receipt: parses its four parts, splits each part and their sum with
        /// CalcularPercentual, appends the result to the ViewState Titulo and rebinds grdTotal from
        /// the updated list.
        /// </summary>
        protected void btnRecebimentoSalvar_Click(object sender, EventArgs e)
        {
            decimal R_Correcao, R_Juros, R_Multa, R_Valor;
            // Empty boxes count as 0, but any text that fails to parse aborts the save silently,
            // leaving the inputs and the stored list as they were.
            if (!decimal.TryParse(txtRecCorrecao.Text == string.Empty ? "0" : txtRecCorrecao.Text, out R_Correcao)
                || !decimal.TryParse(txtRecJuros.Text == string.Empty ? "0" : txtRecJuros.Text, out R_Juros)
                || !decimal.TryParse(txtRecMulta.Text == string.Empty ? "0" : txtRecMulta.Text, out R_Multa)
                || !decimal.TryParse(txtRecValor.Text == string.Empty ? "0" : txtRecValor.Text, out R_Valor))
            {
                return;
            }
            decimal R_Soma = (R_Correcao + R_Juros + R_Multa + R_Valor);

            // Selected texts are stored as they are; the blank first item of the year list yields
            // an empty year.
            string R_Ano = ddlRecTaxaAno.SelectedItem.Text;
            string R_DA = ddlRecTaxaDA.SelectedItem.Text;
            string R_Descricao = ddlRecTaxaDescricao.SelectedItem.Text;
            string R_Pessoa = ddlRecTaxaPessoa.SelectedItem.Text;

            decimal R_S25 = 0;
            decimal R_S75 = 0;
            int R_SPM = 0;
            // Each part is truncated and split on its own, so for non-negative input the parts'
            // 25% shares can total less than the sum's but never more. Example: parts 10.01 and
            // 10.03 give 2.50 + 2.50, while their sum 20.04 gives 5.01.
            CalcularPercentual(R_Soma, out R_S25, out R_S75, out R_SPM);

            decimal R_C25 = 0;
            decimal R_C75 = 0;
            int R_CPM = 0;
            CalcularPercentual(R_Correcao, out R_C25, out R_C75, out R_CPM);

            decimal R_J25 = 0;
            decimal R_J75 = 0;
            int R_JPM = 0;
            CalcularPercentual(R_Juros, out R_J25, out R_J75, out R_JPM);

            decimal R_M25 = 0;
            decimal R_M75 = 0;
            int R_MPM = 0;
            CalcularPercentual(R_Multa, out R_M25, out R_M75, out R_MPM);

            decimal R_V25 = 0;
            decimal R_V75 = 0;
            int R_VPM = 0;
            CalcularPercentual(R_Valor, out R_V25, out R_V75, out R_VPM);

            Recebimento _receb = new Recebimento();

            _receb.Soma = new ValorDetalhado();
            _receb.Soma._Valor = R_Soma;
            _receb.Soma._25 = R_S25;
            _receb.Soma._75 = R_S75;
            // The sum's _PM is kept at 0 instead of R_SPM, so the cent-moving code never acts on
            // Soma through its own marker; Soma._25 is the target the parts are reconciled to.
            _receb.Soma._PM = 0;

            _receb.TaxaAno = R_Ano;
            _receb.TaxaDA = R_DA;
            _receb.TaxaDescricao = R_Descricao;
            _receb.TaxaPessoa = R_Pessoa;

            _receb.Correcao = new ValorDetalhado();
            _receb.Correcao._Valor = R_Correcao;
            _receb.Correcao._25 = R_C25;
            _receb.Correcao._75 = R_C75;
            _receb.Correcao._PM = R_CPM;

            _receb.Juros = new ValorDetalhado();
            _receb.Juros._Valor = R_Juros;
            _receb.Juros._25 = R_J25;
            _receb.Juros._75 = R_J75;
            _receb.Juros._PM = R_JPM;

            _receb.Multa = new ValorDetalhado();
            _receb.Multa._Valor = R_Multa;
            _receb.Multa._25 = R_M25;
            _receb.Multa._75 = R_M75;
            _receb.Multa._PM = R_MPM;

            _receb.Valor = new ValorDetalhado();
            _receb.Valor._Valor = R_Valor;
            _receb.Valor._25 = R_V25;
            _receb.Valor._75 = R_V75;
            _receb.Valor._PM = R_VPM;

            // The updated list is written back under the same key so the next postback sees it.
            var _titulo = (Titulo)ViewState["Titulo"];
            _titulo._Recebimentos.Add(_receb);
            ViewState["Titulo"] = _titulo;

            // This binding shows part rows and per-receipt TOTAL rows only; btnCalcular_Click adds
            // the grand total row.
            grdTotal.DataSource = ConverterListaRecebimentos(_titulo._Recebimentos);
            grdTotal.DataBind();

            // Inputs reset for the next receipt; the title amount is kept.
            txtRecCorrecao.Text = "";
            txtRecJuros.Text = "";
            txtRecMulta.Text = "";
            txtRecValor.Text = "";

            ddlRecTaxaAno.SelectedIndex = 0;
            ddlRecTaxaDA.SelectedIndex = 0;
            ddlRecTaxaDescricao.SelectedIndex = 0;
            ddlRecTaxaPessoa.SelectedIndex = 0;

            ddlRecTaxaDescricao.Focus();

        }

        /// <summary>
        /// For each receipt whose parts' 25% shares differ from Soma._25, makes one pass over the
        /// parts in the order Valor, Multa, Juros, Correcao. Each part with _PM == 1 moves a cent
        /// from _75 to _25 and gets _PM 2, so no part gives a cent twice. The pass stops once the
        /// total reaches Soma._25. Example: Valor 10.01 (2.50/7.51) and Multa 10.03 (2.50/7.53)
        /// total 5.00 against 5.01, so Valor becomes 2.51/7.50 and the pass stops. The list is
        /// changed in place and returned.
        /// </summary>
        private List<Recebimento> CorrigirRecebimento(List<Recebimento> _recebimentos)
        {
            foreach (var _receb in _recebimentos)
            {
                decimal _valorTotal = 0;
                decimal _valorTotal75 = 0;

                _valorTotal = _receb.Valor._25 + _receb.Multa._25 + _receb.Juros._25 + _receb.Correcao._25;
                _valorTotal75 = _receb.Valor._75 + _receb.Multa._75 + _receb.Juros._75 + _receb.Correcao._75;

                // Receipts that already match are left alone; at most four cents, one per part,
                // move in one call.
                if (_valorTotal != _receb.Soma._25)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == 0 && _receb.Valor._PM == 1)
                        {
                            _receb.Valor._25 = (_receb.Valor._25 + new decimal(0.01));
                            _receb.Valor._75 = (_receb.Valor._75 - new decimal(0.01));
                            _receb.Valor._PM = (_receb.Valor._PM + 1);

                            _valorTotal = (_valorTotal + new decimal(0.01));
                            _valorTotal75 = (_valorTotal75 - new decimal(0.01));
                        }
                        else if (i == 1 && _receb.Multa._PM == 1)
                        {
                            _receb.Multa._25 = (_receb.Multa._25 + new decimal(0.01));
                            _receb.Multa._75 = (_receb.Multa._75 - new decimal(0.01));
                            _receb.Multa._PM = (_receb.Multa._PM + 1);

                            _valorTotal = (_valorTotal + new decimal(0.01));
                            _valorTotal75 = (_valorTotal75 - new decimal(0.01));
                        }
                        else if (i == 2 && _receb.Juros._PM == 1)
                        {
                            _receb.Juros._25 = (_receb.Juros._25 + new decimal(0.01));
                            _receb.Juros._75 = (_receb.Juros._75 - new decimal(0.01));
                            _receb.Juros._PM = (_receb.Juros._PM + 1);

                            _valorTotal = (_valorTotal + new decimal(0.01));
                            _valorTotal75 = (_valorTotal75 - new decimal(0.01));
                        }
                        else if (i == 3 && _receb.Correcao._PM == 1)
                        {
                            _receb.Correcao._25 = (_receb.Correcao._25 + new decimal(0.01));
                            _receb.Correcao._75 = (_receb.Correcao._75 - new decimal(0.01));
                            _receb.Correcao._PM = (_receb.Correcao._PM + 1);

                            _valorTotal = (_valorTotal + new decimal(0.01));
                            _valorTotal75 = (_valorTotal75 - new decimal(0.01));
                        }

                        // Stopping here leaves later parts' spare cents for btnCalcular_Click to
                        // use.
                        if (_valorTotal == _receb.Soma._25)
                        {
                            break;
                        }
                    }
                }

            }

            return _recebimentos;
        }

        /// <summary>
        /// Reconciles receipts with the title: first within each receipt, then, while the receipts'
        /// 25% shares still differ from the title's, by moving one spare cent at a time and
        /// rechecking; finally shows all rows plus a grand total row in grdTotal.
        /// </summary>
        protected void btnCalcular_Click(object sender, EventArgs e)
        {
            var _titulo = (Titulo)ViewState["Titulo"];

            // Changes the stored receipts in place; the returned list is the same list.
            var recebimentos = CorrigirRecebimento(_titulo._Recebimentos);

            decimal _valorRecebimentoTotal = 0;
            decimal _valorRecebimentoTotal75 = 0;
            decimal _valorRecebimentoGeral = 0;

            foreach (var item in recebimentos)
            {
                _valorRecebimentoTotal = _valorRecebimentoTotal + item.Valor._25 + item.Multa._25 + item.Juros._25 + item.Correcao._25;
            }

            // Example: a title of 20.04 gives _25 5.01. Two receipts of Valor 10.02 each split
            // 2.50/7.52 and total 5.00, so one pass moves the first receipt's Valor cent to give
            // 2.51/7.51. Totals become 5.01, 15.03 and 20.04, and the loop ends.
            if (_valorRecebimentoTotal != _titulo._Titulo._25)
            {
                // The body runs once on any mismatch and repeats only while the mismatch remains
                // and both shares together equal the title value, so when the receipts do not add
                // up to the title, at most one cent moves.
                do
                {
                    // Scans receipts in list order and, in the first one with a part at _PM == 1,
                    // moves that part's cent, checking Valor, then Multa, Juros and Correcao;
                    // continue skips receipts without one, and break ends the scan after a single
                    // move.
                    for (int i = 0; i < recebimentos.Count; i++)
                    {
                        if (recebimentos[i].Valor._PM == 1)
                        {
                            recebimentos[i].Valor._25 = (recebimentos[i].Valor._25 + new decimal(0.01));
                            recebimentos[i].Valor._75 = (recebimentos[i].Valor._75 - new decimal(0.01));
                            recebimentos[i].Valor._PM = (recebimentos[i].Valor._PM + 1);

                            // Soma shifts with the part, so the gap CorrigirRecebimento checks for
                            // this receipt stays as it was.
                            recebimentos[i].Soma._25 = (recebimentos[i].Soma._25 + new decimal(0.01));
                            recebimentos[i].Soma._75 = (recebimentos[i].Soma._75 - new decimal(0.01));
                        }
                        else if (recebimentos[i].Multa._PM == 1)
                        {
                            recebimentos[i].Multa._25 = (recebimentos[i].Multa._25 + new decimal(0.01));
                            recebimentos[i].Multa._75 = (recebimentos[i].Multa._75 - new decimal(0.01));
                            recebimentos[i].Multa._PM = (recebimentos[i].Multa._PM + 1);

                            recebimentos[i].Soma._25 = (recebimentos[i].Soma._25 + new decimal(0.01));
                            recebimentos[i].Soma._75 = (recebimentos[i].Soma._75 - new decimal(0.01));
                        }
                        else if (recebimentos[i].Juros._PM == 1)
                        {
                            recebimentos[i].Juros._25 = (recebimentos[i].Juros._25 + new decimal(0.01));
                            recebimentos[i].Juros._75 = (recebimentos[i].Juros._75 - new decimal(0.01));
                            recebimentos[i].Juros._PM = (recebimentos[i].Juros._PM + 1);

                            recebimentos[i].Soma._25 = (recebimentos[i].Soma._25 + new decimal(0.01));
                            recebimentos[i].Soma._75 = (recebimentos[i].Soma._75 - new decimal(0.01));
                        }
                        else if (recebimentos[i].Correcao._PM == 1)
                        {
                            recebimentos[i].Correcao._25 = (recebimentos[i].Correcao._25 + new decimal(0.01));
                            recebimentos[i].Correcao._75 = (recebimentos[i].Correcao._75 - new decimal(0.01));
                            recebimentos[i].Correcao._PM = (recebimentos[i].Correcao._PM + 1);

                            recebimentos[i].Soma._25 = (recebimentos[i].Soma._25 + new decimal(0.01));
                            recebimentos[i].Soma._75 = (recebimentos[i].Soma._75 - new decimal(0.01));
                        }
                        else
                        {
                            continue;
                        }

                        break;
                    }
                    // Totals are recomputed from scratch after each move; _valorRecebimentoGeral
                    // ends as both shares summed over all receipts.
                    recebimentos = CorrigirRecebimento(recebimentos);
                    _valorRecebimentoTotal = new decimal(0);
                    _valorRecebimentoTotal75 = new decimal(0);
                    _valorRecebimentoGeral = new decimal(0);
                    foreach (var item in recebimentos)
                    {
                        _valorRecebimentoTotal = _valorRecebimentoTotal + item.Valor._25 + item.Multa._25 + item.Juros._25 + item.Correcao._25;
                        _valorRecebimentoTotal75 = _valorRecebimentoTotal75 + item.Valor._75 + item.Multa._75 + item.Juros._75 + item.Correcao._75;
                        _valorRecebimentoGeral = _valorRecebimentoTotal + _valorRecebimentoTotal75;
                    }
                } while (_valorRecebimentoTotal != _titulo._Titulo._25 && _titulo._Titulo._Valor == _valorRecebimentoGeral);
            }

            // The grand row sums only non-TOTAL rows so per-receipt totals are not counted twice;
            // its ID, ITEM and text columns stay null and _PM is not summed.
            DataTable dt = ConverterListaRecebimentos(recebimentos);
            DataRow newRow1 = dt.NewRow();
            newRow1["VALOR"] = dt.AsEnumerable().Where(r => r.Field<string>("ITEM") != "TOTAL").Sum(r => r.Field<decimal>("VALOR"));
            newRow1["_25"] = dt.AsEnumerable().Where(r => r.Field<string>("ITEM") != "TOTAL").Sum(r => r.Field<decimal>("_25"));
            newRow1["_75"] = dt.AsEnumerable().Where(r => r.Field<string>("ITEM") != "TOTAL").Sum(r => r.Field<decimal>("_75"));
            dt.Rows.Add(newRow1);

            grdTotal.DataSource = dt;
            grdTotal.DataBind();
        }
        #endregion

        #region GRID_RECEBIMENTO
        /// <summary>
        /// Flattens receipts into five rows each, the four parts and then a TOTAL row, all tagged
        /// with the receipt's list index as ID. The TOTAL row is summed from the part rows, not
        /// copied from Soma, so it reflects the parts even where Soma differs.
        /// </summary>
        private DataTable ConverterListaRecebimentos(List<Recebimento> lst)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("TAXA", typeof(string));
            dt.Columns.Add("ANO", typeof(string));
            dt.Columns.Add("PESSOA", typeof(string));
            dt.Columns.Add("D.A.", typeof(string));
            dt.Columns.Add("ITEM", typeof(string));
            dt.Columns.Add("VALOR", typeof(decimal));
            dt.Columns.Add("_25", typeof(decimal));
            dt.Columns.Add("_75", typeof(decimal));
            dt.Columns.Add("_PM", typeof(decimal));

            // ID is the position in the list, not Recebimento.ID; TOTAL rows group their sums by
            // it.
            int id = 0;
            foreach (var el in lst)
            {
                DataRow newValorRow = dt.NewRow();
                newValorRow["ID"] = id;
                newValorRow["TAXA"] = el.TaxaDescricao;
                newValorRow["ANO"] = el.TaxaAno;
                newValorRow["PESSOA"] = el.TaxaPessoa;
                newValorRow["D.A."] = el.TaxaDA;
                newValorRow["ITEM"] = "VALOR";
                newValorRow["VALOR"] = el.Valor._Valor;
                newValorRow["_25"] = el.Valor._25;
                newValorRow["_75"] = el.Valor._75;
                newValorRow["_PM"] = el.Valor._PM;
                dt.Rows.Add(newValorRow);

                DataRow newMultaRow = dt.NewRow();
                newMultaRow["ID"] = id;
                newMultaRow["TAXA"] = el.TaxaDescricao;
                newMultaRow["ANO"] = el.TaxaAno;
                newMultaRow["PESSOA"] = el.TaxaPessoa;
                newMultaRow["D.A."] = el.TaxaDA;
                newMultaRow["ITEM"] = "MULTA";
                newMultaRow["VALOR"] = el.Multa._Valor;
                newMultaRow["_25"] = el.Multa._25;
                newMultaRow["_75"] = el.Multa._75;
                newMultaRow["_PM"] = el.Multa._PM;
                dt.Rows.Add(newMultaRow);

                DataRow newJurosRow = dt.NewRow();
                newJurosRow["ID"] = id;
                newJurosRow["TAXA"] = el.TaxaDescricao;
                newJurosRow["ANO"] = el.TaxaAno;
                newJurosRow["PESSOA"] = el.TaxaPessoa;
                newJurosRow["D.A."] = el.TaxaDA;
                newJurosRow["ITEM"] = "JUROS";
                newJurosRow["VALOR"] = el.Juros._Valor;
                newJurosRow["_25"] = el.Juros._25;
                newJurosRow["_75"] = el.Juros._75;
                newJurosRow["_PM"] = el.Juros._PM;
                dt.Rows.Add(newJurosRow);

                DataRow newCorrecaoRow = dt.NewRow();
                newCorrecaoRow["ID"] = id;
                newCorrecaoRow["TAXA"] = el.TaxaDescricao;
                newCorrecaoRow["ANO"] = el.TaxaAno;
                newCorrecaoRow["PESSOA"] = el.TaxaPessoa;
                newCorrecaoRow["D.A."] = el.TaxaDA;
                newCorrecaoRow["ITEM"] = "CORRECAO";
                newCorrecaoRow["VALOR"] = el.Correcao._Valor;
                newCorrecaoRow["_25"] = el.Correcao._25;
                newCorrecaoRow["_75"] = el.Correcao._75;
                newCorrecaoRow["_PM"] = el.Correcao._PM;
                dt.Rows.Add(newCorrecaoRow);

                // The TOTAL row is added only after its sums are computed, so the rows with this
                // ID cover just the four part rows; Sum runs at once, before id++ changes the
                // captured id.
                DataRow newSomaRow = dt.NewRow();
                newSomaRow["ID"] = id;
                newSomaRow["TAXA"] = "";
                newSomaRow["ANO"] = "";
                newSomaRow["PESSOA"] = "";
                newSomaRow["D.A."] = "";
                newSomaRow["ITEM"] = "TOTAL";
                newSomaRow["VALOR"] = dt.AsEnumerable().Where(r => r.Field<int>("ID") == id).Sum(r => r.Field<decimal>("VALOR"));
                newSomaRow["_25"] = dt.AsEnumerable().Where(r => r.Field<int>("ID") == id).Sum(r => r.Field<decimal>("_25"));
                newSomaRow["_75"] = dt.AsEnumerable().Where(r => r.Field<int>("ID") == id).Sum(r => r.Field<decimal>("_75"));
                newSomaRow["_PM"] = dt.AsEnumerable().Where(r => r.Field<int>("ID") == id).Sum(r => r.Field<decimal>("_PM"));
                dt.Rows.Add(newSomaRow);

                id++;
            }

            return dt;
        }
        #endregion

        /// <summary>
        /// Discards all receipts and title values by rebuilding the form state.
        /// </summary>
        protected void btnLimpar_Click(object sender, EventArgs e)
        {
            LimparFormulario();
        }

        /// <summary>
        /// Highlights TOTAL rows; Cells[5] is the ITEM column when columns follow the table order
        /// from ConverterListaRecebimentos. The grand row's null ITEM does not match, so it is not
        /// highlighted.
        /// </summary>
        protected void grdRecebimento_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                if (e.Row.Cells[5].Text == "TOTAL")
                {
                    e.Row.BackColor = System.Drawing.Color.Yellow;
                }
            }
        }

        /// <summary>
        /// Same rule for grdTotal, which receives ConverterListaRecebimentos output and the grand
        /// total row.
        /// </summary>
        protected void grdTotal_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                if (e.Row.Cells[5].Text == "TOTAL")
                {
                    e.Row.BackColor = System.Drawing.Color.Yellow;
                }
            }
        }
    }
}
