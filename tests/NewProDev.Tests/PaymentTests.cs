/*
 * Integration tests for payment and receipt pages. They seed khgl customers, jhfkb rows and a
 * contract in INJ_NewsInfo through SQL, and drive the edit, list and report pages through Site.
 * Each test makes its names unique with Site.Unique, searches the lists by that name, and then
 * checks database values or page text after each postback. The delete checks reload and search the
 * list again to confirm that the row is gone.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace NewProDev.Tests
{
    public class PaymentTests
    {
        /// <summary>
        /// Reads max(id) for the name instead of the insert's own id, so a second row with the same
        /// khjc would be the one returned.
        /// </summary>
        private static long Customer(string name)
        {
            Site.Execute("insert into khgl (khjc, khqc, isdel) values (@n, @n, 0)", ("@n", name));
            return System.Convert.ToInt64(Site.Scalar("select max(id) from khgl where khjc=@n", ("@n", name)));
        }

        /// <summary>
        /// The text is escaped so it is matched literally; with the "&gt;" and "&lt;" the tests add
        /// around it, only cells whose whole text is the name are counted.
        /// </summary>
        private static int Count(string page, string text)
        {
            return Regex.Matches(page, Regex.Escape(text)).Count;
        }

        [Fact]
        public void PurchasePaymentAddEditListDelete()
        {
            var site = Site.LoggedIn();
            string name = Site.Unique("付款客户");
            long id = Customer(name);
            // The suggestion value has the form "id,name", and it is posted back as TextBox1.
            string value = site.Call("Admin/Payments/PaymentEditPage.aspx", "GetCustomerSuggestions", new { prefix = name })[0]["value"].ToString();
            Assert.Equal(id + "," + name, value);

            const string edit = "Admin/Payments/PaymentEditPage.aspx";
            string saved = site.PostBack(edit, site.Get(edit), "btnSaveClass", new Dictionary<string, string>
                { ["TextBox1"] = value, ["TextBox3"] = "1234.5", ["DropDownList3"] = "1", ["TextBox6"] = "张三", ["DropDownList4"] = "1" });
            Assert.Contains("保存成功！", saved);
            Assert.Contains("window.location='jhfkblist.aspx'", saved);
            // The saved row is found by customer id, name and amount, and isdel 0 excludes rows
            // already deleted.
            string pid = Site.Scalar("select id from jhfkb where thdw=@i and thdwmc=@n and jine=1234.5 and isdel=0", ("@i", id.ToString()), ("@n", name)).ToString();

            const string list = "Admin/Payments/jhfkblist.aspx";
            string page = site.PostBack(list, site.Get(list), "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = name });
            Assert.Contains("PaymentEditPage.aspx?id=" + pid + "&edit=edit", page);
            string path = edit + "?id=" + pid + "&edit=edit";
            string form = site.Get(path);
            Assert.Contains("value=\"" + value + "\"", form);
            // Only TextBox3 is overridden; the other fields post as the edit form showed them, so
            // only jine should change.
            site.PostBack(path, form, "btnSaveClass", new Dictionary<string, string> { ["TextBox3"] = "2000" });
            Assert.Equal(2000.0, Site.Scalar("select jine from jhfkb where id=@p", ("@p", pid)));

            // Button2 deletes the ids posted in ppdelid.
            Assert.Contains("操作成功!", site.PostBack(list, page, "Button2", new Dictionary<string, string> { ["ppdelid"] = pid }));
            // A fresh search must no longer link to the deleted row.
            Assert.DoesNotContain("id=" + pid + "&edit", site.PostBack(list, site.Get(list), "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = name }));

            // An inserted row with shsign 1 stands for an audited payment.
            Site.Execute("insert into jhfkb (thdw, thdwmc, fkfs, xsd, shsign, isdel) values (@i, @n, '1', '1', 1, 0)", ("@i", id.ToString()), ("@n", name));
            string audited = Site.Scalar("select max(id) from jhfkb where thdwmc=@n", ("@n", name)).ToString();
            // Deleting the audited row is refused with the alert the assert expects.
            Assert.Contains("已审核的记录不能删除!", site.PostBack(list, site.Get(list), "Button2", new Dictionary<string, string> { ["ppdelid"] = audited }));
        }

        [Fact]
        public void PaymentListPagesByTwenty()
        {
            var site = Site.LoggedIn();
            string name = Site.Unique("分页");
            // 21 rows, one more than the 20 the list shows on its first page.
            for (int i = 0; i < 21; i++)
                Site.Execute("insert into jhfkb (thdwmc, fkfs, xsd, isdel) values (@n, '1', '1', 0)", ("@n", name));
            const string list = "Admin/Payments/jhfkblist.aspx";
            string page = site.PostBack(list, site.Get(list), "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = name });
            Assert.Equal(20, Count(page, ">" + name + "<"));
            // Posts back as the pager with argument 2, where the one remaining row is shown.
            Assert.Equal(1, Count(site.PostBack(list, page, null, null, "AspNetPager1", "2"), ">" + name + "<"));
        }

        [Fact]
        public void PaymentReportTotals()
        {
            var site = Site.LoggedIn();
            string name = Site.Unique("报表");
            // The two live rows total 100.5 + 200.25 = 300.75 for jine and 1 + 2 = 3 for txje; the
            // third row has isdel 1 and must not count.
            Site.Execute("insert into jhfkb (thdwmc, jine, txje, fkfs, xsd, rq, isdel) values (@n, 100.5, 1, '1', '1', now(), 0), (@n, 200.25, 2, '1', '1', now(), 0), (@n, 999, 0, '1', '1', now(), 1)", ("@n", name));
            const string report = "Admin/Payments/PaymentDetailList.aspx";
            string page = site.PostBack(report, site.Get(report), "btnSaveClass", new Dictionary<string, string> { ["TextBox5"] = name });
            Assert.Equal(2, Count(page, ">" + name + "<"));
            Assert.Contains("<td>300.75</td>", page);
            Assert.Contains("<td>3</td>", page);
            // A fourth live row with bs set; filtering DropDownList6 on that value leaves only
            // this one row.
            Site.Execute("insert into jhfkb (thdwmc, jine, txje, fkfs, xsd, rq, isdel, bs) values (@n, 50, 0, '1', '1', now(), 0, '红冲')", ("@n", name));
            Assert.Equal(1, Count(site.PostBack(report, page, "btnSaveClass", new Dictionary<string, string> { ["TextBox5"] = name, ["DropDownList6"] = "红冲" }), ">" + name + "<"));
        }

        [Fact]
        public void SalesReceiptWithContractListReportDelete()
        {
            var site = Site.LoggedIn();
            string name = Site.Unique("收款客户"), contract = Site.Unique("HT");
            long id = Customer(name);
            // Linking the contract to the customer id is what lets GetKhHt, asked with that id,
            // return it.
            Site.Execute("insert into INJ_NewsInfo (htbh, khid) values (@h, @k)", ("@h", contract), ("@k", id));
            const string edit = "Admin/xsskb/xsskbedit.aspx";
            string value = site.Call(edit, "GetHzkh", new { prefix = name })[0]["value"].ToString();
            Assert.Equal(contract, site.Call(edit, "GetKhHt", new { productId = id })[0]["label"].ToString());

            Assert.Contains("保存成功！", site.PostBack(edit, site.Get(edit), "btnSaveClass", new Dictionary<string, string>
                { ["TextBox1"] = value, ["TextBox11"] = contract, ["TextBox3"] = "500", ["TextBox4"] = "20", ["DropDownList3"] = "1",
                  ["TextBox6"] = "李四", ["DropDownList4"] = "1", ["DropDownList5"] = "admin", ["DropDownList8"] = "1" }));
            // The receipt is found by customer, contract, amount and hkry, matching what was
            // posted.
            string rid = Site.Scalar("select id from xsskb where khdw=@i and khdwmc=@n and htcode=@h and shishoujine=500 and hkry='admin'",
                ("@i", id.ToString()), ("@n", name), ("@h", contract)).ToString();

            const string report = "Admin/xsskb/xssktjlist.aspx";
            // The report is filtered by contract; it shows the 500 amount both with and without
            // two decimals.
            string page = site.PostBack(report, site.Get(report), "btnSaveClass", new Dictionary<string, string> { ["TextBox5"] = contract });
            Assert.Contains(">500.00<", page);
            Assert.Contains("<td>500</td>", page);
            Assert.Contains("承兑", page);

            const string list = "Admin/xsskb/xsskblist.aspx";
            page = site.PostBack(list, site.Get(list), "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = contract });
            Assert.Contains("xsskbedit.aspx?id=" + rid + "&edit=edit", page);
            // Unlike the payment list, this list's delete answers with a different confirmation
            // text.
            Assert.Contains("删除完成!", site.PostBack(list, page, "Button2", new Dictionary<string, string> { ["ppdelid"] = rid }));
            Assert.DoesNotContain("id=" + rid + "&edit", site.PostBack(list, site.Get(list), "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = contract }));
        }
    }
}
