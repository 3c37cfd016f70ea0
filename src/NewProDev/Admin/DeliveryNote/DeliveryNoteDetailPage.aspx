<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeliveryNoteDetailPage.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.DeliveryNote.DeliveryNoteDetailPage" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>发货单打印</title>
    <style>
        body { font-family: sans-serif; font-size: 13px; width: 900px; margin: 10px auto; }
        h2 { text-align: center; margin: 4px 0 10px; }
        table { border-collapse: collapse; width: 100%; }
        table.info td { padding: 3px 6px; }
        table.lines th, table.lines td { border: 1px solid #333; padding: 3px 6px; text-align: center; }
        .logos img { max-height: 60px; margin-right: 10px; }
        @media print { .noprint { display: none; } }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <div class="logos">
            <% if (!string.IsNullOrEmpty(SalesCompanyImage)) { %><img src="<%: SalesCompanyImage %>" alt="" /><% } %>
            <% if (!string.IsNullOrEmpty(CustomerImage)) { %><img src="<%: CustomerImage %>" alt="" /><% } %>
        </div>
        <h2><%: SalesCompany %> 发货单</h2>
        <table class="info">
            <tr>
                <td>订单号：<%: ddcode %></td>
                <td>合同号：<%: htcode %></td>
                <td>开票日期：<%: kpdate %></td>
            </tr>
            <tr>
                <td>客户：<%: CustomerName %></td>
                <td>工程名称：<%: xmname %></td>
                <td>库房：<%: WarehouseName %></td>
            </tr>
            <tr>
                <td>提货方式：<%: DeliveryMethod %></td>
                <td>结算方式：<%: SettlementMethod %></td>
                <td>运输：<%: yunssm %></td>
            </tr>
            <tr>
                <td>收货人：<%: Consignee %></td>
                <td>送货地点：<%: shadd %></td>
                <td>车号：<%: checode %></td>
            </tr>
        </table>
        <table class="lines">
            <tr><th>序号</th><th>品名编码</th><th>品名</th><th>规格</th><th>材质</th><th>产地</th><th>计量方式</th><th>数量</th><th>重量（吨）</th></tr>
            <asp:Repeater ID="repeater" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Container.ItemIndex + 1 %></td>
                        <td><%# Eval("pmbm") %></td>
                        <td><%# Eval("pmmc") %></td>
                        <td><%# Eval("guige") %></td>
                        <td><%# Eval("caizhi") %></td>
                        <td><%# getchandi() %></td>
                        <td><%# GetWeighingMode() %></td>
                        <td><%# Eval("shul") %></td>
                        <td><%# Eval("zhongl") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
            <tr><td colspan="7">合计</td><td><%= SumQuantityAndWeight("1") %></td><td><%= SumQuantityAndWeight("0") %></td></tr>
        </table>
        <table class="info">
            <tr>
                <td>备注：<%: Remark %></td>
            </tr>
            <tr>
                <td>制单：<%: OperatorName %></td>
                <td>签收人：<%: Signer %></td>
                <td>提货人签字：</td>
            </tr>
        </table>
        <p class="noprint"><input type="button" value="打印" onclick="window.print()" /></p>
    </form>
</body>
</html>
