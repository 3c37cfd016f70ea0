<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pmselct.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.ckb.pmselct" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>选择品名</title>
    <style type="text/css">
        body { font: 13px sans-serif; }
        table.grid { border-collapse: collapse; }
        table.grid th, table.grid td { border: 1px solid #99bbe8; padding: 3px 6px; }
        table.grid th { background: #dfe8f6; }
    </style>
    <script type="text/javascript">
        function pick(id) {
            if (window.opener && window.opener.pickProduct) window.opener.pickProduct(id);
            window.close();
        }
    </script>
</head>
<body>
    <form id="fm1" runat="server">
        <p>
            品名/品级/规格/材质：<asp:TextBox ID="TextBox2" runat="server" />
            <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" EmptyDataText="还没有信息！">
            <Columns>
                <asp:TemplateField HeaderText="选择"><ItemTemplate><a href="javascript:pick(<%# Eval("id") %>)">选择</a></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="pmmc" HeaderText="品名" />
                <asp:BoundField DataField="pmbm" HeaderText="品名编码" />
                <asp:BoundField DataField="guige" HeaderText="规格" />
                <asp:BoundField DataField="caizhi" HeaderText="材质" />
                <asp:BoundField DataField="chandi" HeaderText="产地" />
                <asp:TemplateField HeaderText="单位"><ItemTemplate><%# Container.DataItem is Maticsoft.Model.Inventory ? Eval("danw") : Eval("danwei") %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="品级"><ItemTemplate><%# GetGradeByCode(Eval("pmbm") + "") %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="每件重量"><ItemTemplate><%# GetWeightByCode(Eval("pmbm") + "") %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="剩余数量"><ItemTemplate><%# GetshulByLx() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="剩余吨位"><ItemTemplate><%# GetshulByZl() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="单价"><ItemTemplate><%# GetSalesPrice() %></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="40" OnPageChanging="AspNetPager1_PageChanging" />
    </form>
</body>
</html>
