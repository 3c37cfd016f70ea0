<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CreditLimitList.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.Customers.CreditLimitList" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>客户信用额度</title>
    <style type="text/css">
        body { font: 13px sans-serif; } table.grid { border-collapse: collapse; width: 100%; }
        table.grid th, table.grid td { border: 1px solid #bbb; padding: 3px 6px; } table.grid th { background: #eef3f8; }
    </style>
    <script type="text/javascript" src="/Admin/list.js"></script>
</head>
<body>
    <form id="MainForm" runat="server">
        <h3>客户信用额度</h3>
        <p>
            关键字：<asp:TextBox ID="TextBox2" runat="server" />
            <asp:CheckBox ID="ReceivedCheckBox" runat="server" Text="应收" />
            <asp:CheckBox ID="PaidCheckBox" runat="server" Text="应付" />
            <asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" />
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" EmptyDataText="没有找到客户。" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:BoundField DataField="khjc" HeaderText="客户简称" />
                <asp:BoundField DataField="khqc" HeaderText="客户全称" />
                <asp:BoundField DataField="ssqy" HeaderText="所属区域" />
                <asp:BoundField DataField="sjdw" HeaderText="上级单位" />
                <asp:BoundField DataField="lxr" HeaderText="联系人" />
                <asp:BoundField DataField="lxdh" HeaderText="联系电话" />
                <asp:BoundField DataField="ysbs" HeaderText="应收" />
                <asp:BoundField DataField="yfbs" HeaderText="应付" />
                <asp:BoundField DataField="sxje" HeaderText="授信金额" DataFormatString="{0:0.00}" />
                <asp:BoundField DataField="sxtype" HeaderText="授信类型" />
                <asp:TemplateField>
                    <HeaderTemplate>操作 <input type="checkbox" name="blogall" onclick="checkAll(this, 'ppdelid')" />全选</HeaderTemplate>
                    <ItemTemplate><%# RenderActions() %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
    </form>
</body>
</html>
