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
        <!-- ProductWarehouse -->
        <!-- kcb -->
        <!-- Customers -->
        <!-- jhb -->
        <!-- ckb -->
        <!-- DeliveryPrint -->
        <!-- DeliveryNote -->
        <!-- wlfh -->
        <!-- StockTransfer -->
        <!-- pypk -->
        <!-- rckjetz -->
        <!-- jgb -->
        <!-- jzrwh -->
        <!-- Payments -->
        <!-- xsskb -->
        <!-- Plan -->
    </ul>
</body>
</html>
