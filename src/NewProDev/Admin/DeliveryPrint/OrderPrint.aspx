<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrderPrint.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.DeliveryPrint.OrderPrint" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>订单打印</title>
    <style>
        body { font-size: 13px; font-family: sans-serif; width: 900px; margin: 10px auto; }
        h2 { text-align: center; }
        table.grid { border-collapse: collapse; width: 100%; }
        table.grid th, table.grid td { border: 1px solid #333; padding: 3px 6px; }
        .info span { display: inline-block; margin-right: 30px; }
        @media print { .noprint { display: none; } }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订 单</h2>
        <div class="info">
            <span>订单号：<%: ckcode %></span>
            <span>日期：<%: OrderDate %></span>
            <span>客户：<%: CustomerName %></span>
            <span>授信类型：<%: CustomerType %></span>
            <span>项目经理编码：<%: ycode %></span>
        </div>
        <table class="grid">
            <tr><th>序号</th><th>品名</th><th>规格</th><th>材质</th><th>产地</th><th>单位</th><th>数量</th><th>吨位</th><th>单价</th><th>金额</th></tr>
            <asp:Repeater ID="repeater" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Container.ItemIndex + 1 %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("pmmc")) %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("guige")) %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("caizhi")) %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("chandi")) %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("danw")) %></td>
                        <td><%# Eval("shul", "{0:0.00}") %></td>
                        <td><%# Eval("xsdw", "{0:0.0000}") %></td>
                        <td><%# Eval("dxsdj", "{0:0.00}") %></td>
                        <td><%# Eval("hjje", "{0:0.00}") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
            <tr><td colspan="6">合计</td><td><%= Getshul() %></td><td><%= Getzhongl() %></td><td></td><td><%= Getheji() %></td></tr>
        </table>
        <p>备注：<%: Remark %></p>
        <p class="noprint"><input type="button" value="打印" onclick="window.print()" /></p>
    </form>
</body>
</html>
