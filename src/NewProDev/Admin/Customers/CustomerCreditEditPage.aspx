<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CustomerCreditEditPage.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.Customers.CustomerCreditEditPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>设置信用额度</title>
    <style type="text/css">
        body { font: 13px sans-serif; } table.form td { padding: 3px 6px; } table.form td.l { text-align: right; background: #eef3f8; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <h3>设置信用额度</h3>
        <table class="form">
            <tr><td class="l">授信金额</td><td><asp:TextBox ID="TextBox5" runat="server" /></td></tr>
            <tr><td class="l">授信类型</td><td><asp:DropDownList ID="DropDownList1" runat="server">
                <asp:ListItem Value="0">未授信</asp:ListItem>
                <asp:ListItem Value="1">临时授信</asp:ListItem>
                <asp:ListItem Value="2">长期授信</asp:ListItem>
                <asp:ListItem Value="">未设置</asp:ListItem>
            </asp:DropDownList></td></tr>
        </table>
        <p>
            <asp:Button ID="btnSaveClass" runat="server" Text="保存" OnClick="btnSaveClass_Click" />
            <asp:Button ID="btnSaveClass0" runat="server" Text="返回" CausesValidation="false" OnClick="btnSaveClass0_Click" />
        </p>
    </form>
</body>
</html>
