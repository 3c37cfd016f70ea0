/*
 * Tests the delivery-note admin pages end to end. Each test seeds its own order straight into the
 * database with MakeOrder, drives the pages over HTTP through a logged-in Site, and then checks
 * both the returned HTML or JSON and the stored rows. Allocate posts the AllocateInventory web
 * method for chosen order lines. DeliveryId then finds the delivery that the allocation created,
 * and later steps open it in the line editor, the picker, the print page and the report. Order
 * lines are found by their code, which is the order's prefix plus a suffix, through Ord.Line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace NewProDev.Tests
{
    /// <summary>DeliveryNote: orders to allocate, allocation, delivery lines with their picker, print, report.</summary>
    public class DeliveryNoteTests
    {
        const string Dir = "Admin/DeliveryNote/";

        /// <summary>
        /// U is the prefix that every code of the order starts with; Dd and Ht are derived from it
        /// by appending "D" and "H". Line returns only a non-deleted line with code U plus the
        /// suffix, so an order holding a live and a deleted "A" resolves to the live one.
        /// </summary>
        class Ord { public int Id; public string U, Dd, Ht; public int Line(string s) => Convert.ToInt32(Site.Scalar("select id from ddbmx where pmbm=@p and isdel=0", ("@p", U + s))); }

        /// <summary>
        /// Appends last_insert_id() to the insert so one round trip returns the new row's id; this
        /// works because MySQL keeps that value per connection and both statements run in the same
        /// command.
        /// </summary>
        static int Ins(string sql, params (string, object)[] args) => Convert.ToInt32(Site.Scalar(sql + "; select last_insert_id()", args));

        /// <summary>An order with its own warehouse, customer, sales dept and payment method; lines are (pmbm suffix, qty, weight, isdel).</summary>
        static Ord MakeOrder(params (string s, double q, double w, int del)[] lines)
        {
            var o = new Ord { U = Site.Unique("DN") };
            o.Dd = o.U + "D"; o.Ht = o.U + "H";
            int kf = Ins("insert into kfwh (kfmc) values (@n)", ("@n", o.U + "库"));
            int kh = Ins("insert into khgl (khjc, khqc) values (@n, @n)", ("@n", o.U + "客户"));
            int xs = Ins("insert into xsbwh (xsbm, dyxsgs) values (@n, @g)", ("@n", o.U + "部"), ("@g", o.U + "公司"));
            // The payment method has a fixed name, so every call adds another row with that name;
            // the order points at the id of the row just added.
            int fk = Ins("insert into fkfswh (fkfsm) values ('现款')");
            // The order's total and remaining amounts are the sums over non-deleted lines only.
            // For (A,10,25,0), (B,20,35,0) and (X,5,5,1) this gives 30 pieces and 60 t.
            o.Id = Ins("insert into ddb (ddcode, htcode, thdw, thdwmc, thd, xsd, fkfs, tihfs, kpdate, jbr, shouhr, shul, sjdw, syshul, syzhongl) values (@d, @h, @kh, @khn, @kf, @xs, @fk, '3', now(), 'admin', '收货人甲', @q, @w, @q, @w)",
                ("@d", o.Dd), ("@h", o.Ht), ("@kh", kh), ("@khn", o.U + "客户"), ("@kf", kf), ("@xs", xs), ("@fk", fk), ("@q", lines.Where(l => l.del == 0).Sum(l => l.q)), ("@w", lines.Where(l => l.del == 0).Sum(l => l.w)));
            // Deleted lines are inserted too, so the pages can be shown to skip them. Each line
            // starts with its remaining quantity and weight equal to its full amounts.
            foreach (var l in lines)
                Site.Execute("insert into ddbmx (ddcode, htcode, pmbm, pmmc, guige, caizhi, shul, xsdw, syshul, syzhongl, isdel) values (@d, @h, @p, @n, 'Φ20', 'HRB400', @q, @w, @q, @w, @del)",
                    ("@d", o.Dd), ("@h", o.Ht), ("@p", o.U + l.s), ("@n", "品" + l.s), ("@q", l.q), ("@w", l.w), ("@del", l.del));
            return o;
        }

        /// <summary>
        /// Builds one item per (order line id, quantity, weight); the weight goes into
        /// allocation_yfdj. The JSON reply carries Success and Message.
        /// </summary>
        static JsonNode Allocate(Site site, params (int line, double q, double w)[] items) =>
            site.Call(Dir + "fhbedit.aspx", "AllocateInventory", new { items = items.Select(i => new { ProductID = i.line, AllocationQuantity = i.q, allocation_yfdj = i.w, OperatorName = "admin" }).ToArray() });

        /// <summary>
        /// Takes the highest id, that is, the newest delivery row for the order.
        /// </summary>
        static int DeliveryId(Ord o) => Convert.ToInt32(Site.Scalar("select id from ddfhb where ddcode=@d order by id desc limit 1", ("@d", o.Dd)));

        [Fact]
        public void OrderListSearchesPagesAndOpensAllocation()
        {
            string p = Site.Unique("DNL");
            var o = MakeOrder(("A", 1, 1, 0));
            // Makes 22 copies of the seeded order's header: -01 to -21 live, and a 22nd named -del
            // that is marked deleted. The search therefore matches 21 live orders, which fill one
            // full page of 20 and spill onto a second.
            foreach (var d in Enumerable.Range(1, 22).Select(i => i == 22 ? "-del" : "-" + i.ToString("00")))
                Site.Execute("insert into ddb (ddcode, thdw, thdwmc, thd, xsd, fkfs, tihfs, isdel) select @d, thdw, thdwmc, thd, xsd, fkfs, tihfs, @del from ddb where id=@i", ("@d", p + d), ("@del", d == "-del" ? 1 : 0), ("@i", o.Id));
            Site.Execute("update ddb set thdw='', thd='', xsd='', fkfs='' where ddcode=@d", ("@d", p + "-01")); // an order saved without them must not break the list
            var site = Site.LoggedIn();
            string page = site.Get(Dir + "fhblist.aspx");
            // Searches by the prefix, which the seeded order o does not start with, so only the
            // copies can match.
            string found = site.PostBack(Dir + "fhblist.aspx", page, "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = p });
            Assert.Contains(p + "-20", found);
            Assert.DoesNotContain(p + "-21", found);
            Assert.DoesNotContain(p + "-del", found);
            Assert.Contains("onClick=\"checkItem(this, 'blogall')\"", found);
            Assert.Contains("id=\"blogall\"", found);
            // Posts the pager event for page 2 with no button and no extra fields.
            string page2 = site.PostBack(Dir + "fhblist.aspx", found, null, null, "AspNetPager1", "2");
            Assert.Contains(p + "-21", page2);
            Assert.DoesNotContain(p + "-20<", page2);
            int id = Convert.ToInt32(Site.Scalar("select id from ddb where ddcode=@d", ("@d", p + "-21")));
            // The page-2 row links to the allocation page, and that page embeds the order code in
            // its script.
            Assert.Contains("fhbedit.aspx?id=" + id + "&edit=edit", page2);
            Assert.Contains("var ddcode = '" + p + "-21';", site.Get(Dir + "fhbedit.aspx?id=" + id + "&edit=edit"));
        }

        [Fact]
        public void AllocationMakesDeliveryNoteAndShowsProgress()
        {
            var o = MakeOrder(("A", 10, 25, 0), ("B", 20, 35, 0), ("X", 5, 5, 1));
            var site = Site.LoggedIn();
            string edit = Dir + "fhbedit.aspx";
            // The total is 10 + 20 = 30; the deleted line X's 5 pieces are not counted.
            Assert.Contains("<span id=\"TotalQuantityLabel\">30</span>", site.Get(edit + "?id=" + o.Id + "&edit=edit"));
            var lines = site.Call(edit, "GetProductList", new { ddcode = o.Dd }).AsArray();
            Assert.Equal(new[] { "品A", "品B" }, lines.Select(l => (string)l["ProductName2"]).ToArray()); // the deleted line is not offered

            // Allocates 4 pieces / 10 t of A and 5 pieces / 8.5 t of B in one call.
            var r = Allocate(site, (o.Line("A"), 4, 10), (o.Line("B"), 5, 8.5));
            Assert.True((bool)r["Success"], (string)r["Message"]);
            int fh = DeliveryId(o);
            Assert.Equal(2L, Convert.ToInt64(Site.Scalar("select count(*) from ddfhbmx where fhcode=(select fhcode from ddfhb where id=@i) and isdel=0", ("@i", fh))));
            // The delivery weight is 10 + 8.5 = 18.5. A has 10 − 4 = 6 pieces left, and the order
            // has 60 − 18.5 = 41.5 t left.
            Assert.Equal(18.5, Convert.ToDouble(Site.Scalar("select yfdw from ddfhb where id=@i", ("@i", fh))));
            Assert.Equal(6.0, Convert.ToDouble(Site.Scalar("select syshul from ddbmx where id=@i", ("@i", o.Line("A")))));
            Assert.Equal(41.5, Convert.ToDouble(Site.Scalar("select syzhongl from ddb where id=@i", ("@i", o.Id))));

            // The history holds one entry for the single delivery. Its ProductID carries the
            // delivery id, and AllocatedQuantity is 4 + 5 = 9.
            var history = site.Call(edit, "GetAllocationHistory", new { ddcode = o.Dd }).AsArray();
            Assert.Single(history);
            Assert.Equal(fh, (int)history[0]["ProductID"]);
            Assert.Equal(9.0, (double)history[0]["AllocatedQuantity"]);
            string after = site.Get(edit + "?id=" + o.Id + "&edit=edit");
            Assert.Contains("<span id=\"AllocatedWeightLabel\">18.5</span>", after);
            Assert.Contains("ShippingDetailEdit.aspx?id=", after);
            Assert.Contains("DeliveryNoteDetailPage.aspx?id=", after);
        }

        [Fact]
        public void AllocatingMoreWeightThanLeftIsRefused()
        {
            var o = MakeOrder(("A", 10, 25, 0), ("B", 10, 25, 0));
            // A's request fits, but B asks for 26 t with only 25 t left.
            var r = Allocate(Site.LoggedIn(), (o.Line("A"), 1, 2), (o.Line("B"), 1, 26));
            Assert.False((bool)r["Success"]);
            Assert.Contains("的吨数不足", (string)r["Message"]);
            // Nothing is written, neither the delivery header nor any detail row: the whole
            // request is refused, not just the failing item.
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from ddfhb where ddcode=@d", ("@d", o.Dd))));
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from ddfhbmx where ddcode=@d", ("@d", o.Dd))));
        }

        [Fact]
        public void DeliveryLinesAreChangedRemovedAndAddedFromPicker()
        {
            // There are three live lines, a deleted E, and a deleted second line also coded "A".
            var o = MakeOrder(("A", 10, 25, 0), ("B", 20, 35, 0), ("C", 8, 9.6, 0), ("E", 3, 3, 1), ("A", 1, 1, 1));
            var site = Site.LoggedIn();
            Assert.True((bool)Allocate(site, (o.Line("A"), 4, 10), (o.Line("B"), 5, 8.5))["Success"]);
            int fh = DeliveryId(o);

            string picker = site.Get(Dir + "pmselct.aspx?pid=" + fh);
            // The picker offers only order lines that are neither deleted nor already on the
            // delivery. C must appear exactly once; A and B are already on the delivery, and E is
            // deleted.
            Assert.Single(Regex.Matches(picker, ">" + o.U + "C<"));
            Assert.DoesNotContain(o.U + "A<", picker);
            Assert.DoesNotContain(o.U + "B<", picker);
            Assert.DoesNotContain(o.U + "E<", picker);

            string page = site.Get(Dir + "ShippingDetailEdit.aspx?id=" + fh);
            Assert.Contains("pmselct.aspx?pid=", page);
            // These are the ids of the delivery's current lines, the two created by the
            // allocation.
            var ids = Regex.Matches(page, "data-id='(\\d+)'").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(2, ids.Length);
            string unit = fh.ToString();
            // The first element carries only the delivery id in Unit. The others change the first
            // line to 3 pieces / 7.5 t, mark the second line deleted, and add C with 2 pieces /
            // 2.4 t.
            var r = site.Call(Dir + "ShippingDetailEdit.aspx", "SaveProducts", new { products = new object[] {
                new { Id = "", Unit = unit },
                new { Id = ids[0], Unit = unit, Quantity = "3", zhongl = "7.5", isdel = "0" },
                new { Id = ids[1], Unit = unit, Quantity = "5", zhongl = "8.5", isdel = "1" },
                new { Id = "", Unit = unit, ProductCode = o.U + "C", ProductName = "品C", guige = "Φ20", caizhi = "HRB400", Quantity = "2", zhongl = "2.4", isdel = "0" } } });
            Assert.True((bool)r["Success"], (string)r["Message"]);
            Assert.Equal("数据保存成功！", (string)r["Message"]);
            // The delivery quantity becomes 3 + 2 = 5, because the removed B line no longer
            // counts. pmmc is rebuilt from the kept lines as name-spec pairs, each followed by a
            // comma.
            Assert.Equal(5.0, Convert.ToDouble(Site.Scalar("select yfshul from ddfhb where id=@i", ("@i", fh))));
            Assert.Equal("品A-Φ20,品C-Φ20,", Convert.ToString(Site.Scalar("select pmmc from ddfhb where id=@i", ("@i", fh))));
            // Removing B gives its allocated quantity back to the order line (0), while adding C
            // books 2 on it. B is then offered in the picker again.
            Assert.Equal(0.0, Convert.ToDouble(Site.Scalar("select yfpshul from ddbmx where id=@i", ("@i", o.Line("B")))));
            Assert.Equal(2.0, Convert.ToDouble(Site.Scalar("select yfpshul from ddbmx where id=@i", ("@i", o.Line("C")))));
            Assert.Contains(">" + o.U + "B<", site.Get(Dir + "pmselct.aspx?pid=" + fh));
            // Adds an order line whose code contains an apostrophe, plus a product row for that
            // code with a grade and a piece weight.
            Site.Execute("insert into ddbmx (ddcode, pmbm) values (@d, @p); insert into pmwh (pmbm, pinjism, meijianzhongl) values (@p, '一级', 2.5)", ("@d", o.Dd), ("@p", o.U + "D'"));
            // The grade cell is followed four cells later by the piece weight, printed with four
            // decimals.
            Assert.Matches("<td>一级</td>(\\s*<td>[^<]*</td>){4}\\s*<td><span class=\"pw\">2.5000</span>", site.Get(Dir + "pmselct.aspx?pid=" + fh)); // a code with an apostrophe finds its product
        }

        [Fact]
        public void DeliveryNotePrintShowsOrderLinesAndTotals()
        {
            var o = MakeOrder(("A", 10, 25, 0), ("B'", 20, 35, 0));
            // The product row for the apostrophe code supplies the origin and the bucshux value
            // that the print shows for that line.
            Site.Execute("insert into pmwh (pmbm, chandi, bucshux) values (@p, '沙钢', '0')", ("@p", o.U + "B'"));
            var site = Site.LoggedIn();
            Allocate(site, (o.Line("A"), 4, 10), (o.Line("B'"), 5, 8.5));
            // The vehicle number is set directly in the database, since allocation does not fill
            // it.
            Site.Execute("update ddfhb set checode='辽B54321' where id=@i", ("@i", DeliveryId(o)));
            string print = site.Get(Dir + "DeliveryNoteDetailPage.aspx?id=" + DeliveryId(o));
            // The heading uses the company name stored on the order's sales department.
            Assert.Contains(o.U + "公司 发货单", print);
            Assert.Contains("客户：" + o.U + "客户", print);
            Assert.Contains("库房：" + o.U + "库", print);
            Assert.Contains("提货方式：直发", print);
            Assert.Contains("车号：辽B54321", print);
            Assert.Matches(o.U + "B'</td>(\\s*<td>[^<]*</td>){3}\\s*<td>沙钢</td>\\s*<td>理论</td>", print); // the line's code has an apostrophe
            // The totals are 4 + 5 = 9 pieces with two decimals and 10 + 8.5 = 18.5 t with four
            // decimals.
            Assert.Contains("<td>9.00</td><td>18.5000</td>", print);
        }

        [Fact]
        public void ShipmentReportFiltersByContractWithTotals()
        {
            var o = MakeOrder(("A", 10, 25, 0), ("B'", 20, 35, 0));
            Site.Execute("insert into pmwh (pmbm, chandi) values (@p, '沙钢')", ("@p", o.U + "B'"));
            var site = Site.LoggedIn();
            Allocate(site, (o.Line("A"), 4, 10), (o.Line("B'"), 5, 8.5));
            string page = site.Get(Dir + "ShipmentStatsPage.aspx");
            // Filters by the order's contract code with TextBox13 set to "9". Only A's line (4
            // pieces, 10 t) remains.
            string found = site.PostBack(Dir + "ShipmentStatsPage.aspx", page, "btnSaveClass", new Dictionary<string, string> { ["TextBox9"] = o.Ht, ["TextBox13"] = "9" });
            Assert.Contains("<td>品A</td>", found);
            Assert.DoesNotContain("<td>品B'</td>", found);
            Assert.Contains("<td id=\"totalShul\">4</td><td id=\"totalZhongl\">10</td>", found);
            // Posts from the unfiltered page, so TextBox13 is empty again and both lines count: 9
            // pieces and 18.5 t.
            found = site.PostBack(Dir + "ShipmentStatsPage.aspx", page, "btnSaveClass", new Dictionary<string, string> { ["TextBox9"] = o.Ht });
            Assert.Contains("<td id=\"totalShul\">9</td><td id=\"totalZhongl\">18.5</td>", found);
            // The B' order line shows its ordered 20 pieces / 35 t right after its origin.
            Assert.Matches("<td>沙钢</td>\\s*<td>20</td>\\s*<td>35</td>", found); // the line's code has an apostrophe
        }
    }
}
