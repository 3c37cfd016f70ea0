<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="bbtjlist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.jhb.ReportStatisticsList" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>入库统计</title>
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
    <form id="fm1" runat="server">
        <h3>入库统计 <a href="jhblist.aspx" style="font-size:13px">入库单列表</a></h3>
        <table class="filters">
            <tr>
                <td>入库日期</td><td><asp:TextBox ID="TextBox2" runat="server" Width="90" /> 至 <asp:TextBox ID="TextBox1" runat="server" Width="90" /></td>
                <td>供货单位</td><td><asp:TextBox ID="TextBox3" runat="server" /></td>
                <td>销售对</td><td><asp:DropDownList ID="DropDownList6" runat="server" /></td>
                <td>库房</td><td><asp:DropDownList ID="DropDownList1" runat="server" /></td>
                <td>单位</td><td><asp:TextBox ID="TextBox4" runat="server" Width="60" /></td>
            </tr>
            <tr>
                <td>品名</td><td><asp:TextBox ID="TextBox5" runat="server" /></td>
                <td>规格</td><td><asp:TextBox ID="TextBox6" runat="server" /></td>
                <td>钢号</td><td><asp:TextBox ID="TextBox7" runat="server" /></td>
                <td>合约号</td><td><asp:TextBox ID="TextBox8" runat="server" /></td>
                <td>合同号</td><td><asp:TextBox ID="TextBox9" runat="server" /></td>
            </tr>
            <tr>
                <td>拼音名称</td><td><asp:TextBox ID="TextBox10" runat="server" /></td>
                <td>实收重量</td><td><asp:TextBox ID="TextBox11" runat="server" Width="60" /> 至 <asp:TextBox ID="TextBox12" runat="server" Width="60" /></td>
                <td>直径</td><td><asp:TextBox ID="TextBox13" runat="server" Width="60" /> 至 <asp:TextBox ID="TextBox14" runat="server" Width="60" /></td>
                <td colspan="4"><asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" /></td>
            </tr>
        </table>
        <table class="grid">
            <asp:Repeater ID="repeater" runat="server">
                <HeaderTemplate>
                    <tr>
                        <th>入库单号</th><th>入库日期</th><th>供货单位</th><th>库房</th><th>销售对</th><th>进货类型</th><th>品名</th><th>规格</th><th>材质</th>
                        <th>单位</th><th>钢号</th><th>数量</th><th>原发重量</th><th>实收重量</th><th>单价</th><th>金额</th>
                    </tr>
                </HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("jhcode") %></td><td><%# Eval("rkdate", "{0:yyyy-MM-dd}") %></td><td><%# GetSupplierName() %></td><td><%# GetWarehouseName() %></td>
                        <td><%# GetSalesDeptName() %></td><td><%# Getjhtype() %></td><td><%# Eval("pmmc") %></td><td><%# Eval("guige") %></td><td><%# Eval("caizhi") %></td>
                        <td><%# Eval("danw") %></td><td><%# Eval("ganghao") %></td>
                        <td><asp:Label ID="lblZhongl" runat="server" Text='<%# Eval("zhongl") %>' /></td>
                        <td><asp:Label ID="lblYuanfa" runat="server" Text='<%# Eval("yuanfa") %>' /></td>
                        <td><asp:Label ID="lblShishou" runat="server" Text='<%# Eval("shishou") %>' /></td>
                        <td><%# Eval("danjia") %></td>
                        <td><asp:Label ID="lblHeji" runat="server" Text='<%# Eval("heji") %>' /></td>
                    </tr>
                </ItemTemplate>
                <FooterTemplate>
                    <tr class="total">
                        <td colspan="11">合计</td>
                        <td><%# GetTotal("lblZhongl") %></td><td><%# GetTotal("lblYuanfa") %></td><td><%# GetTotal("lblShishou") %></td><td></td><td><%# GetTotal("lblHeji") %></td>
                    </tr>
                </FooterTemplate>
            </asp:Repeater>
        </table>
    </form>
</body>
</html>
