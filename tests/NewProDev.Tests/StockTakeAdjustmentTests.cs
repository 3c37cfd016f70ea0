/*
 * End-to-end tests for stock-take adjustments, a product picker and account adjustments. Each test
 * logs in a fresh Site, seeds what it needs directly in the database under unique codes, drives
 * the pages and page methods, then checks both the returned HTML and table rows read with
 * Site.Scalar. Stock-take saves go through the edit page's SaveProducts method, whose list starts
 * with an element holding only an '@'-joined header and continues with lines that repeat that
 * header. Account adjustments go through the WebForms form with PostBack.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Xunit;

namespace NewProDev.Tests
{
    public class StockTakeAdjustmentTests
    {
        private const string Edit = "Admin/pypk/pypkedit.aspx";

        /// <summary>
        /// Returns a factory so Save can put the same header into the line; id is empty for a new
        /// line and a pypkmx id when editing, and del "1" sends the line as deleted.
        /// </summary>
        private static System.Func<string, object> Row(string code, string qty, string weight, string id = "", string del = "0")
        {
            return head => new { PackedValues = head, RecordId = id, ProductCode = code, ProductName = "盘点钢", guige = "12", caizhi = "Q235", chandi = "本地", Quantity = qty, yzhongl = "1", zhongl = weight, isdel = del };
        }

        private static JsonNode Save(Site site, string head, System.Func<string, object> row)
        {
            // The first element carries only the header; the second is the line built with that
            // same header.
            var products = new List<object> { new { PackedValues = head }, row(head) };
            return site.Call(Edit, "SaveProducts", new { products });
        }

        private static double Stock(string code, string kf, string column)
        {
            return System.Convert.ToDouble(Site.Scalar("select " + column + " from kcb where pmbm=@c and kfmc=@k and ssgs='示例公司'", ("@c", code), ("@k", kf)));
        }

        [Fact]
        public void GainAndLossAdjustStockThenListReportAndEdit()
        {
            var site = Site.LoggedIn();
            string code = Site.Unique("PK"), lossOnly = Site.Unique("PK");
            Site.Execute("insert into kfwh (kfmc, isdel) values (@k, 0)", ("@k", Site.Unique("盘点库")));
            // The new warehouse is read back as the highest kfwh id and must appear as an option
            // value on the edit page.
            string kf = Site.Scalar("select max(id) from kfwh").ToString();
            string form = site.Get(Edit);
            Assert.Contains("value=\"" + kf + "\"", form);

            // Header fields by position: mode, warehouse id, time, record id (empty when new),
            // edit flag (empty when new), company, then two values matching the line's quantity 5
            // and weight 10.
            JsonNode gain = Save(site, "盘盈@" + kf + "@2026-12-13 09:00:00@@@示例公司@5@10", Row(code, "5", "10"));
            Assert.True((bool)gain["Success"], gain.ToJsonString());
            // SaveId is the pypkb id; its pycode is reused as jhcode in jhbmx, where the line's
            // weight 10 lands in shishou.
            string pycode = Site.Scalar("select pycode from pypkb where id=@i", ("@i", gain["SaveId"].ToString())).ToString();
            Assert.StartsWith("HPY-", pycode);
            Assert.Equal(10.0, Site.Scalar("select shishou from jhbmx where jhcode=@p and pmbm=@c", ("@p", pycode), ("@c", code)));
            Assert.Equal(5.0, Stock(code, kf, "shul"));

            // The second mode subtracts: 5 - 2 = 3 pieces and 10 - 4 = 6 weight.
            Assert.True((bool)Save(site, "盘亏@" + kf + "@2026-12-13 10:00:00@@@示例公司@2@4", Row(code, "2", "4"))["Success"]);
            Assert.Equal(3.0, Stock(code, kf, "shul"));
            Assert.Equal(6.0, Stock(code, kf, "sjzl"));
            // A loss for a product with no earlier stock is still accepted and leaves stock at -2
            // pieces and -4 weight.
            Assert.True((bool)Save(site, "盘亏@" + kf + "@2026-12-13 10:00:00@@@示例公司@2@4", Row(lossOnly, "2", "4"))["Success"]);
            Assert.Equal(-2.0, Stock(lossOnly, kf, "shul"));
            Assert.Equal(-4.0, Stock(lossOnly, kf, "sjzl"));

            const string list = "Admin/pypk/pypklist.aspx";
            // Searching the list by pycode must show the saved document's edit link.
            string page = site.PostBack(list, site.Get(list), "Button3", new Dictionary<string, string> { ["TextBox2"] = pycode });
            string id = gain["SaveId"].ToString();
            Assert.Contains("pypkedit.aspx?id=" + id + "&edit=edit", page);

            const string report = "Admin/pypk/pypytjlist.aspx";
            // Filters by product name, the day of the saves in both date boxes, the warehouse and
            // the first mode, so the gain line's weight 10 must appear as a cell.
            page = site.PostBack(report, site.Get(report), "btnSaveClass", new Dictionary<string, string> { ["TextBox5"] = "盘点钢", ["TextBox2"] = "2026-12-13", ["TextBox1"] = "2026-12-13", ["DropDownList1"] = kf, ["DropDownList2"] = "盘盈" });
            Assert.Contains(pycode, page);
            Assert.Contains("<td>10</td>", page);

            // Editing: the line is deleted, so the stock falls back and the document leaves the list.
            string path = Edit + "?id=" + id + "&edit=edit";
            Assert.Contains(code, site.Get(path));
            string line = Site.Scalar("select id from pypkmx where pycode=@p", ("@p", pycode)).ToString();
            // The edit header carries the document id and "edit" with zero in the last two fields;
            // the line carries its pypkmx id and del "1". Removing the 5-piece gain takes stock
            // from 3 to 3 - 5 = -2, and pypkb isdel becomes 1.
            Assert.True((bool)Save(site, "盘盈@" + kf + "@2026-12-13 09:00:00@" + id + "@edit@示例公司@0@0", Row(code, "5", "10", line, "1"))["Success"]);
            Assert.Equal(-2.0, Stock(code, kf, "shul"));
            Assert.Equal(1, Site.Scalar("select isdel from pypkb where id=@i", ("@i", id)));
            // The deleted document no longer shows an edit link in the list search.
            Assert.DoesNotContain("id=" + id + "&edit", site.PostBack(list, site.Get(list), "Button3", new Dictionary<string, string> { ["TextBox2"] = pycode }));
        }

        [Fact]
        public void ProductPickerSearchesByName()
        {
            var site = Site.LoggedIn();
            string name = Site.Unique("选钢");
            // The product goes straight into pmwh, so the picker must read the table rather than
            // anything cached by earlier tests.
            Site.Execute("insert into pmwh (pmbm, pmmc, isdel) values (@c, @n, 0)", ("@c", Site.Unique("PM")), ("@n", name));
            const string picker = "Admin/pypk/pmselct.aspx";
            // A hit is rendered with the name in a data-pmmc attribute.
            Assert.Contains("data-pmmc='" + name + "'", site.PostBack(picker, site.Get(picker), "Button1", new Dictionary<string, string> { ["TextBox2"] = name }));
        }

        [Fact]
        public void AccountAdjustmentAddEditListReportDelete()
        {
            var site = Site.LoggedIn();
            string name = Site.Unique("让差客户"), contract = Site.Unique("HT");
            Site.Execute("insert into khgl (khjc, isdel) values (@n, 0)", ("@n", name));
            long cid = System.Convert.ToInt64(Site.Scalar("select max(id) from khgl where khjc=@n", ("@n", name)));
            // The contract row is tied to the customer through khid.
            Site.Execute("insert into INJ_NewsInfo (htbh, khid) values (@h, @k)", ("@h", contract), ("@k", cid));
            const string edit = "Admin/rckjetz/rckjetzedit.aspx";
            // The first GetHzkh hit for the customer name gives the value the form's TextBox2 is
            // filled with below.
            string value = site.Call(edit, "GetHzkh", new { prefix = name })[0]["value"].ToString();
            // GetKhHt lists contracts by customer id; the seeded contract must come first.
            Assert.Equal(contract, site.Call(edit, "GetKhHt", new { productId = cid })[0]["value"].ToString());

            string saved = site.PostBack(edit, site.Get(edit), "btnSaveClass", new Dictionary<string, string>
                { ["TextBox2"] = value, ["TextBox6"] = contract, ["TextBox3"] = "D1", ["TextBox4"] = "88.5", ["DropDownList8"] = "贷", ["DropDownList4"] = "1" });
            Assert.Contains("rckjetzlist.aspx", saved);
            // The row is found by every value the form set: customer id and name come from the
            // picker value in TextBox2, plus contract, jine 88.5 and fx, so each field was stored.
            string id = Site.Scalar("select id from rckjetz where thdw=@i and thdwmc=@n and htcode=@h and jine=88.5 and fx='贷'", ("@i", cid.ToString()), ("@n", name), ("@h", contract)).ToString();

            const string list = "Admin/rckjetz/rckjetzlist.aspx";
            string page = site.PostBack(list, site.Get(list), "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = contract });
            Assert.Contains("rckjetzedit.aspx?id=" + id + "&edit=edit", page);
            string path = edit + "?id=" + id + "&edit=edit";
            // Only TextBox4 changes; every other field is resent as the edit page rendered it, and
            // jine becomes 90.
            site.PostBack(path, site.Get(path), "btnSaveClass", new Dictionary<string, string> { ["TextBox4"] = "90" });
            Assert.Equal(90.0, Site.Scalar("select jine from rckjetz where id=@i", ("@i", id)));

            const string report = "Admin/rckjetz/StockDetailListPage.aspx";
            // With the contract and TextBox11 set, the edited amount 90 appears; switching
            // DropDownList6 to the other value hides it.
            Assert.Contains("<td>90</td>", site.PostBack(report, site.Get(report), "btnSaveClass", new Dictionary<string, string> { ["TextBox5"] = contract, ["TextBox11"] = "约" }));
            Assert.DoesNotContain("<td>90</td>", site.PostBack(report, site.Get(report), "btnSaveClass", new Dictionary<string, string> { ["TextBox5"] = contract, ["DropDownList6"] = "红冲" }));

            // The earlier search result serves as the form, with the row id posted as ppdelid.
            Assert.Contains("操作成功!", site.PostBack(list, page, "Button2", new Dictionary<string, string> { ["ppdelid"] = id }));
            Assert.DoesNotContain("id=" + id + "&edit", site.PostBack(list, site.Get(list), "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = contract }));
            // A row inserted with shsign 1 must be refused on delete, with a different message
            // from the success case.
            Site.Execute("insert into rckjetz (thdwmc, htcode, xsd, shsign, isdel) values (@n, @h, '1', 1, 0)", ("@n", name), ("@h", contract));
            string audited = Site.Scalar("select max(id) from rckjetz where htcode=@h", ("@h", contract)).ToString();
            Assert.Contains("已审核不能进行删除!", site.PostBack(list, site.Get(list), "Button2", new Dictionary<string, string> { ["ppdelid"] = audited }));
        }
    }
}
