<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="wlfhedit.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.wlfh.wlfhedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>分配车辆</title>
    <style type="text/css">
        body { font-size: 13px; font-family: sans-serif; }
        table.form td { padding: 3px 6px; }
        table.form td.l { text-align: right; background: #f2f5fa; }
        table.grid { border-collapse: collapse; margin-top: 10px; }
        table.grid th, table.grid td { border: 1px solid #bbb; padding: 3px 6px; }
        table.grid th { background: #e8eef7; }
        .err { color: red; }
    </style>
    <script type="text/javascript">
        var c;
        // 运费 = 运费结算吨位 × 运费单价 (only while the settlement weight is known)
        function calcFreight() {
            var w = parseFloat(document.getElementById('TextBox15').value);
            var p = parseFloat(document.getElementById('TextBox16').value);
            if (w > 0 && !isNaN(p)) document.getElementById('TextBox17').value = (w * p).toFixed(2);
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>分配车辆</h3>
        <table class="form">
            <tr>
                <td class="l">订单号</td><td><asp:TextBox ID="TextBox1" runat="server" /></td>
                <td class="l">发货单号</td><td><asp:TextBox ID="TextBox2" runat="server" /></td>
                <td class="l">合同编码</td><td><asp:TextBox ID="TextBox3" runat="server" /></td>
            </tr>
            <tr>
                <td class="l">价格表编码</td><td><asp:TextBox ID="TextBox4" runat="server" /></td>
                <td class="l">发货日期</td><td><asp:TextBox ID="TextBox5" runat="server" /></td>
                <td class="l">品名规格</td><td><asp:TextBox ID="TextBox6" runat="server" /></td>
            </tr>
            <tr>
                <td class="l">发货数量</td><td><asp:TextBox ID="TextBox7" runat="server" /></td>
                <td class="l">发货重量</td><td><asp:TextBox ID="TextBox8" runat="server" /></td>
                <td class="l">结算平台</td>
                <td>
                    <asp:DropDownList ID="DropDownList1" runat="server">
                        <asp:ListItem Value="">请选择</asp:ListItem>
                        <asp:ListItem Value="是">是</asp:ListItem>
                        <asp:ListItem Value="否">否</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td class="l">车号</td>
                <td><asp:TextBox ID="TextBox9" runat="server" /><asp:RequiredFieldValidator ID="RFV1" runat="server" ControlToValidate="TextBox9" ErrorMessage="请输入车号" CssClass="err" Display="Dynamic" /></td>
                <td class="l">司机</td>
                <td><asp:TextBox ID="TextBox10" runat="server" /><asp:RequiredFieldValidator ID="RFV2" runat="server" ControlToValidate="TextBox10" ErrorMessage="请输入司机" CssClass="err" Display="Dynamic" /></td>
                <td class="l">承运人</td>
                <td><asp:TextBox ID="TextBox11" runat="server" /><asp:RequiredFieldValidator ID="RFV3" runat="server" ControlToValidate="TextBox11" ErrorMessage="请输入承运人" CssClass="err" Display="Dynamic" /></td>
            </tr>
            <tr>
                <td class="l">电话</td>
                <td><asp:TextBox ID="TextBox12" runat="server" /><asp:RequiredFieldValidator ID="RFV4" runat="server" ControlToValidate="TextBox12" ErrorMessage="请输入电话" CssClass="err" Display="Dynamic" /></td>
                <td class="l">身份证</td>
                <td><asp:TextBox ID="TextBox13" runat="server" /><asp:RequiredFieldValidator ID="RFV5" runat="server" ControlToValidate="TextBox13" ErrorMessage="请输入身份证" CssClass="err" Display="Dynamic" /></td>
                <td class="l">发车时间</td><td><asp:TextBox ID="TextBox22" runat="server" /></td>
            </tr>
            <tr>
                <td class="l">运费结算吨位</td><td><asp:TextBox ID="TextBox15" runat="server" /></td>
                <td class="l">运费单价</td><td><asp:TextBox ID="TextBox16" runat="server" onchange="calcFreight()" /></td>
                <td class="l">运费</td><td><asp:TextBox ID="TextBox17" runat="server" /></td>
            </tr>
            <tr>
                <td class="l">已装数量</td><td><asp:TextBox ID="TextBox18" runat="server" /></td>
                <td class="l">已装重量</td><td><asp:TextBox ID="TextBox19" runat="server" /></td>
                <td class="l"></td><td></td>
            </tr>
            <tr>
                <td class="l">剩余数量</td><td><asp:TextBox ID="TextBox20" runat="server" /></td>
                <td class="l">剩余重量</td><td><asp:TextBox ID="TextBox21" runat="server" /></td>
                <td class="l"></td><td></td>
            </tr>
        </table>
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
            </Columns>
        </asp:GridView>
        <p>
            <asp:Button ID="btnSaveClass" runat="server" Text="保存" OnClick="btnSaveClass_Click" />
            <a href="wlfhlist.aspx">返回列表</a>
        </p>
    </form>
</body>
</html>
