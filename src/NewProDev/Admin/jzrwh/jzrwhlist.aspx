<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="jzrwhlist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.jzrwh.SettlementListPage" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>结转日维护</title>
    <script type="text/javascript" src="/Admin/list.js"></script>
</head>
<body>
    <form id="fm1" runat="server">
        <h3>结转日维护</h3>
        <p>
            <asp:Button ID="Button1" runat="server" Text="新增" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="删除" OnClick="Button2_Click" OnClientClick="return confirm('确定删除选中的记录吗？');" />
            <label><input type="checkbox" id="blogall" onclick="checkAll(this)" />全选</label>
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="还没有信息！">
            <Columns>
                <asp:BoundField DataField="jzsm" HeaderText="结转说明" />
                <asp:BoundField DataField="yjr" HeaderText="结转日" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate><%# GetActionHtml() %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
    </form>
</body>
</html>
