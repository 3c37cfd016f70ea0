<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TransferStatisticsPage.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.StockTransfer.TransferStatisticsPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>转库统计</title>
    <style type="text/css">
        body { font-size: 13px; font-family: sans-serif; }
        .grid { border-collapse: collapse; width: 100%; margin-top: 8px; }
        .grid th, .grid td { border: 1px solid #bcd; padding: 3px 5px; }
        .grid th { background: #e8f0f8; }
        .num { text-align: right; }
        .filters input[type=text] { width: 90px; }
    </style>
</head>
<body>
    <form id="MainForm" runat="server">
        <h3>转库统计</h3>
        <div class="filters">
            转库日期：<asp:TextBox ID="TextBox2" runat="server" /> 至 <asp:TextBox ID="TextBox1" runat="server" />
            库房：<asp:DropDownList ID="DropDownList1" runat="server" />
            品名：<asp:TextBox ID="TextBox5" runat="server" />
            规格：<asp:TextBox ID="TextBox6" runat="server" />
            <br />
            数量：<asp:TextBox ID="TextBox11" runat="server" /> 至 <asp:TextBox ID="TextBox12" runat="server" />
            吨位：<asp:TextBox ID="TextBox13" runat="server" /> 至 <asp:TextBox ID="TextBox14" runat="server" />
            <asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" />
        </div>
        <asp:Repeater ID="repeater" runat="server">
            <HeaderTemplate>
                <table class="grid">
                    <tr><th>转库单号</th><th>转库日期</th><th>出库公司</th><th>出库库房</th><th>入库公司</th><th>入库库房</th><th>转出品名</th><th>规格</th><th>材质</th><th>转入品名</th><th>转入规格</th><th>数量</th><th>吨位</th><th>单价</th><th>金额</th><th>操作人</th></tr>
            </HeaderTemplate>
            <ItemTemplate>
                    <tr><td><%# Eval("zkcode") %></td><td><%# Eval("zkdate", "{0:yyyy-MM-dd}") %></td><td><%# Eval("ckgs") %></td><td><%# GetFromWarehouseName() %></td><td><%# Eval("rkgs") %></td><td><%# GetToWarehouseName() %></td><td><%# Eval("pmmc") %></td><td><%# Eval("guige") %></td><td><%# Eval("caizhi") %></td><td><%# Eval("zrpmmc") %></td><td><%# Eval("zrguige") %></td>
                        <td class="num"><asp:Label ID="lblShul" runat="server" Text='<%# Eval("shul") %>' /></td>
                        <td class="num"><asp:Label ID="lblDunw" runat="server" Text='<%# Eval("chukdunw") %>' /></td>
                        <td class="num"><%# Eval("danj") %></td>
                        <td class="num"><asp:Label ID="lblHeji" runat="server" Text='<%# Eval("heji") %>' /></td>
                        <td><%# Eval("caozr") %></td></tr>
            </ItemTemplate>
            <FooterTemplate>
                    <tr><td colspan="11">合计</td><td class="num"><%# GetTotal("lblShul") %></td><td class="num"><%# GetTotal("lblDunw") %></td><td></td><td class="num"><%# GetTotal("lblHeji") %></td><td></td></tr>
                </table>
            </FooterTemplate>
        </asp:Repeater>
    </form>
</body>
</html>
