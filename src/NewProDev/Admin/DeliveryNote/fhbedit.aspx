<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="fhbedit.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.DeliveryNote.fhbedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>分货</title>
    <style>
        body { font-family: sans-serif; font-size: 13px; }
        table.grid { border-collapse: collapse; margin: 6px 0 12px; }
        table.grid th, table.grid td { border: 1px solid #bbb; padding: 3px 6px; }
        table.grid th { background: #eef3f8; }
        .head td { padding: 2px 8px 2px 0; }
        .hidden { display: none; }
    </style>
    <script src="/js/node_modules/jquery/dist/jquery.min.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>分货</h3>
        <asp:TextBox ID="TextBox16" runat="server" CssClass="hidden" />
        <asp:TextBox ID="pid" runat="server" CssClass="hidden" />
        <asp:TextBox ID="TextBox2" runat="server" CssClass="hidden" />
        <table class="head">
            <tr>
                <td>订单号：<asp:TextBox ID="TextBox14" runat="server" /></td>
                <td>开票日期：<asp:TextBox ID="TextBox1" runat="server" /></td>
                <td>客户：<asp:DropDownList ID="DropDownList1" runat="server" /></td>
                <td>库房：<asp:DropDownList ID="DropDownList2" runat="server" /></td>
            </tr>
            <tr>
                <td>销售部：<asp:DropDownList ID="DropDownList4" runat="server" /></td>
                <td>经办人：<asp:DropDownList ID="DropDownList12" runat="server" /></td>
                <td>收货人：<asp:TextBox ID="TextBox8" runat="server" /></td>
                <td>送货地点：<asp:TextBox ID="TextBox9" runat="server" /></td>
            </tr>
            <tr>
                <td colspan="4">备注：<asp:TextBox ID="TextBox15" runat="server" Width="500" /></td>
            </tr>
            <tr>
                <td>订单数量：<asp:Label ID="TotalQuantityLabel" runat="server" /></td>
                <td>已分数量：<asp:Label ID="AllocatedQuantityLabel" runat="server" /></td>
                <td>剩余数量：<asp:Label ID="syshul" runat="server" /></td>
                <td></td>
            </tr>
            <tr>
                <td>订单重量：<asp:Label ID="ddzzhongl" runat="server" /></td>
                <td>已分重量：<asp:Label ID="AllocatedWeightLabel" runat="server" /></td>
                <td>剩余重量：<asp:Label ID="syzhongl" runat="server" /></td>
                <td></td>
            </tr>
        </table>

        <h4>订单明细（填写本次分货的数量和重量）</h4>
        <table id="lines" class="grid">
            <thead><tr><th>品名</th><th>规格</th><th>材质</th><th>品级</th><th>产地</th><th>单位</th><th>订单数量</th><th>已分数量</th><th>可分数量</th><th>订单重量</th><th>已分重量</th><th>可分重量</th><th>本次数量</th><th>本次重量</th></tr></thead>
            <tbody></tbody>
        </table>
        <input type="button" id="btnAllocate" value="分货" onclick="allocate()" />
        <asp:Button ID="btnSaveClass0" runat="server" Text="返回" OnClick="btnSaveClass0_Click" />

        <h4>已生成的发货单</h4>
        <table id="history" class="grid">
            <thead><tr><th>发货单号</th><th>分货日期</th><th>品名</th><th>数量</th><th>重量</th><th>操作员</th><th>操作</th></tr></thead>
            <tbody></tbody>
        </table>
        <script>
            var ddcode = '<%= HttpUtility.JavaScriptStringEncode(ddcode) %>';
            var operatorName = '<%= HttpUtility.JavaScriptStringEncode(OperatorName) %>';
            var pieceWeight = {};
            function call(method, data, done) {
                $.ajax({ type: 'POST', url: 'fhbedit.aspx/' + method, data: JSON.stringify(data),
                    contentType: 'application/json; charset=utf-8', dataType: 'json',
                    success: function (r) { done(r.d); },
                    error: function (x) { alert('请求失败：' + x.status + ' ' + String(x.responseText).substring(0, 300)); } });
            }
            function esc(s) { return $('<div>').text(s == null ? '' : String(s)).html(); }
            function cells(values) { return $.map(values, function (v) { return '<td>' + esc(v) + '</td>'; }).join(''); }
            function loadLines() {
                call('GetProductList', { ddcode: ddcode }, function (list) {
                    var body = $('#lines tbody').empty(), ids = [];
                    $.each(list, function (i, p) {
                        ids.push(p.ProductID);
                        body.append('<tr data-id="' + p.ProductID + '">' + cells([p.ProductName2, p.guige, p.caizhi, p.pinji, p.chandi, p.Unit,
                            p.Quantity, p.AllocatedQuantity, p.Available, p.SalesUnit, p.AllocatedWeight, p.Availabledw]) +
                            '<td><input class="qty" size="6" /></td><td><input class="wt" size="8" /></td></tr>');
                    });
                    // per-piece weight of each line's product, to fill the weight from the quantity
                    if (ids.length) call('GetSelectedProducts', { productIds: ids }, function (ps) {
                        $.each(ps, function (i, p) { pieceWeight[p.ProductID] = p.syshul; });
                    });
                });
            }
            function loadHistory() {
                call('GetAllocationHistory', { ddcode: ddcode }, function (list) {
                    var body = $('#history tbody').empty();
                    $.each(list, function (i, h) {
                        body.append('<tr>' + cells([h.fhcode, h.fhdate, h.ProductName, h.AllocatedQuantity, h.AllocatedWeight, h.OperatorName]) +
                            '<td><a href="ShippingDetailEdit.aspx?id=' + h.ProductID + '">修改明细</a> ' +
                            '<a href="DeliveryNoteDetailPage.aspx?id=' + h.ProductID + '" target="_blank">打印</a></td></tr>');
                    });
                });
            }
            $(document).on('input', '#lines .qty', function () {
                var tr = $(this).closest('tr'), w = pieceWeight[tr.data('id')], q = Number(this.value);
                if (w > 0 && this.value !== '' && !isNaN(q)) tr.find('.wt').val((q * w).toFixed(4));
            });
            function allocate() {
                var items = [], bad = false;
                $('#lines tbody tr').each(function () {
                    var q = $.trim($(this).find('.qty').val()), w = $.trim($(this).find('.wt').val());
                    var qn = q === '' ? 0 : Number(q), wn = w === '' ? 0 : Number(w);
                    if (isNaN(qn) || isNaN(wn)) { bad = true; return false; }
                    if (qn > 0) items.push({ ProductID: $(this).data('id'), AllocationQuantity: qn, allocation_yfdj: wn, OperatorName: operatorName });
                });
                if (bad) { alert('数量和重量必须是数字'); return; }
                call('AllocateInventory', { items: items }, function (r) {
                    alert(r.Message);
                    if (r.Success) location.reload();
                });
            }
            if (ddcode) { loadLines(); loadHistory(); }
        </script>
    </form>
</body>
</html>
