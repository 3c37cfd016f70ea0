/*
 * Exercises the sales-out pages the same way: seed rows by SQL, load and post pages, call page
 * methods, then check HTML and tables. Arrange seeds a warehouse, customer, sales dept, payment
 * method, approved contract and catalogue product all named g, so the product code and the
 * contract number both equal g. Head and Row shape the payload for SaveProducts. Save sends it
 * behind an empty first entry, asserts success and returns the new document id from Sid. Stock is
 * read back from kcb by product code and warehouse id.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace NewProDev.Tests
{
    /// <summary>Sales out (ckb): outbound list, outbound document, delivery note and bill prints, contract and product pickers, outbound report.</summary>
    public class SalesOutTests
    {
        const string List = "Admin/ckb/ckblist.aspx", Edit = "Admin/ckb/ckbedit.aspx";

        /// <summary>
        /// Scalar helpers: Id gives ints for ids and counts, Num gives doubles for stock and
        /// totals.
        /// </summary>
        static int Id(string sql, params (string, object)[] args) { return Convert.ToInt32(Site.Scalar(sql, args)); }
        static double Num(string sql, params (string, object)[] args) { return Convert.ToDouble(Site.Scalar(sql, args)); }

        /// <summary>Warehouse, customer, sales dept, payment method and a product (5 pieces of 2.47 t) with an approved contract, named after g.</summary>
        static (int kf, int kh, int xs, int fk, string code) Arrange(string g)
        {
            // Runs all inserts in one batch. The contract gets issh 3 and the customer's id
            // through max(id) over the name just inserted, which is how the customer lookups and
            // contract picker find it.
            Site.Execute("insert into kfwh (kfmc) values (@n); insert into khgl (khjc, khpy, sxlx) values (@n, @p, '普通'); insert into xsbwh (xsbm, dyxsgs) values (@n, '示例公司');"
                + " insert into fkfswh (fkfsm) values (@n); insert into INJ_NewsInfo (htbh, issh, khid) select @n, 3, max(id) from khgl where khjc=@n;"
                + " insert into pmwh (pmmc, pmbm, pymc, guige, caizhi, chandi, danwei, pinjism, meijianshul, meijianzhongl) values (@m, @n, 'lwg', '20', 'HRB400', '沙钢', '吨', '一级', 5, 2.47)",
                ("@n", g), ("@p", g.ToLower()), ("@m", g + "螺纹钢"));
            // The fifth value is g itself, the pmbm of the seeded product.
            return (Id("select id from kfwh where kfmc=@n", ("@n", g)), Id("select id from khgl where khjc=@n", ("@n", g)),
                Id("select id from xsbwh where xsbm=@n", ("@n", g)), Id("select id from fkfswh where fkfsm=@n", ("@n", g)), g);
        }

        /// <summary>The 34 '@'-joined header fields ckbedit.js sends in RawRow.</summary>
        static string Head(string g, (int kf, int kh, int xs, int fk, string code) a, string mode, string pid, string cktype = "0")
        {
            // Builds 34 fields. Field 1 is the customer as "id,name". Fields 2 and 4 are the
            // warehouse and sales dept ids. Field 24, HC-g, becomes the document code that finds
            // the ckb and ckbmx rows. Fields 26 and 27 are the mode and document id, 28 is cktype,
            // and the last two, K1 and Z1, come back in TextBox18 and TextBox19.
            return string.Join("@", "2026-12-01 09:00:00", a.kh + "," + g, a.kf, g, a.xs, "admin", "Y1", "正常", "合同", a.fk, "P1", "2026-12-01 10:00:00", a.xs,
                "款到发货", "admin", "", "车" + g, "张三", "3", "工地", "工程" + g, "结算价", "示例公司", "admin", "HC-" + g, "备注" + g, mode, pid, cktype, "0", "0", "0", "K1", "Z1");
        }

        /// <summary>
        /// Quantity is the piece count that moves stock. TotalAmount is price × SalesUnitWeight,
        /// e.g. 3500.5 × 9.88 = 34584.94. isdel "1" asks for the line with RecordId to be removed.
        /// </summary>
        static object Row(string head, string id, string code, double shul, double xsdw, double price, string isdel = "0")
        {
            return new
            {
                RawRow = head, RecordId = id, ckdate = "", ProductCode = code, InvoiceCode = "", chandi = "沙钢", ProductName = code + "螺纹钢", guige = "20", caizhi = "HRB400",
                pinji = "一级", SettlementType = "", Unit = "吨", yzhongl = "2.47", Quantity = shul.ToString(), ActualUnitWeight = "0", SalesUnitWeight = xsdw.ToString(),
                AdjustmentFee = "0", AdvanceFee = "0", BalanceFee = "0", ContractDiscount = "0", OtherPrice = "0", SmallUnitPrice = price.ToString(),
                TotalAmount = (price * xsdw).ToString(), checode = "", AdvanceUnitPrice = "0", AdvanceAmount = "0", isdel
            };
        }

        static int Save(Site site, params object[] rows)
        {
            var all = new List<object> { new object() };   // products[0] is skipped by SaveProducts
            all.AddRange(rows);
            var r = site.Call(Edit, "SaveProducts", new { products = all });
            // A failed save fails the test with the page's own message.
            Assert.True((bool)r["Success"], (string)r["Message"]);
            // Sid is the saved ckb id, returned as a string.
            return int.Parse((string)r["Sid"]);
        }

        /// <summary>
        /// kcb keeps the warehouse id as text in kfmc.
        /// </summary>
        static double Stock(string code, int kf) { return Num("select shul from kcb where pmbm=@c and kfmc=@k", ("@c", code), ("@k", kf.ToString())); }

        [Fact]
        public void ListSearchesPagesLinksAndDeletesCheckedDocuments()
        {
            var site = Site.LoggedIn();
            string g = Site.Unique("CL");
            var a = Arrange(g);
            // Inserts 21 documents: a full page of 20, plus g-20 on page 2.
            for (int i = 0; i < 21; i++)
                Site.Execute("insert into ckb (ckcode, thdw, thdwmc, thd, xsd, qqbm, fkfs, cktype, tihfs) values (@c, @h, @n, @k, '', '', '0', '2', '4')",
                    ("@c", g + "-" + i), ("@h", a.kh.ToString()), ("@n", g), ("@k", a.kf.ToString()));
            int first = Id("select id from ckb where ckcode=@c", ("@c", g + "-0")), last = Id("select id from ckb where ckcode=@c", ("@c", g + "-20"));

            string html = site.Get(List);
            // DropDownList2 narrows the search to the warehouse id as well as the text.
            var search = new Dictionary<string, string> { ["TextBox2"] = g, ["DropDownList2"] = a.kf.ToString() };
            string found = site.PostBack(List, html, "btnSaveClass", search);
            Assert.Equal(20, Regex.Matches(found, "name='ppdelid'").Count);
            Assert.Contains("onClick=\"checkItem(this, 'blogall')\"", found);
            // Expects this text for the cktype '2' the rows were inserted with.
            Assert.Contains("集采销售", found);
            string page2 = site.PostBack(List, found, null, null, "AspNetPager1", "2");
            Assert.Contains("ckbedit.aspx?id=" + last + "&edit=edit", page2);
            // Each row links to both the edit page and the fhd.aspx delivery note.
            Assert.Contains("fhd.aspx?id=" + last, page2);
            // g-0 is on page 1, so page 2 has no link to its id.
            Assert.DoesNotContain("id=" + first + "&", page2);

            // Pressing Button2 with nothing checked only raises an alert.
            Assert.Contains("alert('请选择记录!')", site.PostBack(List, found, "Button2"));
            // Posts the checked ids comma-joined in ppdelid. The rows are removed outright: the
            // count below has no isdel filter and drops from 21 to 19.
            string after = site.PostBack(List, found, "Button2", new Dictionary<string, string> { ["ppdelid"] = last + "," + first });
            Assert.Contains("alert('删除完成!')", after);
            Assert.Equal(19, Id("select count(*) from ckb where ckcode like @c", ("@c", g + "-%")));

            site.PostBack(List, html, "Button1");
            // Button1 sends the browser to the edit page with an empty id.
            Assert.Matches("/Admin/ckb/ckbedit.aspx\\?id=$", site.Url);
        }

        [Fact]
        public void DocumentLooksUpPricesSavesEditsAndKeepsStock()
        {
            var site = Site.LoggedIn();
            string g = Site.Unique("CE");
            var a = Arrange(g);
            string pm = g + "螺纹钢";
            // Seeds 20 pieces in stock (49.4 = 20 × 2.47), a price list keyed 20261201+g with jsj
            // 3000 and wj 3100, and a contract line pricing the product at 3500.5.
            Site.Execute("insert into jhbmx (ssgs, pmbm, kfmc, zhongl, shishou) values ('示例公司', @c, @k, 20, 49.4);"
                + " insert into kcb (ssgs, pmbm, pmmc, kfmc, guige, caizhi, shul, sjzl) values ('示例公司', @c, @m, @k, '20', 'HRB400', 20, 49.4);"
                + " insert into jgbbm (rqbm, rqbmc) values (@r, @r); insert into jgb (rqbm, mc, guige, caizhi, jsj, wj) values (@r, @m, '20', 'HRB400', 3000, 3100);"
                + " insert into htfj (htbh, ggmc, ggxh, cz, dj) values (@c, @m, '20', 'HRB400', '3500.5')",
                ("@c", g), ("@k", a.kf.ToString()), ("@m", pm), ("@r", "20261201" + g));
            int kcbId = Id("select id from kcb where pmbm=@c", ("@c", g));

            // the page's lookups
            Assert.Equal(a.kh + "," + g, (string)site.Call(Edit, "GetCustomerAutoComplete", new { prefix = g.ToLower() })[0]["value"]);
            // The contract lookup takes the customer id in a parameter named productId and returns
            // contract g.
            Assert.Equal(g, (string)site.Call(Edit, "GetContractAutoComplete", new { productId = a.kh })[0]["value"]);
            // With cklx "2", GetProducts returns the kcb stock row's id; the id returned for cklx
            // "1" is passed back below with cklx "1".
            Assert.Equal(kcbId, (int)site.Call(Edit, "GetProducts", new { prefix = pm, cklx = "2" })[0]["id"]);
            int pmId = (int)site.Call(Edit, "GetProducts", new { prefix = pm, cklx = "1" })[0]["id"];
            // Asks for a price from stock with no contract and jgsm 网价; the price comes from the
            // list's wj, 3100, not jsj 3000.
            var stock = site.Call(Edit, "GetProductDetails", new { productId = kcbId, htcode = "", jgbcode = "20261201" + g, jgsm = "网价", cklx = "2" });
            Assert.Equal(g, (string)stock["ProductCode"]);
            Assert.Equal(2.47, (double)stock["yzhongl"]);
            Assert.Equal(3100.0, (double)stock["UnitPrice"]);
            var catalogue = site.Call(Edit, "GetProductDetails", new { productId = pmId, htcode = g, jgbcode = "20261201" + g, jgsm = "结算价", cklx = "1" });
            Assert.Equal(3500.5, (double)catalogue["UnitPrice"]);   // the contract price wins
            // Opening with TiaoJian id=0 fills the operator field with the logged-in user.
            Assert.Contains("value=\"admin\"", site.Get(Edit + "?TiaoJian=" + Uri.EscapeDataString("id=0")));

            // a later line that fails to parse leaves nothing written and the stock as it was
            var blank = System.Text.Json.JsonSerializer.SerializeToNode(Row(Head(g, a, "newss", ""), "", g, 1, 2.47, 3500.5));
            // Blanks Quantity in the third entry, so the save fails after the valid second entry.
            blank["Quantity"] = "";
            Assert.False((bool)site.Call(Edit, "SaveProducts", new { products = new object[] { new object(), Row(Head(g, a, "newss", ""), "", g, 4, 9.88, 3500.5), blank } })["Success"]);
            // Stock stays at the seeded 20, and no document HC-g exists.
            Assert.Equal(20.0, Stock(g, a.kf));
            Assert.Equal(0L, Site.Scalar("select count(*) from ckb where ckcode=@c", ("@c", "HC-" + g)));

            // new document: 4 pieces (9.88 t) out of the 20 in stock
            int id = Save(site, Row(Head(g, a, "newss", ""), "", g, 4, 9.88, 3500.5));
            // 20 − 4 = 16: stock falls by Quantity, not by the 9.88 weight.
            Assert.Equal(16.0, Stock(g, a.kf));
            Assert.Equal("HC-" + g, Site.Scalar("select ckcode from ckb where id=@i", ("@i", id)));
            // Finds the line by ckcode HC-g, the code from header field 24.
            int line = Id("select id from ckbmx where ckcode=@c", ("@c", "HC-" + g));
            string edit = site.Get(Edit + "?id=" + id + "&edit=edit");
            Assert.Contains("class=\"f-id\" value=\"" + line + "\"", edit);
            Assert.Contains("fhd.aspx?id=" + id, edit);
            var fields = Site.FormFields(edit);
            // The last two header fields come back in TextBox18 and TextBox19.
            Assert.Equal("K1|Z1", fields["TextBox18"] + "|" + fields["TextBox19"]);

            // edit: the line becomes 5 pieces; a line of a product with no stock row takes its stock down from 0
            string head = Head(g, a, "edit", id.ToString());
            // Product g+B exists only in pmwh and has no kcb row.
            Site.Execute("insert into pmwh (pmmc, pmbm) values ('圆钢', @c)", ("@c", g + "B"));
            Save(site, Row(head, line.ToString(), g, 5, 12.35, 3500.5), Row(head, "", g + "B", 3, 6, 3000));
            // Raising the line from 4 to 5 takes one more piece: 16 − 1 = 15. The new line of 3
            // for g+B starts from 0 and ends at −3.
            Assert.Equal(15.0, Stock(g, a.kf));
            Assert.Equal(-3.0, Stock(g + "B", a.kf));
            // The header shul is the sum of Quantity over live lines: 5 + 3.
            Assert.Equal(8.0, Num("select shul from ckb where id=@i", ("@i", id)));
            // the first line is deleted
            Save(site, Row(head, line.ToString(), g, 5, 12.35, 3500.5, "1"));
            // Deleting the line of 5 returns it: 15 + 5 = 20, the seeded amount. Only this line is
            // sent, so the g+B line stays.
            Assert.Equal(20.0, Stock(g, a.kf));
            // 3 remains, the quantity of the g+B line.
            Assert.Equal(3.0, Num("select shul from ckb where id=@i", ("@i", id)));
            Assert.DoesNotContain("class=\"f-id\" value=\"" + line + "\"", site.Get(Edit + "?id=" + id + "&edit=edit"));
        }

        [Fact]
        public void DeliveryNoteAndBillPrintOnlyLiveLines()
        {
            var site = Site.LoggedIn();
            string g = Site.Unique("CP");
            var a = Arrange(g);
            string head = Head(g, a, "newss", "");
            // Saves two lines: 4 pieces, 10 t at 1234.5 (12345.00), and 2 pieces, 5 t at 2000.
            int id = Save(site, Row(head, "", g, 4, 10, 1234.5), Row(head, "", g, 2, 5, 2000));
            // Deletes the 2-piece line in place and tags its name, so any leak onto the prints
            // shows up.
            Site.Execute("update ckbmx set isdel=1, pmmc='DELETED' where ckcode=@c and shul=2", ("@c", "HC-" + g));
            Site.Execute("update ckb set xsd='' where id=@i", ("@i", id));   // 销售对 left at 请选择

            string note = site.Get("Admin/ckb/fhd.aspx?id=" + id);
            Assert.Contains("出库单号：HC-" + g, note);
            Assert.Contains("库房：" + g, note);
            Assert.DoesNotContain("DELETED", note);
            Assert.Contains("<td>4.00</td><td>10.0000</td><td></td><td>12345.00</td>", note);
            Assert.Contains("金额大写：壹万贰仟叁佰肆拾伍元整", note);

            // pjdy.aspx prints the bill, with the customer type taken from the sxlx set in
            // Arrange.
            string bill = site.Get("Admin/ckb/pjdy.aspx?id=" + id);
            Assert.Contains("客户类型：普通", bill);
            Assert.DoesNotContain("DELETED", bill);
            Assert.Contains("<td>4.00</td><td>10.0000</td><td></td><td>12345.00</td>", bill);
            // Updates only the live line. For 10001, the run of zero places must become a single 零
            // in the uppercase amount.
            Site.Execute("update ckbmx set hjje=10001 where ckcode=@c and isdel=0", ("@c", "HC-" + g));
            Assert.Contains("金额大写：壹万零壹元整", site.Get("Admin/ckb/fhd.aspx?id=" + id));
        }

        [Fact]
        public void PickersListContractsAndStockForTheEditPage()
        {
            var site = Site.LoggedIn();
            string g = Site.Unique("CS");
            var a = Arrange(g);
            // Adds a second approved contract g-2 for the same customer, and two stock rows in the
            // warehouse: 7 of 盘条 and 3 of 角钢.
            Site.Execute("insert into INJ_NewsInfo (htbh, issh, khid) values (@h, 3, @k);"
                + " insert into kcb (pmbm, pmmc, kfmc, guige, caizhi, shul, sjzl) values (@c, '盘条', @f, '6.5', 'Q235', 7, 14), (@d, '角钢', @f, '50', 'Q235', 3, 6)",
                ("@h", g + "-2"), ("@k", a.kh), ("@c", g + "P"), ("@d", g + "J"), ("@f", a.kf.ToString()));
            string script = site.Get("Admin/ckb/ckbedit.js");
            Assert.Contains("window.open('htselect.aspx?'", script);
            Assert.Contains("window.open('pmselct.aspx?'", script);

            // The contract picker takes the customer as "id,name" in thdwmc and lists that
            // customer's contracts.
            string ht = "Admin/ckb/htselect.aspx?thdwmc=" + Uri.EscapeDataString(a.kh + "," + g);
            string html = site.Get(ht);
            Assert.Contains("data-htbh=\"" + g + "-2\"", html);
            // Searching "-2" keeps g-2 and drops contract g.
            string found = site.PostBack(ht, html, "Button1", new Dictionary<string, string> { ["TextBox2"] = "-2" });
            Assert.Contains("data-htbh=\"" + g + "-2\"", found);
            Assert.DoesNotContain("data-htbh=\"" + g + "\"", found);

            // The stock picker takes cklx 0 and the warehouse id in thd.
            string pm = "Admin/ckb/pmselct.aspx?cklx=0&thd=" + a.kf;
            html = site.Get(pm);
            found = site.PostBack(pm, html, "Button1", new Dictionary<string, string> { ["TextBox2"] = "盘条" });
            // Expects the 7 pieces of 盘条 shown to two decimals.
            Assert.Contains("<td>7.00</td>", found);
            found = site.PostBack(pm, found, "Button1", new Dictionary<string, string> { ["TextBox2"] = "角钢" });   // a new search, not within the last one
            // Picking a stock row passes its kcb id.
            Assert.Contains("javascript:pick(" + Id("select id from kcb where pmbm=@c", ("@c", g + "J")) + ")", found);
            Assert.DoesNotContain("盘条", found);
        }

        [Fact]
        public void ReportFiltersByCustomerDatesAndWarehouseWithTotals()
        {
            var site = Site.LoggedIn();
            string g = Site.Unique("CR");
            var a = Arrange(g);
            // Inserts two live November rows, one October row and one deleted November row, all
            // for this customer and warehouse.
            foreach (var (date, shul, hjje, isdel) in new[] { ("2026-11-02", 4.0, 100.0, 0), ("2026-11-03", 2.5, 50.5, 0), ("2026-10-01", 9.0, 9.0, 0), ("2026-11-02", 7.0, 7.0, 1) })
                Site.Execute("insert into ckbmx (ckcode, ckdate, thd, thdw, thdwmc, xsd, tihfs, pmmc, shul, xsdw, hjje, isdel, thzt) values (@c, @d, @k, @h, @n, @x, '1', '螺纹钢', @s, @s, @j, @i, 1)",
                    ("@c", "HC-" + g), ("@d", date), ("@k", a.kf.ToString()), ("@h", a.kh.ToString()), ("@n", g), ("@x", a.xs.ToString()), ("@s", shul), ("@j", hjje), ("@i", isdel));

            string html = site.Get("Admin/ckb/cktjlist.aspx");
            // The date boxes default to today in yyyy-MM-dd.
            Assert.Contains("value=\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\"", html);
            // TextBox3 holds the customer search, beside the date range and the warehouse id.
            string report = site.PostBack("Admin/ckb/cktjlist.aspx", html, "btnSaveClass", new Dictionary<string, string>
            {
                ["TextBox2"] = "2026-11-01", ["TextBox1"] = "2026-11-30", ["TextBox3"] = g, ["DropDownList1"] = a.kf.ToString()
            });
            // Only the two live November rows are listed.
            Assert.Equal(2, Regex.Matches(report, ">HC-" + g + "<").Count);
            // Expects this text for the thzt 1 the rows carry.
            Assert.Contains("已发货", report);
            // Checks the totals: shul and xsdw 4 + 2.5 = 6.5, hjje 100 + 50.5 = 150.5. The deleted
            // 7 and the October 9 stay out.
            Assert.Matches("合计</td>\\s*<td>6.5</td><td>6.5</td><td></td><td>150.5</td>", report);
        }
    }
}
