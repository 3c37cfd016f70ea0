<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pypytjlist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.pypk.PackingListPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>盘盈盘亏统计</title>

</head>
<body>
    <form id="MainForm" runat="server">
        <h3>盘盈盘亏统计</h3>
        <p>日期 <asp:TextBox ID="TextBox2" runat="server" Width="90px" /> 至 <asp:TextBox ID="TextBox1" runat="server" Width="90px" /> 类型 <asp:DropDownList ID="DropDownList2" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="盘盈">盘盈</asp:ListItem><asp:ListItem Value="盘亏">盘亏</asp:ListItem></asp:DropDownList> 库房 <asp:DropDownList ID="DropDownList1" runat="server" /> 品名 <asp:TextBox ID="TextBox5" runat="server" Width="80px" /> 规格 <asp:TextBox ID="TextBox6" runat="server" Width="60px" /> 数量 <asp:TextBox ID="TextBox11" runat="server" Width="50px" />-<asp:TextBox ID="TextBox12" runat="server" Width="50px" /> 重量 <asp:TextBox ID="TextBox13" runat="server" Width="50px" />-<asp:TextBox ID="TextBox14" runat="server" Width="50px" />
            <asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" />
        </p>
        <asp:Repeater ID="repeater" runat="server">
            <HeaderTemplate><table border="1" cellspacing="0" cellpadding="3"><tr><th>单号</th><th>类型</th><th>日期</th><th>库房</th><th>品名编码</th><th>品名</th><th>规格</th><th>材质</th><th>产地</th><th>数量</th><th>重量</th></tr></HeaderTemplate>
            <ItemTemplate><tr><td><%# Eval("pycode") %></td><td><%# Eval("pypktype") %></td><td><%# Eval("rq", "{0:yyyy-MM-dd}") %></td><td><%# GetWarehouseName() %></td><td><%# Eval("pmbm") %></td><td><%# Eval("pmmc") %></td><td><%# Eval("guige") %></td><td><%# Eval("caizhi") %></td><td><%# Eval("chandi") %></td><td><asp:Label ID="lblShul" runat="server" Text='<%# Eval("bshul", "{0:0.00}") %>' /></td><td><asp:Label ID="lblZhongl" runat="server" Text='<%# Eval("bzhongl", "{0:0.00}") %>' /></td></tr></ItemTemplate>
            <FooterTemplate><tr><td>合计</td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td><%# GetTotal("lblShul") %></td><td><%# GetTotal("lblZhongl") %></td></tr></table></FooterTemplate>
        </asp:Repeater>
    </form>
</body>
</html>
