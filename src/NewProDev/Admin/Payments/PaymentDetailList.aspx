<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PaymentDetailList.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.Payments.PaymentDetailList" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>付款明细</title>

</head>
<body>
    <form id="MainForm" runat="server">
        <h3>付款明细</h3>
        <p>日期 <asp:TextBox ID="TextBox2" runat="server" Width="90px" /> 至 <asp:TextBox ID="TextBox1" runat="server" Width="90px" /> 付款方式 <asp:DropDownList ID="DropDownList1" runat="server" /> 关键字 <asp:TextBox ID="TextBox5" runat="server" /> 类型 <asp:DropDownList ID="DropDownList2" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="货款">货款</asp:ListItem><asp:ListItem Value="预付款">预付款</asp:ListItem><asp:ListItem Value="其他">其他</asp:ListItem></asp:DropDownList> 标识 <asp:DropDownList ID="DropDownList6" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="正常">正常</asp:ListItem><asp:ListItem Value="红冲">红冲</asp:ListItem></asp:DropDownList> 销售部 <asp:DropDownList ID="DropDownList4" runat="server" /> 金额 <asp:TextBox ID="TextBox11" runat="server" Width="60px" /> 至 <asp:TextBox ID="TextBox12" runat="server" Width="60px" />
            <asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" />
        </p>
        <asp:Repeater ID="repeater" runat="server">
            <HeaderTemplate><table border="1" cellspacing="0" cellpadding="3"><tr><th>单位</th><th>日期</th><th>金额</th><th>贴息金额</th><th>付款方式</th><th>付款人</th><th>收款人</th><th>摘要</th><th>票据号</th><th>类型</th><th>销售部</th></tr></HeaderTemplate>
            <ItemTemplate><tr><td><%# Eval("thdwmc") %></td><td><%# Eval("rq", "{0:yyyy-MM-dd}") %></td><td><asp:Label ID="lblJine" runat="server" Text='<%# Eval("jine", "{0:0.00}") %>' /></td><td><asp:Label ID="lblTxje" runat="server" Text='<%# Eval("txje", "{0:0.00}") %>' /></td><td><%# GetPaymentMethodName() %></td><td><%# Eval("fkr") %></td><td><%# Eval("skr") %></td><td><%# Eval("fkzy") %></td><td><%# Eval("pcode") %></td><td><%# Eval("sklx") %></td><td><%# GetSalesDeptName() %></td></tr></ItemTemplate>
            <FooterTemplate><tr><td>合计</td><td></td><td><%# GetTotal("lblJine") %></td><td><%# GetTotal("lblTxje") %></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td></tr></table></FooterTemplate>
        </asp:Repeater>
    </form>
</body>
</html>
