<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="zkbedit.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.StockTransfer.zkbedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>转库单</title>
    <link rel="stylesheet" href="/js/node_modules/jquery-ui/dist/themes/base/jquery-ui.min.css" />
    <script type="text/javascript" src="/js/node_modules/jquery/dist/jquery.min.js"></script>
    <script type="text/javascript" src="/js/node_modules/jquery-ui/dist/jquery-ui.min.js"></script>
    <script type="text/javascript" src="zkbedit.js"></script>
    <style type="text/css">
        body { font-size: 13px; font-family: sans-serif; }
        .head td { padding: 3px 6px; }
        .grid { border-collapse: collapse; margin-top: 8px; }
        .grid th, .grid td { border: 1px solid #bcd; padding: 2px 3px; white-space: nowrap; }
        .grid th { background: #e8f0f8; }
        .grid input[type=text] { width: 62px; }
        .grid input.name { width: 110px; }
        .hide { display: none; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <h3>转库单 <asp:Label ID="Label2" runat="server" /><asp:Label ID="Label3" runat="server" /></h3>
        <table class="head">
            <tr>
                <td>转库日期：<asp:TextBox ID="TextBox1" runat="server" CssClass="date" /></td>
                <td>业务类型：<asp:TextBox ID="TextBox2" runat="server" /></td>
                <td>转库单号：<asp:TextBox ID="TextBox7" runat="server" /></td>
                <td>操作人：<asp:TextBox ID="TextBox8" runat="server" /></td>
            </tr>
            <tr>
                <td>出库公司：<asp:TextBox ID="TextBox3" runat="server" /></td>
                <td>出库库房：<asp:DropDownList ID="DropDownList1" runat="server" /></td>
                <td>入库公司：<asp:TextBox ID="TextBox4" runat="server" /></td>
                <td>入库库房：<asp:DropDownList ID="DropDownList2" runat="server" /></td>
            </tr>
            <tr>
                <td>业务经办人：<asp:DropDownList ID="DropDownList5" runat="server" /></td>
                <td>标识：<asp:DropDownList ID="DropDownList3" runat="server">
                    <asp:ListItem Value="0">正常</asp:ListItem>
                    <asp:ListItem Value="1">借还换货</asp:ListItem>
                    <asp:ListItem Value="">无</asp:ListItem>
                </asp:DropDownList></td>
                <td>出库方式：<asp:DropDownList ID="DropDownList4" runat="server">
                    <asp:ListItem Value="汽运">汽运</asp:ListItem>
                    <asp:ListItem Value="火运">火运</asp:ListItem>
                    <asp:ListItem Value="船运">船运</asp:ListItem>
                    <asp:ListItem Value="自提">自提</asp:ListItem>
                    <asp:ListItem Value="">无</asp:ListItem>
                </asp:DropDownList></td>
                <td>运输车号：<asp:TextBox ID="TextBox6" runat="server" /></td>
            </tr>
            <tr>
                <td colspan="4">备注：<asp:TextBox ID="TextBox9" runat="server" Width="500" />
                    <asp:TextBox ID="TextBox16" runat="server" CssClass="hide" />
                    <asp:TextBox ID="pid" runat="server" CssClass="hide" /></td>
            </tr>
        </table>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" ShowHeaderWhenEmpty="true" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="转出品名"><ItemTemplate>
                    <input type="hidden" data-f="id" value='<%# Eval("id") %>' /><input type="hidden" data-f="isdel" value="0" />
                    <input type="hidden" data-f="pmbm" value='<%# Eval("pmbm") %>' /><input type="text" class="name" data-f="pmmc" value='<%# Eval("pmmc") %>' /><input type="button" value="选" onclick="openSource(this)" />
                </ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="产地"><ItemTemplate><input type="text" data-f="chandi" value='<%# Eval("chandi") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="规格"><ItemTemplate><input type="text" data-f="guige" value='<%# Eval("guige") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="材质"><ItemTemplate><input type="text" data-f="caizhi" value='<%# Eval("caizhi") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="转入品名"><ItemTemplate>
                    <input type="hidden" data-f="zrpmbm" value='<%# Eval("zrpmbm") %>' /><input type="text" class="name" data-f="zrpmmc" value='<%# Eval("zrpmmc") %>' /><input type="button" value="选" onclick="openTarget(this)" />
                </ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="转入规格"><ItemTemplate><input type="text" data-f="zrguige" value='<%# Eval("zrguige") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="转入材质"><ItemTemplate><input type="text" data-f="zrcaizhi" value='<%# Eval("zrcaizhi") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="钢号"><ItemTemplate><input type="text" data-f="ganghao" value='<%# Eval("ganghao") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="数量"><ItemTemplate><input type="text" data-f="shul" value='<%# Eval("shul") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="件重"><ItemTemplate><input type="text" data-f="yzhongl" value='<%# Eval("yzhongl") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="吨位"><ItemTemplate><input type="text" data-f="chukdunw" value='<%# Eval("chukdunw") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="单价"><ItemTemplate><input type="text" data-f="danj" value='<%# Eval("danj") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="金额"><ItemTemplate><input type="text" data-f="heji" value='<%# Eval("heji") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="备注"><ItemTemplate><input type="text" data-f="beiz" value='<%# Eval("beiz") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作"><ItemTemplate><input type="button" value="删除" onclick="delRow(this)" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <table id="rowTemplate" class="hide"><tr>
            <td><input type="hidden" data-f="id" value="" /><input type="hidden" data-f="isdel" value="0" /><input type="hidden" data-f="pmbm" value="" /><input type="text" class="name" data-f="pmmc" value="" /><input type="button" value="选" onclick="openSource(this)" /></td>
            <td><input type="text" data-f="chandi" value="" /></td>
            <td><input type="text" data-f="guige" value="" /></td>
            <td><input type="text" data-f="caizhi" value="" /></td>
            <td><input type="hidden" data-f="zrpmbm" value="" /><input type="text" class="name" data-f="zrpmmc" value="" /><input type="button" value="选" onclick="openTarget(this)" /></td>
            <td><input type="text" data-f="zrguige" value="" /></td>
            <td><input type="text" data-f="zrcaizhi" value="" /></td>
            <td><input type="text" data-f="ganghao" value="" /></td>
            <td><input type="text" data-f="shul" value="0" /></td>
            <td><input type="text" data-f="yzhongl" value="0" /></td>
            <td><input type="text" data-f="chukdunw" value="0" /></td>
            <td><input type="text" data-f="danj" value="0" /></td>
            <td><input type="text" data-f="heji" value="0" /></td>
            <td><input type="text" data-f="beiz" value="" /></td>
            <td><input type="button" value="删除" onclick="delRow(this)" /></td>
        </tr></table>
        <p>
            <input type="button" id="btnAddRow" value="添加明细" onclick="addRow()" />
            总数量：<asp:Label ID="QuantityTotalLabel" runat="server" Text="0" />
            总吨位：<asp:Label ID="WeightTotalLabel" runat="server" Text="0" />
            总金额：<asp:Label ID="AmountTotalLabel" runat="server" Text="0" />
        </p>
        <p>
            <input type="button" id="btnSave" value="保存" style="display:<%= displaystr %>" onclick="saveTransfer()" />
            <% if (!string.IsNullOrEmpty(id)) { %><a href="TransferPrintPage.aspx?id=<%= Server.UrlEncode(id) %>" target="_blank">打印</a>&nbsp;<% } %>
            <a href="zkblist.aspx">返回列表</a>
        </p>
    </form>
</body>
</html>
