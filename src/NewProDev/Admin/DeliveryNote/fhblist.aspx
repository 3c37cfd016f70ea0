<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="fhblist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.DeliveryNote.fhblist" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>分货 - 订单列表</title>
    <style>
        body { font-family: sans-serif; font-size: 13px; }
        table.grid { border-collapse: collapse; margin-top: 8px; }
        table.grid th, table.grid td { border: 1px solid #bbb; padding: 3px 6px; }
        table.grid th { background: #eef3f8; }
    </style>
    <script type="text/javascript" src="/Admin/list.js"></script>
    <script>
        var c;
    </script>
</head>
<body>
    <form id="MainForm" runat="server">
        <h3>分货：订单列表</h3>
        <div>
            关键字（客户/订单号/合同号）：<asp:TextBox ID="TextBox2" runat="server" />
            库房：<asp:DropDownList ID="DropDownList2" runat="server" />
            <asp:Button ID="btnSaveClass" runat="server" Text="搜索" OnClick="ImageButton2_Click" />
        </div>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="还没有信息！">
            <Columns>
                <asp:BoundField DataField="ddcode" HeaderText="订单号" />
                <asp:BoundField DataField="htcode" HeaderText="合同号" />
                <asp:TemplateField HeaderText="客户"><ItemTemplate><%# GetCustomerShortName() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="库房"><ItemTemplate><%# Getthd() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="销售部"><ItemTemplate><%# GetSalesmanCodeForShipment() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="付款方式"><ItemTemplate><%# GetPaymentMethodName() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="提货方式"><ItemTemplate><%# Getthfs() %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="shul" HeaderText="数量" />
                <asp:BoundField DataField="sjdw" HeaderText="吨位" />
                <asp:BoundField DataField="yfshul" HeaderText="已分数量" />
                <asp:BoundField DataField="yfzhongl" HeaderText="已分重量" />
                <asp:BoundField DataField="syshul" HeaderText="剩余数量" />
                <asp:BoundField DataField="syzhongl" HeaderText="剩余重量" />
                <asp:TemplateField>
                    <HeaderTemplate>操作 <input type="checkbox" id="blogall" name="blogall" onclick="checkAll(this)" /></HeaderTemplate>
                    <ItemTemplate><%# BuildActionLinks() %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging"
            FirstPageText="首页" PrevPageText="上一页" NextPageText="下一页" LastPageText="尾页" NumericButtonCount="10" />
    </form>
</body>
</html>
