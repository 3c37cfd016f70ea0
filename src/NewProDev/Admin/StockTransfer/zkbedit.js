// zkbedit.aspx: detail rows, product autocompletes, pickers, totals and the SaveProducts call.
var pickRow = null, lists = {};

function num(v) { var n = parseFloat(v); return isNaN(n) ? 0 : n; }
function field(tr, f) { return $(tr).find('[data-f="' + f + '"]'); }

function call(method, args, done) {
    $.ajax({ type: 'POST', url: 'zkbedit.aspx/' + method, data: JSON.stringify(args),
        contentType: 'application/json; charset=utf-8', dataType: 'json',
        success: function (r) { done(r.d); },
        error: function (x) { alert('请求失败：' + x.status); } });
}

// The page methods ignore the prefix and return every item: fetch once, filter here.
function source(method) {
    return function (req, resp) {
        if (lists[method]) { resp($.ui.autocomplete.filter(lists[method], req.term)); return; }
        call(method, { prefix: req.term }, function (d) { lists[method] = d; resp($.ui.autocomplete.filter(d, req.term)); });
    };
}

function bindRow(tr) {
    field(tr, 'pmmc').autocomplete({ minLength: 1, source: source('GetProducts'),
        select: function (e, ui) { fillSource(tr, ui.item.id); } });
    field(tr, 'zrpmmc').autocomplete({ minLength: 1, source: source('GetProductszr'),
        select: function (e, ui) { fillTarget(tr, ui.item.id); } });
    $(tr).find('[data-f=shul],[data-f=yzhongl],[data-f=chukdunw],[data-f=danj],[data-f=heji]').on('change', function () { calcRow(this); });
}

function setFields(tr, d, names) {
    for (var i = 0; i < names.length; i++) if (d[names[i]] != null) field(tr, names[i]).val(d[names[i]]);
}

// A product from the source warehouse's stock (kcb id): fills the source and the default target.
function fillSource(tr, id) {
    call('GetProductDetails', { productId: id }, function (d) {
        setFields(tr, d, ['pmbm', 'pmmc', 'chandi', 'guige', 'caizhi', 'yzhongl', 'zrpmbm', 'zrpmmc', 'zrguige', 'zrcaizhi']);
        calcRow(field(tr, 'shul')[0]);
    });
}

// A product from the catalogue (pmwh id): fills the target.
function fillTarget(tr, id) {
    call('GetProductDetailszr', { productId: id }, function (d) {
        setFields(tr, d, ['zrpmbm', 'zrpmmc', 'zrguige', 'zrcaizhi']);
    });
}

// Called by the picker popups.
function pickSource(id) { if (pickRow) fillSource(pickRow, id); }
function pickTarget(id) { if (pickRow) fillTarget(pickRow, id); }

function openSource(btn) {
    pickRow = $(btn).closest('tr');
    window.open('StockProductSelectPage.aspx?kfmc=' + encodeURIComponent($('#DropDownList1').val()), 'pickSource', 'width=960,height=600,scrollbars=yes,resizable=yes');
}
function openTarget(btn) {
    pickRow = $(btn).closest('tr');
    window.open('pmselct.aspx', 'pickTarget', 'width=960,height=600,scrollbars=yes,resizable=yes');
}

// 吨位 = 数量 x 件重, 金额 = 单价 x 吨位 (both can still be typed over).
function calcRow(input) {
    var tr = $(input).closest('tr'), f = $(input).attr('data-f');
    if (f == 'shul' || f == 'yzhongl') field(tr, 'chukdunw').val((num(field(tr, 'shul').val()) * num(field(tr, 'yzhongl').val())).toFixed(4));
    if (f != 'heji') field(tr, 'heji').val((num(field(tr, 'danj').val()) * num(field(tr, 'chukdunw').val())).toFixed(2));
    totals();
}

function totals() {
    var q = 0, w = 0, a = 0;
    $('#GridView1 tr').each(function () {
        if (field(this, 'pmmc').length == 0 || field(this, 'isdel').val() == '1') return;
        q += num(field(this, 'shul').val()); w += num(field(this, 'chukdunw').val()); a += num(field(this, 'heji').val());
    });
    $('#QuantityTotalLabel').text(+q.toFixed(4));
    $('#WeightTotalLabel').text(+w.toFixed(4));
    $('#AmountTotalLabel').text(+a.toFixed(2));
}

function addRow() {
    var tr = $('#rowTemplate tr').first().clone();
    $('#GridView1').children('tbody').append(tr);
    bindRow(tr);
    return tr;
}

// A saved row is sent with isdel=1 (the server deletes it); an unsaved one is just dropped.
function delRow(btn) {
    var tr = $(btn).closest('tr');
    if ($('#TextBox16').val() == 'edit' && field(tr, 'id').val() != '') { field(tr, 'isdel').val('1'); tr.hide(); }
    else tr.remove();
    totals();
}

// Header string, 18 fields joined with '@' (see SaveProducts).
function packedRow() {
    var v = function (id) { return $('#' + id).val(); };
    return [v('TextBox1'), v('TextBox2'), v('TextBox3'), v('DropDownList1'), v('TextBox4'), v('DropDownList2'),
        v('DropDownList5'), v('DropDownList3'), v('TextBox6'), v('TextBox7'), v('DropDownList4'), v('TextBox8'),
        v('TextBox9'), v('TextBox16'), v('pid'), String(num($('#WeightTotalLabel').text())),
        String(num($('#QuantityTotalLabel').text())), String(num($('#AmountTotalLabel').text()))].join('@');
}

// One object per row of GridView1, the header row first (the server skips it).
function saveTransfer() {
    totals();
    var head = packedRow(), products = [];
    $('#GridView1 tr').each(function () {
        var o = { PackedRow: head };
        $(this).find('[data-f]').each(function () { o[$(this).attr('data-f')] = $(this).val(); });
        $.each(['shul', 'yzhongl', 'chukdunw', 'danj', 'heji'], function (i, k) { o[k] = String(num(o[k])); });
        if (!o.isdel) o.isdel = '0';
        products.push(o);
    });
    call('SaveProducts', { products: products }, function (r) {
        alert(r.Message);
        if (r.Success && r.Sid) location.href = 'zkbedit.aspx?id=' + r.Sid + '&edit=edit';
    });
}

$(function () {
    $('#GridView1 tr').each(function () { if (field(this, 'pmmc').length) bindRow(this); });
    $('select.aspNetDisabled').prop('disabled', true); // Mono marks Enabled=false lists only by class
    $('#TextBox1').datepicker({ dateFormat: 'yy-mm-dd' });
    if ($('#TextBox16').val() != 'edit' && $('#GridView1 tr').length < 2) addRow();
});
