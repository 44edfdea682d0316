<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="webCalcVALVAREX.Default" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>webCalcVALVAREX</title>
</head>
<body>
    <asp:Literal ID="menuUsuario" runat="server"></asp:Literal>
    <form id="form1" runat="server">
        <p>
            <asp:Label ID="Label1" runat="server" Text="Valor do Título"></asp:Label>
            <asp:TextBox ID="txtValorTitulo" runat="server" AutoPostBack="true" OnTextChanged="txtValorTitulo_TextChanged"></asp:TextBox>
            <asp:Label ID="Label2" runat="server" Text="25%"></asp:Label>
            <asp:TextBox ID="txt25Titulo" runat="server" ReadOnly="true"></asp:TextBox>
            <asp:Label ID="Label3" runat="server" Text="75%"></asp:Label>
            <asp:TextBox ID="txt75Titulo" runat="server" ReadOnly="true"></asp:TextBox>
        </p>
        <asp:Panel ID="pnl" runat="server">
            <asp:Label ID="Label7" runat="server" Text="Taxa"></asp:Label>
            <asp:DropDownList ID="ddlRecTaxaDescricao" runat="server">
                <asp:ListItem></asp:ListItem>
                <asp:ListItem>ANUIDADE</asp:ListItem>
                <asp:ListItem>TAXA DE INSCRIÇÃO</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlRecTaxaAno" runat="server"></asp:DropDownList>
            <asp:DropDownList ID="ddlRecTaxaPessoa" runat="server">
                <asp:ListItem></asp:ListItem>
                <asp:ListItem>FÍSICA</asp:ListItem>
                <asp:ListItem>JURÍDICA</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlRecTaxaDA" runat="server">
                <asp:ListItem></asp:ListItem>
                <asp:ListItem>SIM</asp:ListItem>
                <asp:ListItem>NÃO</asp:ListItem>
            </asp:DropDownList>
            <br />
            <asp:Label ID="Label8" runat="server" Text="Valor"></asp:Label>
            <asp:TextBox ID="txtRecValor" runat="server"></asp:TextBox>
            <asp:Label ID="Label4" runat="server" Text="Multa"></asp:Label>
            <asp:TextBox ID="txtRecMulta" runat="server"></asp:TextBox>
            <asp:Label ID="Label5" runat="server" Text="Juros"></asp:Label>
            <asp:TextBox ID="txtRecJuros" runat="server"></asp:TextBox>
            <asp:Label ID="Label6" runat="server" Text="Correção"></asp:Label>
            <asp:TextBox ID="txtRecCorrecao" runat="server"></asp:TextBox>
            <asp:Button ID="btnRecebimentoSalvar" runat="server" Text="Salvar" OnClick="btnRecebimentoSalvar_Click" />
        </asp:Panel>
        <asp:GridView ID="grdRecebimento" runat="server" OnRowDataBound="grdRecebimento_RowDataBound"></asp:GridView>
        <asp:GridView ID="grdTotal" runat="server" OnRowDataBound="grdTotal_RowDataBound"></asp:GridView>
        <p>
            <asp:Button ID="btnCalcular" runat="server" Text="Calcular" OnClick="btnCalcular_Click" />
            <asp:Button ID="btnLimpar" runat="server" Text="Limpar" OnClick="btnLimpar_Click" />
        </p>
    </form>
</body>
</html>
