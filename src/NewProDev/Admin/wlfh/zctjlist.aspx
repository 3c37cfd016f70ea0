<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="zctjlist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.wlfh.DeliveryLineListPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>装车统计</title>
    <link rel="stylesheet" href="/js/node_modules/jquery-ui/dist/themes/base/jquery-ui.min.css" />
    <style type="text/css">
        body { font-size: 13px; font-family: sans-serif; }
        .search td { padding: 2px 5px; }
        .search input[type=text] { width: 110px; }
        table.grid { border-collapse: collapse; margin-top: 8px; }
        table.grid th, table.grid td { border: 1px solid #bbb; padding: 3px 5px; }
        table.grid th { background: #e8eef7; }
        table.grid tr.total td { font-weight: bold; background: #f6f6f6; }
    </style>
    <script type="text/javascript" src="/js/node_modules/jquery/dist/jquery.min.js"></script>
    <script type="text/javascript" src="/js/node_modules/jquery-ui/dist/jquery-ui.min.js"></script>
    <script type="text/javascript">
        $(function () { $('#TextBox2, #TextBox1').datepicker({ dateFormat: 'yy-mm-dd' }); });
    </script>
</head>
<body>
    <form id="fm1" runat="server">
        <h3>装车统计</h3>
        <table class="search">
            <tr>
                <td>装车日期</td><td><asp:TextBox ID="TextBox2" runat="server" /> 至 <asp:TextBox ID="TextBox1" runat="server" /></td>
                <td>客户</td><td><asp:TextBox ID="TextBox3" runat="server" /></td>
                <td>销售部</td><td><asp:DropDownList ID="DropDownList6" runat="server" /></td>
                <td>库房</td><td><asp:DropDownList ID="DropDownList1" runat="server" /></td>
            </tr>
            <tr>
                <td>品名</td><td><asp:TextBox ID="TextBox5" runat="server" /> 规格 <asp:TextBox ID="TextBox6" runat="server" /></td>
                <td>合同编码</td><td><asp:TextBox ID="TextBox9" runat="server" /></td>
                <td>件数</td><td><asp:TextBox ID="TextBox11" runat="server" Width="50" /> - <asp:TextBox ID="TextBox12" runat="server" Width="50" /></td>
                <td>重量</td><td><asp:TextBox ID="TextBox13" runat="server" Width="50" /> - <asp:TextBox ID="TextBox14" runat="server" Width="50" /></td>
            </tr>
        </table>
        <asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" />
        <asp:Repeater ID="repeater" runat="server">
            <HeaderTemplate>
                <table class="grid">
                    <tr>
                        <th>装车日期</th><th>订单号</th><th>发货单号</th><th>客户</th><th>库房</th><th>销售部</th><th>付款方式</th><th>合同编码</th>
                        <th>品名编码</th><th>品名</th><th>规格</th><th>材质</th><th>产地</th>
                        <th>订单数量</th><th>订单重量</th><th>分货数量</th><th>分货重量</th><th>装车件数</th><th>装车重量</th>
                    </tr>
            </HeaderTemplate>
            <ItemTemplate>
                    <tr>
                        <td><%# Eval("zcdate", "{0:yyyy-MM-dd}") %></td>
                        <td><%# Eval("ddcode") %></td>
                        <td><%# Eval("fhcode") %></td>
                        <td><%# Eval("thdwmc") %></td>
                        <td><%# GetWarehouseName() %></td>
                        <td><%# GetSalesUnitName() %></td>
                        <td><%# GetPaymentMethodName() %></td>
                        <td><%# Eval("htcode") %></td>
                        <td><%# Eval("pmbm") %></td>
                        <td><%# Eval("pmmc") %></td>
                        <td><%# Eval("guige") %></td>
                        <td><%# Eval("caizhi") %></td>
                        <td><%# Getchandi() %></td>
                        <td><%# GetshulByPmbn() %></td>
                        <td><%# GetzhonglByPmbn() %></td>
                        <td><%# GetyfshulByPmbn() %></td>
                        <td><%# GetyfzhonglByPmbn() %></td>
                        <td><asp:Label ID="lblshul" runat="server" Text='<%# Eval("shul") %>' /></td>
                        <td><asp:Label ID="lblzhongl" runat="server" Text='<%# Eval("zhongl") %>' /></td>
                    </tr>
            </ItemTemplate>
            <FooterTemplate>
                    <tr class="total">
                        <td colspan="17">合计</td>
                        <td id="totalshul"><%# GetTotal("lblshul") %></td>
                        <td id="totalzhongl"><%# GetTotal("lblzhongl") %></td>
                    </tr>
                </table>
            </FooterTemplate>
        </asp:Repeater>
    </form>
</body>
</html>
