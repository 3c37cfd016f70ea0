<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="xsskbedit.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.xsskb.xsskbedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>销售收款单</title>
    <link rel="stylesheet" href="/js/node_modules/jquery-ui/dist/themes/base/jquery-ui.min.css" />
    <script type="text/javascript" src="/js/node_modules/jquery/dist/jquery.min.js"></script>
    <script type="text/javascript" src="/js/node_modules/jquery-ui/dist/jquery-ui.min.js"></script>
    <script type="text/javascript" src="/Admin/autocomplete.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>销售收款单</h3>
        <table>
            <tr><td>收款类型</td><td><asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem Value="货款">货款</asp:ListItem><asp:ListItem Value="预收款">预收款</asp:ListItem><asp:ListItem Value="其他">其他</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>客户</td><td><asp:TextBox ID="TextBox1" runat="server" Width="240px" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="请选择客户" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>合同编号</td><td><asp:TextBox ID="TextBox11" runat="server" /></td></tr>
            <tr><td>摘要</td><td><asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" Rows="2" /></td></tr>
            <tr><td>实收金额</td><td><asp:TextBox ID="TextBox3" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" ControlToValidate="TextBox3" ErrorMessage="请输入实收金额" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>优惠金额</td><td><asp:TextBox ID="TextBox4" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" ControlToValidate="TextBox4" ErrorMessage="请输入优惠金额" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>付款方式</td><td><asp:DropDownList ID="DropDownList3" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="DropDownList3" ErrorMessage="请选择付款方式" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>日期</td><td><asp:TextBox ID="TextBox5" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TextBox5" ErrorMessage="请输入日期" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>付款人</td><td><asp:TextBox ID="TextBox6" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TextBox6" ErrorMessage="请输入付款人" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>收款人</td><td><asp:TextBox ID="TextBox7" runat="server" /></td></tr>
            <tr><td>票据号</td><td><asp:TextBox ID="TextBox8" runat="server" /></td></tr>
            <tr><td>销售部</td><td><asp:DropDownList ID="DropDownList4" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="DropDownList4" ErrorMessage="请选择销售部" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>回款人员</td><td><asp:DropDownList ID="DropDownList5" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="DropDownList5" ErrorMessage="请选择回款人员" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>公司名称</td><td><asp:TextBox ID="TextBox9" runat="server" /></td></tr>
            <tr><td>标识</td><td><asp:DropDownList ID="DropDownList6" runat="server"><asp:ListItem Value="正常">正常</asp:ListItem><asp:ListItem Value="红冲">红冲</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>类别</td><td><asp:DropDownList ID="DropDownList7" runat="server"><asp:ListItem Value="收款">收款</asp:ListItem><asp:ListItem Value="退款">退款</asp:ListItem></asp:DropDownList> <asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="DropDownList7" ErrorMessage="请选择类别" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>结算日期</td><td><asp:TextBox ID="TextBox10" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="TextBox10" ErrorMessage="请输入结算日期" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td>收款说明</td><td><asp:DropDownList ID="DropDownList8" runat="server"><asp:ListItem Value="0">现金</asp:ListItem><asp:ListItem Value="1">承兑</asp:ListItem></asp:DropDownList> <asp:RequiredFieldValidator ID="RequiredFieldValidator11" runat="server" ControlToValidate="DropDownList8" ErrorMessage="请选择收款说明" Display="Dynamic" ForeColor="Red" /></td></tr>
        </table>
        <asp:Button ID="btnSaveClass" runat="server" Text="保存" OnClick="btnSaveClass_Click" />
        <input type="button" value="返回" onclick="history.back()" />
    </form>
    <script type="text/javascript">
        $('#TextBox1').autocomplete({ minLength: 1, source: pageMethodSource('GetHzkh', function (t) { return { prefix: t }; }) });
        $('#TextBox11').autocomplete({ minLength: 0, source: pageMethodSource('GetKhHt', function () {
            return { productId: parseInt($('#TextBox1').val().split(',')[0], 10) || 0 };
        }) }).focus(function () { $(this).autocomplete('search', ''); });
    </script>
</body>
</html>
