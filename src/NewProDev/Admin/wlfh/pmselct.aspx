<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pmselct.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.wlfh.pmselct" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>选择发货明细</title>
    <style type="text/css">
        body { font-size: 13px; font-family: sans-serif; }
        table.grid { border-collapse: collapse; }
        table.grid th, table.grid td { border: 1px solid #bbb; padding: 3px 6px; }
        table.grid th { background: #e8eef7; }
    </style>
    <script type="text/javascript">
        function cell(row, cls) {
            return row.querySelector('.' + cls).textContent.replace(/\u00a0/g, ' ').trim();
        }
        function checkAll(box) {
            var items = document.getElementsByName('pick');
            for (var i = 0; i < items.length; i++) items[i].checked = box.checked;
        }
        // Hands the chosen lines to wlzcedit as new pieces: the rest of each line still to load, piece weight from the product.
        function pickLines() {
            var items = document.getElementsByName('pick'), lines = [];
            for (var i = 0; i < items.length; i++) {
                if (!items[i].checked) continue;
                var row = items[i].parentNode.parentNode;
                var zl = (Number(cell(row, 'c-zhongl')) - Number(cell(row, 'c-yzzhongl'))).toFixed(4);
                lines.push({
                    pmbm: cell(row, 'c-pmbm'), pmmc: cell(row, 'c-pmmc'), guige: cell(row, 'c-guige'), caizhi: cell(row, 'c-caizhi'),
                    chandi: cell(row, 'c-chandi'), yzhongl: cell(row, 'c-yzhongl') || '0',
                    shul: String(Number(cell(row, 'c-shul')) - Number(cell(row, 'c-yzshul'))), zhongl: zl, jszhongl: zl, luhao: '', shunxh: ''
                });
            }
            if (lines.length === 0) { alert('请选择发货明细！'); return; }
            if (!window.opener || !window.opener.addPieces) { alert('请从装车确认页面打开！'); return; }
            window.opener.addPieces(lines);
            window.close();
        }
    </script>
</head>
<body>
    <form id="fm1" runat="server">
        <h3>选择发货明细（未装完的）</h3>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><input type="checkbox" onclick="checkAll(this)" /></HeaderTemplate>
                    <ItemTemplate><input type="checkbox" name="pick" value='<%# Eval("id") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="pmbm" HeaderText="品名编码" ItemStyle-CssClass="c-pmbm" />
                <asp:BoundField DataField="pmmc" HeaderText="品名" ItemStyle-CssClass="c-pmmc" />
                <asp:BoundField DataField="guige" HeaderText="规格" ItemStyle-CssClass="c-guige" />
                <asp:BoundField DataField="caizhi" HeaderText="材质" ItemStyle-CssClass="c-caizhi" />
                <asp:TemplateField HeaderText="产地" ItemStyle-CssClass="c-chandi"><ItemTemplate><%# getchandi() %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="件重" ItemStyle-CssClass="c-yzhongl"><ItemTemplate><%# getyzhongl() %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="shul" HeaderText="数量" ItemStyle-CssClass="c-shul" />
                <asp:BoundField DataField="zhongl" HeaderText="重量" ItemStyle-CssClass="c-zhongl" />
                <asp:BoundField DataField="yzshul" HeaderText="已装数量" ItemStyle-CssClass="c-yzshul" />
                <asp:BoundField DataField="yzzhongl" HeaderText="已装重量" ItemStyle-CssClass="c-yzzhongl" />
            </Columns>
            <EmptyDataTemplate>没有待装车的发货明细。</EmptyDataTemplate>
        </asp:GridView>
        <p><input type="button" value="确定" onclick="pickLines()" /> <input type="button" value="关闭" onclick="window.close()" /></p>
    </form>
</body>
</html>
