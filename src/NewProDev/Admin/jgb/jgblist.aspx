<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="jgblist.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.jgb.jgblist" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>价格表维护</title>
    <script type="text/javascript" src="/Admin/list.js"></script>
</head>
<body>
    <form id="fm1" runat="server">
        <h3>价格表维护</h3>
        <p>模版 <asp:DropDownList ID="DropDownList3" runat="server" />
            <asp:Button ID="Button1" runat="server" Text="加载模版" OnClick="Button1_Click" />
            区域 <asp:DropDownList ID="DropDownList1" runat="server" />
            <asp:Button ID="Button2" runat="server" Text="绑定价格表" OnClick="Button2_Click" />
        </p>
        <p>品名 <asp:TextBox ID="TextBox12" runat="server" Width="80px" />
            规格 <asp:TextBox ID="TextBox5" runat="server" Width="60px" />
            材质 <asp:TextBox ID="TextBox6" runat="server" Width="60px" />
            牌号 <asp:TextBox ID="TextBox7" runat="server" Width="60px" />
            直径 <asp:TextBox ID="TextBox1" runat="server" Width="40px" />-<asp:TextBox ID="TextBox4" runat="server" Width="40px" />
            市场价 <asp:TextBox ID="TextBox2" runat="server" Width="60px" />
            <asp:Button ID="Button9" runat="server" Text="查询" OnClick="Button9_Click" />
        </p>
        <p>服务费 <asp:TextBox ID="TextBox8" runat="server" Width="60px" />
            <asp:RangeValidator ID="R1" runat="server" ControlToValidate="TextBox8" Type="Double" MinimumValue="-99999999" MaximumValue="99999999" ErrorMessage="请输入数字" ValidationGroup="wj" Display="Dynamic" />
            <asp:Button ID="Button6" runat="server" Text="修改服务费" OnClick="Button6_Click" ValidationGroup="wj" />
            市场价 <asp:TextBox ID="TextBox10" runat="server" Width="60px" />
            <asp:RangeValidator ID="R2" runat="server" ControlToValidate="TextBox10" Type="Double" MinimumValue="-99999999" MaximumValue="99999999" ErrorMessage="请输入数字" ValidationGroup="jsj" Display="Dynamic" />
            <asp:Button ID="Button5" runat="server" Text="修改市场价" OnClick="Button5_Click" ValidationGroup="jsj" />
            板带数目 <asp:DropDownList ID="DropDownList2" runat="server">
                <asp:ListItem Value="1">1</asp:ListItem>
                <asp:ListItem Value="2">2</asp:ListItem>
                <asp:ListItem Value="3">3</asp:ListItem>
                <asp:ListItem Value="4">4</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="Button4" runat="server" Text="修改板带数目" OnClick="Button4_Click" />
        </p>
        <p>库存 <asp:TextBox ID="TextBox3" runat="server" Width="60px" />
            <asp:RangeValidator ID="R3" runat="server" ControlToValidate="TextBox3" Type="Integer" MinimumValue="-99999999" MaximumValue="99999999" ErrorMessage="请输入整数" ValidationGroup="kc" Display="Dynamic" />
            <asp:Button ID="Button7" runat="server" Text="修改库存" OnClick="Button7_Click" ValidationGroup="kc" />
            执行日期 <asp:TextBox ID="TextBox11" runat="server" Width="90px" placeholder="yyyy-MM-dd" />
            <asp:Button ID="Button3" runat="server" Text="执行日期" OnClick="Button3_Click" />
            <asp:Button ID="Button8" runat="server" Text="生成价格表" OnClick="Button8_Click" />
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input type="checkbox" id="blogall" onclick="checkAll(this)" /></HeaderTemplate>
                    <ItemTemplate><%# CaoZuo() %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="原价格表ID">
                    <ItemTemplate><asp:TextBox ID="pid" runat="server" Width="40px" Text='<%# Eval("pid") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="价格表编码">
                    <ItemTemplate><asp:TextBox ID="rqbm" runat="server" Width="150px" Text='<%# Eval("rqbm") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="厂商">
                    <ItemTemplate><asp:TextBox ID="pymc" runat="server" Width="70px" Text='<%# Eval("pymc") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="牌号">
                    <ItemTemplate><asp:TextBox ID="pinjism" runat="server" Width="70px" Text='<%# Eval("pinjism") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="品名">
                    <ItemTemplate><asp:TextBox ID="mc" runat="server" Width="90px" Text='<%# Eval("mc") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="品名编码">
                    <ItemTemplate><asp:TextBox ID="pmbm" runat="server" Width="110px" Text='<%# Eval("pmbm") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="规格">
                    <ItemTemplate><asp:TextBox ID="guige" runat="server" Width="70px" Text='<%# Eval("guige") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="材质">
                    <ItemTemplate><asp:TextBox ID="caizhi" runat="server" Width="70px" Text='<%# Eval("caizhi") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="市场价">
                    <ItemTemplate><asp:TextBox ID="jsj" runat="server" Width="70px" Text='<%# Eval("jsj") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="服务费">
                    <ItemTemplate><asp:TextBox ID="wj" runat="server" Width="60px" Text='<%# Eval("wj") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="库存">
                    <ItemTemplate><asp:TextBox ID="kc" runat="server" Width="50px" Text='<%# Eval("kc") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="板带数目">
                    <ItemTemplate><asp:TextBox ID="bdsm" runat="server" Width="50px" Text='<%# Eval("bdsm") %>' /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
