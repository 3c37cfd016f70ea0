<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pmselct.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.pypk.pmselct" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>选择品名</title>
    <script type="text/javascript">
        // Hands the picked product to the gain/loss document that opened this window.
        function pick(a) {
            if (window.opener && window.opener.addProduct) {
                window.opener.addProduct({ ProductCode: a.getAttribute('data-pmbm'), ProductName: a.getAttribute('data-pmmc'), guige: a.getAttribute('data-guige'),
                    caizhi: a.getAttribute('data-caizhi'), chandi: a.getAttribute('data-chandi'), yzhongl: a.getAttribute('data-yzhongl') });
            }
            window.close();
        }
    </script>
</head>
<body>
    <form id="MainForm" runat="server">
        <h3>选择品名</h3>
        <p>关键字 <asp:TextBox ID="TextBox2" runat="server" />
            <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" EmptyDataText="还没有信息！">
            <Columns>
                <asp:TemplateField HeaderText="选择"><ItemTemplate><a href="javascript:void(0)" onclick="pick(this)" data-pmbm='<%# Eval("pmbm") %>' data-pmmc='<%# Eval("pmmc") %>' data-guige='<%# Eval("guige") %>' data-caizhi='<%# Eval("caizhi") %>' data-chandi='<%# Eval("chandi") %>' data-yzhongl='<%# Eval("meijianzhongl") %>'>选择</a></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="pmbm" HeaderText="品名编码" />
                <asp:BoundField DataField="pmmc" HeaderText="品名" />
                <asp:BoundField DataField="guige" HeaderText="规格" />
                <asp:BoundField DataField="caizhi" HeaderText="材质" />
                <asp:BoundField DataField="chandi" HeaderText="产地" />
                <asp:BoundField DataField="meijianzhongl" HeaderText="件重" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
