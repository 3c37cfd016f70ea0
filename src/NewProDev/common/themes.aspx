<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="themes.aspx.cs" Inherits="NewProDev.common.themes" %>
<%@ Register Assembly="Stubs" Namespace="FineUIPro" TagPrefix="f" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>主题</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <p>界面主题：默认</p>
    </form>
</body>
</html>
