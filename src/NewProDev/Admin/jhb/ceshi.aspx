<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ceshi.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.jhb.ceshi" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>测试表格</title>
    <style type="text/css">
        body { font: 13px sans-serif; }
        table.grid { border-collapse: collapse; }
        table.grid th, table.grid td { border: 1px solid #99bbe8; padding: 3px 6px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <h3>测试表格</h3>
        <asp:DataGrid ID="dgItems" runat="server" AutoGenerateColumns="false" CssClass="grid">
            <HeaderStyle BackColor="#dfe8f6" Font-Bold="true" />
            <Columns>
                <asp:TemplateColumn HeaderText="序号"><ItemTemplate><%# Eval("Serial") %></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="名称"><ItemTemplate><asp:TextBox ID="txtName" runat="server" Text='<%# Eval("Name") %>' /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="数量"><ItemTemplate><asp:TextBox ID="txtQuantity" runat="server" Text='<%# Eval("Quantity") %>' /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" /></ItemTemplate></asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
        <asp:HiddenField ID="hfRowData" runat="server" />
        <p>
            <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
            <asp:Label ID="lblMessage" runat="server" ForeColor="Green" />
        </p>
    </form>
</body>
</html>
