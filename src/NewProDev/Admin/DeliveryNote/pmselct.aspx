<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pmselct.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.DeliveryNote.pmselct" %>
<%@ Register Assembly="Stubs" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>选择订单明细</title>
    <style>
        body { font-family: sans-serif; font-size: 13px; }
        table.grid { border-collapse: collapse; margin: 6px 0 12px; }
        table.grid th, table.grid td { border: 1px solid #bbb; padding: 3px 6px; }
        table.grid th { background: #eef3f8; }
    </style>
    <script src="/js/node_modules/jquery/dist/jquery.min.js"></script>
</head>
<body>
    <form id="MainForm" runat="server">
        <h3>选择订单明细（本发货单尚未包含的）</h3>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" EmptyDataText="没有可添加的订单明细">
            <Columns>
                <asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" class="pick" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="pmbm" HeaderText="品名编码" ItemStyle-CssClass="pmbm" />
                <asp:BoundField DataField="pmmc" HeaderText="品名" ItemStyle-CssClass="pmmc" />
                <asp:BoundField DataField="guige" HeaderText="规格" ItemStyle-CssClass="guige" />
                <asp:BoundField DataField="caizhi" HeaderText="材质" ItemStyle-CssClass="caizhi" />
                <asp:BoundField DataField="chandi" HeaderText="产地" />
                <asp:TemplateField HeaderText="品级"><ItemTemplate><%# GetGradeByProductCode(Eval("pmbm").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="shul" HeaderText="订单数量" />
                <asp:BoundField DataField="xsdw" HeaderText="订单重量" />
                <asp:BoundField DataField="syshul" HeaderText="剩余数量" />
                <asp:BoundField DataField="syzhongl" HeaderText="剩余重量" />
                <asp:TemplateField HeaderText="每件重量"><ItemTemplate><span class="pw"><%# GetWeightByProductCode(Eval("pmbm").ToString()) %></span></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="数量"><ItemTemplate><input class="qty" size="6" value='<%# GetshulByLx() %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="重量"><ItemTemplate><input class="wt" size="8" value='<%# GetshulByZl() %>' /></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanging="AspNetPager1_PageChanging" />
        <input type="button" id="btnPick" value="确定" onclick="pick()" />
        <input type="button" value="关闭" onclick="window.close()" />
        <script>
            $(document).on('input', '#GridView1 .qty', function () {
                var tr = $(this).closest('tr'), w = Number(tr.find('.pw').text()), q = Number(this.value);
                if (w > 0 && this.value !== '' && !isNaN(q)) tr.find('.wt').val((q * w).toFixed(4));
            });
            function pick() {
                var rows = [];
                $('#GridView1 .pick:checked').each(function () {
                    var tr = $(this).closest('tr');
                    function cell(c) { return tr.find('td.' + c).text().trim(); }
                    rows.push({ ProductCode: cell('pmbm'), ProductName: cell('pmmc'), guige: cell('guige'), caizhi: cell('caizhi'),
                        Quantity: tr.find('.qty').val(), zhongl: tr.find('.wt').val(), PieceWeight: tr.find('.pw').text() });
                });
                if (!rows.length) { alert('请选择订单明细'); return; }
                if (window.opener && window.opener.addLines) window.opener.addLines(rows);
                window.close();
            }
        </script>
    </form>
</body>
</html>
