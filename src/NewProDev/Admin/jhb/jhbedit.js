// jhbedit: supplier / product autocomplete, detail rows, totals and SaveProducts (see jhbedit.aspx.cs).
var FIELDS = ['pmmc', 'pmbm', 'chandi', 'guige', 'caizhi', 'pinji', 'danw', 'meijshul', 'yzhongl', 'zhongl', 'yuanfa', 'shishou', 'danjia', 'heji', 'ganghao', 'luhao', 'sunxh', 'jysm', 'bz'];
var NUMBERS = ['meijshul', 'yzhongl', 'zhongl', 'yuanfa', 'shishou', 'danjia', 'heji'];
var pickRow = null;

function call(method, args) {
    return $.ajax({ type: 'POST', url: 'jhbedit.aspx/' + method, contentType: 'application/json; charset=utf-8', dataType: 'json', data: JSON.stringify(args) });
}
function isEdit() { return $('#TextBox2').val() == 'edit'; }
function cell(tr, f) { return $(tr).find('.f-' + f); }
function num(v) { v = $.trim(v); return v === '' ? 0 : Number(v); }
function allRows() { return $('#GridView1 tr').filter(function () { return cell(this, 'pmmc').length > 0; }); }
function liveRows() { return allRows().filter(function () { return cell(this, 'isdel').val() != '1'; }); }


function totals() {
    var t = { zhongl: 0, yuanfa: 0, shishou: 0, heji: 0 };
    liveRows().each(function () { for (var k in t) t[k] += num(cell(this, k).val()) || 0; });
    $('#Label4').text(+t.zhongl.toFixed(4)); $('#Label3').text(+t.yuanfa.toFixed(4));
    $('#Label2').text(+t.shishou.toFixed(4)); $('#Label1').text(+t.heji.toFixed(2));
}

function fillProduct(tr, productId) {
    call('GetProductDetails', { productId: productId }).done(function (r) {
        var p = r.d;
        cell(tr, 'pmmc').val(p.ProductName); cell(tr, 'pmbm').val(p.ProductCode); cell(tr, 'pymc').val(p.PinyinName);
        cell(tr, 'chandi').val(p.chandi); cell(tr, 'guige').val(p.guige); cell(tr, 'caizhi').val(p.caizhi);
        cell(tr, 'pinji').val(p.pinjism); cell(tr, 'danw').val(p.Unit);
        cell(tr, 'meijshul').val(p.meijianshul); cell(tr, 'yzhongl').val(p.meijianzhongl);
    });
}

function bindRow(tr) {
    var existing = isEdit() && cell(tr, 'id').val() != '';
    cell(tr, 'pmbm').prop('readonly', true);
    if (existing) { cell(tr, 'pmmc').prop('readonly', true); $(tr).find('a:contains("选")').hide(); return; }
    cell(tr, 'pmmc').autocomplete({
        minLength: 1,
        source: function (req, res) { call('GetProducts', { prefix: req.term }).done(function (r) { res(r.d); }); },
        select: function (e, ui) { fillProduct(tr, ui.item.id); }
    });
}

function addRow() {
    var tds = '<td><input type="hidden" class="f-id" value="" /><input type="hidden" class="f-pymc" value="" /><input type="hidden" class="f-isdel" value="0" />'
        + ' <a href="javascript:void(0)" onclick="openPicker(this)">选</a> <a href="javascript:void(0)" onclick="delRow(this)">删除</a></td>';
    $.each(FIELDS, function (i, f) { tds += '<td><input class="f-' + f + '" size="' + ($('#GridView1 .f-' + f).attr('size') || 6) + '" /></td>'; });
    var tr = $('<tr>' + tds + '</tr>').appendTo($('#GridView1 tr').first().parent());
    bindRow(tr[0]);
}

function delRow(link) {
    var tr = $(link).closest('tr');
    if (isEdit() && cell(tr, 'id').val() != '') { cell(tr, 'isdel').val('1'); tr.hide(); }
    else tr.remove();   // rows not yet saved are dropped (SaveProducts stores new rows with isdel=0)
    totals();
}

function openPicker(link) {
    pickRow = $(link).closest('tr')[0];
    window.open('pmselct.aspx', 'pmselct', 'width=900,height=600,scrollbars=yes,resizable=yes');
}
function pickProduct(productId) { if (pickRow) fillProduct(pickRow, productId); }

function saveAll() {
    if ($('#TextBox9').val().indexOf(',') < 0) { alert('请从列表中选择进货单位！'); return; }
    var rows = allRows().filter(function () { return cell(this, 'pmbm').val() != '' || (isEdit() && cell(this, 'id').val() != ''); });
    if (liveRows().filter(function () { return cell(this, 'pmbm').val() != ''; }).length == 0 && !isEdit()) { alert('请添加明细！'); return; }
    var bad = '';
    rows.each(function () {
        var tr = this;
        $.each(NUMBERS, function (i, f) { if (isNaN(num(cell(tr, f).val()))) bad = '数字栏只能填数字！'; });
        if (!bad && cell(tr, 'isdel').val() != '1' && !(num(cell(tr, 'shishou').val()) > 0)) bad = '实收重量必须大于0！';
    });
    if (bad) { alert(bad); return; }
    totals();
    var head = [$('#TextBox9').val(), $('#TextBox7').val(), $('#DropDownList2').val(), $('#TextBox1').val(), $('#DropDownList3').val(),
        $('#DropDownList4').val(), $('#DropDownList9').val(), $('#DropDownList5').val(), $('#TextBox3').val(), $('#DropDownList6').val(),
        $('#DropDownList7').val(), $('#DropDownList8').val(), $('#TextBox4').val(), $('#TextBox5').val(), $('#TextBox6').val(),
        $('#TextBox8').val(), $('#TextBox2').val(), $('#pid').val(), $('#Label3').text(), $('#Label1').text(), $('#Label2').text(), $('#Label4').text()].join('@');
    var products = [{}];   // products[0] is skipped by SaveProducts
    rows.each(function () {
        var tr = this, v = function (f) { return $.trim(cell(tr, f).val() || ''); }, n = function (f) { return String(num(cell(tr, f).val())); };
        products.push({
            RawRow: head, id: isEdit() ? v('id') : '', ProductCode: v('pmbm'), chandi: v('chandi'), ProductName: v('pmmc'), PinyinName: v('pymc'),
            zhijing: '0', guige: v('guige'), caizhi: v('caizhi'), pinji: v('pinji'), Unit: v('danw'), meijshul: n('meijshul'), yzhongl: n('yzhongl'),
            zhongl: n('zhongl'), RawWeight: n('yuanfa'), shishou: n('shishou'), danjia: n('danjia'), CostPrice: '0', Subtotal: n('heji'),
            Remark: v('bz'), ganghao: v('ganghao'), HeatNumber: v('luhao'), WasteRate: v('sunxh'), ProcessingNote: v('jysm'),
            bangcha: '0', PurchasePrice: '0', FreightUnitPrice: '0', Freight: '0', isdel: v('isdel') || '0'
        });
    });
    $('#btnSave').prop('disabled', true);
    call('SaveProducts', { products: products }).done(function (r) {
        alert(r.d.Message);
        if (r.d.Success && r.d.PurchaseId) location.href = 'jhbedit.aspx?id=' + r.d.PurchaseId + '&edit=edit';
    }).fail(function (x) { alert('保存失败：' + x.status); }).always(function () { $('#btnSave').prop('disabled', false); });
}

$(function () {
    $('#TextBox9').autocomplete({
        minLength: 1,
        source: function (req, res) { call('SearchCustomers', { prefix: req.term }).done(function (r) { res(r.d); }); }
    });
    allRows().each(function () { bindRow(this); });
    $('#GridView1').on('input', 'input', function () {
        var tr = $(this).closest('tr');
        if ($(this).is('.f-danjia, .f-yuanfa')) cell(tr, 'heji').val(+(num(cell(tr, 'danjia').val()) * num(cell(tr, 'yuanfa').val())).toFixed(2));
        totals();
    });
});
