<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShipmentStatsPage.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.DeliveryNote.ShipmentStatsPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>发货明细统计</title>
    <link rel="stylesheet" href="/js/node_modules/jquery-ui/dist/themes/base/jquery-ui.min.css" />
    <style>
        body { font-family: sans-serif; font-size: 13px; }
        table.grid { border-collapse: collapse; margin-top: 8px; }
        table.grid th, table.grid td { border: 1px solid #bbb; padding: 3px 6px; }
        table.grid th { background: #eef3f8; }
        .filters td { padding: 2px 8px 2px 0; }
    </style>
    <script src="/js/node_modules/jquery/dist/jquery.min.js"></script>
    <script src="/js/node_modules/jquery-ui/dist/jquery-ui.min.js"></script>
</head>
<body>
    <form id="MainForm" runat="server">
        <h3>发货明细统计</h3>
        <table class="filters">
            <tr>
                <td>发货日期：<asp:TextBox ID="TextBox2" runat="server" CssClass="date" Width="90" /> 至 <asp:TextBox ID="TextBox1" runat="server" CssClass="date" Width="90" /></td>
                <td>客户名称：<asp:TextBox ID="TextBox3" runat="server" /></td>
                <td>销售部：<asp:DropDownList ID="DropDownList6" runat="server" /></td>
                <td>库房：<asp:DropDownList ID="DropDownList1" runat="server" /></td>
            </tr>
            <tr>
                <td>品名：<asp:TextBox ID="TextBox5" runat="server" /></td>
                <td>规格：<asp:TextBox ID="TextBox6" runat="server" /></td>
                <td>合同号：<asp:TextBox ID="TextBox9" runat="server" /></td>
                <td></td>
            </tr>
            <tr>
                <td>数量：<asp:TextBox ID="TextBox11" runat="server" Width="60" /> 至 <asp:TextBox ID="TextBox12" runat="server" Width="60" /></td>
                <td>重量：<asp:TextBox ID="TextBox13" runat="server" Width="60" /> 至 <asp:TextBox ID="TextBox14" runat="server" Width="60" /></td>
                <td><asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" />
                    <asp:Button ID="btnSaveClass0" runat="server" Text="导出" OnClick="btnSaveClass0_Click" Visible="false" /></td>
                <td></td>
            </tr>
        </table>
        <table class="grid">
            <asp:Repeater ID="repeater" runat="server">
                <HeaderTemplate>
                    <tr><th>发货日期</th><th>发货单号</th><th>订单号</th><th>开票日期</th><th>客户</th><th>库房</th><th>销售部</th><th>付款方式</th><th>合同号</th>
                        <th>品名</th><th>规格</th><th>材质</th><th>产地</th><th>订单数量</th><th>订单重量</th><th>发货数量</th><th>发货重量</th></tr>
                </HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("fhdate", "{0:yyyy-MM-dd}") %></td>
                        <td><%# Eval("fhcode") %></td>
                        <td><%# Eval("ddcode") %></td>
                        <td><%# Eval("kpdate", "{0:yyyy-MM-dd}") %></td>
                        <td><%# Eval("thdwmc") %></td>
                        <td><%# GetWarehouseName() %></td>
                        <td><%# GetSalesUnitName() %></td>
                        <td><%# GetPaymentMethodName() %></td>
                        <td><%# Eval("htcode") %></td>
                        <td><%# Eval("pmmc") %></td>
                        <td><%# Eval("guige") %></td>
                        <td><%# Eval("caizhi") %></td>
                        <td><%# Getchandi() %></td>
                        <td><%# GetshulByPmbn() %></td>
                        <td><%# GetzhonglByPmbn() %></td>
                        <td><asp:Label ID="lblshul" runat="server" Text='<%# Eval("shul") %>' /></td>
                        <td><asp:Label ID="lblzhongl" runat="server" Text='<%# Eval("zhongl") %>' /></td>
                    </tr>
                </ItemTemplate>
                <FooterTemplate>
                    <tr><td colspan="15">合计</td><td id="totalShul"><%# GetTotal("lblshul") %></td><td id="totalZhongl"><%# GetTotal("lblzhongl") %></td></tr>
                </FooterTemplate>
            </asp:Repeater>
        </table>
        <script>$('.date').datepicker({ dateFormat: 'yy-mm-dd' });</script>
    </form>
</body>
</html>
