/*
 * Integration tests for the order pages under Admin/DeliveryPrint, run against the site and its
 * database through Site. Each test makes its own Data instance, and its Key suffix lets searches
 * and asserts pick out only that instance's rows. Orders are made in one of two ways: directly in
 * SQL through Data.Order, or through the edit page's methods by NewOrder. NewOrder chains the
 * suggestion and price calls, then posts a header string built by RawRow together with lines built
 * by Line. The tests then read the list, edit, print and report pages and compare them with values
 * queried from ddb and ddbmx.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace NewProDev.Tests
{
    /// <summary>Orders (DeliveryPrint): list, entry/edit with page methods, the two prints, the order-line report.</summary>
    public class OrderTests
    {
        /// <summary>
        /// Every page-method call in these tests goes to this page, and NewOrder and the edit test
        /// also load its form with a GET.
        /// </summary>
        private const string Edit = "Admin/DeliveryPrint/ddbedit.aspx";
        /// <summary>
        /// Header element ids in the order RawRow joins them, so each id's index here is its
        /// position in the "@"-separated string; ids missing from the posted form, such as the
        /// three total labels, are read from element text instead.
        /// </summary>
        private static readonly string[] Head = { "TextBox1", "TextBox2", "DropDownList2", "TextBox17", "DropDownList4", "DropDownList12",
            "TextBox3", "DropDownList5", "DropDownList6", "DropDownList7", "TextBox4", "TextBox5", "DropDownList8", "DropDownList9",
            "DropDownList14", "DropDownList10", "TextBox7", "TextBox8", "DropDownList11", "TextBox9", "TextBox10", "DropDownList1",
            "TextBox12", "TextBox13", "TextBox14", "TextBox15", "TextBox16", "pid", "WeightTotalLabel", "AmountTotalLabel",
            "QuantityTotalLabel", "DropDownList13", "TextBox18", "TextBox19" };

        /// <summary>Lookup rows an order needs: customer, warehouse, sales dept, payment, product, price book, contract.</summary>
        private class Data
        {
            /// <summary>
            /// Key's initializer runs before the constructor body, so the constructor can build
            /// every name and code from it.
            /// </summary>
            public string Key = Site.Unique("DP"), Customer, Product, Rqbm, Contract;
            public long CustomerId, Warehouse, Dept, Pay;

            public Data()
            {
                Customer = "客户" + Key; Product = "螺纹" + Key; Rqbm = "20261201" + Key; Contract = "HT" + Key;
                // Each Id call inserts one row; the new ids of the khgl, kfwh, xsbwh and fkfswh
                // rows are kept for the order header and for the form's drop-down selections.
                CustomerId = Id("insert into khgl (khjc, khpy, sxlx, upimg) values (@k, @k, '信用', '')", Customer);
                Warehouse = Id("insert into kfwh (kfmc) values (@k)", "库" + Key);
                Dept = Id("insert into xsbwh (xsbm, dyxsgs) values (@k, '示例公司')", "部" + Key);
                Pay = Id("insert into fkfswh (fkfsm) values (@k)", "付" + Key);
                // The only per-piece weight set here is meijianzhongl 2.5, and the totals asserted
                // later add up only at that weight: 6 pieces give 15.
                Id("insert into pmwh (pmbm, pmmc, guige, caizhi, chandi, pinjism, danwei, meijianzhongl, bucshux) values (@k, @p, '20', 'HRB400', '沙钢', '一级', '件', 2.5, '0')", Key, ("@p", Product));
                Id("insert into jgbbm (rqbm, rqbmc) values (@k, @k)", Rqbm);
                // The jgb row under Rqbm carries wj 4000, the price NewOrder expects when no
                // contract is passed.
                Id("insert into jgb (rqbm, mc, guige, caizhi, wj, jsj) values (@k, @p, '20', 'HRB400', 4000, 3900)", Rqbm, ("@p", Product));
                // Ties Contract to this instance's customer id, which NewOrder passes when it asks
                // for contract suggestions; the htfj row below prices the product at 4100 under
                // that contract.
                Id("insert into INJ_NewsInfo (htbh, khid) values (@k, @c)", Contract, ("@c", CustomerId));
                Id("insert into htfj (htbh, ggmc, ggxh, cz, dj) values (@k, @p, '20', 'HRB400', '4100')", Contract, ("@p", Product));
            }

            private static long Id(string sql, string key, params (string, object)[] more)
            {
                var args = new List<(string, object)> { ("@k", key) };
                args.AddRange(more);
                return System.Convert.ToInt64(Site.Scalar(sql + "; select last_insert_id()", args.ToArray()));
            }

            /// <summary>An order header with lines (pmmc, shul, xsdw, hjje, isdel), made with SQL.</summary>
            public long Order(string ddcode, string qqbm, params (string, double, double, double, int)[] lines)
            {
                // The header takes ddcode as @k, and the ids are bound as strings; qqbm is passed
                // in, so a caller can leave it empty or set it to a dept id.
                long id = Id("insert into ddb (ddcode, kpdate, thcode, thdw, thdwmc, thd, htcode, xsd, fkfs, qqbm, tihfs, caozr, isdel) values "
                    + "(@k, now(), now(), @c, @n, @w, @h, @d, @f, @q, '3', 'admin', 0)", ddcode,
                    ("@c", CustomerId.ToString()), ("@n", Customer), ("@w", Warehouse.ToString()), ("@h", Contract), ("@d", Dept.ToString()),
                    ("@f", Pay.ToString()), ("@q", qqbm));
                // Each tuple becomes one ddbmx line under the same ddcode, sharing the header's
                // customer, warehouse, dept and price book. A line with isdel 1 stays in the
                // table, but the print and report tests expect it to be left out.
                foreach (var (pmmc, shul, xsdw, hjje, isdel) in lines)
                    Site.Execute("insert into ddbmx (ddcode, ckdate, thdw, thdwmc, thd, xsd, tihfs, jgbcode, pmbm, pmmc, guige, caizhi, danw, shul, xsdw, dxsdj, hjje, isdel) values "
                        + "(@k, now(), @c, @n, @w, @d, '3', @j, @k, @p, '20', 'HRB400', '件', @s, @x, 4000, @h, @i)", ("@k", ddcode), ("@c", CustomerId.ToString()),
                        ("@n", Customer), ("@w", Warehouse.ToString()), ("@d", Dept.ToString()), ("@j", Rqbm), ("@p", pmmc), ("@s", shul), ("@x", xsdw), ("@h", hjje), ("@i", isdel));
                // The header id is what the list's checkbox and print links carry, and what the
                // print pages take in their query string.
                return id;
            }
        }

        /// <summary>
        /// Starts from the form fields of html and overlays changes, which may also name label ids,
        /// as NewOrder does for the totals. For each Head id it then takes the field value, or else
        /// the text of the element with that id; an id found in neither adds an empty string.
        /// </summary>
        private static string RawRow(string html, IDictionary<string, string> changes)
        {
            var f = Site.FormFields(html);
            foreach (var c in changes) f[c.Key] = c.Value;
            return string.Join("@", Head.Select(k => f.TryGetValue(k, out var v) ? v : Regex.Match(html, "id=\"" + k + "\">([^<]*)<").Groups[1].Value));
        }

        /// <summary>One line as the page script sends it; SalesUnitPrice carries the weight.</summary>
        private static Dictionary<string, object> Line(string raw, JsonNode p, double qty, string id = "", string isdel = "0")
        {
            // The weight is qty times yzhongl: 4 pieces at 2.5 give 10, and at price 4100 the
            // amount is 10 × 4100 = 41000.
            double w = qty * (double)p["yzhongl"], price = (double)p["UnitPrice"];
            // Invariant culture writes decimals with a point whatever the machine's culture.
            string S(double v) => v.ToString(CultureInfo.InvariantCulture);
            // An empty id adds a new line, while an existing ddbmx id edits that line, and isdel
            // "1" deletes it, as the edit test shows. TotalAmount is weight times price, so the
            // amount follows weight, not quantity.
            return new Dictionary<string, object> {
                ["RawRow"] = raw, ["id"] = id, ["ProductCode"] = (string)p["ProductCode"], ["ProductName"] = (string)p["ProductName"],
                ["guige"] = (string)p["guige"], ["caizhi"] = (string)p["caizhi"], ["pinji"] = (string)p["pinjism"], ["chandi"] = (string)p["chandi"],
                ["InvoiceCategory"] = "", ["Unit"] = (string)p["Unit"], ["Quantity"] = S(qty), ["SalesUnitPrice"] = S(w), ["AdjustedPrice"] = "0",
                ["PayablePrice"] = "0", ["CreditPrice"] = "0", ["DiscountTerms"] = "0", ["OtherPrice"] = "0", ["LowerSalesPrice"] = S(price),
                ["TotalAmount"] = S(w * price), ["yzhongl"] = (double)p["yzhongl"], ["isdel"] = isdel };
        }

        /// <summary>Fills the new-order form as a user does (autocompletes, price lookup) and saves two lines.</summary>
        private static (string id, JsonNode product) NewOrder(Site site, Data d)
        {
            // The TiaoJian value is escaped because it contains "=".
            string page = site.Get(Edit + "?TiaoJian=" + System.Uri.EscapeDataString("isdel=0"));
            // The first suggestion's value has the form "id,name"; it is checked next and then
            // posted as TextBox2.
            var customer = site.Call(Edit, "GetCustomerSuggestions", new { prefix = d.Customer })[0];
            Assert.Equal(d.CustomerId + "," + d.Customer, (string)customer["value"]);
            // Contracts are looked up by the customer id, passed under the parameter name
            // productId.
            string contract = (string)site.Call(Edit, "GetContractSuggestions", new { productId = d.CustomerId })[0]["value"];
            int productId = (int)site.Call(Edit, "GetProducts", new { prefix = d.Product })[0]["id"];
            // Without a contract the price comes from the Rqbm price book at 4000. With the
            // contract it is 4100, and that second result p supplies both the price and yzhongl
            // for the lines.
            Assert.Equal(4000, (double)site.Call(Edit, "GetProductDetails", new { productId, htcode = "", jgbcode = d.Rqbm, jgsm = "网价" })["UnitPrice"]);
            var p = site.Call(Edit, "GetProductDetails", new { productId, htcode = contract, jgbcode = d.Rqbm, jgsm = "网价" });
            Assert.Equal(4100, (double)p["UnitPrice"]);
            // The posted totals match the two lines: 4 + 2 = 6 pieces, 10 + 5 = 15 weight, and 15
            // × 4100 = 61500.
            string raw = RawRow(page, new Dictionary<string, string> {
                ["TextBox2"] = (string)customer["value"], ["TextBox17"] = contract, ["DropDownList2"] = d.Warehouse.ToString(),
                ["DropDownList4"] = d.Dept.ToString(), ["DropDownList7"] = d.Pay.ToString(), ["DropDownList10"] = d.Rqbm, ["DropDownList1"] = "网价",
                ["DropDownList11"] = "3", ["DropDownList13"] = "是", ["TextBox18"] = "卡" + d.Key, ["TextBox19"] = "需要",
                ["QuantityTotalLabel"] = "6", ["WeightTotalLabel"] = "15", ["AmountTotalLabel"] = "61500" });
            // The first array element carries only RawRow, as the header entry; each following
            // element is one line and carries the same raw string.
            var res = site.Call(Edit, "SaveProducts", new { products = new[] { new Dictionary<string, object> { ["RawRow"] = raw }, Line(raw, p, 4), Line(raw, p, 2) } });
            Assert.True((bool)res["Success"], (string)res["Message"]);
            // p is returned with the id so the edit test can build lines at the same price and
            // weight.
            return ((string)res["OrderId"], p);
        }

        [Fact]
        public void ListSearchesPagesAndLinksToEditAndPrints()
        {
            var site = Site.LoggedIn();
            var d = new Data();
            // Only the first order gets qqbm set to the dept id, so its row shows the dept name in
            // two cells.
            long first = d.Order(d.Key + "-00", d.Dept.ToString());
            // Together with the first, this makes 21 orders, one more than the 20 rows the asserts
            // find on page one.
            for (int i = 1; i <= 20; i++) d.Order(d.Key + "-" + i.ToString("00"), "");
            // The cleared thd, xsd and fkfs must not drop the order from the list; the page-two
            // assert finds it.
            Site.Execute("update ddb set thd='', xsd='', fkfs='' where ddcode=@k", ("@k", d.Key + "-20")); // saved without them: still listed
            const string path = "Admin/DeliveryPrint/ddblist.aspx";
            // Searching by Key in TextBox2 keeps other tests' orders out of the counts.
            string page = site.PostBack(path, site.Get(path), "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = d.Key });
            // Each row has one edit link, so counting links counts rows.
            Assert.Equal(20, Regex.Matches(page, "ddbedit.aspx\\?id=\\d+&edit=edit").Count);
            Assert.Contains("<td>部" + d.Key + "</td><td>部" + d.Key + "</td>", page); // sales dept and requesting dept (qqbm)
            Assert.Contains("<input type='checkbox' name='ppdelid' value=" + first + " onClick=\"checkItem(this, 'blogall')\">", page);
            Assert.Contains("href='OrderPrint.aspx?id=" + first + "'", page);
            Assert.Contains("href='DeliveryPrintPage.aspx?id=" + first + "'", page);

            // Posts back as the pager with argument 2; that page holds the one remaining order,
            // which is the "-20" one.
            string second = site.PostBack(path, page, null, null, "AspNetPager1", "2");
            Assert.Contains(d.Key + "-20", second);
            Assert.Single(Regex.Matches(second, "ddbedit.aspx\\?id=\\d+&edit=edit"));

            // Button1 leaves the list, and site.Url shows that the request ended on the edit page.
            site.PostBack(path, page, "Button1");
            Assert.Contains("ddbedit.aspx?id=", site.Url);
        }

        [Fact]
        public void NewOrderIsSavedWithHeaderAndLines()
        {
            var site = Site.LoggedIn();
            var d = new Data();
            string id = NewOrder(site, d).id;
            // The header keeps the posted customer name, price book, the three extra fields and
            // the totals posted from the labels.
            Assert.Equal("客户" + d.Key + "|" + d.Rqbm + "|是|卡" + d.Key + "|需要|6|15|61500|0",
                Site.Scalar("select concat_ws('|', thdwmc, jgbcode, flbz, yunsjskh, zbsdy, shul, sjdw, jine, isdel) from ddb where id=@i", ("@i", id)));
            // Counts only live lines; the two saved lines must add up to the same 6, 15 and 61500
            // as the header.
            Assert.Equal("2|" + d.Rqbm + "|6|15|61500", Site.Scalar("select concat_ws('|', count(*), min(jgbcode), sum(shul), sum(xsdw), sum(hjje)) from ddbmx "
                + "where ddcode=(select ddcode from ddb where id=@i) and isdel=0", ("@i", id)));
        }

        [Fact]
        public void EditChangesAndDeletesLinesKeepsHeaderAndLocksOnceAudited()
        {
            var site = Site.LoggedIn();
            var d = new Data();
            var (id, p) = NewOrder(site, d);
            string page = site.Get(Edit + "?id=" + id + "&edit=edit");
            Assert.Contains("value=\"卡" + d.Key + "\"", page);
            Assert.Contains("<option selected=\"selected\" value=\"是\">", page);
            Assert.Contains("href=\"OrderPrint.aspx?id=" + id + "\"", page);
            // The ids of the saved lines are read from the hidden inputs in page order; these ids
            // are what Line needs to edit rather than add.
            var lines = Regex.Matches(page, "class=\"id\" value=\"(\\d+)\"").Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(2, lines.Count);

            // No changes, so the header goes back as the page showed it, total labels included.
            string raw = RawRow(page, new Dictionary<string, string>());
            // Line one becomes 10 pieces, line two is deleted and a 1-piece line is added, so the
            // live total is 11 pieces and 25 + 2.5 = 27.5 weight, and 27.5 × 4100 = 112750. The
            // header below ends with these figures, although the raw labels still hold the old
            // totals.
            var res = site.Call(Edit, "SaveProducts", new { products = new[] { new Dictionary<string, object> { ["RawRow"] = raw },
                Line(raw, p, 10, lines[0]), Line(raw, p, 2, lines[1], "1"), Line(raw, p, 1) } });
            Assert.True((bool)res["Success"], (string)res["Message"]);
            Assert.Equal("是|卡" + d.Key + "|需要|11|27.5|112750|0",
                Site.Scalar("select concat_ws('|', flbz, yunsjskh, zbsdy, shul, sjdw, jine, isdel) from ddb where id=@i", ("@i", id)));
            // A deleted line stays in ddbmx with isdel 1.
            Assert.Equal(1L, Site.Scalar("select count(*) from ddbmx where id=@l and isdel=1", ("@l", lines[1])));

            // Checked on the page loaded before the audit flag is set; once shsign is 1, a fresh
            // load renders the save button hidden.
            Assert.DoesNotContain("id=\"save\" value=\"保存\" style=\"display:none\"", page);
            Site.Execute("update ddb set shsign=1 where id=@i", ("@i", id));
            Assert.Contains("id=\"save\" value=\"保存\" style=\"display:none\"", site.Get(Edit + "?id=" + id + "&edit=edit"));
        }

        [Fact]
        public void PrintsShowLiveLinesWithTotals()
        {
            // A Site made without LoggedIn is enough here to load both print pages.
            var site = new Site();
            var d = new Data();
            // The live lines give 2 + 1 = 3 pieces, 5 + 2.5 = 7.5 weight and 1000 + 2000 = 3000;
            // the third line, with isdel 1, must appear nowhere.
            long id = d.Order(d.Key, "", ("甲" + d.Key, 2, 5, 1000, 0), ("乙" + d.Key, 1, 2.5, 2000, 0), ("丙" + d.Key, 9, 9, 500, 1));
            string order = site.Get("Admin/DeliveryPrint/OrderPrint.aspx?id=" + id);
            Assert.Contains("甲" + d.Key, order);
            Assert.DoesNotContain("丙" + d.Key, order);
            // The pieces are shown with two decimals, the weight with four and the amount with
            // two.
            Assert.Contains("<td>3.00</td><td>7.5000</td><td></td><td>3000.00</td>", order);

            string note = site.Get("Admin/DeliveryPrint/DeliveryPrintPage.aspx?id=" + id);
            Assert.Contains("乙" + d.Key, note);
            Assert.DoesNotContain("丙" + d.Key, note);
            Assert.Contains("库房：库" + d.Key, note);
            Assert.Contains("结算方式：付" + d.Key, note);
            Assert.Contains("<td>3.00</td><td>7.5000</td><td></td><td>3000.00</td>", note);
            // The amount in words is 3000 in Chinese capital numerals; after line two's hjje is
            // set to 19005, the total is 1000 + 19005 = 20005 and the words follow.
            Assert.Contains("金额大写：叁仟元整", note);
            Site.Execute("update ddbmx set hjje=19005 where pmmc=@p", ("@p", "乙" + d.Key));
            Assert.Contains("金额大写：贰万零伍元整", site.Get("Admin/DeliveryPrint/DeliveryPrintPage.aspx?id=" + id));
        }

        [Fact]
        public void ReportFiltersLinesByCustomerWithTotals()
        {
            var site = new Site();
            var d = new Data();
            // The expected totals are 3 pieces, 7.5 weight and 1234.5 + 1000 = 2234.5; the deleted
            // line is left out.
            d.Order(d.Key, "", ("甲" + d.Key, 2, 5, 1234.5, 0), ("乙" + d.Key, 1, 2.5, 1000, 0), ("丙" + d.Key, 9, 9, 500, 1));
            var other = new Data();
            // A second Data gives an order under another customer, which the customer filter must
            // exclude.
            other.Order(other.Key, "", ("丁" + other.Key, 1, 1, 1, 0));
            const string path = "Admin/DeliveryPrint/OrderStatisticsList.aspx";
            // Whitespace between tags is collapsed so the row asserts can match adjacent cells as
            // one string.
            string page = Regex.Replace(site.PostBack(path, site.Get(path), "btnSaveClass", new Dictionary<string, string> { ["TextBox3"] = d.Customer }), ">\\s+<", "><");
            Assert.Contains("甲" + d.Key, page);
            Assert.DoesNotContain("丙" + d.Key, page);
            Assert.DoesNotContain("丁" + other.Key, page);
            Assert.Contains("<td>20261201</td><td>客户" + d.Key + "</td><td>部" + d.Key + "</td><td>库" + d.Key + "</td><td>直发</td>", page);
            Assert.Contains("<td>3</td><td>7.5</td><td></td><td>2234.5</td>", page);
        }
    }
}
