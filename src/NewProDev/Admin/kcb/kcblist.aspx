<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="kcblist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.kcb.kcblist" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>库存查询</title>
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
        <h3>库存查询</h3>
        <p>
            库房 <asp:DropDownList ID="DropDownList1" runat="server" />
            单位 <asp:TextBox ID="TextBox2" runat="server" Width="60" />
            品名 <asp:TextBox ID="TextBox5" runat="server" Width="100" />
            规格 <asp:TextBox ID="TextBox6" runat="server" Width="100" />
            钢号 <asp:TextBox ID="TextBox3" runat="server" Width="100" />
            <asp:TextBox ID="TextBox1" runat="server" Visible="false" />
            <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="还没有信息！">
            <Columns>
                <asp:TemplateField HeaderText="库房"><ItemTemplate><%# GetWarehouseName() %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="pmbm" HeaderText="品名编码" />
                <asp:BoundField DataField="pmmc" HeaderText="品名" />
                <asp:BoundField DataField="guige" HeaderText="规格" />
                <asp:BoundField DataField="caizhi" HeaderText="材质" />
                <asp:BoundField DataField="chandi" HeaderText="产地" />
                <asp:TemplateField HeaderText="品级"><ItemTemplate><%# GetPinJi() %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="danw" HeaderText="单位" />
                <asp:BoundField DataField="shul" HeaderText="数量" />
                <asp:BoundField DataField="sjzl" HeaderText="实际重量" DataFormatString="{0:0.0000}" />
                <asp:BoundField DataField="ganghao" HeaderText="钢号" />
                <asp:BoundField DataField="luhao" HeaderText="炉号" />
                <asp:BoundField DataField="ssgs" HeaderText="所属公司" />
                <asp:TemplateField>
                    <HeaderTemplate><input type="checkbox" name="blogall" id="blogall" onclick="checkAll(this, 'ppdelid')" /></HeaderTemplate>
                    <ItemTemplate><%# GetActionHtml() %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
    </form>
</body>
</html>
