<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeliveryPrintPage.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.DeliveryPrint.DeliveryPrintPage" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>发货单打印</title>
    <style>
        body { font-size: 13px; font-family: sans-serif; width: 960px; margin: 10px auto; }
        h2 { text-align: center; margin: 4px; }
        table.grid { border-collapse: collapse; width: 100%; }
        table.grid th, table.grid td { border: 1px solid #333; padding: 3px 6px; }
        table.info td { padding: 2px 10px 2px 0; }
        .logo { height: 50px; }
        @media print { .noprint { display: none; } }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <% if (!string.IsNullOrEmpty(SalesAreaImage)) { %><img class="logo" src="<%: SalesAreaImage %>" alt="" /><% } %>
            <% if (!string.IsNullOrEmpty(CustomerImage)) { %><img class="logo" src="<%: CustomerImage %>" alt="" style="float:right" /><% } %>
        </div>
        <h2><%: SalesArea %> 发货单</h2>
        <table class="info">
            <tr><td>订单号：<%: ddcode %></td><td>开票日期：<%: kpdate %></td><td>库房：<%: Warehouse %></td><td>合同编码：<%: htcode %></td></tr>
            <tr><td>客户编码：<%: CustomerCode %></td><td>客户名称：<%: CustomerName %></td><td>提货方式：<%: DeliveryMethod %></td><td>结算方式：<%: SettlementMethod %></td></tr>
            <tr><td>工程名称：<%: xmname %></td><td>收货人：<%: Consignee %></td><td>送货地点：<%: shadd %></td><td>运输说明：<%: yunssm %></td></tr>
            <tr><td>车号：<%: checode %></td><td>驾驶卡号：<%: DriverLicense %></td><td colspan="2">备注：<%: Remark %></td></tr>
        </table>
        <table class="grid">
            <tr><th>序号</th><th>品名</th><th>规格</th><th>材质</th><th>产地</th><th>计量方式</th><th>单位</th><th>数量</th><th>吨位</th><th>单价</th><th>金额</th></tr>
            <asp:Repeater ID="repeater" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Container.ItemIndex + 1 %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("pmmc")) %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("guige")) %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("caizhi")) %></td>
                        <td><%# HttpUtility.HtmlEncode(getchandi()) %></td>
                        <td><%# GetWeighingMode() %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("danw")) %></td>
                        <td><%# Eval("shul", "{0:0.00}") %></td>
                        <td><%# Eval("xsdw", "{0:0.0000}") %></td>
                        <td><%# Eval("dxsdj", "{0:0.00}") %></td>
                        <td><%# Eval("hjje", "{0:0.00}") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
            <tr><td colspan="7">合计</td><td><%= SumDetailsByType("1") %></td><td><%= SumDetailsByType("2") %></td><td></td><td><%= SumDetailsByType("3") %></td></tr>
            <tr><td colspan="11">金额大写：<%= ConvertToUppercase(decimal.Parse(SumDetailsByType("3"))) %></td></tr>
        </table>
        <table class="info">
            <tr><td>制单：<%: Operator %></td><td>收货人签字：<%: Receiver %></td></tr>
        </table>
        <p class="noprint"><input type="button" value="打印" onclick="window.print()" /></p>
    </form>
</body>
</html>
