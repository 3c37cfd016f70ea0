<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="rckjetzlist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.rckjetz.rckjetzlist" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>应收让差</title>
    <script type="text/javascript" src="/Admin/list.js"></script>
</head>
<body>
    <form id="MainForm" runat="server">
        <h3>应收让差</h3>
        <p>客户/合同 <asp:TextBox ID="TextBox2" runat="server" />
            <asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" />
            <asp:Button ID="Button1" runat="server" Text="新增" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="删除" OnClick="Button2_Click" OnClientClick="return confirm('确定删除选中的记录吗？');" />
            <label><input type="checkbox" id="blogall" onclick="checkAll(this)" />全选</label>
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="还没有信息！">
            <Columns>
                <asp:BoundField DataField="rq" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="thdwmc" HeaderText="客户" />
                <asp:BoundField DataField="htcode" HeaderText="合同号" />
                <asp:BoundField DataField="dcode" HeaderText="单号" />
                <asp:BoundField DataField="jine" HeaderText="金额" DataFormatString="{0:0.00}" />
                <asp:BoundField DataField="fx" HeaderText="方向" />
                <asp:TemplateField HeaderText="销售部"><ItemTemplate><%# GetSalesUnitName() %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="gsmc" HeaderText="公司" />
                <asp:BoundField DataField="lb" HeaderText="类别" />
                <asp:TemplateField HeaderText="审核"><ItemTemplate><%# GetAuditStatus() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作"><ItemTemplate><%# GetOperationLinks() %></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
    </form>
</body>
</html>
