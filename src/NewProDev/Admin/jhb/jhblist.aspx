<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="jhblist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.jhb.jhblist" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>入库单</title>
    <style type="text/css">
        body { font: 13px sans-serif; }
        table.grid { border-collapse: collapse; }
        table.grid th, table.grid td { border: 1px solid #99bbe8; padding: 3px 6px; }
        table.grid th { background: #dfe8f6; }
    </style>
    <script type="text/javascript" src="/Admin/list.js"></script>
</head>
<body>
    <form id="MainForm" runat="server">
        <h3>入库单</h3>
        <p>
            关键字（供货单位/入库单号/运单号）：<asp:TextBox ID="TextBox2" runat="server" />
            <asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" />
            <asp:Button ID="Button1" runat="server" Text="新增" OnClick="Button1_Click" />
            <a href="bbtjlist.aspx">入库统计</a>
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="还没有信息！">
            <Columns>
                <asp:BoundField DataField="jhcode" HeaderText="入库单号" />
                <asp:BoundField DataField="rkdate" HeaderText="入库日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateField HeaderText="供货单位"><ItemTemplate><%# GetCustomerName() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="库房"><ItemTemplate><%# GetWarehouseName() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="进货类型"><ItemTemplate><%# Getjhtype() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="销售对"><ItemTemplate><%# GetSalesUnitName() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="支付方式"><ItemTemplate><%# GetPaymentMethodName() %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="ydcode" HeaderText="运单号" />
                <asp:BoundField DataField="shul" HeaderText="数量" />
                <asp:BoundField DataField="zhongl" HeaderText="原发重量" />
                <asp:BoundField DataField="shishou" HeaderText="实收重量" />
                <asp:BoundField DataField="heji" HeaderText="金额" />
                <asp:BoundField DataField="caozr" HeaderText="操作员" />
                <asp:TemplateField HeaderText="审核"><ItemTemplate><%# GetAuditStatus() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate>操作 <input type="checkbox" name="blogall" id="blogall" onclick="checkAll(this, 'ppdelid')" /></HeaderTemplate>
                    <ItemTemplate><%# GetOperationHtml() %><%# Cptype() %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
    </form>
</body>
</html>
