<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TransferPrintPage.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.StockTransfer.TransferPrintPage" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>转库单打印</title>
    <style type="text/css">
        body { font-size: 13px; font-family: sans-serif; }
        h2 { text-align: center; margin: 6px 0; }
        .info { width: 100%; margin-bottom: 6px; }
        .grid { border-collapse: collapse; width: 100%; }
        .grid th, .grid td { border: 1px solid #000; padding: 3px 4px; }
        .num { text-align: right; }
        @media print { .noprint { display: none; } }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <h2><%= Server.HtmlEncode(Company) %> 转库单</h2>
        <table class="info">
            <tr>
                <td>转库单号：<%= Server.HtmlEncode(zkcode) %></td>
                <td>转库日期：<%= TransferDate %></td>
                <td>出库库房：<%= Server.HtmlEncode(FromUnitName) %></td>
                <td>入库库房：<%= Server.HtmlEncode(ToUnitName) %></td>
            </tr>
        </table>
        <asp:Repeater ID="repeater" runat="server">
            <HeaderTemplate>
                <table class="grid">
                    <tr><th>序号</th><th>品名编码</th><th>转出品名</th><th>规格</th><th>材质</th><th>产地</th><th>转入品名</th><th>转入规格</th><th>转入材质</th><th>件重</th><th>数量</th><th>吨位</th><th>单价</th><th>金额</th><th>备注</th></tr>
            </HeaderTemplate>
            <ItemTemplate>
                    <tr><td><%# Container.ItemIndex + 1 %></td><td><%# Eval("pmbm") %></td><td><%# Eval("pmmc") %></td><td><%# Eval("guige") %></td><td><%# Eval("caizhi") %></td><td><%# Eval("chandi") %></td><td><%# Eval("zrpmmc") %></td><td><%# Eval("zrguige") %></td><td><%# Eval("zrcaizhi") %></td><td class="num"><%# Eval("yzhongl") %></td><td class="num"><%# Eval("shul") %></td><td class="num"><%# Eval("chukdunw") %></td><td class="num"><%# Eval("danj") %></td><td class="num"><%# Eval("heji") %></td><td><%# Eval("beiz") %></td></tr>
            </ItemTemplate>
            <FooterTemplate>
                    <tr><td colspan="10">合计</td><td class="num"><%= Getshul() %></td><td class="num"><%= Getzhongl() %></td><td colspan="3"></td></tr>
                </table>
            </FooterTemplate>
        </asp:Repeater>
        <p>制单：____________　　出库：____________　　入库：____________</p>
        <p class="noprint"><input type="button" value="打印" onclick="window.print()" /></p>
    </form>
</body>
</html>
