// The list pages' select-all box (`blogall`) and the rows' `ppdelid` boxes, kept in step.
function checkAll(box, name) {
    var items = document.getElementsByName(name || 'ppdelid');
    for (var i = 0; i < items.length; i++) items[i].checked = box.checked;
}
function checkItem(box, allName) {
    var items = document.getElementsByName('ppdelid'), all = true;
    for (var i = 0; i < items.length; i++) if (!items[i].checked) all = false;
    var head = document.getElementById(allName) || document.getElementsByName(allName)[0];
    if (head) head.checked = all;
}
