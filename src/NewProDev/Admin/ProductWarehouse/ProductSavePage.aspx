<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProductSavePage.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.ProductWarehouse.ProductSavePage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>新增品名</title>
    <style type="text/css">
        body { font: 13px sans-serif; }
        table.form td { padding: 3px 6px; }
        table.form td.label { text-align: right; background: #dfe8f6; }
    </style>
    <script type="text/javascript" src="/js/node_modules/jquery/dist/jquery.min.js"></script>
    <script type="text/javascript" src="pmwh.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>新增品名</h3>
        <table class="form">
            <tr><td class="label">品名编码</td><td><asp:TextBox ID="TextBox1" runat="server" ReadOnly="true" /></td>
                <td class="label">产地</td><td><asp:TextBox ID="TextBox2" runat="server" /><asp:TextBox ID="TextBox8" runat="server" /></td></tr>
            <tr><td class="label">品名</td><td><asp:TextBox ID="TextBox3" runat="server" /><asp:TextBox ID="TextBox9" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox3" ErrorMessage="请填写品名" Display="Dynamic" ForeColor="Red" /></td>
                <td class="label">拼音码</td><td><asp:TextBox ID="TextBox4" runat="server" /></td></tr>
            <tr><td class="label">规格</td><td><asp:TextBox ID="TextBox5" runat="server" /><asp:TextBox ID="TextBox10" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TextBox5" ErrorMessage="请填写规格" Display="Dynamic" ForeColor="Red" /></td>
                <td class="label">计量备注</td><td><asp:TextBox ID="TextBox27" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TextBox27" ErrorMessage="请填写计量备注" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td class="label">单位</td><td>
                <asp:DropDownList ID="DropDownList1" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>吨</asp:ListItem><asp:ListItem>件</asp:ListItem><asp:ListItem>支</asp:ListItem>
                    <asp:ListItem>根</asp:ListItem><asp:ListItem>张</asp:ListItem><asp:ListItem>卷</asp:ListItem><asp:ListItem>米</asp:ListItem>
                </asp:DropDownList></td>
                <td class="label">材质</td><td><asp:TextBox ID="TextBox7" runat="server" /><asp:TextBox ID="TextBox11" runat="server" /></td></tr>
            <tr><td class="label">品级</td><td>
                <asp:DropDownList ID="DropDownList2" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>一级</asp:ListItem><asp:ListItem>二级</asp:ListItem><asp:ListItem>三级</asp:ListItem><asp:ListItem>正品</asp:ListItem><asp:ListItem>次品</asp:ListItem><asp:ListItem>协议品</asp:ListItem>
                </asp:DropDownList></td>
                <td class="label">小类</td><td>
                <asp:DropDownList ID="DropDownList3" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>螺纹钢</asp:ListItem><asp:ListItem>盘螺</asp:ListItem><asp:ListItem>线材</asp:ListItem>
                    <asp:ListItem>圆钢</asp:ListItem><asp:ListItem>角钢</asp:ListItem><asp:ListItem>槽钢</asp:ListItem><asp:ListItem>工字钢</asp:ListItem>
                    <asp:ListItem>H型钢</asp:ListItem><asp:ListItem>钢板</asp:ListItem><asp:ListItem>钢管</asp:ListItem><asp:ListItem>其他</asp:ListItem>
                </asp:DropDownList></td></tr>
            <tr><td class="label">大类</td><td>
                <asp:DropDownList ID="DropDownList4" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>建材</asp:ListItem><asp:ListItem>型材</asp:ListItem>
                    <asp:ListItem>板材</asp:ListItem><asp:ListItem>管材</asp:ListItem><asp:ListItem>其他</asp:ListItem>
                </asp:DropDownList></td>
                <td class="label">直径</td><td><asp:TextBox ID="TextBox12" runat="server" />
                <asp:RangeValidator ID="changdu0" runat="server" ControlToValidate="TextBox12" Type="Integer" MinimumValue="0" MaximumValue="999999999" ErrorMessage="请填整数" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td class="label">每件数量</td><td><asp:TextBox ID="TextBox13" runat="server" />
                <asp:RangeValidator ID="changdu7" runat="server" ControlToValidate="TextBox13" Type="Integer" MinimumValue="0" MaximumValue="999999999" ErrorMessage="请填整数" Display="Dynamic" ForeColor="Red" /></td>
                <td class="label">每件重量</td><td><asp:TextBox ID="TextBox14" runat="server" />
                <asp:RangeValidator ID="changdu6" runat="server" ControlToValidate="TextBox14" Type="Double" MinimumValue="0" MaximumValue="999999999" ErrorMessage="请填数字" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td class="label">是否网价</td><td>
                <asp:DropDownList ID="DropDownList5" runat="server">
                    <asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem>
                </asp:DropDownList></td>
                <td class="label">厚度</td><td><asp:TextBox ID="TextBox17" runat="server" />
                <asp:RangeValidator ID="changdu5" runat="server" ControlToValidate="TextBox17" Type="Double" MinimumValue="0" MaximumValue="999999999" ErrorMessage="请填数字" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td class="label">宽度</td><td><asp:TextBox ID="TextBox18" runat="server" />
                <asp:RangeValidator ID="changdu2" runat="server" ControlToValidate="TextBox18" Type="Double" MinimumValue="0" MaximumValue="999999999" ErrorMessage="请填数字" Display="Dynamic" ForeColor="Red" /></td>
                <td class="label">长度</td><td><asp:TextBox ID="TextBox6" runat="server" />
                <asp:RangeValidator ID="changdu" runat="server" ControlToValidate="TextBox6" Type="Double" MinimumValue="0" MaximumValue="999999999" ErrorMessage="请填数字" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td class="label">捆尺寸上</td><td><asp:TextBox ID="TextBox20" runat="server" />
                <asp:RangeValidator ID="changdu4" runat="server" ControlToValidate="TextBox20" Type="Double" MinimumValue="0" MaximumValue="999999999" ErrorMessage="请填数字" Display="Dynamic" ForeColor="Red" /></td>
                <td class="label">捆尺寸下</td><td><asp:TextBox ID="TextBox21" runat="server" />
                <asp:RangeValidator ID="changdu3" runat="server" ControlToValidate="TextBox21" Type="Double" MinimumValue="0" MaximumValue="999999999" ErrorMessage="请填数字" Display="Dynamic" ForeColor="Red" /></td></tr>
            <tr><td class="label">工艺</td><td><asp:TextBox ID="TextBox22" runat="server" /></td>
                <td class="label">钢牌号</td><td><asp:TextBox ID="TextBox23" runat="server" /></td></tr>
            <tr><td class="label">标准</td><td><asp:TextBox ID="TextBox24" runat="server" /></td>
                <td class="label">出厂状态</td><td><asp:TextBox ID="TextBox25" runat="server" /></td></tr>
            <tr><td class="label">计量说明</td><td>
                <asp:DropDownList ID="DropDownList6" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem Value="0">理论</asp:ListItem><asp:ListItem Value="1">过磅</asp:ListItem>
                </asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="DropDownList6" ErrorMessage="请选择计量说明" Display="Dynamic" ForeColor="Red" /></td>
                <td></td><td><asp:Button ID="btnSaveClass" runat="server" Text="保存" OnClick="btnSaveClass_Click" /></td></tr>
        </table>
    </form>
    <script type="text/javascript">
        pinyinPreview('ProductSavePage.aspx', '<%= TextBox3.ClientID %>', '<%= TextBox5.ClientID %>', '<%= TextBox4.ClientID %>');
    </script>
</body>
</html>
