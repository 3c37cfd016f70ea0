// jQuery UI autocomplete source fed by a page method (POST Page.aspx/Method, JSON) returning {id,label,value} items.
function pageMethodSource(method, args) {
    return function (request, response) {
        $.ajax({ type: 'POST', url: location.pathname + '/' + method, contentType: 'application/json; charset=utf-8',
            dataType: 'json', data: JSON.stringify(args(request.term)),
            success: function (r) { response(r.d); }, error: function () { response([]); } });
    };
}
