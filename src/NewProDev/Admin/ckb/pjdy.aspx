<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pjdy.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.ckb.PrintSheetPage" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>票据打印</title>
    <style type="text/css">
        body { font: 13px sans-serif; }
        table.grid { border-collapse: collapse; width: 100%; }
        table.grid th, table.grid td { border: 1px solid #000; padding: 3px 5px; }
        @media print { .noprint { display: none; } }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <p class="noprint"><input type="button" value="打印" onclick="window.print()" /> <a href="javascript:history.back()">返回</a></p>
        <h2 style="text-align:center">示例公司 出库票据</h2>
        <table style="width:100%">
            <tr>
                <td>出库单号：<%= ckcode %></td>
                <td>日期：<%= PrintDate %></td>
                <td>单位：<%= UnitName %></td>
                <td>客户类型：<%= CustomerType %></td>
                <td>项目经理编码：<%= ycode %></td>
            </tr>
        </table>
        <table class="grid">
            <tr>
                <th>品名</th><th>规格</th><th>材质</th><th>单位</th><th>数量</th><th>吨位</th><th>单价</th><th>金额</th>
            </tr>
            <asp:Repeater ID="repeater" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("pmmc") %></td><td><%# Eval("guige") %></td><td><%# Eval("caizhi") %></td><td><%# Eval("danw") %></td>
                        <td><%# Eval("shul") %></td><td><%# Eval("xsdw") %></td><td><%# Eval("dxsdj") %></td><td><%# Eval("hjje") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
            <tr>
                <td colspan="4">合计</td><td><%= Getshul() %></td><td><%= Getzhongl() %></td><td></td><td><%= Getheji() %></td>
            </tr>
        </table>
        <p>备注：<%= Remark %></p>
        <p>制单：　　　　　　审核：　　　　　　提货人：</p>
    </form>
</body>
</html>
