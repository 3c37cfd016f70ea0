<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="cktjlist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.ckb.cktjlist" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>出库统计</title>
    <style type="text/css">
        body { font: 13px sans-serif; }
        table.grid { border-collapse: collapse; }
        table.grid th, table.grid td { border: 1px solid #99bbe8; padding: 3px 6px; }
        table.grid th { background: #dfe8f6; }
        table.grid tr.total td { background: #f3f6fb; font-weight: bold; }
        .filters td { padding: 2px 4px; }
    </style>
</head>
<body>
    <form id="MainForm" runat="server">
        <h3>出库统计 <a href="ckblist.aspx" style="font-size:13px">出库单列表</a></h3>
        <table class="filters">
            <tr>
                <td>出库日期</td><td><asp:TextBox ID="TextBox2" runat="server" Width="90" /> 至 <asp:TextBox ID="TextBox1" runat="server" Width="90" /></td>
                <td>提货单位</td><td><asp:TextBox ID="TextBox3" runat="server" /></td>
                <td>销售对</td><td><asp:DropDownList ID="DropDownList6" runat="server" /></td>
                <td>库房</td><td><asp:DropDownList ID="DropDownList1" runat="server" /></td>
            </tr>
            <tr>
                <td>单位</td><td><asp:TextBox ID="TextBox4" runat="server" Width="60" /></td>
                <td>品名</td><td><asp:TextBox ID="TextBox5" runat="server" /></td>
                <td>规格</td><td><asp:TextBox ID="TextBox6" runat="server" /></td>
                <td colspan="2">
                    <asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" />
                    <asp:Button ID="btnSaveClass0" runat="server" Text="导出" OnClick="btnSaveClass0_Click" Visible="false" />
                </td>
            </tr>
        </table>
        <table class="grid">
            <asp:Repeater ID="repeater" runat="server">
                <HeaderTemplate>
                    <tr>
                        <th>出库单号</th><th>出库日期</th><th>提货单位</th><th>库房</th><th>销售对</th><th>价格日期</th><th>提货方式</th><th>状态</th>
                        <th>品名</th><th>规格</th><th>材质</th><th>单位</th><th>数量</th><th>吨位</th><th>单价</th><th>金额</th>
                    </tr>
                </HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("ckcode") %></td><td><%# Eval("ckdate", "{0:yyyy-MM-dd}") %></td><td><%# GetCustomerName() %></td><td><%# GetWarehouseName() %></td>
                        <td><%# GetSalesName() %></td><td><%# GetPriceDate() %></td><td><%# Getthfs() %></td><td><%# Getthzt() %></td>
                        <td><%# Eval("pmmc") %></td><td><%# Eval("guige") %></td><td><%# Eval("caizhi") %></td><td><%# Eval("danw") %></td>
                        <td><asp:Label ID="lblShul" runat="server" Text='<%# Eval("shul") %>' /></td>
                        <td><asp:Label ID="lblXsdw" runat="server" Text='<%# Eval("xsdw") %>' /></td>
                        <td><%# Eval("dxsdj") %></td>
                        <td><asp:Label ID="lblHjje" runat="server" Text='<%# Eval("hjje") %>' /></td>
                    </tr>
                </ItemTemplate>
                <FooterTemplate>
                    <tr class="total">
                        <td colspan="12">合计</td>
                        <td><%# GetTotal("lblShul") %></td><td><%# GetTotal("lblXsdw") %></td><td></td><td><%# GetTotal("lblHjje") %></td>
                    </tr>
                </FooterTemplate>
            </asp:Repeater>
        </table>
    </form>
</body>
</html>
