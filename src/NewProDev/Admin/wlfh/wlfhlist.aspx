<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="wlfhlist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.wlfh.DispatchListPage" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>分配车辆</title>
    <style type="text/css">
        body { font-size: 13px; font-family: sans-serif; }
        table.grid { border-collapse: collapse; }
        table.grid th, table.grid td { border: 1px solid #bbb; padding: 3px 6px; }
        table.grid th { background: #e8eef7; }
        .pager-link, .pager-current, .pager-disabled { margin-right: 6px; }
    </style>
    <script type="text/javascript" src="/Admin/list.js"></script>
    <script type="text/javascript">
        var c;
    </script>
</head>
<body>
    <form id="fm1" runat="server">
        <h3>发货单 - 分配车辆</h3>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:BoundField DataField="fhcode" HeaderText="发货单号" />
                <asp:BoundField DataField="ddcode" HeaderText="订单号" />
                <asp:BoundField DataField="htcode" HeaderText="合同编码" />
                <asp:BoundField DataField="fhdate" HeaderText="发货日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="pmmc" HeaderText="品名规格" />
                <asp:BoundField DataField="yfshul" HeaderText="数量" DataFormatString="{0:0.00}" />
                <asp:BoundField DataField="yfdw" HeaderText="重量" DataFormatString="{0:0.0000}" />
                <asp:BoundField DataField="checode" HeaderText="车号" />
                <asp:BoundField DataField="siji" HeaderText="司机" />
                <asp:TemplateField HeaderText="状态">
                    <ItemTemplate><%# GetStatusText() %><%# Cptype() %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><input type="checkbox" id="blogall" name="blogall" onclick="checkAll(this)" /> 操作</HeaderTemplate>
                    <ItemTemplate><%# GetOperations() %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
            <EmptyDataTemplate>还没有信息！</EmptyDataTemplate>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" FirstPageText="首页" PrevPageText="上一页" NextPageText="下一页" LastPageText="尾页" OnPageChanging="AspNetPager1_PageChanging" />
    </form>
</body>
</html>
