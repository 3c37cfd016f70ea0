// 装车确认 (wlzcedit.aspx): pieces are picked from the delivery lines (pmselct.aspx) and saved with SaveProducts.
// Protocol: products[0] is skipped by the server; every row carries RawRow = ddcode@fhcode@company@deliveryId@freight-weight.
// Quantity, zhongl, yzhongl, jszhongl (and the freight weight) must be numbers; isdel is "0" or "1"; id "" = new piece.
var c;

function txt(row, cls) {
    var el = row.querySelector('.' + cls);
    if (!el) return '';
    return (el.tagName === 'INPUT' ? el.value : el.textContent).replace(/\u00a0/g, ' ').trim();
}

function isNumber(s) {
    return s !== '' && !isNaN(Number(s));
}

function openPicker() {
    window.open('pmselct.aspx?fhcode=' + encodeURIComponent($('#TextBox2').val()), 'pmselct', 'width=1000,height=520,scrollbars=yes,resizable=yes');
}

// Called by the picker with the chosen delivery lines.
function addPieces(lines) {
    var table = $('#newpieces').show();
    $.each(lines, function (i, p) {
        var tr = $('<tr class="zc"></tr>');
        tr.append($('<td></td>').append($('<input type="hidden" class="f-id" value="" />'), $('<span class="f-pmbm"></span>').text(p.pmbm)));
        $.each(['pmmc', 'guige', 'caizhi', 'chandi'], function (j, f) {
            tr.append($('<td></td>').append($('<span></span>').addClass('f-' + f).text(p[f])));
        });
        $.each(['shul', 'zhongl', 'yzhongl', 'jszhongl', 'luhao', 'shunxh'], function (j, f) {
            tr.append($('<td></td>').append($('<input type="text" />').addClass('f-' + f).val(p[f] === undefined ? '' : p[f])));
        });
        tr.append($('<td></td>').append('<input type="checkbox" class="f-del" />'));
        table.append(tr);
    });
    updateTotals();
}

function pieceRows() {
    return $('#GridView2 tr.zc, #newpieces tr.zc').get();
}

function updateTotals() {
    var s = 0, z = 0, j = 0;
    $.each(pieceRows(), function (i, row) {
        if (row.querySelector('.f-del').checked) return;
        s += Number(txt(row, 'f-shul')) || 0;
        z += Number(txt(row, 'f-zhongl')) || 0;
        j += Number(txt(row, 'f-jszhongl')) || 0;
    });
    $('#Label3').text(s.toFixed(2));
    $('#Label2').text(z.toFixed(4));
    $('#Label1').text(j.toFixed(4));
}

// Pieces × piece weight fills the weights when the piece count changes.
$(document).on('change', '.f-shul', function () {
    var row = $(this).closest('tr')[0], w = Number(txt(row, 'f-yzhongl')), n = Number(this.value);
    if (w > 0 && n > 0) {
        var zl = (w * n).toFixed(4);
        $(row).find('.f-zhongl').val(zl);
        $(row).find('.f-jszhongl').val(zl);
    }
});
$(document).on('change keyup', '.f-shul, .f-zhongl, .f-jszhongl, .f-del', updateTotals);

function savePieces() {
    var rawRow = [$('#TextBox1').val(), $('#TextBox2').val(), $('#TextBox22').val(), $('#pid').val(), $('#TextBox15').val()].join('@');
    if (!isNumber($('#TextBox15').val())) { alert('运费结算吨位必须是数字！'); return; }
    var rows = pieceRows();
    if (rows.length === 0) { alert('请先选择装车明细！'); return; }
    var products = [{ RawRow: rawRow }];
    for (var i = 0; i < rows.length; i++) {
        var row = rows[i], p = {
            RawRow: rawRow, id: txt(row, 'f-id'), ProductCode: txt(row, 'f-pmbm'), ProductName: txt(row, 'f-pmmc'),
            PinyinName: '', zhijing: '', pinji: '', guige: txt(row, 'f-guige'), caizhi: txt(row, 'f-caizhi'), chandi: txt(row, 'f-chandi'),
            Quantity: txt(row, 'f-shul'), zhongl: txt(row, 'f-zhongl'), yzhongl: txt(row, 'f-yzhongl'), jszhongl: txt(row, 'f-jszhongl'),
            FurnaceNumber: txt(row, 'f-luhao'), SequenceNumber: txt(row, 'f-shunxh'), isdel: row.querySelector('.f-del').checked ? '1' : '0'
        };
        if (!isNumber(p.Quantity) || !isNumber(p.zhongl) || !isNumber(p.yzhongl) || !isNumber(p.jszhongl)) {
            alert('第' + (i + 1) + '行：件数、重量、件重、结算重量必须是数字！');
            return;
        }
        products.push(p);
    }
    $('#btnSave').prop('disabled', true);
    $.ajax({
        type: 'POST', url: 'wlzcedit.aspx/SaveProducts', contentType: 'application/json; charset=utf-8', dataType: 'json',
        data: JSON.stringify({ products: products })
    }).done(function (r) {
        alert(r.d.Message);
        if (r.d.Success) window.location.reload();
    }).fail(function (x) {
        alert('保存失败：' + x.status);
    }).always(function () {
        $('#btnSave').prop('disabled', false);
    });
}
