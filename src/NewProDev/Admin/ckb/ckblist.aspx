<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ckblist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.ckb.ckblist" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>出库单</title>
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
        <h3>出库单</h3>
        <p>
            关键字（提货单位/出库单号/合同编码）：<asp:TextBox ID="TextBox2" runat="server" />
            库房：<asp:DropDownList ID="DropDownList2" runat="server" />
            <asp:Button ID="btnSaveClass" runat="server" Text="查询" OnClick="ImageButton2_Click" />
            <asp:Button ID="Button1" runat="server" Text="新增" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="删除" OnClick="Button2_Click" OnClientClick="return confirm('确定删除选中的出库单吗？');" />
            <a href="cktjlist.aspx">出库统计</a>
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="还没有信息！">
            <Columns>
                <asp:BoundField DataField="ckcode" HeaderText="出库单号" />
                <asp:BoundField DataField="kpdate" HeaderText="开票日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateField HeaderText="提货单位"><ItemTemplate><%# GetCustomerName() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="库房"><ItemTemplate><%# Getthd() %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="htcode" HeaderText="合同编码" />
                <asp:TemplateField HeaderText="销售对"><ItemTemplate><%# GetSalesName() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="欠款部门"><ItemTemplate><%# GetDebtDeptName() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="付款方式"><ItemTemplate><%# GetPaymentMethod() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="出库类型"><ItemTemplate><%# Getckfs() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="提货方式"><ItemTemplate><%# Getthfs() %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="shul" HeaderText="数量" />
                <asp:BoundField DataField="sjdw" HeaderText="实际吨位" />
                <asp:BoundField DataField="jine" HeaderText="金额" />
                <asp:BoundField DataField="caozr" HeaderText="操作员" />
                <asp:TemplateField HeaderText="审核"><ItemTemplate><%# GetAuditStatus() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="打印"><ItemTemplate><a href="fhd.aspx?id=<%# Eval("id") %>" target="_blank">发货单</a> <a href="pjdy.aspx?id=<%# Eval("id") %>" target="_blank">票据</a></ItemTemplate></asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate>操作 <input type="checkbox" name="blogall" id="blogall" onclick="checkAll(this, 'ppdelid')" /></HeaderTemplate>
                    <ItemTemplate><%# GetOperations() %><%# Cptype() %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
    </form>
</body>
</html>
