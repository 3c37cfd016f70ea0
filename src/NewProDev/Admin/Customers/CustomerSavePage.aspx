<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CustomerSavePage.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.Customers.CustomerSavePage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>新增客户</title>
    <link rel="stylesheet" href="/js/node_modules/jquery-ui/dist/themes/base/jquery-ui.min.css" />
    <script type="text/javascript" src="/js/node_modules/jquery/dist/jquery.min.js"></script>
    <script type="text/javascript" src="/js/node_modules/jquery-ui/dist/jquery-ui.min.js"></script>
    <script type="text/javascript" src="customer.js"></script>
    <style type="text/css">
        body { font: 13px sans-serif; } table.form td { padding: 3px 6px; } table.form td.l { text-align: right; background: #eef3f8; }
        .req { color: red; } #upimgPreview { max-height: 80px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <h3>新增客户 <a href="khgllist.aspx">客户列表</a></h3>
        <table class="form">
            <tr>
                <td class="l">所属区域</td><td><asp:DropDownList ID="DropDownList1" runat="server" /></td>
                <td class="l">状态</td><td><asp:DropDownList ID="DropDownList2" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>正常</asp:ListItem><asp:ListItem>停用</asp:ListItem></asp:DropDownList></td>
            </tr>
            <tr>
                <td class="l">价格表区域</td><td><asp:DropDownList ID="DropDownList3" runat="server" /></td>
                <td class="l">税目</td><td><asp:DropDownList ID="DropDownList6" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>含税</asp:ListItem><asp:ListItem>不含税</asp:ListItem></asp:DropDownList></td>
            </tr>
            <tr>
                <td class="l">客户简称</td><td><asp:TextBox ID="TextBox2" runat="server" />
                    <asp:TextBox ID="TextBox14" runat="server" style="display:none" /></td>
                <td class="l">上级单位</td><td><asp:DropDownList ID="DropDownList17" runat="server" /></td>
            </tr>
            <tr>
                <td class="l">业务员</td><td><asp:DropDownList ID="DropDownList16" runat="server" /></td>
                <td class="l">客户级别</td><td><asp:DropDownList ID="DropDownList4" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>普通客户</asp:ListItem><asp:ListItem>协议客户</asp:ListItem><asp:ListItem>VIP客户</asp:ListItem></asp:DropDownList></td>
            </tr>
            <tr>
                <td class="l">授信金额</td><td><asp:TextBox ID="TextBox5" runat="server" /></td>
                <td class="l">拼音简码</td><td><asp:TextBox ID="TextBox6" runat="server" /></td>
            </tr>
            <tr>
                <td class="l">联系电话</td><td><asp:TextBox ID="TextBox7" runat="server" /></td>
                <td class="l">联系人</td><td><asp:TextBox ID="TextBox8" runat="server" /></td>
            </tr>
            <tr>
                <td class="l">开户行</td><td><asp:TextBox ID="TextBox9" runat="server" /></td>
                <td class="l">行号</td><td><asp:TextBox ID="TextBox10" runat="server" /></td>
            </tr>
            <tr>
                <td class="l">客户全称</td><td><asp:TextBox ID="TextBox11" runat="server" /></td>
                <td class="l">地址</td><td><asp:TextBox ID="TextBox12" runat="server" /></td>
            </tr>
            <tr>
                <td class="l">邮编</td><td><asp:TextBox ID="TextBox13" runat="server" /></td>
                <td class="l">客户类型</td><td><asp:DropDownList ID="DropDownList5" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>企业</asp:ListItem><asp:ListItem>个人</asp:ListItem></asp:DropDownList></td>
            </tr>
            <tr>
                <td class="l">单位标识</td><td><asp:DropDownList ID="DropDownList7" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:DropDownList></td>
                <td class="l">物流标识</td><td><asp:DropDownList ID="DropDownList8" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:DropDownList></td>
            </tr>
            <tr>
                <td class="l">应收</td><td><asp:DropDownList ID="DropDownList9" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:DropDownList></td>
                <td class="l">应付</td><td><asp:DropDownList ID="DropDownList10" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:DropDownList></td>
            </tr>
            <tr>
                <td class="l">销项标识</td><td><asp:DropDownList ID="DropDownList11" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:DropDownList></td>
                <td class="l">进项标识</td><td><asp:DropDownList ID="DropDownList12" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:DropDownList></td>
            </tr>
            <tr>
                <td class="l">类别</td><td><asp:DropDownList ID="DropDownList13" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>客户</asp:ListItem><asp:ListItem>供应商</asp:ListItem><asp:ListItem>客户及供应商</asp:ListItem></asp:DropDownList></td>
                <td class="l">账期天数</td><td><asp:TextBox ID="TextBox1" runat="server" /></td>
            </tr>
            <tr>
                <td class="l">客户性质</td><td><asp:DropDownList ID="DropDownList14" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>国有</asp:ListItem><asp:ListItem>民营</asp:ListItem><asp:ListItem>个体</asp:ListItem></asp:DropDownList></td>
                <td class="l">管理人员分配</td><td><asp:DropDownList ID="DropDownList15" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>已分配</asp:ListItem><asp:ListItem>未分配</asp:ListItem></asp:DropDownList></td>
            </tr>
            <tr>
                <td class="l">提成比例</td><td><asp:TextBox ID="TextBox15" runat="server" /></td>
                <td class="l">客户图片</td><td><input type="file" id="upfile" accept="image/*" />
                    <asp:HiddenField ID="upimg" runat="server" />
                    <img id="upimgPreview" alt="" src="" style="display:none" />
                    <span id="upmsg"></span></td>
            </tr>
        </table>
        <p><asp:Button ID="btnSaveClass" runat="server" Text="保存" OnClick="btnSaveClass_Click" /></p>
    </form>
    <script type="text/javascript">
        customerUpload('upfile', '<%= upimg.ClientID %>', 'upimgPreview', 'upmsg');
        $('#<%= TextBox2.ClientID %>').on('change', function () {
            pageMethod('khgledit.aspx', 'GetAbbreviation', { productName: this.value }, function (d) { $('#<%= TextBox6.ClientID %>').val(d); });
        });
    </script>
</body>
</html>
