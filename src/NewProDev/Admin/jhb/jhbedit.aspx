<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="jhbedit.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.jhb.jhbedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>入库单</title>
    <link rel="stylesheet" href="/js/node_modules/jquery-ui/dist/themes/base/jquery-ui.min.css" />
    <style type="text/css">
        body { font: 13px sans-serif; }
        table.head td { padding: 2px 6px; }
        table.grid { border-collapse: collapse; }
        table.grid th, table.grid td { border: 1px solid #99bbe8; padding: 2px 3px; white-space: nowrap; }
        table.grid th { background: #dfe8f6; }
        table.grid input { font-size: 12px; }
        .ui-autocomplete { max-height: 300px; overflow-y: auto; }
    </style>
    <script type="text/javascript" src="/js/node_modules/jquery/dist/jquery.min.js"></script>
    <script type="text/javascript" src="/js/node_modules/jquery-ui/dist/jquery-ui.min.js"></script>
    <script type="text/javascript" src="/Admin/list.js"></script>
    <script type="text/javascript" src="jhbedit.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>入库单 <a href="jhblist.aspx" style="font-size:13px">返回列表</a></h3>
        <asp:TextBox ID="TextBox2" runat="server" style="display:none" />
        <asp:TextBox ID="pid" runat="server" style="display:none" />
        <table class="head">
            <tr>
                <td>进货单位</td><td><asp:TextBox ID="TextBox9" runat="server" Width="220" /></td>
                <td>入库日期</td><td><asp:TextBox ID="TextBox7" runat="server" /></td>
                <td>进货类型</td><td><asp:DropDownList ID="DropDownList2" runat="server">
                    <asp:ListItem Value="1">布库入库</asp:ListItem>
                    <asp:ListItem Value="2">厂家直供</asp:ListItem>
                    <asp:ListItem Value="3">外地散购</asp:ListItem>
                    <asp:ListItem Value="4">本地散购</asp:ListItem>
                    <asp:ListItem Value="5">临时调拨</asp:ListItem>
                    <asp:ListItem Value="6">借还换货</asp:ListItem>
                </asp:DropDownList></td>
                <td>子公司</td><td><asp:TextBox ID="TextBox1" runat="server" /></td>
            </tr>
            <tr>
                <td>库房</td><td><asp:DropDownList ID="DropDownList3" runat="server" /></td>
                <td>交货方式</td><td><asp:DropDownList ID="DropDownList4" runat="server">
                    <asp:ListItem Value="">无</asp:ListItem>
                    <asp:ListItem Value="送货">送货</asp:ListItem>
                    <asp:ListItem Value="自提">自提</asp:ListItem>
                </asp:DropDownList></td>
                <td>经办人</td><td><asp:DropDownList ID="DropDownList9" runat="server" /></td>
                <td>支付方式</td><td><asp:DropDownList ID="DropDownList5" runat="server" /></td>
            </tr>
            <tr>
                <td>运单号</td><td><asp:TextBox ID="TextBox3" runat="server" /></td>
                <td>销售对</td><td><asp:DropDownList ID="DropDownList6" runat="server" /></td>
                <td>状态</td><td><asp:DropDownList ID="DropDownList7" runat="server">
                    <asp:ListItem Value="0">正常</asp:ListItem>
                    <asp:ListItem Value="1">暂停</asp:ListItem>
                </asp:DropDownList></td>
                <td>标识</td><td><asp:DropDownList ID="DropDownList8" runat="server">
                    <asp:ListItem Value="0">普通</asp:ListItem>
                    <asp:ListItem Value="1">借还</asp:ListItem>
                </asp:DropDownList></td>
            </tr>
            <tr>
                <td>码单日期</td><td><asp:TextBox ID="TextBox4" runat="server" /></td>
                <td>检尺备注</td><td><asp:TextBox ID="TextBox5" runat="server" /></td>
                <td>操作员</td><td><asp:TextBox ID="TextBox6" runat="server" ReadOnly="true" /></td>
                <td>备注</td><td><asp:TextBox ID="TextBox8" runat="server" /></td>
            </tr>
        </table>
        <p>
            <input type="button" id="btnAddRow" value="添加行" onclick="addRow()" />
            <span style="display:<%= editstr == "edit" ? "none" : "" %>"><asp:Button ID="Button1" runat="server" Text="新增暂存行" OnClick="Button1_Click" /></span>
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" ShowHeaderWhenEmpty="true" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input type="checkbox" name="blogall" id="blogall" onclick="checkAll(this, 'ppdelid')" /> 操作</HeaderTemplate>
                    <ItemTemplate><%# BuildActionHtml() %><input type="hidden" class="f-id" value="<%# Eval("id") %>" /><input type="hidden" class="f-pymc" value="<%# Server.HtmlEncode(Eval("pymc") + "") %>" /><input type="hidden" class="f-isdel" value="<%# Eval("isdel") %>" />
                        <a href="javascript:void(0)" onclick="openPicker(this)">选</a> <a href="javascript:void(0)" onclick="delRow(this)">删除</a></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="品名"><ItemTemplate><input class="f-pmmc" size="14" value="<%# Server.HtmlEncode(Eval("pmmc") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="品名编码"><ItemTemplate><input class="f-pmbm" size="10" value="<%# Server.HtmlEncode(Eval("pmbm") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="产地"><ItemTemplate><input class="f-chandi" size="6" value="<%# Server.HtmlEncode(Eval("chandi") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="规格"><ItemTemplate><input class="f-guige" size="8" value="<%# Server.HtmlEncode(Eval("guige") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="材质"><ItemTemplate><input class="f-caizhi" size="6" value="<%# Server.HtmlEncode(Eval("caizhi") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="品级"><ItemTemplate><input class="f-pinji" size="5" value="<%# Server.HtmlEncode(Eval("pinji") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="单位"><ItemTemplate><input class="f-danw" size="4" value="<%# Server.HtmlEncode(Eval("danw") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="每件数量"><ItemTemplate><input class="f-meijshul" size="5" value="<%# Server.HtmlEncode(Eval("meijshul") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="理重"><ItemTemplate><input class="f-yzhongl" size="6" value="<%# Server.HtmlEncode(Eval("yzhongl") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="数量"><ItemTemplate><input class="f-zhongl" size="6" value="<%# Server.HtmlEncode(Eval("zhongl") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="原发重量"><ItemTemplate><input class="f-yuanfa" size="7" value="<%# Server.HtmlEncode(Eval("yuanfa") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="实收重量"><ItemTemplate><input class="f-shishou" size="7" value="<%# Server.HtmlEncode(Eval("shishou") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="单价"><ItemTemplate><input class="f-danjia" size="7" value="<%# Server.HtmlEncode(Eval("danjia") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="金额"><ItemTemplate><input class="f-heji" size="8" value="<%# Server.HtmlEncode(Eval("heji") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="钢号"><ItemTemplate><input class="f-ganghao" size="6" value="<%# Server.HtmlEncode(Eval("ganghao") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="炉号"><ItemTemplate><input class="f-luhao" size="6" value="<%# Server.HtmlEncode(Eval("luhao") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="损耗"><ItemTemplate><input class="f-sunxh" size="5" value="<%# Server.HtmlEncode(Eval("sunxh") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="加工说明"><ItemTemplate><input class="f-jysm" size="8" value="<%# Server.HtmlEncode(Eval("jysm") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="备注"><ItemTemplate><input class="f-bz" size="8" value="<%# Server.HtmlEncode(Eval("bz") + "") %>" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p>
            数量合计 <asp:Label ID="Label4" runat="server" Text="0" />　原发重量合计 <asp:Label ID="Label3" runat="server" Text="0" />　实收重量合计 <asp:Label ID="Label2" runat="server" Text="0" />　金额合计 <asp:Label ID="Label1" runat="server" Text="0" />
        </p>
        <p>
            <input type="button" id="btnSave" value="保存" onclick="saveAll()" style="display:<%= displaystr %>" />
            <span style="visibility:<%= VisibilityStyle ?? "hidden" %>"><asp:Button ID="Button2" runat="server" Text="打印入库单" OnClick="Button1_Click1" /></span>
        </p>
    </form>
</body>
</html>
