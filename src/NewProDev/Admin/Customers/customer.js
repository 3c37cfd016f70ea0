// Page scripts for the customer pages: page-method calls and the customer image upload.
function pageMethod(page, method, args, done) {
    $.ajax({
        type: 'POST', url: page + '/' + method, data: JSON.stringify(args),
        contentType: 'application/json; charset=utf-8', dataType: 'json',
        success: function (r) { done(r.d); }
    });
}

// Sends the chosen image to ../UploadHandler.ashx and keeps its address in the hidden field.
function customerUpload(fileId, hiddenId, previewId, msgId) {
    $('#' + fileId).on('change', function () {
        if (!this.files.length) return;
        var data = new FormData();
        data.append('upfile', this.files[0]);
        $('#' + msgId).text('上传中…');
        $.ajax({
            type: 'POST', url: '../UploadHandler.ashx', data: data, processData: false, contentType: false, dataType: 'json',
            success: function (r) {
                if (r.state === 'Success') {
                    $('#' + hiddenId).val(r.url);
                    $('#' + previewId).attr('src', r.url).show();
                    $('#' + msgId).text('');
                } else {
                    $('#' + msgId).text('上传失败：' + r.state);
                }
            },
            error: function () { $('#' + msgId).text('上传失败'); }
        });
    });
}
