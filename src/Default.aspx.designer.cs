namespace webCalcVALVAREX
{
    public partial class Default
    {
        protected global::System.Web.UI.WebControls.Literal menuUsuario;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtValorTitulo;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txt25Titulo;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.TextBox txt75Titulo;
        protected global::System.Web.UI.WebControls.Panel pnl;
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::System.Web.UI.WebControls.DropDownList ddlRecTaxaDescricao;
        protected global::System.Web.UI.WebControls.DropDownList ddlRecTaxaAno;
        protected global::System.Web.UI.WebControls.DropDownList ddlRecTaxaPessoa;
        protected global::System.Web.UI.WebControls.DropDownList ddlRecTaxaDA;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::System.Web.UI.WebControls.TextBox txtRecValor;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.TextBox txtRecMulta;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.TextBox txtRecJuros;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.WebControls.TextBox txtRecCorrecao;
        protected global::System.Web.UI.WebControls.Button btnRecebimentoSalvar;
        protected global::System.Web.UI.WebControls.GridView grdRecebimento;
        protected global::System.Web.UI.WebControls.GridView grdTotal;
        protected global::System.Web.UI.WebControls.Button btnCalcular;
        protected global::System.Web.UI.WebControls.Button btnLimpar;
    }
}
