/*
 * End-to-end tests for stock transfers between warehouses: the list page, the edit page and its
 * page methods, two pickers, the print page and a statistics report. Helpers seed warehouses,
 * products and stock rows directly in MySQL and read back generated ids; Packed and Row then build
 * the '@'-joined header and the per-line dictionaries that SaveProducts takes. Assertions check
 * the HTML as well as the zkb, zkbmx, jhbmx, ckbmx and kcb rows, with stock compared as
 * "shul/sjzl" strings from Kcb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace NewProDev.Tests
{
    /// <summary>Stock transfers (StockTransfer): list, edit page and its page methods, pickers, print, report.</summary>
    public class StockTransferTests
    {
        /// <summary>
        /// Co is the company on seeded rows and the sending company in every transfer.
        /// </summary>
        const string Dir = "Admin/StockTransfer/", Edit = Dir + "zkbedit.aspx", Co = "示例公司";

        static int Id(string sql, params (string, object)[] args)
        {
            // last_insert_id is per connection, so it runs in the same command as the insert, on
            // the one connection Scalar opens.
            return Convert.ToInt32(Site.Scalar(sql + "; select last_insert_id()", args));
        }

        static int Warehouse()
        {
            // A fresh warehouse per call keeps each test's stock apart from others.
            return Id("insert into kfwh (kfmc) values (@n)", ("@n", Site.Unique("ZK库")));
        }

        static (int pm, string code, string name) Product()
        {
            string code = Site.Unique("ZKP");
            // The pmwh row has fixed spec fields and meijianzhongl 2; the name is the code behind
            // a fixed prefix, which the pickers search on.
            return (Id("insert into pmwh (pmbm, pmmc, guige, caizhi, chandi, meijianzhongl) values (@c, @n, '20', 'HRB400', '沙钢', 2)",
                ("@c", code), ("@n", "钢" + code)), code, "钢" + code);
        }

        // A product with 10 pieces / 20 t received into the warehouse; returns its kcb id too.
        static (int kcb, int pm, string code, string name) Stock(int wh)
        {
            var p = Product();
            // A jhbmx receipt with zhongl 10 and shishou 20 is written beside the kcb row so
            // ledger and stock agree; warehouse ids are stored as text in kfmc.
            Site.Execute("insert into jhbmx (jhcode, kfmc, ssgs, pmbm, zhongl, shishou) values ('IN', @k, @s, @c, 10, 20)", ("@k", wh.ToString()), ("@s", Co), ("@c", p.code));
            int kcb = Id("insert into kcb (ssgs, kfmc, pmbm, pmmc, shul, sjzl) values (@s, @k, @c, @n, 10, 20)", ("@s", Co), ("@k", wh.ToString()), ("@c", p.code), ("@n", p.name));
            return (kcb, p.pm, p.code, p.name);
        }

        static string Packed(int from, string rkgs, int to, string code, string mode, string pid, double dunw, double shul, double heji)
        {
            // Values are placed by position; note that dunw comes before shul here, the reverse of
            // Row, so Packed(..., 8, 4, 24000) means weight 8 and quantity 4, which the zkb check
            // later reads back as shul=4 and dunw=8. mode is "newss" for a new transfer and "edit"
            // with pid set for an existing one.
            return string.Join("@", "2026-03-05", "转库", Co, from, rkgs, to, "admin", "0", "苏A1", code, "汽运", "admin", "测试", mode, pid, dunw, shul, heji);
        }

        // A detail row as zkbedit.js sends it: source from GetProductDetails, target from GetProductDetailszr.
        static Dictionary<string, string> Row(Site site, string packed, string id, int kcb, int zrpm, double shul, double dunw, double danj, string isdel = "0")
        {
            // Source fields come from GetProductDetails on a kcb id and target fields from
            // GetProductDetailszr on a pmwh id; heji is danj * dunw, e.g. 3000 * 8 = 24000, and
            // numbers go as strings in the current culture's format.
            JsonNode s = site.Call(Edit, "GetProductDetails", new { productId = kcb }), t = site.Call(Edit, "GetProductDetailszr", new { productId = zrpm });
            var r = new Dictionary<string, string> { ["PackedRow"] = packed, ["id"] = id, ["ganghao"] = "", ["beiz"] = "", ["isdel"] = isdel,
                ["shul"] = shul.ToString(), ["yzhongl"] = (string)s["yzhongl"], ["chukdunw"] = dunw.ToString(), ["danj"] = danj.ToString(), ["heji"] = (danj * dunw).ToString() };
            foreach (var f in new[] { "pmbm", "pmmc", "chandi", "guige", "caizhi" }) r[f] = (string)s[f];
            foreach (var f in new[] { "zrpmbm", "zrpmmc", "zrguige", "zrcaizhi" }) r[f] = (string)t[f];
            return r;
        }

        static JsonNode Save(Site site, string packed, params Dictionary<string, string>[] rows)
        {
            // The header dictionary goes first, then the rows; on failure the assert shows the
            // server's Message.
            var all = new[] { new Dictionary<string, string> { ["PackedRow"] = packed } }.Concat(rows).ToList();
            JsonNode r = site.Call(Edit, "SaveProducts", new { products = all });
            Assert.True((bool)r["Success"], (string)r["Message"]);
            return r;
        }

        static string Kcb(int wh, string pmbm, string ssgs = Co)
        {
            // Returns e.g. "6/12" for one stock row, or an empty string when no row matches; the
            // target side passes the receiving company instead of the default.
            return Convert.ToString(Site.Scalar("select concat(shul,'/',sjzl) from kcb where kfmc=@k and pmbm=@p and ssgs=@s", ("@k", wh.ToString()), ("@p", pmbm), ("@s", ssgs)));
        }

        static int Zkb(int from, int to, string code)
        {
            // Inserts a bare transfer header, quantity 3, both companies Co, for tests that do not
            // need SaveProducts.
            return Id("insert into zkb (zkcode, ckgs, rkgs, ckkfmc, rkkfmc, zkdate, shul) values (@c, @g, @g, @f, @t, '2031-05-10', 3)",
                ("@c", code), ("@g", Co), ("@f", from.ToString()), ("@t", to.ToString()));
        }

        [Fact]
        public void ListSearchesPagesAddsAndDeletesChecked()
        {
            var site = Site.LoggedIn();
            int a = Warehouse(), b = Warehouse();
            string p = Site.Unique("HZT");
            // 21 transfers share a unique prefix with suffixes 00 to 20, one more than the first
            // page shows.
            var ids = Enumerable.Range(0, 21).Select(i => Zkb(a, b, p + "-" + i.ToString("00"))).ToList();
            string list = site.Get(Dir + "zkblist.aspx");
            string found = site.PostBack(Dir + "zkblist.aspx", list, "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = p });
            // Twenty checkboxes on page one, so code -20 is only reachable on page 2.
            Assert.Equal(20, Regex.Matches(found, "name='ppdelid'").Count);
            Assert.Contains("<a href='zkbedit.aspx?id=" + ids[0] + "&edit=edit'>修改</a>", found);
            Assert.Contains("TransferPrintPage.aspx?id=" + ids[0], found);
            Assert.Contains("id=\"blogall\"", found);
            // No button is pressed; the pager's event target with argument "2" asks for the second
            // page.
            string page2 = site.PostBack(Dir + "zkblist.aspx", found, null, null, "AspNetPager1", "2");
            Assert.Contains(">" + p + "-20<", page2);
            // Filtering by target warehouse b alone still finds this seed's transfers.
            string byWh = site.PostBack(Dir + "zkblist.aspx", list, "btnSaveClass", new Dictionary<string, string> { ["DropDownList2"] = b.ToString() });
            Assert.Contains(">" + p + "-00<", byWh);
            // Deleting with nothing checked shows an alert instead of deleting.
            Assert.Contains("alert('请选择记录!')", site.PostBack(Dir + "zkblist.aspx", found, "Button2"));
            // Two ids joined by a comma go in ppdelid; exactly those two rows get isdel=1.
            string after = site.PostBack(Dir + "zkblist.aspx", found, "Button2", new Dictionary<string, string> { ["ppdelid"] = ids[0] + "," + ids[1] });
            Assert.Contains("alert('删除完成!')", after);
            Assert.Equal(2L, Convert.ToInt64(Site.Scalar("select count(*) from zkb where isdel=1 and zkcode like @p", ("@p", p + "%"))));
            site.PostBack(Dir + "zkblist.aspx", list, "Button1");
            // Url holds the address after the redirect, which ends in an empty id for a new
            // transfer.
            Assert.EndsWith("/Admin/StockTransfer/zkbedit.aspx?id=", site.Url);
        }

        [Fact]
        public void NewTransferWritesBothLedgerLinesAndBothStocks()
        {
            var site = Site.LoggedIn();
            int a = Warehouse(), b = Warehouse();
            var src = Stock(a);
            var dst = Product();
            // The query value contains '=', so it is escaped; the page must still render
            // TextBox16.
            Assert.Contains("name=\"TextBox16\" id=\"TextBox16\"", site.Get(Edit + "?TiaoJian=" + Uri.EscapeDataString("id=0")));
            JsonNode items = site.Call(Edit, "GetProducts", new { prefix = "钢" });
            // GetProducts lists stock rows keyed by kcb id, GetProductszr catalogue rows keyed by
            // pmwh id; both match the shared name prefix.
            Assert.Contains(items.AsArray(), i => (int)i["id"] == src.kcb && (string)i["value"] == src.name);
            Assert.Contains(site.Call(Edit, "GetProductszr", new { prefix = "钢" }).AsArray(), i => (int)i["id"] == dst.pm);
            // a stock line whose code no product carries: no piece weight to offer
            int orphan = Id("insert into kcb (ssgs, kfmc, pmbm, pmmc, shul, sjzl) values (@s, @k, @c, '无品名', 1, 2)", ("@s", Co), ("@k", a.ToString()), ("@c", Site.Unique("ZKX")));
            Assert.Equal("0", (string)site.Call(Edit, "GetProductDetails", new { productId = orphan })["yzhongl"]);
            // Header totals: weight 8, quantity 4, heji 24000; the row moves 4 pieces weighing 8
            // at price 3000, and 3000 * 8 = 24000.
            string rkgs = Site.Unique("乙公司"), code = Site.Unique("HZ-"), packed = Packed(a, rkgs, b, code, "newss", "", 8, 4, 24000);
            string sid = (string)Save(site, packed, Row(site, packed, "", src.kcb, dst.pm, 4, 8, 3000))["Sid"];
            Assert.Equal(code, Convert.ToString(Site.Scalar("select zkcode from zkb where id=@i and shul=4 and dunw=8 and isdel=0", ("@i", sid))));
            // One zkbmx line holds both the source code pmbm and the target code zrpmbm.
            Assert.Equal(dst.code, Convert.ToString(Site.Scalar("select zrpmbm from zkbmx where zkcode=@c and pmbm=@p and shul=4", ("@c", code), ("@p", src.code))));
            // inbound at the target: quantity 4, weight 8; outbound at the source under the sending company
            Assert.Equal("4/8", Convert.ToString(Site.Scalar("select concat(zhongl,'/',shishou) from jhbmx where jhcode=@c and kfmc=@k and pmbm=@p and ssgs=@s", ("@c", code), ("@k", b.ToString()), ("@p", dst.code), ("@s", rkgs))));
            Assert.Equal("4/8", Convert.ToString(Site.Scalar("select concat(shul,'/',xsdw) from ckbmx where ckcode=@c and thd=@k and pmbm=@p and ssgs=@s", ("@c", code), ("@k", a.ToString()), ("@p", src.code), ("@s", Co))));
            // Source 10/20 minus 4/8 leaves 6/12; the target row is created under the receiving
            // company with 4/8.
            Assert.Equal("6/12", Kcb(a, src.code));
            Assert.Equal("4/8", Kcb(b, dst.code, rkgs));
        }

        [Fact]
        public void EditChangesAddsAndDeletesRowsAndRecountsStock()
        {
            var site = Site.LoggedIn();
            int a = Warehouse(), b = Warehouse();
            var s1 = Stock(a); var s2 = Stock(a);
            string code = Site.Unique("HZ-"), packed = Packed(a, Co, b, code, "newss", "", 8, 4, 0);
            // The first save moves 4/8 of s1 from a to b, leaving 6/12 in a.
            string sid = (string)Save(site, packed, Row(site, packed, "", s1.kcb, s1.pm, 4, 8, 0))["Sid"];
            string html = site.Get(Edit + "?id=" + sid + "&edit=edit");
            // Edit mode fills TextBox16 with "edit", and each line's inputs carry data-f names
            // with the zkbmx id.
            Assert.Contains("value=\"edit\" name=\"TextBox16\"", html);
            int mx = Convert.ToInt32(Site.Scalar("select id from zkbmx where zkcode=@c", ("@c", code)));
            Assert.Contains("data-f=\"id\" value='" + mx + "'", html);
            string ep = Packed(a, Co, b, code, "edit", sid, 0, 0, 0);
            // Line mx shrinks to 3/6 and a new s2 line of 1/2 at price 100 is added. Stock: s1 in
            // a 10 - 3 = 7 and 20 - 6 = 14, s1 in b 3/6, s2 in a 9/18. Header totals are recounted
            // from lines despite zeros in the header: 3 + 1 = 4, 6 + 2 = 8, heji 100 * 2 = 200.
            Save(site, ep, Row(site, ep, mx.ToString(), s1.kcb, s1.pm, 3, 6, 0), Row(site, ep, "", s2.kcb, s2.pm, 1, 2, 100));
            Assert.Equal("7/14", Kcb(a, s1.code));
            Assert.Equal("3/6", Kcb(b, s1.code));
            Assert.Equal("9/18", Kcb(a, s2.code));
            Assert.Equal("4/8/200", Convert.ToString(Site.Scalar("select concat(shul,'/',dunw,'/',heji) from zkb where id=@i", ("@i", sid))));
            // Sending line mx with isdel "1" returns its 3/6 to a (10/20), leaves b's row at 0/0
            // rather than removing it, and totals keep only the s2 line, 1/2/200.
            Save(site, ep, Row(site, ep, mx.ToString(), s1.kcb, s1.pm, 3, 6, 0, "1"));
            Assert.Equal("10/20", Kcb(a, s1.code));
            Assert.Equal("0/0", Kcb(b, s1.code));
            Assert.Equal("1/2/200", Convert.ToString(Site.Scalar("select concat(shul,'/',dunw,'/',heji) from zkb where id=@i", ("@i", sid))));
        }

        [Fact]
        public void PickersListStockOfOneWarehouseAndTheCatalogue()
        {
            var site = Site.LoggedIn();
            int a = Warehouse(), other = Warehouse();
            var s = Stock(a); var elsewhere = Stock(other);
            // The stock picker is scoped to one warehouse by kfmc in the query string.
            string pick = Dir + "StockProductSelectPage.aspx?kfmc=" + a;
            string html = site.Get(pick);
            Assert.Contains(">" + s.code + "<", html);
            Assert.DoesNotContain(elsewhere.code, html);
            // Each row hands its kcb id to pick.
            Assert.Contains("pick(" + s.kcb + ")", html);
            // A name matching nothing empties the list.
            string none = site.PostBack(pick, html, "Button1", new Dictionary<string, string> { ["TextBox2"] = "无此品名" });
            Assert.DoesNotContain(s.code, none);
            // a second search replaces the first instead of narrowing it
            Assert.Contains(">" + s.code + "<", site.PostBack(pick, none, "Button1", new Dictionary<string, string> { ["TextBox2"] = s.name }));
            var p = Product();
            string cat = site.Get(Dir + "pmselct.aspx");
            string found = site.PostBack(Dir + "pmselct.aspx", cat, "Button1", new Dictionary<string, string> { ["TextBox2"] = p.name });
            // The catalogue picker passes pmwh ids and returns the choice through
            // window.opener.pickTarget.
            Assert.Contains("pick(" + p.pm + ")", found);
            Assert.Contains("window.opener.pickTarget", found);
        }

        [Fact]
        public void PrintShowsAndTotalsOnlyKeptLines()
        {
            var site = Site.LoggedIn();
            int a = Warehouse(), b = Warehouse();
            string code = Site.Unique("HZP");
            int id = Zkb(a, b, code);
            // One hundred zero-quantity filler lines come before the real ones; the count below
            // needs all 100 plus KEEP, so a long transfer prints every kept line.
            Site.Execute("insert into zkbmx (zkcode, pmbm, pmmc, shul, chukdunw, isdel) values " + string.Join(", ", Enumerable.Repeat("(@c, 'FILL', '填充', 0, 0, 0)", 100)), ("@c", code));
            Site.Execute("insert into zkbmx (zkcode, pmbm, pmmc, shul, chukdunw, isdel) values (@c, 'KEEP', '留下', 3, 6, 0), (@c, 'GONE', '删掉', 5, 10, 1)", ("@c", code));
            string html = site.Get(Dir + "TransferPrintPage.aspx?id=" + id);
            Assert.Contains(code, html);
            Assert.Contains("留下", html);
            Assert.DoesNotContain("删掉", html);
            // 3.00 and 6.0000 are KEEP's values, with two and four decimals; fillers add zero, and
            // including GONE would have given 8 and 16.
            Assert.Contains(">3.00<", html);
            Assert.Contains(">6.0000<", html);
            Assert.Equal(101, Regex.Matches(html, "<td>FILL</td>|<td>KEEP</td>").Count);
        }

        [Fact]
        public void ReportFiltersByDateWarehouseAndProductWithTotals()
        {
            var site = Site.LoggedIn();
            int a = Warehouse(), b = Warehouse();
            string code = Site.Unique("HZS"), name = Site.Unique("报表钢");
            Zkb(a, b, code);
            // Three lines of one transfer: X and Y fall inside the date range filtered below, Z
            // after it.
            Site.Execute("insert into zkbmx (zkcode, zkdate, pmbm, pmmc, shul, chukdunw, heji) values (@c, '2031-05-10', 'X', @n, 3, 6, 100), (@c, '2031-05-11', 'Y', @n, 5, 10, 200), (@c, '2031-07-01', 'Z', @n, 7, 14, 300)",
                ("@c", code), ("@n", name));
            string page = Dir + "TransferStatisticsPage.aspx";
            // Filters by date range, target warehouse b, product name and TextBox11.
            string html = site.PostBack(page, site.Get(page), "btnSaveClass", new Dictionary<string, string>
            {
                ["TextBox2"] = "2031-05-01", ["TextBox1"] = "2031-05-31", ["DropDownList1"] = b.ToString(), ["TextBox5"] = name, ["TextBox11"] = "4"
            });
            // The code appearing once means a single line is listed; the 5 and 200 cells are Y's
            // quantity and heji.
            Assert.Single(Regex.Matches(html, code));
            Assert.Contains("<td class=\"num\">5</td>", html);
            Assert.Contains("<td class=\"num\">200</td>", html);
        }
    }
}
