<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="fhd.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.ckb.ShipmentReceiptPage" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>发货单打印</title>
    <style type="text/css">
        body { font: 13px sans-serif; }
        table.grid { border-collapse: collapse; width: 100%; }
        table.grid th, table.grid td { border: 1px solid #000; padding: 3px 5px; }
        table.info td { padding: 2px 10px 2px 0; }
        img.logo { max-height: 60px; }
        @media print { .noprint { display: none; } }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <p class="noprint"><input type="button" value="打印" onclick="window.print()" /> <a href="javascript:history.back()">返回</a></p>
        <h2 style="text-align:center"><% if (!string.IsNullOrEmpty(SalesOrgImage)) { %><img class="logo" src="<%= SalesOrgImage %>" alt="" /> <% } %><%= SalesOrgId %> 发货单</h2>
        <table class="info" style="width:100%">
            <tr>
                <td>出库单号：<%= ddcode %></td>
                <td>开票日期：<%= kpdate %></td>
                <td>库房：<%= WarehouseName %></td>
                <td>合同编码：<%= htcode %></td>
            </tr>
            <tr>
                <td>提货单位：<%= CustomerName %></td>
                <td>提货方式：<%= DeliveryMode %></td>
                <td>结算方式：<%= SettlementMode %></td>
                <td>工程名称：<%= xmname %></td>
            </tr>
            <tr>
                <td>收货人：<%= Receiver %></td>
                <td>送货地点：<%= shadd %></td>
                <td>运输单号：<%= yunssm %></td>
                <td>运输卡号：<%= TransportCardNo %></td>
            </tr>
        </table>
        <table class="grid">
            <tr>
                <th>序号</th><th>品名</th><th>规格</th><th>材质</th><th>产地</th><th>单位</th><th>数量</th><th>吨位</th><th>单价</th><th>金额</th><th>计量方式</th>
            </tr>
            <asp:Repeater ID="repeater" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Container.ItemIndex + 1 %></td><td><%# Eval("pmmc") %></td><td><%# Eval("guige") %></td><td><%# Eval("caizhi") %></td>
                        <td><%# getchandi() %></td><td><%# Eval("danw") %></td><td><%# Eval("shul") %></td><td><%# Eval("xsdw") %></td>
                        <td><%# Eval("dxsdj") %></td><td><%# Eval("hjje") %></td><td><%# GetWeighingModeText() %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
            <tr>
                <td colspan="6">合计</td><td><%= GetTotalsText("1") %></td><td><%= GetTotalsText("2") %></td><td></td><td><%= GetTotalsText("3") %></td><td></td>
            </tr>
            <tr>
                <td colspan="11">金额大写：<%= ConvertToUppercase(Convert.ToDecimal(GetTotalsText("3"))) %></td>
            </tr>
        </table>
        <p>备注：<%= Remark %>　车号：<%= checode %></p>
        <p>制单：<%= Creator %>　　　发货人：<%= Deliverer %>　　　提货人签字：　　　　　　<% if (!string.IsNullOrEmpty(CustomerImage)) { %><img class="logo" src="<%= CustomerImage %>" alt="" /><% } %></p>
    </form>
</body>
</html>
