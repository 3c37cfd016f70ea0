<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="kfwhlist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.kfwh.DeveloperListPage" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>库房维护</title>
    <style type="text/css">
        body { font: 13px sans-serif; }
        table.grid { border-collapse: collapse; }
        table.grid th, table.grid td { border: 1px solid #99bbe8; padding: 3px 6px; }
        table.grid th { background: #dfe8f6; }
    </style>
    <script type="text/javascript" src="/Admin/list.js"></script>
</head>
<body>
    <form id="fm1" runat="server">
        <h3>库房维护</h3>
        <p>
            <asp:Button ID="Button1" runat="server" Text="新增" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="删除" OnClick="Button2_Click" OnClientClick="return confirm('确定删除选中的库房吗？');" />
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="还没有信息！">
            <Columns>
                <asp:BoundField DataField="kfmc" HeaderText="库房名称" />
                <asp:BoundField DataField="kfdm" HeaderText="库房代码" />
                <asp:BoundField DataField="kfdz" HeaderText="地址" />
                <asp:BoundField DataField="ssdk" HeaderText="所属地块" />
                <asp:BoundField DataField="zt" HeaderText="状态" />
                <asp:BoundField DataField="xszt" HeaderText="销售状态" />
                <asp:TemplateField HeaderText="保管人员">
                    <ItemTemplate><%# string.Join(" ", new[] { Eval("bgry1"), Eval("bgry2"), Eval("bgry3"), Eval("bgry4"), Eval("bgry5"), Eval("bgry6") }) %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="sm" HeaderText="说明" />
                <asp:TemplateField>
                    <HeaderTemplate>操作 <input type="checkbox" name="blogall" id="blogall" onclick="checkAll(this, 'ppdelid')" /></HeaderTemplate>
                    <ItemTemplate><%# GetActionHtml() %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
    </form>
</body>
</html>
