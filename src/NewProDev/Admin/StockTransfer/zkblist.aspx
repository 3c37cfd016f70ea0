<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="zkblist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.StockTransfer.zkblist" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>转库单列表</title>
    <style type="text/css">
        body { font-size: 13px; font-family: sans-serif; }
        .grid { border-collapse: collapse; width: 100%; }
        .grid th, .grid td { border: 1px solid #bcd; padding: 3px 5px; }
        .grid th { background: #e8f0f8; }
        .pager-link, .pager-current, .pager-disabled { margin: 0 3px; }
    </style>
    <script type="text/javascript" src="/Admin/list.js"></script>
</head>
<body>
    <form id="MainForm" runat="server">
        <h3>转库单列表</h3>
        <div>
            关键字（公司/单号）：<asp:TextBox ID="TextBox2" runat="server" />
            库房：<asp:DropDownList ID="DropDownList2" runat="server" />
            <asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" />
            <asp:Button ID="Button1" runat="server" Text="新增转库单" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="删除所选" OnClick="Button2_Click" OnClientClick="return confirm('确定删除所选转库单？');" />
        </div>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="没有转库单">
            <Columns>
                <asp:BoundField DataField="zkcode" HeaderText="转库单号" />
                <asp:BoundField DataField="zkdate" HeaderText="转库日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="ckgs" HeaderText="出库公司" />
                <asp:TemplateField HeaderText="出库库房"><ItemTemplate><%# GetWarehouseName() %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="rkgs" HeaderText="入库公司" />
                <asp:TemplateField HeaderText="入库库房"><ItemTemplate><%# GetInWarehouseName() %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="ywjbr" HeaderText="经办人" />
                <asp:BoundField DataField="shul" HeaderText="总数量" />
                <asp:BoundField DataField="dunw" HeaderText="总吨位" />
                <asp:BoundField DataField="heji" HeaderText="总金额" />
                <asp:BoundField DataField="caozr" HeaderText="操作人" />
                <asp:TemplateField HeaderText="审核"><ItemTemplate><%# GetAuditStatusText() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="打印"><ItemTemplate><a href='TransferPrintPage.aspx?id=<%# Eval("id") %>' target="_blank">打印</a></ItemTemplate></asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><input type="checkbox" id="blogall" name="blogall" onclick="checkAll(this)" />全选 操作</HeaderTemplate>
                    <ItemTemplate><%# BuildActionLinks() %><%# Cptype() %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
    </form>
</body>
</html>
