<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="kfwhedit.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.kfwh.kfwhedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>库房编辑</title>
    <style type="text/css">
        body { font: 13px sans-serif; }
        table.form td { padding: 3px 6px; }
        table.form td.label { text-align: right; background: #dfe8f6; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <h3>库房编辑</h3>
        <table class="form">
            <tr><td class="label">库房名称</td><td><asp:TextBox ID="TextBox3" runat="server" /></td></tr>
            <tr><td class="label">库房代码</td><td><asp:TextBox ID="TextBox4" runat="server" /></td></tr>
            <tr><td class="label">地址</td><td><asp:TextBox ID="TextBox5" runat="server" Width="300" /></td></tr>
            <tr><td class="label">所属地块</td><td><asp:TextBox ID="TextBox2" runat="server" /></td></tr>
            <tr><td class="label">状态</td><td>
                <asp:DropDownList ID="DropDownList1" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem>
                    <asp:ListItem>正常</asp:ListItem>
                    <asp:ListItem>停用</asp:ListItem>
                </asp:DropDownList></td></tr>
            <tr><td class="label">销售状态</td><td>
                <asp:DropDownList ID="DropDownList2" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem>
                    <asp:ListItem>可销售</asp:ListItem>
                    <asp:ListItem>停止销售</asp:ListItem>
                </asp:DropDownList></td></tr>
            <tr><td class="label">保管人员</td><td>
                <asp:DropDownList ID="DropDownList3" runat="server" />
                <asp:DropDownList ID="DropDownList4" runat="server" />
                <asp:DropDownList ID="DropDownList5" runat="server" />
                <asp:DropDownList ID="DropDownList6" runat="server" />
                <asp:DropDownList ID="DropDownList7" runat="server" />
                <asp:DropDownList ID="DropDownList8" runat="server" /></td></tr>
            <tr><td class="label">说明</td><td><asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine" Rows="3" Width="300" /></td></tr>
            <tr><td></td><td>
                <asp:Button ID="btnSaveClass" runat="server" Text="保存" OnClick="btnSaveClass_Click" />
                <asp:Button ID="btnSaveClass0" runat="server" Text="返回" OnClick="btnSaveClass0_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
