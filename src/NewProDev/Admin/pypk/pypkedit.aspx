<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pypkedit.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.pypk.pypkedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>盘盈盘亏单</title>
    <script type="text/javascript" src="/js/node_modules/jquery/dist/jquery.min.js"></script>
    <script type="text/javascript">
        var fields = ['pmbm', 'pmmc', 'guige', 'caizhi', 'chandi', 'yzhongl'];
        // Called by the product picker (pmselct.aspx): appends an editable row for the product.
        function addProduct(p) {
            var values = [p.ProductCode, p.ProductName, p.guige, p.caizhi, p.chandi, p.yzhongl];
            var tr = $('<tr/>').append($('<td/>').append($('<span class="rid"/>')));
            for (var i = 0; i < fields.length; i++) tr.append($('<td/>').append($('<span/>').addClass(fields[i]).text(values[i] || '')));
            tr.append('<td><input type="text" class="shul" size="6" value="0" onchange="sumRows()" /></td>')
              .append('<td><input type="text" class="zhongl" size="6" value="0" onchange="sumRows()" /></td>')
              .append('<td><input type="checkbox" class="isdel" onclick="sumRows()" /></td>');
            $('#GridView1').append(tr);
        }
        function num(v) { var n = parseFloat(v); return isNaN(n) ? 0 : n; }
        function sumRows() {
            var shul = 0, zhongl = 0;
            $('#GridView1 tr').slice(1).each(function () {
                if ($(this).find('.isdel').prop('checked')) return;
                shul += num($(this).find('.shul').val()); zhongl += num($(this).find('.zhongl').val());
            });
            $('#Label4').text(shul); $('#Label3').text(zhongl);
            return [shul, zhongl];
        }
        // One object per grid row, the header row first (skipped by the server); every row carries the
        // document fields joined with '@': type, warehouse, date, id, mode, company, total quantity, total weight.
        function saveProducts() {
            var totals = sumRows();
            var head = [$('#DropDownList1').val(), $('#DropDownList2').val(), $('#TextBox2').val(), $('#pid').val(), $('#TextBox1').val(),
                $('#TextBox3').val(), totals[0], totals[1]].join('@');
            var products = [{ PackedValues: head }];
            $('#GridView1 tr').slice(1).each(function () {
                var r = $(this), id = $.trim(r.find('.rid').text()), del = r.find('.isdel').prop('checked');
                if (del && id === '') return;
                var p = { PackedValues: head, RecordId: id, isdel: del ? '1' : '0', Quantity: String(num(r.find('.shul').val())), zhongl: String(num(r.find('.zhongl').val())) };
                p.ProductCode = r.find('.pmbm').text(); p.ProductName = r.find('.pmmc').text(); p.guige = r.find('.guige').text();
                p.caizhi = r.find('.caizhi').text(); p.chandi = r.find('.chandi').text(); p.yzhongl = String(num(r.find('.yzhongl').text()));
                products.push(p);
            });
            $.ajax({ type: 'POST', url: 'pypkedit.aspx/SaveProducts', contentType: 'application/json; charset=utf-8', dataType: 'json',
                data: JSON.stringify({ products: products }),
                success: function (r) { alert(r.d.Message); if (r.d.Success) location.href = 'pypklist.aspx'; },
                error: function () { alert('保存失败'); } });
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>盘盈盘亏单</h3>
        <p>类型 <asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem Value="盘盈">盘盈</asp:ListItem><asp:ListItem Value="盘亏">盘亏</asp:ListItem></asp:DropDownList>
            库房 <asp:DropDownList ID="DropDownList2" runat="server" />
            日期 <asp:TextBox ID="TextBox2" runat="server" />
            公司 <asp:TextBox ID="TextBox3" runat="server" />
            <asp:TextBox ID="TextBox1" runat="server" style="display:none" />
            <asp:TextBox ID="pid" runat="server" style="display:none" />
        </p>
        <p><input type="button" value="选择品名" onclick="window.open('pmselct.aspx', 'pmselct', 'width=900,height=600')" />
            总数量 <asp:Label ID="Label4" runat="server" /> 总重量 <asp:Label ID="Label3" runat="server" /></p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" ShowHeaderWhenEmpty="true">
            <Columns>
                <asp:TemplateField HeaderText="ID"><ItemTemplate><span class="rid"><%# Eval("id") %></span></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="品名编码"><ItemTemplate><span class="pmbm"><%# Eval("pmbm") %></span></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="品名"><ItemTemplate><span class="pmmc"><%# Eval("pmmc") %></span></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="规格"><ItemTemplate><span class="guige"><%# Eval("guige") %></span></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="材质"><ItemTemplate><span class="caizhi"><%# Eval("caizhi") %></span></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="产地"><ItemTemplate><span class="chandi"><%# Eval("chandi") %></span></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="件重"><ItemTemplate><span class="yzhongl"><%# Eval("yzhongl") %></span></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="数量"><ItemTemplate><input type="text" class="shul" size="6" value='<%# Eval("shul") %>' onchange="sumRows()" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="重量"><ItemTemplate><input type="text" class="zhongl" size="6" value='<%# Eval("zhongl") %>' onchange="sumRows()" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="删除"><ItemTemplate><input type="checkbox" class="isdel" onclick="sumRows()" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p><input type="button" id="save" value="保存" onclick="saveProducts()" /> <input type="button" value="返回" onclick="location.href='pypklist.aspx'" /></p>
    </form>
</body>
</html>
