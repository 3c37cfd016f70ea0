<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StockProductSelectPage.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.StockTransfer.StockProductSelectPage" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>选择库存品名</title>
    <style type="text/css">
        body { font-size: 13px; font-family: sans-serif; }
        .grid { border-collapse: collapse; width: 100%; }
        .grid th, .grid td { border: 1px solid #bcd; padding: 3px 5px; }
        .grid th { background: #e8f0f8; }
    </style>
    <script type="text/javascript">
        // Hands the chosen stock row (kcb id) to zkbedit and closes the popup.
        function pick(id) {
            if (window.opener && window.opener.pickSource) window.opener.pickSource(id);
            window.close();
        }
    </script>
</head>
<body>
    <form id="MainForm" runat="server">
        <div>
            品名/品级/规格/材质：<asp:TextBox ID="TextBox2" runat="server" />
            <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
        </div>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" EmptyDataText="该库房没有库存">
            <Columns>
                <asp:BoundField DataField="pmbm" HeaderText="品名编码" />
                <asp:BoundField DataField="pmmc" HeaderText="品名" />
                <asp:BoundField DataField="guige" HeaderText="规格" />
                <asp:BoundField DataField="caizhi" HeaderText="材质" />
                <asp:BoundField DataField="chandi" HeaderText="产地" />
                <asp:BoundField DataField="pinji" HeaderText="品级" />
                <asp:TemplateField HeaderText="牌号"><ItemTemplate><%# GetGradeByCode(Eval("pmbm").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="件重"><ItemTemplate><%# GetWeightByCode(Eval("pmbm").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="shul" HeaderText="库存数量" />
                <asp:BoundField DataField="sjzl" HeaderText="库存重量" />
                <asp:TemplateField HeaderText="选择"><ItemTemplate><a href="javascript:void(0)" onclick="pick(<%# Eval("id") %>)">选择</a></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
    </form>
</body>
</html>
