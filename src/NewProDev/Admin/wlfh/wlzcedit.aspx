<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="wlzcedit.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.wlfh.wlzcedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>装车确认</title>
    <style type="text/css">
        body { font-size: 13px; font-family: sans-serif; }
        table.form td { padding: 3px 6px; }
        table.form td.l { text-align: right; background: #f2f5fa; }
        table.grid { border-collapse: collapse; margin-top: 6px; }
        table.grid th, table.grid td { border: 1px solid #bbb; padding: 3px 6px; }
        table.grid th { background: #e8eef7; }
        table.grid input[type=text] { width: 70px; }
        h4 { margin: 14px 0 0 0; }
    </style>
    <script type="text/javascript" src="/js/node_modules/jquery/dist/jquery.min.js"></script>
    <script type="text/javascript" src="wlzcedit.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>装车确认</h3>
        <table class="form">
            <tr>
                <td class="l">订单号</td><td><asp:TextBox ID="TextBox1" runat="server" /></td>
                <td class="l">发货单号</td><td><asp:TextBox ID="TextBox2" runat="server" /></td>
                <td class="l">合同编码</td><td><asp:TextBox ID="TextBox3" runat="server" /></td>
                <td class="l">价格表编码</td><td><asp:TextBox ID="TextBox4" runat="server" /></td>
            </tr>
            <tr>
                <td class="l">发货日期</td><td><asp:TextBox ID="TextBox5" runat="server" /></td>
                <td class="l">品名规格</td><td><asp:TextBox ID="TextBox6" runat="server" /></td>
                <td class="l">发货数量</td><td><asp:TextBox ID="TextBox7" runat="server" /></td>
                <td class="l">发货重量</td><td><asp:TextBox ID="TextBox8" runat="server" /></td>
            </tr>
            <tr>
                <td class="l">车号</td><td><asp:TextBox ID="TextBox9" runat="server" /></td>
                <td class="l">司机</td><td><asp:TextBox ID="TextBox10" runat="server" /></td>
                <td class="l">承运人</td><td><asp:TextBox ID="TextBox11" runat="server" /></td>
                <td class="l">电话</td><td><asp:TextBox ID="TextBox12" runat="server" /></td>
            </tr>
            <tr>
                <td class="l">身份证</td><td><asp:TextBox ID="TextBox13" runat="server" /></td>
                <td class="l">结算平台</td><td><asp:TextBox ID="TextBox14" runat="server" /></td>
                <td class="l">运费结算吨位</td><td><asp:TextBox ID="TextBox15" runat="server" /></td>
                <td class="l">公司</td><td><asp:TextBox ID="TextBox22" runat="server" /><asp:TextBox ID="pid" runat="server" style="display:none" /></td>
            </tr>
            <tr>
                <td class="l">已装数量</td><td><asp:TextBox ID="TextBox18" runat="server" /></td>
                <td class="l">已装重量</td><td><asp:TextBox ID="TextBox19" runat="server" /></td>
                <td class="l">未装数量</td><td><asp:TextBox ID="TextBox20" runat="server" /></td>
                <td class="l">未装重量</td><td><asp:TextBox ID="TextBox21" runat="server" /></td>
            </tr>
        </table>

        <h4>发货明细</h4>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:BoundField DataField="pmbm" HeaderText="品名编码" />
                <asp:BoundField DataField="pmmc" HeaderText="品名" />
                <asp:BoundField DataField="guige" HeaderText="规格" />
                <asp:BoundField DataField="caizhi" HeaderText="材质" />
                <asp:BoundField DataField="shul" HeaderText="数量" DataFormatString="{0:0.00}" />
                <asp:BoundField DataField="zhongl" HeaderText="重量" DataFormatString="{0:0.0000}" />
                <asp:BoundField DataField="yzshul" HeaderText="已装数量" DataFormatString="{0:0.00}" />
                <asp:BoundField DataField="yzzhongl" HeaderText="已装重量" DataFormatString="{0:0.0000}" />
                <asp:BoundField DataField="yzsyshul" HeaderText="未装数量" DataFormatString="{0:0.00}" />
                <asp:BoundField DataField="yzsyzhongl" HeaderText="未装重量" DataFormatString="{0:0.0000}" />
                <asp:BoundField DataField="jszhongl" HeaderText="结算重量" DataFormatString="{0:0.0000}" />
            </Columns>
        </asp:GridView>

        <h4>装车明细 <input type="button" value="选择发货明细" onclick="openPicker()" /></h4>
        <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="grid">
            <RowStyle CssClass="zc" />
            <Columns>
                <asp:TemplateField HeaderText="品名编码">
                    <ItemTemplate><input type="hidden" class="f-id" value='<%# Eval("id") %>' /><span class="f-pmbm"><%# Eval("pmbm") %></span></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="品名"><ItemTemplate><span class="f-pmmc"><%# Eval("pmmc") %></span></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="规格"><ItemTemplate><span class="f-guige"><%# Eval("guige") %></span></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="材质"><ItemTemplate><span class="f-caizhi"><%# Eval("caizhi") %></span></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="产地"><ItemTemplate><span class="f-chandi"><%# Eval("chandi") %></span></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="件数"><ItemTemplate><input type="text" class="f-shul" value='<%# Eval("shul") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="重量"><ItemTemplate><input type="text" class="f-zhongl" value='<%# Eval("zhongl") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="件重"><ItemTemplate><input type="text" class="f-yzhongl" value='<%# Eval("yzhongl") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="结算重量"><ItemTemplate><input type="text" class="f-jszhongl" value='<%# Eval("jszhongl") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="炉号"><ItemTemplate><input type="text" class="f-luhao" value='<%# Server.HtmlEncode(Convert.ToString(Eval("luhao"))) %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="顺序号"><ItemTemplate><input type="text" class="f-shunxh" value='<%# Server.HtmlEncode(Convert.ToString(Eval("shunxh"))) %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="删除"><ItemTemplate><input type="checkbox" class="f-del" <%# Convert.ToString(Eval("isdel")) == "1" ? "checked=\"checked\"" : "" %> /></ItemTemplate></asp:TemplateField>
            </Columns>
            <EmptyDataTemplate>还没有装车明细，请点“选择发货明细”。</EmptyDataTemplate>
        </asp:GridView>
        <table class="grid" id="newpieces" style="display:none">
            <tr><th>品名编码</th><th>品名</th><th>规格</th><th>材质</th><th>产地</th><th>件数</th><th>重量</th><th>件重</th><th>结算重量</th><th>炉号</th><th>顺序号</th><th>删除</th></tr>
        </table>
        <p>
            合计：件数 <asp:Label ID="Label3" runat="server" />，重量 <asp:Label ID="Label2" runat="server" />，结算重量 <asp:Label ID="Label1" runat="server" />
        </p>
        <p>
            <input type="button" id="btnSave" value="保存装车" onclick="savePieces()" />
            <a href="wlzclist.aspx">返回列表</a>
        </p>
    </form>
</body>
</html>
