<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="xssktjlist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.xsskb.SalesPaymentReport" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>销售收款统计</title>

</head>
<body>
    <form id="fm1" runat="server">
        <h3>销售收款统计</h3>
        <p>日期 <asp:TextBox ID="TextBox2" runat="server" Width="90px" /> 至 <asp:TextBox ID="TextBox1" runat="server" Width="90px" /> 付款方式 <asp:DropDownList ID="DropDownList1" runat="server" /> 关键字 <asp:TextBox ID="TextBox5" runat="server" /> 类型 <asp:DropDownList ID="DropDownList2" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="货款">货款</asp:ListItem><asp:ListItem Value="预收款">预收款</asp:ListItem><asp:ListItem Value="其他">其他</asp:ListItem></asp:DropDownList> 标识 <asp:DropDownList ID="DropDownList6" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="正常">正常</asp:ListItem><asp:ListItem Value="红冲">红冲</asp:ListItem></asp:DropDownList> 销售部 <asp:DropDownList ID="DropDownList4" runat="server" /> 类别 <asp:DropDownList ID="DropDownList7" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="收款">收款</asp:ListItem><asp:ListItem Value="退款">退款</asp:ListItem></asp:DropDownList> 收款说明 <asp:DropDownList ID="DropDownList8" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="0">现金</asp:ListItem><asp:ListItem Value="1">承兑</asp:ListItem></asp:DropDownList> 实收 <asp:TextBox ID="TextBox11" runat="server" Width="60px" /> 至 <asp:TextBox ID="TextBox12" runat="server" Width="60px" />
            <asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" />
        </p>
        <asp:Repeater ID="repeater" runat="server">
            <HeaderTemplate><table border="1" cellspacing="0" cellpadding="3"><tr><th>客户</th><th>合同编号</th><th>日期</th><th>实收金额</th><th>优惠金额</th><th>付款方式</th><th>回款人员</th><th>销售部</th><th>收款说明</th></tr></HeaderTemplate>
            <ItemTemplate><tr><td><%# Eval("khdwmc") %></td><td><%# Eval("htcode") %></td><td><%# Eval("rq", "{0:yyyy-MM-dd}") %></td><td><asp:Label ID="lblSs" runat="server" Text='<%# Eval("shishoujine", "{0:0.00}") %>' /></td><td><asp:Label ID="lblYh" runat="server" Text='<%# Eval("youhuijine", "{0:0.00}") %>' /></td><td><%# GetPaymentMethodName() %></td><td><%# Eval("hkry") %></td><td><%# GetSalesUnitName() %></td><td><%# GetSettlementText() %></td></tr></ItemTemplate>
            <FooterTemplate><tr><td>合计</td><td></td><td></td><td><%# GetTotal("lblSs") %></td><td><%# GetTotal("lblYh") %></td><td></td><td></td><td></td><td></td></tr></table></FooterTemplate>
        </asp:Repeater>
    </form>
</body>
</html>
