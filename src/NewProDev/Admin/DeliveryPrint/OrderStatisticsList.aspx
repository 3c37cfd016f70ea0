<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrderStatisticsList.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.DeliveryPrint.OrderStatisticsList" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <meta charset="utf-8" />
    <title>订单明细统计</title>
    <style>
        body { font-size: 13px; font-family: sans-serif; }
        table.grid { border-collapse: collapse; margin-top: 8px; }
        table.grid th, table.grid td { border: 1px solid #999; padding: 3px 6px; white-space: nowrap; }
        table.grid th, table.grid tr.total td { background: #e8eef4; }
        @media print { .noprint { display: none; } }
    </style>
</head>
<body>
    <form id="MainForm" runat="server">
        <div class="noprint">
            日期 <asp:TextBox ID="TextBox2" runat="server" Width="90px" /> 至 <asp:TextBox ID="TextBox1" runat="server" Width="90px" />
            客户 <asp:TextBox ID="TextBox3" runat="server" Width="100px" />
            销售部门 <asp:DropDownList ID="DropDownList6" runat="server" />
            单位 <asp:TextBox ID="TextBox4" runat="server" Width="50px" />
            库房 <asp:DropDownList ID="DropDownList1" runat="server" />
            品名 <asp:TextBox ID="TextBox5" runat="server" Width="90px" />
            规格 <asp:TextBox ID="TextBox6" runat="server" Width="70px" />
            <asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" />
            <asp:Button ID="btnSaveClass0" runat="server" Text="打印" OnClientClick="window.print(); return false;" OnClick="btnSaveClass0_Click" />
        </div>
        <asp:Repeater ID="repeater" runat="server">
            <HeaderTemplate>
                <table class="grid">
                    <tr><th>日期</th><th>订单号</th><th>价格表日期</th><th>客户</th><th>销售部门</th><th>库房</th><th>提货方式</th>
                        <th>品名</th><th>规格</th><th>材质</th><th>单位</th><th>数量</th><th>吨位</th><th>单价</th><th>金额</th></tr>
            </HeaderTemplate>
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ckdate", "{0:yyyy-MM-dd}") %></td>
                    <td><%# HttpUtility.HtmlEncode(Eval("ddcode")) %></td>
                    <td><%# HttpUtility.HtmlEncode(GetJgbDate()) %></td>
                    <td><%# HttpUtility.HtmlEncode(GetDeliveryCustomerName()) %></td>
                    <td><%# HttpUtility.HtmlEncode(GetSalesmanName()) %></td>
                    <td><%# HttpUtility.HtmlEncode(GetWarehouseName()) %></td>
                    <td><%# Getthfs() %></td>
                    <td><%# HttpUtility.HtmlEncode(Eval("pmmc")) %></td>
                    <td><%# HttpUtility.HtmlEncode(Eval("guige")) %></td>
                    <td><%# HttpUtility.HtmlEncode(Eval("caizhi")) %></td>
                    <td><%# HttpUtility.HtmlEncode(Eval("danw")) %></td>
                    <td><asp:Label ID="lblShul" runat="server" Text='<%# Eval("shul") %>' /></td>
                    <td><asp:Label ID="lblXsdw" runat="server" Text='<%# Eval("xsdw") %>' /></td>
                    <td><%# Eval("dxsdj", "{0:0.00}") %></td>
                    <td><asp:Label ID="lblHjje" runat="server" Text='<%# Eval("hjje") %>' /></td>
                </tr>
            </ItemTemplate>
            <FooterTemplate>
                    <tr class="total"><td colspan="11">合计</td><td><%# GetTotal("lblShul") %></td><td><%# GetTotal("lblXsdw") %></td><td></td><td><%# GetTotal("lblHjje") %></td></tr>
                </table>
            </FooterTemplate>
        </asp:Repeater>
    </form>
</body>
</html>
