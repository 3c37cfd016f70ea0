<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="xsskblist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.xsskb.xsskblist" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>销售收款</title>
    <script type="text/javascript" src="/Admin/list.js"></script>
</head>
<body>
    <form id="fm1" runat="server">
        <h3>销售收款</h3>
        <p>关键字 <asp:TextBox ID="TextBox2" runat="server" />
            <asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" />
            <asp:Button ID="Button1" runat="server" Text="新增" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="删除" OnClick="Button2_Click" OnClientClick="return confirm('确定删除选中的记录吗？');" />
            <label><input type="checkbox" id="blogall" onclick="checkAll(this)" />全选</label>
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="还没有信息！">
            <Columns>
                <asp:BoundField DataField="khdwmc" HeaderText="客户" />
                <asp:BoundField DataField="htcode" HeaderText="合同编号" />
                <asp:BoundField DataField="rq" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="shishoujine" HeaderText="实收金额" DataFormatString="{0:0.00}" />
                <asp:BoundField DataField="youhuijine" HeaderText="优惠金额" DataFormatString="{0:0.00}" />
                <asp:TemplateField HeaderText="付款方式"><ItemTemplate><%# GetPaymentMethodLabel() %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="hkry" HeaderText="回款人员" />
                <asp:TemplateField HeaderText="销售部"><ItemTemplate><%# GetSalesUnitLabel() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="审核"><ItemTemplate><%# GetAuditStatusText() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作"><ItemTemplate><%# GetActionLinks() %></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
    </form>
</body>
</html>
