<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PlanWzAdd.aspx.cs" Inherits="NewProDev.Admin.Plan.PlanWzAdd" %>
<%@ Register Assembly="Stubs" Namespace="FineUIPro" TagPrefix="f" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>物资计划 - 添加物资</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowHeader="false">
            <f:Panel ID="topPanel" runat="server" ShowHeader="false">
                <f:TextBox ID="txtValue" runat="server" Label="物资编码/名称/型号" EmptyText="至少输入两个字" PostBackOnEnter="true" />
                <f:Button ID="btnSelect" runat="server" Text="查询" OnClick="btnSelect_Click" />
            </f:Panel>
            <f:Panel ID="Panel2" runat="server" ShowHeader="false">
                <f:NumberBox ID="txtNum" runat="server" Label="数量" NoNegative="true" />
                <f:Button ID="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" />
            </f:Panel>
            <f:Panel ID="panelLeftRegion" runat="server" Title="物资">
                <f:RadioButtonList ID="RadioButtonList1" runat="server" />
            </f:Panel>
        </f:Panel>
    </form>
</body>
</html>
