<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StockDetailListPage.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.rckjetz.StockDetailListPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>应收让差统计</title>

</head>
<body>
    <form id="MainForm" runat="server">
        <h3>应收让差统计</h3>
        <p>日期 <asp:TextBox ID="TextBox2" runat="server" Width="90px" /> 至 <asp:TextBox ID="TextBox1" runat="server" Width="90px" /> 关键字 <asp:TextBox ID="TextBox5" runat="server" /> <asp:DropDownList ID="DropDownList6" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="正常">正常</asp:ListItem><asp:ListItem Value="红冲">红冲</asp:ListItem></asp:DropDownList> 销售部 <asp:DropDownList ID="DropDownList4" runat="server" /> 金额 <asp:TextBox ID="TextBox11" runat="server" Width="60px" /> 至 <asp:TextBox ID="TextBox12" runat="server" Width="60px" />
            <asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" />
        </p>
        <asp:Repeater ID="repeater" runat="server">
            <HeaderTemplate><table border="1" cellspacing="0" cellpadding="3"><tr><th>日期</th><th>客户</th><th>合同号</th><th>单号</th><th>金额</th><th>方向</th><th>销售部</th><th>公司</th></tr></HeaderTemplate>
            <ItemTemplate><tr><td><%# Eval("rq", "{0:yyyy-MM-dd}") %></td><td><%# Eval("thdwmc") %></td><td><%# Eval("htcode") %></td><td><%# Eval("dcode") %></td><td><asp:Label ID="lblJine" runat="server" Text='<%# Eval("jine", "{0:0.00}") %>' /></td><td><%# Eval("fx") %></td><td><%# GetSalesUnitName() %></td><td><%# Eval("gsmc") %></td></tr></ItemTemplate>
            <FooterTemplate><tr><td>合计</td><td></td><td></td><td></td><td><%# GetTotal("lblJine") %></td><td></td><td></td><td></td></tr></table></FooterTemplate>
        </asp:Repeater>
    </form>
</body>
</html>
