<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pypklist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.pypk.pypklist" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>盘盈盘亏</title>
    <script type="text/javascript" src="/Admin/list.js"></script>
</head>
<body>
    <form id="ContentForm" runat="server">
        <h3>盘盈盘亏</h3>
        <p>单号/类型 <asp:TextBox ID="TextBox2" runat="server" />
            <asp:Button ID="Button3" runat="server" Text="查询" OnClick="Button3_Click" />
            <asp:Button ID="Button1" runat="server" Text="新增" OnClick="Button1_Click" />
            <label><input type="checkbox" id="blogall" onclick="checkAll(this)" />全选</label>
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="还没有信息！">
            <Columns>
                <asp:BoundField DataField="pycode" HeaderText="单号" />
                <asp:BoundField DataField="pypktype" HeaderText="类型" />
                <asp:BoundField DataField="rq" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateField HeaderText="库房"><ItemTemplate><%# GetStorageName() %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="shul" HeaderText="数量" />
                <asp:BoundField DataField="zhongl" HeaderText="重量" />
                <asp:TemplateField HeaderText="审核"><ItemTemplate><%# GetCheckStatus() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作"><ItemTemplate><%# BuildActionLinks() %></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
    </form>
</body>
</html>
