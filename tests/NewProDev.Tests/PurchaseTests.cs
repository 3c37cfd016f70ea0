/*
 * Drives the purchase pages end to end through Site. Each test seeds rows with SQL, opens pages
 * with Get, submits them with PostBack or calls page methods with Call, then checks the returned
 * HTML, the JSON result or the database rows. Arrange, Head and Row build the shared fixtures: a
 * warehouse, a supplier and a product named after the prefix g, the '@'-joined header string, and
 * one grid line in the shape SaveProducts reads. Each test looks up its own rows again by names
 * built from g.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace NewProDev.Tests
{
    /// <summary>Purchases in (jhb): inbound list, inbound document, stock-in slip, inbound report, product picker, ceshi.</summary>
    public class PurchaseTests
    {
        const string List = "Admin/jhb/jhblist.aspx", Edit = "Admin/jhb/jhbedit.aspx";

        /// <summary>
        /// Converts one scalar to int, for ids and counts found by the names the tests insert.
        /// </summary>
        static int Id(string sql, params (string, object)[] args) { return Convert.ToInt32(Site.Scalar(sql, args)); }

        /// <summary>A warehouse, a supplier and a product, named after g.</summary>
        static (int kf, int kh, int pm, string code) Arrange(string g)
        {
            Site.Execute("insert into kfwh (kfmc) values (@n)", ("@n", g + "库"));
            Site.Execute("insert into khgl (khjc, khpy, lxdh) values (@n, @p, '0571-88')", ("@n", g + "钢厂"), ("@p", g.ToLower()));
            // Sets the product's meijianshul to 5 and meijianzhongl to 2.47; the picker test
            // expects 2.47 back as 2.4700.
            Site.Execute("insert into pmwh (pmmc, pmbm, pymc, guige, caizhi, chandi, danwei, pinjism, meijianshul, meijianzhongl) values (@n, @c, 'lwg', '20', 'HRB400', '沙钢', '吨', '一级', 5, 2.47)",
                ("@n", g + "螺纹钢"), ("@c", g + "PM"));
            // Reads the three new ids back by the names just inserted, so those names must not
            // already exist. The product code g+"PM" is also returned, because kcb and jhbmx rows
            // are keyed by pmbm.
            return (Id("select id from kfwh where kfmc=@n", ("@n", g + "库")), Id("select id from khgl where khjc=@n", ("@n", g + "钢厂")),
                Id("select id from pmwh where pmbm=@c", ("@c", g + "PM")), g + "PM");
        }

        /// <summary>The '@'-joined header jhbedit.js sends in RawRow (fields 0-21).</summary>
        static string Head(int kh, string name, int kf, string mode, string pid, string ydcode = "")
        {
            // Builds 22 fields. Field 0 is the supplier as "id,name", in the form the customer
            // lookup returns. Field 4 is the warehouse id, 8 the ydcode, 16 the mode and 17 the
            // document id. Tests pass "newss" with an empty id for a new document and "edit" with
            // the saved id to change one. All other fields are fixed.
            return string.Join("@", kh + "," + name, "2026-12-01 09:00:00", "1", "示例公司", kf.ToString(), "", "admin", "1", ydcode, "", "0", "0",
                "2026-12-01", "", "admin", "备注", mode, pid, "0", "0", "0", "0");
        }

        /// <summary>
        /// Builds one grid line as an anonymous object whose property names become the JSON keys.
        /// Subtotal is danjia × shishou, e.g. 4000 × 24.5 = 98000. isdel "1" asks for the line with
        /// this id to be removed.
        /// </summary>
        static object Row(string head, string id, string code, string name, double zhongl, double shishou, double danjia, string isdel = "0")
        {
            return new
            {
                RawRow = head, id, ProductCode = code, chandi = "沙钢", ProductName = name, PinyinName = "lwg", zhijing = "0", guige = "20", caizhi = "HRB400",
                pinji = "一级", Unit = "吨", meijshul = "5", yzhongl = "2.47", zhongl = zhongl.ToString(), RawWeight = shishou.ToString(), shishou = shishou.ToString(),
                danjia = danjia.ToString(), CostPrice = "0", Subtotal = (danjia * shishou).ToString(), Remark = "", ganghao = "", HeatNumber = "", WasteRate = "",
                ProcessingNote = "", bangcha = "0", PurchasePrice = "0", FreightUnitPrice = "0", Freight = "0", isdel
            };
        }

        /// <summary>
        /// kcb keeps the warehouse id as text in kfmc, hence kf.ToString().
        /// </summary>
        static double Stock(string code, int kf)
        {
            return Convert.ToDouble(Site.Scalar("select shul from kcb where pmbm=@c and kfmc=@k", ("@c", code), ("@k", kf.ToString())));
        }

        [Fact]
        public void ListSearchesTwentyAPageAndLinksToAddAndEdit()
        {
            var site = Site.LoggedIn();
            string g = Site.Unique("JL");
            // Inserts 21 live rows, one more than a page of 20, so g-20 must land on page 2.
            for (int i = 0; i < 21; i++)
                Site.Execute("insert into jhb (jhcode, ydcode, jhtype, shsign, jhdw, zffs) values (@c, @y, '2', 1, '0', '0')", ("@c", g + "-" + i), ("@y", g));
            // Flags this row isdel, so the search must leave it out even though its ydcode
            // matches.
            Site.Execute("insert into jhb (jhcode, ydcode, isdel) values (@c, @y, 1)", ("@c", g + "-gone"), ("@y", g));
            int last = Id("select id from jhb where jhcode=@c", ("@c", g + "-20"));

            string html = site.Get(List);
            // Sends the search term in TextBox2. Each listed row carries one ppdelid checkbox, so
            // counting them counts the rows on the page.
            string found = site.PostBack(List, html, "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = g });
            Assert.Equal(20, Regex.Matches(found, "name='ppdelid'").Count);
            // Expects this text for the jhtype '2' the rows were inserted with.
            Assert.Contains("厂家直供", found);
            Assert.DoesNotContain(g + "-gone", found);
            // Pages by raising the AspNetPager1 postback event with argument 2, not by pressing a
            // button.
            string page2 = site.PostBack(List, found, null, null, "AspNetPager1", "2");
            Assert.Contains(">" + g + "-20<", page2);
            Assert.Contains("jhbedit.aspx?id=" + last + "&edit=edit", page2);
            Assert.Contains("class=\"pager-current\" data-page=\"1\"", site.PostBack(List, page2, "btnSaveClass")); // a new search starts at page 1

            // Posts Button1 from the first page, which redirects to the blank edit page; Site.Url
            // shows where it landed.
            site.PostBack(List, html, "Button1");
            Assert.EndsWith("/Admin/jhb/jhbedit.aspx", site.Url);
        }

        [Fact]
        public void DocumentIsSavedEditedAndKeepsStockAsPurchasesLessOutbound()
        {
            var site = Site.LoggedIn();
            string g = Site.Unique("JE");
            var (kf, kh, pm, code) = Arrange(g);
            // the page's lookups
            Assert.Equal(kh + "," + g + "钢厂", (string)site.Call(Edit, "SearchCustomers", new { prefix = g.ToLower() })[0]["value"]);
            // GetProducts matches on a name prefix and returns the catalogue id made by Arrange.
            Assert.Equal(pm, (int)site.Call(Edit, "GetProducts", new { prefix = g + "螺" })[0]["id"]);
            // GetProductDetails looks the product up by catalogue id and returns the code and
            // pinjism Arrange set.
            var details = site.Call(Edit, "GetProductDetails", new { productId = pm });
            Assert.Equal(code, (string)details["ProductCode"]);
            Assert.Equal("一级", (string)details["pinjism"]);
            string page = site.Get(Edit);
            Assert.Contains("value=\"admin\" readonly", page); // operator = logged-in user
            Assert.Contains("jhbedit.js", page);

            // 3 tons already went out of this warehouse
            Site.Execute("insert into ckbmx (ssgs, pmbm, thd, shul, xsdw) values ('示例公司', @c, @k, 3, 3)", ("@c", code), ("@k", kf.ToString()));
            // Sends the same header string on every line; newss with an empty id asks for a new
            // document.
            string head = Head(kh, g + "钢厂", kf, "newss", "");
            // a later line that fails to parse leaves nothing written: no header, no first line, no stock row
            var blank = System.Text.Json.JsonSerializer.SerializeToNode(Row(head, "", code, g + "螺纹钢", 6, 12, 4000));
            // Serialising to a JsonNode lets one field of the line be blanked before sending.
            blank["zhongl"] = "";
            // Leaves slot 0 an empty object, puts the valid line in slot 1 and the blank one in
            // slot 2. A save that wrote line by line would already have written slot 1 before
            // failing.
            Assert.False((bool)site.Call(Edit, "SaveProducts", new { products = new object[] { new object(), Row(head, "", code, g + "螺纹钢", 10, 24.5, 4000), blank } })["Success"]);
            // Checks by supplier name, because a failed save leaves no document id to query.
            Assert.Equal(0L, Site.Scalar("select count(*) from jhb where jhdwmc=@n", ("@n", g + "钢厂")));
            Assert.Equal(0L, Site.Scalar("select count(*) from kcb where pmbm=@c", ("@c", code)));
            var saved = site.Call(Edit, "SaveProducts", new { products = new[] { new object(), Row(head, "", code, g + "螺纹钢", 10, 24.5, 4000) } });
            Assert.True((bool)saved["Success"], (string)saved["Message"]);
            // PurchaseId comes back as a string in the JSON result.
            int id = int.Parse((string)saved["PurchaseId"]);
            Assert.Equal("admin", Site.Scalar("select caozr from jhb where id=@i", ("@i", id)));
            // Reads the document's jhcode, because jhbmx lines are tied to the document through it
            // rather than its id.
            string jhcode = (string)Site.Scalar("select jhcode from jhb where id=@i", ("@i", id));
            // Expects 10, the line's zhongl and not its shishou of 24.5; the 3 already out in
            // ckbmx is not subtracted here.
            Assert.Equal(10.0, Stock(code, kf)); // a new stock row takes the line as it is

            string edit = site.Get(Edit + "?id=" + id + "&edit=edit");
            // Takes the id of the document's only line. Sending this id in the edited row makes
            // the save update that line instead of adding one.
            int line = Id("select id from jhbmx where jhcode=@c", ("@c", jhcode));
            // The edit page renders each line's id in an f-id field.
            Assert.Contains("class=\"f-id\" value=\"" + line + "\"", edit);
            // change the line to 12 and add a second line of 6: stock = 18 in - 3 out
            head = Head(kh, g + "钢厂", kf, "edit", id.ToString());
            // Keeps the first line's id and raises its zhongl from 10 to 12; the second row has no
            // id, so it is added.
            saved = site.Call(Edit, "SaveProducts", new { products = new[] { new object(), Row(head, line.ToString(), code, g + "螺纹钢", 12, 24.5, 4000), Row(head, "", code, g + "螺纹钢", 6, 12, 4000) } });
            Assert.True((bool)saved["Success"], (string)saved["Message"]);
            // 15 = (12 + 6) − 3, with the outbound ckbmx row now counted against the total.
            Assert.Equal(15.0, Stock(code, kf));
            // The header's shul is the sum of the live lines' zhongl: 12 + 6.
            Assert.Equal(18.0, Convert.ToDouble(Site.Scalar("select shul from jhb where id=@i", ("@i", id))));
            // delete the first line
            saved = site.Call(Edit, "SaveProducts", new { products = new[] { new object(), Row(head, line.ToString(), code, g + "螺纹钢", 12, 24.5, 4000, "1") } });
            Assert.True((bool)saved["Success"], (string)saved["Message"]);
            // With the line of 12 gone, only 6 came in: 6 − 3 = 3. Only the deleted line is sent,
            // and the line of 6 stays, as the header shul shows.
            Assert.Equal(3.0, Stock(code, kf));
            Assert.Equal(6.0, Convert.ToDouble(Site.Scalar("select shul from jhb where id=@i", ("@i", id))));
            // The deleted line no longer renders on the edit page.
            Assert.DoesNotContain("class=\"f-id\" value=\"" + line + "\"", site.Get(Edit + "?id=" + id + "&edit=edit"));
        }

        [Fact]
        public void PrintButtonOpensSlipWithoutDeletedLines()
        {
            var site = Site.LoggedIn();
            string g = Site.Unique("JP");
            var (kf, kh, pm, code) = Arrange(g);
            // Saves two new lines at once at danjia 3000: zhongl 4 with shishou 10, and zhongl 2
            // with shishou 5.
            var saved = site.Call(Edit, "SaveProducts", new { products = new[] { new object(),
                Row(Head(kh, g + "钢厂", kf, "newss", ""), "", code, g + "螺纹钢", 4, 10, 3000), Row(Head(kh, g + "钢厂", kf, "newss", ""), "", code, g + "螺纹钢", 2, 5, 3000) } });
            string id = (string)saved["PurchaseId"];
            // Marks the zhongl-2 line deleted directly in the database and tags its ganghao, so
            // any leak into the slip shows up.
            Site.Execute("update jhbmx set isdel=1, ganghao='DELETED' where jhcode=(select jhcode from jhb where id=@i) and zhongl=2", ("@i", id));

            string edit = site.Get(Edit + "?id=" + id + "&edit=edit");
            // Button2 on the edit page redirects to the stock-in print page for the same id.
            string slip = site.PostBack(Edit, edit, "Button2");
            Assert.EndsWith("/Admin/jhb/StockInPrintPage.aspx?id=" + id, site.Url);
            // The slip shows the warehouse by name, though the header sent it as an id.
            Assert.Contains("库房：" + g + "库", slip);
            Assert.Contains("供货单位：" + g + "钢厂", slip);
            Assert.DoesNotContain("DELETED", slip);
            Assert.Contains("<td>5.00</td><td>4.0000</td>", slip);   // totals of the live line only
            // 30000 = 3000 × 10, the live line's subtotal alone; counting the deleted line too
            // would give 45000.
            Assert.Contains("<td>30000.0000</td>", slip);
        }

        [Fact]
        public void ReportFiltersByDatesAndWarehouseWithTotals()
        {
            var site = Site.LoggedIn();
            string g = Site.Unique("JR");
            var (kf, kh, pm, code) = Arrange(g);
            // Puts two rows in November and one in October; the October row's figures of 100 would
            // swell the totals if the date filter failed.
            foreach (var (date, z, s) in new[] { ("2026-11-02", 4.0, 10.0), ("2026-11-03", 2.5, 6.5), ("2026-10-01", 100.0, 100.0) })
                Site.Execute("insert into jhbmx (jhcode, rkdate, kfmc, jhdw, jhtype, pmmc, zhongl, yuanfa, shishou, heji) values (@c, @d, @k, @h, '3', @n, @z, @s, @s, 100)",
                    ("@c", g), ("@d", date), ("@k", kf.ToString()), ("@h", kh.ToString()), ("@n", g + "螺纹钢"), ("@z", z), ("@s", s));
            // Adds a deleted November row of 50 in the same warehouse, which must not be counted.
            Site.Execute("insert into jhbmx (jhcode, rkdate, kfmc, pmmc, zhongl, isdel) values (@c, '2026-11-02', @k, @n, 50, 1)", ("@c", g), ("@k", kf.ToString()), ("@n", g + "螺纹钢"));

            string html = site.Get("Admin/jhb/bbtjlist.aspx");
            // The date boxes default to today in yyyy-MM-dd.
            Assert.Contains("value=\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\"", html);
            // TextBox2 and TextBox1 hold the from and to dates, DropDownList1 the warehouse id and
            // TextBox5 the search text.
            string report = site.PostBack("Admin/jhb/bbtjlist.aspx", html, "btnSaveClass", new Dictionary<string, string>
            {
                ["TextBox2"] = "2026-11-01", ["TextBox1"] = "2026-11-30", ["DropDownList1"] = kf.ToString(), ["TextBox5"] = g
            });
            // Only the two live November rows show the supplier name.
            Assert.Equal(2, Regex.Matches(report, ">" + g + "钢厂<").Count);
            // Expects this text for the jhtype '3' the rows carry.
            Assert.Contains("外地散购", report);
            // Checks the totals: zhongl 4 + 2.5 = 6.5; yuanfa and shishou 10 + 6.5 = 16.5 each;
            // heji 100 + 100 = 200.
            Assert.Matches("合计</td>\\s*<td>6.5</td><td>16.5</td><td>16.5</td><td></td><td>200</td>", report);
        }

        [Fact]
        public void PickerSearchesLiveProductsAndHandsThemToTheEditPage()
        {
            var site = Site.LoggedIn();
            string g = Site.Unique("JS");
            var (kf, kh, pm, code) = Arrange(g);
            // Adds a deleted catalogue product with the same prefix, which the picker must not
            // offer.
            Site.Execute("insert into pmwh (pmmc, pmbm, isdel) values (@n, @c, 1)", ("@n", g + "旧钢"), ("@c", g + "OLD"));
            string script = site.Get("Admin/jhb/jhbedit.js"); // each grid row's 选 link calls openPicker
            Assert.Contains("onclick=\"openPicker(this)\"", script);
            Assert.Contains("window.open('pmselct.aspx'", script);

            string html = site.Get("Admin/jhb/pmselct.aspx");
            // Button1 searches on TextBox2; each hit links to pick with its catalogue id.
            string found = site.PostBack("Admin/jhb/pmselct.aspx", html, "Button1", new Dictionary<string, string> { ["TextBox2"] = g });
            Assert.Contains("javascript:pick(" + pm + ")", found);
            // Expects meijianzhongl 2.47, shown to four decimals.
            Assert.Contains("<td>2.4700</td>", found);
            Assert.DoesNotContain(g + "旧钢", found);
        }

        [Fact]
        public void CeshiGridEditsDeletesAndSaves()
        {
            // Opens this page without logging in.
            var site = new Site();
            const string page = "Admin/jhb/ceshi.aspx";
            string html = site.Get(page);
            // The grid's first row is named dgItems$ctl01, so its text box and delete button carry
            // that prefix.
            Assert.Contains("dgItems$ctl01$txtName", html);
            Assert.Contains("数据已保存！", site.PostBack(page, html, "btnSave", new Dictionary<string, string> { ["dgItems$ctl01$txtName"] = "甲" }));
            // rows the page script hands over in hfRowData; the first one is deleted
            string after = site.PostBack(page, html, "dgItems$ctl01$btnDelete", new Dictionary<string, string> { ["hfRowData"] = "甲,1|乙,2" });
            // The grid is rebuilt from hfRowData without its first entry, so 乙 remains and 甲 is
            // gone.
            Assert.Contains("value=\"乙\"", after);
            Assert.DoesNotContain("value=\"甲\"", after);
        }
    }
}
