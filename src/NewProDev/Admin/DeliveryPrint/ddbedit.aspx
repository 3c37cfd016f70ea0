<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ddbedit.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.DeliveryPrint.ddbedit" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <meta charset="utf-8" />
    <title>订单录入</title>
    <link rel="stylesheet" href="/js/node_modules/jquery-ui/dist/themes/base/jquery-ui.min.css" />
    <script src="/js/node_modules/jquery/dist/jquery.min.js"></script>
    <script src="/js/node_modules/jquery-ui/dist/jquery-ui.min.js"></script>
    <script src="ddbedit.js"></script>
    <style>
        body { font-size: 13px; font-family: sans-serif; }
        table.head td { padding: 2px 4px; white-space: nowrap; }
        table.grid { border-collapse: collapse; margin-top: 8px; }
        table.grid th, table.grid td { border: 1px solid #999; padding: 2px; white-space: nowrap; }
        table.grid th { background: #e8eef4; }
        table.grid input { width: 60px; }
        table.grid input.pmmc { width: 110px; }
        .ui-autocomplete { font-size: 12px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <table class="head">
            <tr>
                <td>开票日期</td><td><asp:TextBox ID="TextBox1" runat="server" /></td>
                <td>提货单位</td><td><asp:TextBox ID="TextBox2" runat="server" placeholder="输入客户简称或拼音" /></td>
                <td>库房</td><td><asp:DropDownList ID="DropDownList2" runat="server" /></td>
                <td>合同编码</td><td><asp:TextBox ID="TextBox17" runat="server" /></td>
            </tr>
            <tr>
                <td>销售部门</td><td><asp:DropDownList ID="DropDownList4" runat="server" /></td>
                <td>经办人</td><td><asp:DropDownList ID="DropDownList12" runat="server" /></td>
                <td>项目经理编码</td><td><asp:TextBox ID="TextBox3" runat="server" /></td>
                <td>标识</td><td><asp:DropDownList ID="DropDownList5" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>正常</asp:ListItem><asp:ListItem>加急</asp:ListItem>
                </asp:DropDownList></td>
            </tr>
            <tr>
                <td>报价合同类型</td><td><asp:DropDownList ID="DropDownList6" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>报价</asp:ListItem><asp:ListItem>合同</asp:ListItem>
                </asp:DropDownList></td>
                <td>付款方式</td><td><asp:DropDownList ID="DropDownList7" runat="server" /></td>
                <td>过磅单号</td><td><asp:TextBox ID="TextBox4" runat="server" /></td>
                <td>提货日期</td><td><asp:TextBox ID="TextBox5" runat="server" /></td>
            </tr>
            <tr>
                <td>欠款部门</td><td><asp:DropDownList ID="DropDownList8" runat="server" /></td>
                <td>交货要求</td><td><asp:DropDownList ID="DropDownList9" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>款到发货</asp:ListItem><asp:ListItem>货到付款</asp:ListItem><asp:ListItem>按合同</asp:ListItem>
                </asp:DropDownList></td>
                <td>返回人员</td><td><asp:DropDownList ID="DropDownList14" runat="server" /></td>
                <td>价格表</td><td><asp:DropDownList ID="DropDownList10" runat="server" /></td>
            </tr>
            <tr>
                <td>运输编码</td><td><asp:TextBox ID="TextBox7" runat="server" /></td>
                <td>收货人</td><td><asp:TextBox ID="TextBox8" runat="server" /></td>
                <td>提货方式</td><td><asp:DropDownList ID="DropDownList11" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem Value="1">GC自提</asp:ListItem><asp:ListItem Value="2">KH自提</asp:ListItem>
                    <asp:ListItem Value="3">直发</asp:ListItem><asp:ListItem Value="4">直发工地</asp:ListItem><asp:ListItem Value="5">自提工地</asp:ListItem>
                    <asp:ListItem Value="6">划库销售</asp:ListItem><asp:ListItem Value="7">布库</asp:ListItem><asp:ListItem Value="8">回炉</asp:ListItem>
                    <asp:ListItem Value="9">划库</asp:ListItem><asp:ListItem Value="10">其他</asp:ListItem>
                </asp:DropDownList></td>
                <td>送货地点</td><td><asp:TextBox ID="TextBox9" runat="server" /></td>
            </tr>
            <tr>
                <td>工程名称</td><td><asp:TextBox ID="TextBox10" runat="server" /></td>
                <td>价格</td><td><asp:DropDownList ID="DropDownList1" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>网价</asp:ListItem><asp:ListItem>结算价</asp:ListItem>
                </asp:DropDownList></td>
                <td>子公司</td><td><asp:TextBox ID="TextBox12" runat="server" /></td>
                <td>操作员</td><td><asp:TextBox ID="TextBox13" runat="server" /></td>
            </tr>
            <tr>
                <td>订单号</td><td><asp:TextBox ID="TextBox14" runat="server" /></td>
                <td>返利标志</td><td><asp:DropDownList ID="DropDownList13" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem>
                </asp:DropDownList></td>
                <td>运输驾驶卡号</td><td><asp:TextBox ID="TextBox18" runat="server" /></td>
                <td>质保书打印</td><td><asp:TextBox ID="TextBox19" runat="server" /></td>
            </tr>
            <tr>
                <td>备注</td><td colspan="3"><asp:TextBox ID="TextBox15" runat="server" Width="360px" /></td>
                <td colspan="4">
                    合计数量 <asp:Label ID="QuantityTotalLabel" runat="server" Text="0" />
                    合计吨位 <asp:Label ID="WeightTotalLabel" runat="server" Text="0" />
                    合计金额 <asp:Label ID="AmountTotalLabel" runat="server" Text="0" />
                    <asp:TextBox ID="TextBox16" runat="server" style="display:none" />
                    <asp:TextBox ID="pid" runat="server" style="display:none" />
                </td>
            </tr>
        </table>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" GridLines="None"
            OnRowDataBound="GridView1_RowDataBound" ShowHeaderWhenEmpty="true">
            <Columns>
                <asp:TemplateField HeaderText="品名"><ItemTemplate><input class="pmmc" value="<%# HttpUtility.HtmlEncode(Eval("pmmc")) %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="品名编码"><ItemTemplate><input class="pmbm" readonly="readonly" value="<%# HttpUtility.HtmlEncode(Eval("pmbm")) %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="规格"><ItemTemplate><input class="guige" value="<%# HttpUtility.HtmlEncode(Eval("guige")) %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="材质"><ItemTemplate><input class="caizhi" value="<%# HttpUtility.HtmlEncode(Eval("caizhi")) %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="品级"><ItemTemplate><input class="pinji" value="<%# HttpUtility.HtmlEncode(Eval("pinji")) %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="产地"><ItemTemplate><input class="chandi" value="<%# HttpUtility.HtmlEncode(Eval("chandi")) %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="开票产地"><ItemTemplate><input class="kpcd" value="<%# HttpUtility.HtmlEncode(Eval("kpcd")) %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="单位"><ItemTemplate><input class="danw" value="<%# HttpUtility.HtmlEncode(Eval("danw")) %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="件重"><ItemTemplate><input class="yzhongl" value="<%# Eval("yzhongl") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="数量"><ItemTemplate><input class="shul" value="<%# Eval("shul") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="销售吨位"><ItemTemplate><input class="xsdw" value="<%# Eval("xsdw") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="调整价"><ItemTemplate><input class="tzjj" value="<%# Eval("tzjj") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="运费加价"><ItemTemplate><input class="yfjj" value="<%# Eval("yfjj") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="垫付加价"><ItemTemplate><input class="dfjj" value="<%# Eval("dfjj") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="优惠条件"><ItemTemplate><input class="yhtj" value="<%# Eval("yhtj") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="其他价格"><ItemTemplate><input class="qtjg" value="<%# Eval("qtjg") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="单价"><ItemTemplate><input class="dxsdj" value="<%# Eval("dxsdj") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="合计金额"><ItemTemplate><input class="hjje" value="<%# Eval("hjje") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作"><ItemTemplate><input type="hidden" class="id" value="<%# Eval("id") %>" /><input type="hidden" class="isdel" value="<%# Eval("isdel") %>" /><a href="#" class="del">删除</a></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p>
            <input type="button" id="addRow" value="添加明细" />
            <input type="button" id="save" value="保存" style="display:<%= displaystr %>" />
            <asp:Button ID="btnSaveClass0" runat="server" Text="返回" OnClick="btnSaveClass0_Click" />
            <% if (!string.IsNullOrEmpty(id)) { %>
            <a href="OrderPrint.aspx?id=<%= Server.UrlEncode(id) %>" target="_blank">打印订单</a>
            <a href="DeliveryPrintPage.aspx?id=<%= Server.UrlEncode(id) %>" target="_blank">打印发货单</a>
            <% } %>
        </p>
    </form>
</body>
</html>
