<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="rckjetzedit.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.rckjetz.rckjetzedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>应收让差单</title>
    <link rel="stylesheet" href="/js/node_modules/jquery-ui/dist/themes/base/jquery-ui.min.css" />
    <script type="text/javascript" src="/js/node_modules/jquery/dist/jquery.min.js"></script>
    <script type="text/javascript" src="/js/node_modules/jquery-ui/dist/jquery-ui.min.js"></script>
    <script type="text/javascript" src="/Admin/autocomplete.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>应收让差单</h3>
        <table>
            <tr><td>日期</td><td><asp:TextBox ID="TextBox1" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TextBox1" ErrorMessage="请输入日期" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>客户</td><td><asp:TextBox ID="TextBox2" runat="server" Width="240px" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox2" ErrorMessage="请选择客户" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>合同号</td><td><asp:TextBox ID="TextBox6" runat="server" /></td></tr>
            <tr><td>单号</td><td><asp:TextBox ID="TextBox3" runat="server" /></td></tr>
            <tr><td>金额</td><td><asp:TextBox ID="TextBox4" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" ControlToValidate="TextBox4" ErrorMessage="请输入金额" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>方向</td><td><asp:DropDownList ID="DropDownList8" runat="server"><asp:ListItem Value="借">借</asp:ListItem><asp:ListItem Value="贷">贷</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>销售部</td><td><asp:DropDownList ID="DropDownList4" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="DropDownList4" ErrorMessage="请选择销售部" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>公司</td><td><asp:TextBox ID="TextBox5" runat="server" /></td></tr>
            <tr><td>标识</td><td><asp:DropDownList ID="DropDownList6" runat="server"><asp:ListItem Value="正常">正常</asp:ListItem><asp:ListItem Value="红冲">红冲</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>类别</td><td><asp:DropDownList ID="DropDownList7" runat="server"><asp:ListItem Value="应收让差">应收让差</asp:ListItem><asp:ListItem Value="其他">其他</asp:ListItem></asp:DropDownList> <asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="DropDownList7" ErrorMessage="请选择类别" Display="Dynamic" ForeColor="Red" /></td></tr>
        </table>
        <asp:Button ID="btnSaveClass" runat="server" Text="保存" OnClick="btnSaveClass_Click" />
        <input type="button" value="返回" onclick="location.href='rckjetzlist.aspx'" />
        <script type="text/javascript">
            $('#TextBox2').autocomplete({ minLength: 1, source: pageMethodSource('GetHzkh', function (t) { return { prefix: t }; }) });
            $('#TextBox6').autocomplete({ minLength: 0, source: pageMethodSource('GetKhHt', function () {
                return { productId: parseInt($('#TextBox2').val().split(',')[0], 10) || 0 };
            }) }).focus(function () { $(this).autocomplete('search', ''); });
        </script>
    </form>
</body>
</html>
