<%@ Page Language="C#" AutoEventWireup="true" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>主页</title>
</head>
<body>
    <p>当前用户：<%= Server.HtmlEncode(Convert.ToString(Session["username"])) %></p>
    <ul id="modules">
        <!-- kfwh -->
        <li><a href="kfwh/kfwhlist.aspx">库房维护</a></li>
        <!-- ProductWarehouse -->
        <li><a href="ProductWarehouse/ProductListPage.aspx">品名维护</a></li>
        <li><a href="ProductWarehouse/ProductSavePage.aspx" onclick="window.open(this.href, 'pmadd', 'width=900,height=700'); return false;">新增品名</a></li>
        <!-- kcb -->
        <li><a href="kcb/kcblist.aspx">库存查询</a></li>
        <!-- Customers -->
        <li><a href="Customers/khgllist.aspx">客户管理</a></li>
        <li><a href="Customers/CustomerSavePage.aspx">新增客户</a></li>
        <li><a href="Customers/CreditLimitList.aspx">客户信用额度</a></li>
        <li><a href="Customers/CustomerBatchEditPage.aspx">客户批量改名</a></li>
        <!-- jhb -->
        <li><a href="jhb/jhblist.aspx">入库单</a></li>
        <li><a href="jhb/bbtjlist.aspx">入库统计</a></li>
        <!-- ckb -->
        <li><a href="ckb/ckblist.aspx">出库单</a></li>
        <li><a href="ckb/cktjlist.aspx">出库统计</a></li>
        <!-- DeliveryPrint -->
        <li><a href="DeliveryPrint/ddblist.aspx">订单管理</a></li>
        <li><a href="DeliveryPrint/ddbedit.aspx">订单录入</a></li>
        <li><a href="DeliveryPrint/OrderStatisticsList.aspx">订单明细统计</a></li>
        <!-- DeliveryNote -->
        <li><a href="DeliveryNote/fhblist.aspx">分货</a></li>
        <li><a href="DeliveryNote/ShipmentStatsPage.aspx">发货明细统计</a></li>
        <!-- wlfh -->
        <li><a href="wlfh/wlfhlist.aspx">分配车辆</a></li>
        <li><a href="wlfh/wlzclist.aspx">装车确认</a></li>
        <li><a href="wlfh/zctjlist.aspx">装车统计</a></li>
        <!-- StockTransfer -->
        <li><a href="StockTransfer/zkblist.aspx">转库单</a></li>
        <li><a href="StockTransfer/TransferStatisticsPage.aspx">转库统计</a></li>
        <!-- pypk -->
        <li><a href="pypk/pypklist.aspx">盘盈盘亏</a></li>
        <li><a href="pypk/pypytjlist.aspx">盘盈盘亏统计</a></li>
        <!-- rckjetz -->
        <li><a href="rckjetz/rckjetzlist.aspx">应收让差</a></li>
        <li><a href="rckjetz/StockDetailListPage.aspx">应收让差统计</a></li>
        <!-- jgb -->
        <li><a href="jgb/jgblist.aspx">价格表维护</a></li>
        <!-- jzrwh -->
        <li><a href="jzrwh/jzrwhlist.aspx">结转日维护</a></li>
        <!-- Payments -->
        <li><a href="Payments/jhfkblist.aspx">进货付款</a></li>
        <li><a href="Payments/PaymentDetailList.aspx">付款明细</a></li>
        <!-- xsskb -->
        <li><a href="xsskb/xsskblist.aspx">销售收款</a></li>
        <li><a href="xsskb/xssktjlist.aspx">销售收款统计</a></li>
        <!-- Plan -->
        <li>计划号 <input id="planid" size="6" /> <a href="Plan/PlanWzAdd.aspx" onclick="var id = document.getElementById('planid').value; if (!/^\d+$/.test(id)) { alert('请输入计划号'); return false; } window.open(this.href + '?plan_id=' + id, 'planwz', 'width=900,height=700'); return false;">计划物资</a></li>
        <li><a href="../common/themes.aspx">界面主题</a></li>
    </ul>
</body>
</html>
