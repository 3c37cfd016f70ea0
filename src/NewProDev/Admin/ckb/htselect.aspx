<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="htselect.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.ckb.htselect" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>选择合同</title>
    <style type="text/css">
        body { font: 13px sans-serif; }
        table.grid { border-collapse: collapse; }
        table.grid th, table.grid td { border: 1px solid #99bbe8; padding: 3px 6px; }
        table.grid th { background: #dfe8f6; }
    </style>
    <script type="text/javascript">
        function pick(htbh) {
            if (window.opener && window.opener.pickContract) window.opener.pickContract(htbh);
            window.close();
        }
    </script>
</head>
<body>
    <form id="fm1" runat="server">
        <p>
            合同编号：<asp:TextBox ID="TextBox2" runat="server" />
            <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" EmptyDataText="还没有信息！">
            <Columns>
                <asp:TemplateField HeaderText="选择"><ItemTemplate><a href="javascript:void(0)" data-htbh="<%# Server.HtmlEncode(Eval("htbh") + "") %>" onclick="pick(this.getAttribute('data-htbh'))">选择</a></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="htbh" HeaderText="合同编号" />
                <asp:BoundField DataField="NewsID" HeaderText="序号" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
