<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProductListPage.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.ProductWarehouse.ProductListPage" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>品名维护</title>
    <style type="text/css">
        body { font: 13px sans-serif; }
        table.grid { border-collapse: collapse; }
        table.grid th, table.grid td { border: 1px solid #99bbe8; padding: 3px 6px; }
        table.grid th { background: #dfe8f6; }
    </style>
    <script type="text/javascript" src="/Admin/list.js"></script>
</head>
<body>
    <form id="fm1" runat="server" enctype="multipart/form-data">
        <h3>品名维护</h3>
        <p>
            关键字(产地/品名/拼音) <asp:TextBox ID="TextBox2" runat="server" />
            <asp:Button ID="Button3" runat="server" Text="查询" OnClick="Button3_Click" />
            <asp:Button ID="Button1" runat="server" Text="新增" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="删除" OnClick="Button2_Click" OnClientClick="return confirm('确定删除选中的品名吗？');" />
        </p>
        <p>
            导入Excel(.xls，第一行为表头，列依次为：产地、品名、规格、材质、计量备注、单位、品级、小类、大类、直径、每件数量、每件重量、是否网价(0/1)、厚度、宽度、长度、捆尺寸上、捆尺寸下、工艺、钢牌号、标准、出厂状态、计量说明(0理论/1过磅))
            <asp:FileUpload ID="FileUpload1" runat="server" />
            <asp:Button ID="Button4" runat="server" Text="导入" OnClick="Button4_Click" />
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="还没有信息！">
            <Columns>
                <asp:BoundField DataField="pmbm" HeaderText="品名编码" />
                <asp:BoundField DataField="chandi" HeaderText="产地" />
                <asp:BoundField DataField="pmmc" HeaderText="品名" />
                <asp:BoundField DataField="pymc" HeaderText="拼音码" />
                <asp:BoundField DataField="guige" HeaderText="规格" />
                <asp:BoundField DataField="caizhi" HeaderText="材质" />
                <asp:BoundField DataField="danwei" HeaderText="单位" />
                <asp:BoundField DataField="pinjism" HeaderText="品级" />
                <asp:BoundField DataField="xiaoleib" HeaderText="小类" />
                <asp:BoundField DataField="dalei" HeaderText="大类" />
                <asp:BoundField DataField="meijianzhongl" HeaderText="每件重量" DataFormatString="{0:0.000}" />
                <asp:TemplateField HeaderText="网价"><ItemTemplate><%# YesNoLabel() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate>操作 <input type="checkbox" name="blogall" id="blogall" onclick="checkAll(this, 'ppdelid')" /></HeaderTemplate>
                    <ItemTemplate><%# ActionLinks() %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
    </form>
</body>
</html>
