<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ckbedit.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.ckb.ckbedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>出库单</title>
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
    <script type="text/javascript" src="ckbedit.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>出库单 <a href="ckblist.aspx" style="font-size:13px">返回列表</a></h3>
        <asp:TextBox ID="TextBox16" runat="server" style="display:none" />
        <asp:TextBox ID="pid" runat="server" style="display:none" />
        <table class="head">
            <tr>
                <td>提货单位</td><td><asp:TextBox ID="TextBox2" runat="server" Width="220" /></td>
                <td>开票日期</td><td><asp:TextBox ID="TextBox1" runat="server" /></td>
                <td>库房</td><td><asp:DropDownList ID="DropDownList2" runat="server" /></td>
                <td>出库类型</td><td><asp:DropDownList ID="DropDownList13" runat="server">
                    <asp:ListItem Value="0">库存销售</asp:ListItem><asp:ListItem Value="1">外采销售</asp:ListItem><asp:ListItem Value="2">集采销售</asp:ListItem>
                </asp:DropDownList></td>
            </tr>
            <tr>
                <td>合同编码</td><td><asp:TextBox ID="TextBox17" runat="server" /> <a href="javascript:void(0)" onclick="openContracts()">选</a></td>
                <td>销售对</td><td><asp:DropDownList ID="DropDownList4" runat="server" /></td>
                <td>经办人</td><td><asp:DropDownList ID="DropDownList12" runat="server" /></td>
                <td>项目经理编码</td><td><asp:TextBox ID="TextBox3" runat="server" /></td>
            </tr>
            <tr>
                <td>标识</td><td><asp:DropDownList ID="DropDownList5" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>正常</asp:ListItem><asp:ListItem>加急</asp:ListItem>
                </asp:DropDownList></td>
                <td>报价合同类型</td><td><asp:DropDownList ID="DropDownList6" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>报价</asp:ListItem><asp:ListItem>合同</asp:ListItem>
                </asp:DropDownList></td>
                <td>付款方式</td><td><asp:DropDownList ID="DropDownList7" runat="server" /></td>
                <td>过磅单号</td><td><asp:TextBox ID="TextBox4" runat="server" /></td>
            </tr>
            <tr>
                <td>提货日期</td><td><asp:TextBox ID="TextBox5" runat="server" /></td>
                <td>欠款部门</td><td><asp:DropDownList ID="DropDownList8" runat="server" /></td>
                <td>交货要求</td><td><asp:DropDownList ID="DropDownList9" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>款到发货</asp:ListItem><asp:ListItem>货到付款</asp:ListItem><asp:ListItem>按合同</asp:ListItem>
                </asp:DropDownList></td>
                <td>返回人员</td><td><asp:DropDownList ID="DropDownList14" runat="server" /></td>
            </tr>
            <tr>
                <td>价格表</td><td><asp:DropDownList ID="DropDownList10" runat="server" /></td>
                <td>价格说明</td><td><asp:DropDownList ID="DropDownList1" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>网价</asp:ListItem><asp:ListItem>结算价</asp:ListItem>
                </asp:DropDownList></td>
                <td>提货方式</td><td><asp:DropDownList ID="DropDownList11" runat="server">
                    <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem Value="1">GC自提</asp:ListItem><asp:ListItem Value="2">KH自提</asp:ListItem>
                    <asp:ListItem Value="3">直发</asp:ListItem><asp:ListItem Value="4">直发工地</asp:ListItem><asp:ListItem Value="5">自提工地</asp:ListItem>
                    <asp:ListItem Value="6">划库销售</asp:ListItem><asp:ListItem Value="7">布库</asp:ListItem><asp:ListItem Value="8">回炉</asp:ListItem>
                    <asp:ListItem Value="9">划库</asp:ListItem><asp:ListItem Value="10">其他</asp:ListItem>
                </asp:DropDownList></td>
                <td>运输单号</td><td><asp:TextBox ID="TextBox7" runat="server" /></td>
            </tr>
            <tr>
                <td>收货人</td><td><asp:TextBox ID="TextBox8" runat="server" /></td>
                <td>送货地点</td><td><asp:TextBox ID="TextBox9" runat="server" /></td>
                <td>工程名称</td><td><asp:TextBox ID="TextBox10" runat="server" /></td>
                <td>运输卡号</td><td><asp:TextBox ID="TextBox18" runat="server" /></td>
            </tr>
            <tr>
                <td>子公司</td><td><asp:TextBox ID="TextBox12" runat="server" /></td>
                <td>操作员</td><td><asp:TextBox ID="TextBox13" runat="server" /></td>
                <td>出库编码</td><td><asp:TextBox ID="TextBox14" runat="server" Width="200" /></td>
                <td>活动单预</td><td><asp:TextBox ID="TextBox19" runat="server" /></td>
            </tr>
            <tr>
                <td>备注</td><td colspan="7"><asp:TextBox ID="TextBox15" runat="server" Width="600" /></td>
            </tr>
        </table>
        <p><input type="button" id="btnAddRow" value="添加行" onclick="addRow()" /></p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" ShowHeaderWhenEmpty="true" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate><input type="hidden" class="f-id" value="<%# Eval("id") %>" /><input type="hidden" class="f-isdel" value="<%# Eval("isdel") %>" /><a href="javascript:void(0)" onclick="openProducts(this)">选</a> <a href="javascript:void(0)" onclick="delRow(this)">删除</a></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="品名"><ItemTemplate><input class="f-pmmc" size="14" value="<%# Server.HtmlEncode(Eval("pmmc") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="品名编码"><ItemTemplate><input class="f-pmbm" size="10" value="<%# Server.HtmlEncode(Eval("pmbm") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="开票产地"><ItemTemplate><input class="f-kpcd" size="6" value="<%# Server.HtmlEncode(Eval("kpcd") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="产地"><ItemTemplate><input class="f-chandi" size="6" value="<%# Server.HtmlEncode(Eval("chandi") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="规格"><ItemTemplate><input class="f-guige" size="8" value="<%# Server.HtmlEncode(Eval("guige") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="材质"><ItemTemplate><input class="f-caizhi" size="6" value="<%# Server.HtmlEncode(Eval("caizhi") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="品级"><ItemTemplate><input class="f-pinji" size="5" value="<%# Server.HtmlEncode(Eval("pinji") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="单位"><ItemTemplate><input class="f-danw" size="4" value="<%# Server.HtmlEncode(Eval("danw") + "") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="每件重量"><ItemTemplate><input class="f-yzhongl" size="6" value="<%# Eval("yzhongl") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="数量"><ItemTemplate><input class="f-shul" size="6" value="<%# Eval("shul") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="吨位"><ItemTemplate><input class="f-xsdw" size="7" value="<%# Eval("xsdw") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="单价"><ItemTemplate><input class="f-dxsdj" size="7" value="<%# Eval("dxsdj") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="调整加价"><ItemTemplate><input class="f-tzjj" size="5" value="<%# Eval("tzjj") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="运费加价"><ItemTemplate><input class="f-yfjj" size="5" value="<%# Eval("yfjj") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="垫付加价"><ItemTemplate><input class="f-dfjj" size="5" value="<%# Eval("dfjj") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="优惠"><ItemTemplate><input class="f-yhtj" size="5" value="<%# Eval("yhtj") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="其他"><ItemTemplate><input class="f-qtjg" size="5" value="<%# Eval("qtjg") %>" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="金额"><ItemTemplate><input class="f-hjje" size="9" value="<%# Eval("hjje") %>" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p>
            数量合计 <asp:Label ID="QuantityTotalLabel" runat="server" Text="0" />　吨位合计 <asp:Label ID="UnitTotalLabel" runat="server" Text="0" />　金额合计 <asp:Label ID="AmountTotalLabel" runat="server" Text="0" />
        </p>
        <p>
            <input type="button" id="btnSave" value="保存" onclick="saveAll()" style="display:<%= displaystr %>" />
            <% if (!string.IsNullOrEmpty(id)) { %>
            <a href="fhd.aspx?id=<%= Server.UrlEncode(id) %>" target="_blank">打印发货单</a> <a href="pjdy.aspx?id=<%= Server.UrlEncode(id) %>" target="_blank">打印票据</a>
            <% } %>
        </p>
    </form>
</body>
</html>
