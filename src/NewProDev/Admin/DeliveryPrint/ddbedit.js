// Order entry (ddbedit.aspx): autocompletes, price lookup, line rows, totals and SaveProducts.
var c; // hover colour kept by the grid rows
var HEAD = ['TextBox1', 'TextBox2', 'DropDownList2', 'TextBox17', 'DropDownList4', 'DropDownList12', 'TextBox3',
    'DropDownList5', 'DropDownList6', 'DropDownList7', 'TextBox4', 'TextBox5', 'DropDownList8', 'DropDownList9',
    'DropDownList14', 'DropDownList10', 'TextBox7', 'TextBox8', 'DropDownList11', 'TextBox9', 'TextBox10',
    'DropDownList1', 'TextBox12', 'TextBox13', 'TextBox14', 'TextBox15', 'TextBox16', 'pid',
    'WeightTotalLabel', 'AmountTotalLabel', 'QuantityTotalLabel', 'DropDownList13', 'TextBox18', 'TextBox19'];
var TEXT = ['pmmc', 'pmbm', 'guige', 'caizhi', 'pinji', 'chandi', 'kpcd', 'danw'];
var NUMS = ['yzhongl', 'shul', 'xsdw', 'tzjj', 'yfjj', 'dfjj', 'yhtj', 'qtjg', 'dxsdj', 'hjje'];

function call(method, args, done) {
    $.ajax({
        type: 'POST', url: 'ddbedit.aspx/' + method, data: JSON.stringify(args),
        contentType: 'application/json; charset=utf-8', dataType: 'json',
        success: function (r) { done(r.d); },
        error: function (x) { alert('请求失败：' + x.status); }
    });
}

function num(v) { v = parseFloat(v); return isNaN(v) ? 0 : v; }

function rows() { return $('#GridView1 tr').has('input.pmmc'); }

function totals() {
    var q = 0, w = 0, a = 0;
    rows().each(function () {
        var r = $(this);
        if (r.find('.isdel').val() !== '0') return;
        q += num(r.find('.shul').val()); w += num(r.find('.xsdw').val()); a += num(r.find('.hjje').val());
    });
    $('#QuantityTotalLabel').text(+q.toFixed(2)); $('#WeightTotalLabel').text(+w.toFixed(4)); $('#AmountTotalLabel').text(+a.toFixed(2));
}

// Weight = pieces x weight per piece; amount = weight x unit price.
function recalc(r, weightToo) {
    if (weightToo) r.find('.xsdw').val(+(num(r.find('.shul').val()) * num(r.find('.yzhongl').val())).toFixed(4));
    r.find('.hjje').val(+(num(r.find('.xsdw').val()) * num(r.find('.dxsdj').val())).toFixed(2));
    totals();
}

function bindRow(r) {
    r.find('.pmmc').autocomplete({
        minLength: 1,
        source: function (req, resp) { call('GetProducts', { prefix: req.term }, resp); },
        select: function (e, ui) {
            call('GetProductDetails', { productId: ui.item.id, htcode: $('#TextBox17').val(), jgbcode: $('#DropDownList10').val(), jgsm: $('#DropDownList1').val() }, function (p) {
                r.find('.pmmc').val(p.ProductName); r.find('.pmbm').val(p.ProductCode);
                r.find('.guige').val(p.guige); r.find('.caizhi').val(p.caizhi); r.find('.pinji').val(p.pinjism);
                r.find('.chandi').val(p.chandi); r.find('.danw').val(p.Unit);
                r.find('.yzhongl').val(p.yzhongl); r.find('.dxsdj').val(p.UnitPrice);
                recalc(r, true);
            });
        }
    });
}

function addRow() {
    var r = $('<tr/>');
    $.each(TEXT.concat(NUMS), function (i, f) {
        r.append($('<td/>').append($('<input/>', { 'class': f, value: i < TEXT.length ? '' : '0', readonly: f === 'pmbm' })));
    });
    r.append('<td><input type="hidden" class="id" value="" /><input type="hidden" class="isdel" value="0" /><a href="#" class="del">删除</a></td>');
    $('#GridView1').append(r);
    bindRow(r);
    return r;
}

function save() {
    var head = $.map(HEAD, function (f) {
        var el = $('#' + f);
        return (el.is('span') ? el.text() : el.val() || '').replace(/@/g, '＠');
    }).join('@');
    var products = [{ RawRow: head }]; // the first entry is skipped by SaveProducts
    rows().each(function () {
        var r = $(this), p = { RawRow: head, id: r.find('.id').val(), isdel: r.find('.isdel').val() };
        $.each(['pmmc:ProductName', 'pmbm:ProductCode', 'guige:guige', 'caizhi:caizhi', 'pinji:pinji', 'chandi:chandi',
            'kpcd:InvoiceCategory', 'danw:Unit'], function (i, m) { m = m.split(':'); p[m[1]] = r.find('.' + m[0]).val(); });
        $.each(['shul:Quantity', 'xsdw:SalesUnitPrice', 'tzjj:AdjustedPrice', 'yfjj:PayablePrice', 'dfjj:CreditPrice',
            'yhtj:DiscountTerms', 'qtjg:OtherPrice', 'dxsdj:LowerSalesPrice', 'hjje:TotalAmount'], function (i, m) {
            m = m.split(':'); p[m[1]] = String(num(r.find('.' + m[0]).val()));
        });
        p.yzhongl = num(r.find('.yzhongl').val());
        products.push(p);
    });
    call('SaveProducts', { products: products }, function (res) {
        alert(res.Message);
        if (res.Success && res.OrderId) location.href = 'ddbedit.aspx?id=' + res.OrderId + '&edit=edit';
    });
}

$(function () {
    $('#TextBox2').autocomplete({
        minLength: 1,
        source: function (req, resp) { call('GetCustomerSuggestions', { prefix: req.term }, resp); }
    });
    $('#TextBox17').autocomplete({
        minLength: 0,
        source: function (req, resp) {
            var khid = parseInt(($('#TextBox2').val() || '').split(',')[0], 10);
            if (isNaN(khid)) { resp([]); return; }
            call('GetContractSuggestions', { productId: khid }, function (d) { resp($.ui.autocomplete.filter(d, req.term)); });
        }
    }).on('focus', function () { $(this).autocomplete('search', $(this).val()); });
    rows().each(function () { bindRow($(this)); });
    $('#GridView1').on('change', 'input.shul, input.yzhongl', function () { recalc($(this).closest('tr'), true); })
        .on('change', 'input.xsdw, input.dxsdj', function () { recalc($(this).closest('tr'), false); })
        .on('change', 'input.hjje', totals)
        .on('click', 'a.del', function () {
            $(this).closest('tr').hide().find('.isdel').val('1');
            totals();
            return false;
        });
    $('#addRow').on('click', addRow);
    $('#save').on('click', save);
});
