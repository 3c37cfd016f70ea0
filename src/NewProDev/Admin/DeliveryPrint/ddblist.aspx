<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ddblist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.DeliveryPrint.ddblist" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <meta charset="utf-8" />
    <title>订单列表</title>
    <style>
        body { font-size: 13px; font-family: sans-serif; }
        table.grid { border-collapse: collapse; margin-top: 8px; }
        table.grid th, table.grid td { border: 1px solid #999; padding: 3px 6px; white-space: nowrap; }
        table.grid th { background: #e8eef4; }
    </style>
    <script type="text/javascript" src="/Admin/list.js"></script>
    <script type="text/javascript">
        var c;
    </script>
</head>
<body>
    <form id="MainForm" runat="server">
        <div>
            关键字（客户/订单号/合同号）：<asp:TextBox ID="TextBox2" runat="server" />
            库房：<asp:DropDownList ID="DropDownList2" runat="server" />
            <asp:Button ID="btnSaveClass" runat="server" Text="搜索" OnClick="ImageButton2_Click" />
            <asp:Button ID="Button1" runat="server" Text="新增订单" OnClick="Button1_Click" />
        </div>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" GridLines="None"
            OnRowDataBound="GridView1_RowDataBound" ShowHeaderWhenEmpty="true" EmptyDataText="没有订单">
            <Columns>
                <asp:BoundField DataField="ddcode" HeaderText="订单号" />
                <asp:BoundField DataField="kpdate" HeaderText="开票日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateField HeaderText="提货单位"><ItemTemplate><%# GetCustomerName() %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="htcode" HeaderText="合同编码" />
                <asp:TemplateField HeaderText="库房"><ItemTemplate><%# Getthd() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="销售部门"><ItemTemplate><%# GetSalesOrgName() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="欠款部门"><ItemTemplate><%# GetRequestDeptName() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="付款方式"><ItemTemplate><%# GetPaymentMethodName() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="提货方式"><ItemTemplate><%# Getthfs() %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="shul" HeaderText="数量" />
                <asp:BoundField DataField="sjdw" HeaderText="吨位" />
                <asp:BoundField DataField="jine" HeaderText="金额" DataFormatString="{0:0.00}" />
                <asp:BoundField DataField="caozr" HeaderText="操作员" />
                <asp:TemplateField HeaderText="打印">
                    <ItemTemplate>
                        <a href='OrderPrint.aspx?id=<%# Eval("id") %>' target="_blank">订单</a>
                        <a href='DeliveryPrintPage.aspx?id=<%# Eval("id") %>' target="_blank">发货单</a><%# Cptype() %>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate>操作 <input type="checkbox" id="blogall" name="blogall" onclick="checkAll(this, 'ppdelid')" /></HeaderTemplate>
                    <ItemTemplate><%# BuildRowActions() %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
    </form>
</body>
</html>
