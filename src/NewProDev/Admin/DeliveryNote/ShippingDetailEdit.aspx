<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShippingDetailEdit.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.DeliveryNote.ShippingDetailEdit" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>发货单明细修改</title>
    <style>
        body { font-family: sans-serif; font-size: 13px; }
        table.grid { border-collapse: collapse; margin: 6px 0 12px; }
        table.grid th, table.grid td { border: 1px solid #bbb; padding: 3px 6px; }
        table.grid th { background: #eef3f8; }
    </style>
    <script src="/js/node_modules/jquery/dist/jquery.min.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>发货单明细修改</h3>
        <div>订单剩余：<br /><asp:Label ID="Label1" runat="server" /></div>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" EmptyDataText="没有明细">
            <Columns>
                <asp:BoundField DataField="pmbm" HeaderText="品名编码" />
                <asp:BoundField DataField="pmmc" HeaderText="品名" />
                <asp:BoundField DataField="guige" HeaderText="规格" />
                <asp:BoundField DataField="caizhi" HeaderText="材质" />
                <asp:BoundField DataField="zshul" HeaderText="订单数量" />
                <asp:BoundField DataField="xsdw" HeaderText="订单重量" />
                <asp:BoundField DataField="syshul" HeaderText="剩余数量" />
                <asp:BoundField DataField="syzhongl" HeaderText="剩余重量" />
                <asp:TemplateField HeaderText="数量"><ItemTemplate><input class="qty" size="6" data-id='<%# Eval("id") %>' data-pw='<%# getpmyzhongl() %>' value='<%# Eval("shul") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="重量"><ItemTemplate><input class="wt" size="8" value='<%# Eval("zhongl") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="删除"><ItemTemplate><input type="checkbox" class="del" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <h4>新增明细</h4>
        <table id="newlines" class="grid">
            <thead><tr><th>品名编码</th><th>品名</th><th>规格</th><th>材质</th><th>数量</th><th>重量</th><th>移除</th></tr></thead>
            <tbody></tbody>
        </table>
        <input type="button" value="添加订单明细" onclick="window.open('pmselct.aspx?pid=' + shipmentId, 'pmselct', 'width=1100,height=600,scrollbars=yes')" />
        <input type="button" id="btnSave" value="保存" onclick="save()" />
        <a href='DeliveryNoteDetailPage.aspx?id=<%= HttpUtility.UrlEncode(ShipmentId) %>' target="_blank">打印发货单</a>
        <a href="javascript:history.back()">返回</a>
        <script>
            var shipmentId = '<%= HttpUtility.JavaScriptStringEncode(ShipmentId) %>';
            function esc(s) { return $('<div>').text(s == null ? '' : String(s)).html(); }
            // called by pmselct.aspx with the picked order lines
            function addLines(rows) {
                $.each(rows, function (i, r) {
                    var tr = $('<tr class="newrow"><td>' + esc(r.ProductCode) + '</td><td>' + esc(r.ProductName) + '</td><td>' + esc(r.guige) + '</td><td>' + esc(r.caizhi) +
                        '</td><td><input class="qty" size="6" /></td><td><input class="wt" size="8" /></td><td><a href="javascript:void(0)" class="rm">移除</a></td></tr>');
                    tr.data('row', r).find('.qty').val(r.Quantity).attr('data-pw', r.PieceWeight);
                    tr.find('.wt').val(r.zhongl);
                    $('#newlines tbody').append(tr);
                });
            }
            $(document).on('click', '#newlines .rm', function () { $(this).closest('tr').remove(); });
            $(document).on('input', '.qty', function () {
                var w = Number($(this).attr('data-pw')), q = Number(this.value);
                if (w > 0 && this.value !== '' && !isNaN(q)) $(this).closest('tr').find('.wt').val((q * w).toFixed(4));
            });
            function num(tr, cls) { var v = $.trim(tr.find(cls).val()); return v === '' ? '0' : v; }
            function save() {
                var products = [{ Id: '', Unit: shipmentId }], bad = false; // the first row is skipped by SaveProducts
                $('#GridView1 .qty').each(function () {
                    var tr = $(this).closest('tr'), q = num(tr, '.qty'), w = num(tr, '.wt');
                    if (isNaN(Number(q)) || isNaN(Number(w))) bad = true;
                    products.push({ Id: String($(this).attr('data-id')), Unit: shipmentId, Quantity: q, zhongl: w, isdel: tr.find('.del').prop('checked') ? '1' : '0' });
                });
                $('#newlines tr.newrow').each(function () {
                    var tr = $(this), r = tr.data('row'), q = num(tr, '.qty'), w = num(tr, '.wt');
                    if (isNaN(Number(q)) || isNaN(Number(w))) bad = true;
                    products.push({ Id: '', Unit: shipmentId, ProductCode: r.ProductCode, ProductName: r.ProductName, guige: r.guige, caizhi: r.caizhi, Quantity: q, zhongl: w, isdel: '0' });
                });
                if (bad) { alert('数量和重量必须是数字'); return; }
                $.ajax({ type: 'POST', url: 'ShippingDetailEdit.aspx/SaveProducts', data: JSON.stringify({ products: products }),
                    contentType: 'application/json; charset=utf-8', dataType: 'json',
                    success: function (r) { alert(r.d.Message); if (r.d.Success) location.reload(); },
                    error: function (x) { alert('请求失败：' + x.status); } });
            }
        </script>
    </form>
</body>
</html>
