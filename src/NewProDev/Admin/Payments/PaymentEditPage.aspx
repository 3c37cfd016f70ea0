<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PaymentEditPage.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.Payments.PaymentEditPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>进货付款单</title>
    <link rel="stylesheet" href="/js/node_modules/jquery-ui/dist/themes/base/jquery-ui.min.css" />
    <script type="text/javascript" src="/js/node_modules/jquery/dist/jquery.min.js"></script>
    <script type="text/javascript" src="/js/node_modules/jquery-ui/dist/jquery-ui.min.js"></script>
    <script type="text/javascript" src="/Admin/autocomplete.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>进货付款单</h3>
        <table>
            <tr><td>收款类型</td><td><asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem Value="货款">货款</asp:ListItem><asp:ListItem Value="预付款">预付款</asp:ListItem><asp:ListItem Value="其他">其他</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>单位</td><td><asp:TextBox ID="TextBox1" runat="server" Width="240px" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="请选择单位" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>公司名称</td><td><asp:TextBox ID="TextBox9" runat="server" /></td></tr>
            <tr><td>摘要</td><td><asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" Rows="2" /></td></tr>
            <tr><td>金额</td><td><asp:TextBox ID="TextBox3" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" ControlToValidate="TextBox3" ErrorMessage="请输入金额" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>贴息金额</td><td><asp:TextBox ID="TextBox4" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" ControlToValidate="TextBox4" ErrorMessage="请输入贴息金额" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>付款方式</td><td><asp:DropDownList ID="DropDownList3" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="DropDownList3" ErrorMessage="请选择付款方式" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>日期</td><td><asp:TextBox ID="TextBox5" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TextBox5" ErrorMessage="请输入日期" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>付款人</td><td><asp:TextBox ID="TextBox6" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TextBox6" ErrorMessage="请输入付款人" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>收款人</td><td><asp:TextBox ID="TextBox7" runat="server" /></td></tr>
            <tr><td>票据号</td><td><asp:TextBox ID="TextBox8" runat="server" /></td></tr>
            <tr><td>销售部</td><td><asp:DropDownList ID="DropDownList4" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="DropDownList4" ErrorMessage="请选择销售部" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>标识</td><td><asp:DropDownList ID="DropDownList6" runat="server"><asp:ListItem Value="正常">正常</asp:ListItem><asp:ListItem Value="红冲">红冲</asp:ListItem></asp:DropDownList></td></tr>
        </table>
        <asp:Button ID="btnSaveClass" runat="server" Text="保存" OnClick="btnSaveClass_Click" />
        <input type="button" value="返回" onclick="history.back()" />
    </form>
    <script type="text/javascript">
        $('#TextBox1').autocomplete({ minLength: 1, source: pageMethodSource('GetCustomerSuggestions', function (t) { return { prefix: t }; }) });
    </script>
</body>
</html>
