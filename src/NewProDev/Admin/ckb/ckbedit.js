// ckbedit: customer / contract / product autocompletes, pickers, detail rows, totals and SaveProducts (see ckbedit.aspx.cs).
var FIELDS = ['pmmc', 'pmbm', 'kpcd', 'chandi', 'guige', 'caizhi', 'pinji', 'danw', 'yzhongl', 'shul', 'xsdw', 'dxsdj', 'tzjj', 'yfjj', 'dfjj', 'yhtj', 'qtjg', 'hjje'];
var NUMBERS = ['yzhongl', 'shul', 'xsdw', 'dxsdj', 'tzjj', 'yfjj', 'dfjj', 'yhtj', 'qtjg', 'hjje'];
// RawRow: the header fields 0-33 in the order SaveProducts reads them (str[0] .. str[33]).
var HEAD = ['TextBox1', 'TextBox2', 'DropDownList2', 'TextBox17', 'DropDownList4', 'DropDownList12', 'TextBox3', 'DropDownList5', 'DropDownList6', 'DropDownList7',
    'TextBox4', 'TextBox5', 'DropDownList8', 'DropDownList9', 'DropDownList14', 'DropDownList10', 'TextBox7', 'TextBox8', 'DropDownList11', 'TextBox9',
    'TextBox10', 'DropDownList1', 'TextBox12', 'TextBox13', 'TextBox14', 'TextBox15', 'TextBox16', 'pid', 'DropDownList13',
    'UnitTotalLabel', 'AmountTotalLabel', 'QuantityTotalLabel', 'TextBox18', 'TextBox19'];
var pickRow = null;

function call(method, args) {
    return $.ajax({ type: 'POST', url: 'ckbedit.aspx/' + method, contentType: 'application/json; charset=utf-8', dataType: 'json', data: JSON.stringify(args) });
}
function isEdit() { return $('#TextBox16').val() == 'edit'; }
function cell(tr, f) { return $(tr).find('.f-' + f); }
function num(v) { v = $.trim(v); return v === '' ? 0 : Number(v); }
function allRows() { return $('#GridView1 tr').filter(function () { return cell(this, 'pmmc').length > 0; }); }
function liveRows() { return allRows().filter(function () { return cell(this, 'isdel').val() != '1'; }); }
function customerId() { return parseInt($('#TextBox2').val().split(',')[0], 10) || 0; }

function totals() {
    var t = { shul: 0, xsdw: 0, hjje: 0 };
    liveRows().each(function () { for (var k in t) t[k] += num(cell(this, k).val()) || 0; });
    $('#QuantityTotalLabel').text(+t.shul.toFixed(4)); $('#UnitTotalLabel').text(+t.xsdw.toFixed(4)); $('#AmountTotalLabel').text(+t.hjje.toFixed(2));
}
function amount(tr) { cell(tr, 'hjje').val(+(num(cell(tr, 'dxsdj').val()) * num(cell(tr, 'xsdw').val())).toFixed(2)); }

function fillProduct(tr, productId) {
    call('GetProductDetails', { productId: productId, htcode: $('#TextBox17').val(), jgbcode: $('#DropDownList10').val(), jgsm: $('#DropDownList1').val(), cklx: $('#DropDownList13').val() })
        .done(function (r) {
            var p = r.d;
            cell(tr, 'pmmc').val(p.ProductName); cell(tr, 'pmbm').val(p.ProductCode); cell(tr, 'chandi').val(p.chandi);
            cell(tr, 'guige').val(p.guige); cell(tr, 'caizhi').val(p.caizhi); cell(tr, 'pinji').val(p.pinjism); cell(tr, 'danw').val(p.Unit);
            cell(tr, 'yzhongl').val(p.yzhongl); cell(tr, 'dxsdj').val(p.UnitPrice);
            $(tr).attr('title', '剩余数量 ' + p.syshul + '，剩余吨位 ' + p.syzhongl);
            amount(tr); totals();
        });
}

function bindRow(tr) {
    cell(tr, 'pmbm').prop('readonly', true);
    if (isEdit() && cell(tr, 'id').val() != '') {   // saved lines: only quantities and prices change (SaveProducts)
        $.each(['pmmc', 'chandi', 'guige', 'caizhi', 'pinji', 'yzhongl'], function (i, f) { cell(tr, f).prop('readonly', true); });
        $(tr).find('a:contains("选")').hide();
        return;
    }
    cell(tr, 'pmmc').autocomplete({
        minLength: 1,
        source: function (req, res) { call('GetProducts', { prefix: req.term, cklx: $('#DropDownList13').val() }).done(function (r) { res(r.d); }); },
        select: function (e, ui) { fillProduct(tr, ui.item.id); }
    });
}

function addRow() {
    var tds = '<td><input type="hidden" class="f-id" value="" /><input type="hidden" class="f-isdel" value="0" />'
        + '<a href="javascript:void(0)" onclick="openProducts(this)">选</a> <a href="javascript:void(0)" onclick="delRow(this)">删除</a></td>';
    $.each(FIELDS, function (i, f) { tds += '<td><input class="f-' + f + '" size="' + ($('#GridView1 .f-' + f).attr('size') || 6) + '" /></td>'; });
    var tr = $('<tr>' + tds + '</tr>').appendTo($('#GridView1 tr').first().parent());
    bindRow(tr[0]);
}

function delRow(link) {
    var tr = $(link).closest('tr');
    if (isEdit() && cell(tr, 'id').val() != '') { cell(tr, 'isdel').val('1'); tr.hide(); }   // saved line: soft-deleted on save
    else tr.remove();
    totals();
}

function openProducts(link) {
    pickRow = $(link).closest('tr')[0];
    var q = $.param({ cklx: $('#DropDownList13').val(), thd: $('#DropDownList2').val(), jgsm: $('#DropDownList1').val(), jgbcode: $('#DropDownList10').val(), htcode: $('#TextBox17').val() });
    window.open('pmselct.aspx?' + q, 'pmselct', 'width=1000,height=600,scrollbars=yes,resizable=yes');
}
function pickProduct(id) { if (pickRow) fillProduct(pickRow, id); }

function openContracts() {
    if (customerId() == 0) { alert('请先选择提货单位！'); return; }
    window.open('htselect.aspx?' + $.param({ thdwmc: $('#TextBox2').val() }), 'htselect', 'width=700,height=500,scrollbars=yes,resizable=yes');
}
function pickContract(htbh) { $('#TextBox17').val(htbh); }

function saveAll() {
    if ($('#TextBox2').val().indexOf(',') < 0) { alert('请从列表中选择提货单位！'); return; }
    var rows = allRows().filter(function () { return cell(this, 'pmbm').val() != '' || (isEdit() && cell(this, 'id').val() != ''); });
    if (rows.length == 0) { alert('请添加明细！'); return; }
    var bad = '';
    rows.each(function () { var tr = this; $.each(NUMBERS, function (i, f) { if (isNaN(num(cell(tr, f).val()))) bad = '数字栏只能填数字！'; }); });
    if (bad) { alert(bad); return; }
    totals();
    var head = $.map(HEAD, function (id) { var el = $('#' + id); return String(el.is('span') ? el.text() : el.val()).replace(/@/g, ''); }).join('@');
    var products = [{}];   // products[0] is skipped by SaveProducts
    rows.each(function () {
        var tr = this, v = function (f) { return $.trim(cell(tr, f).val() || ''); }, n = function (f) { return String(num(cell(tr, f).val())); };
        products.push({
            RawRow: head, RecordId: isEdit() ? v('id') : '', ckdate: '', ProductCode: v('pmbm'), InvoiceCode: v('kpcd'), chandi: v('chandi'), ProductName: v('pmmc'),
            guige: v('guige'), caizhi: v('caizhi'), pinji: v('pinji'), SettlementType: '', Unit: v('danw'), yzhongl: n('yzhongl'), Quantity: n('shul'),
            ActualUnitWeight: '0', SalesUnitWeight: n('xsdw'), AdjustmentFee: n('tzjj'), AdvanceFee: n('yfjj'), BalanceFee: n('dfjj'), ContractDiscount: n('yhtj'),
            OtherPrice: n('qtjg'), SmallUnitPrice: n('dxsdj'), TotalAmount: n('hjje'), checode: '', AdvanceUnitPrice: '0', AdvanceAmount: '0', isdel: v('isdel') || '0'
        });
    });
    $('#btnSave').prop('disabled', true);
    call('SaveProducts', { products: products }).done(function (r) {
        alert(r.d.Message);
        if (r.d.Success && r.d.Sid) location.href = 'ckbedit.aspx?id=' + r.d.Sid + '&edit=edit';
    }).fail(function (x) { alert('保存失败：' + x.status); }).always(function () { $('#btnSave').prop('disabled', false); });
}

$(function () {
    $('#TextBox2').autocomplete({
        minLength: 1,
        source: function (req, res) { call('GetCustomerAutoComplete', { prefix: req.term }).done(function (r) { res(r.d); }); }
    });
    $('#TextBox17').autocomplete({
        minLength: 0,
        source: function (req, res) { call('GetContractAutoComplete', { productId: customerId() }).done(function (r) { res($.ui.autocomplete.filter(r.d, req.term)); }); }
    }).on('focus', function () { if (customerId() > 0) $(this).autocomplete('search', $(this).val()); });
    allRows().each(function () { bindRow(this); });
    $('#GridView1').on('input', 'input', function () {
        var tr = $(this).closest('tr');
        if ($(this).is('.f-shul') && num(cell(tr, 'yzhongl').val()) > 0) cell(tr, 'xsdw').val(+(num(cell(tr, 'shul').val()) * num(cell(tr, 'yzhongl').val())).toFixed(4));
        if ($(this).is('.f-shul, .f-xsdw, .f-dxsdj')) amount(tr);
        totals();
    });
});
