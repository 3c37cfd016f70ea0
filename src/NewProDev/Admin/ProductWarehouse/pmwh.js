// 品名新增/修改：输入品名时，调用页面方法 GetAbbreviation 取拼音首字母，在拼音码框中显示“首字母+规格”。
function pinyinPreview(page, nameId, specId, pyId) {
    var name = $('#' + nameId), spec = $('#' + specId), py = $('#' + pyId);
    function update() {
        $.ajax({
            type: 'POST', url: page + '/GetAbbreviation', contentType: 'application/json; charset=utf-8', dataType: 'json',
            data: JSON.stringify({ productName: name.val() })
        }).done(function (r) { py.val(r.d + spec.val()); });
    }
    name.on('input change', update);
    spec.on('input change', update);
}
