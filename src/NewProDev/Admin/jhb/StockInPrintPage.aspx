<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StockInPrintPage.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.jhb.StockInPrintPage" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>入库单打印</title>
    <style type="text/css">
        body { font: 13px sans-serif; }
        table.grid { border-collapse: collapse; width: 100%; }
        table.grid th, table.grid td { border: 1px solid #000; padding: 3px 5px; }
        @media print { .noprint { display: none; } }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <p class="noprint"><input type="button" value="打印" onclick="window.print()" /> <a href="javascript:history.back()">返回</a></p>
        <h2 style="text-align:center">示例公司 入库单</h2>
        <table style="width:100%">
            <tr>
                <td>入库单号：<%= jhcode %></td>
                <td>库房：<%= WarehouseName %></td>
                <td>供货单位：<%= PurchaseSite %></td>
                <td>联系电话：<%= ContactPhone %></td>
                <td><%= RecordId %></td>
            </tr>
        </table>
        <table class="grid">
            <tr>
                <th>品名</th><th>规格</th><th>材质</th><th>品级</th><th>产地</th><th>单位</th><th>每件数量</th><th>数量</th>
                <th>原发重量</th><th>实收重量</th><th>单价</th><th>金额</th><th>钢号</th><th>炉号</th><th>备注</th>
            </tr>
            <asp:Repeater ID="repeater" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("pmmc") %></td><td><%# Eval("guige") %></td><td><%# Eval("caizhi") %></td><td><%# Getpinji() %></td>
                        <td><%# Eval("chandi") %></td><td><%# Eval("danw") %></td><td><%# Eval("meijshul") %></td><td><%# Eval("zhongl") %></td>
                        <td><%# Eval("yuanfa") %></td><td><%# Eval("shishou") %></td><td><%# Eval("danjia") %></td><td><%# Eval("heji") %></td>
                        <td><%# Eval("ganghao") %></td><td><%# Eval("luhao") %></td><td><%# Eval("bz") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
            <tr>
                <td colspan="6">合计</td><td><%= Getshul() %></td><td><%= Getzhongl() %></td><td colspan="3"></td><td><%= Getheji() %></td><td colspan="3"></td>
            </tr>
        </table>
        <p>制单：　　　　　　仓管：　　　　　　审核：</p>
    </form>
</body>
</html>
