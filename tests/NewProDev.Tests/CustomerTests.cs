/*
 * Drives the customer pages of the running site end to end and checks both the HTML each request
 * returns (alert scripts, row counts, links) and the khgl rows and linked tables read back through
 * SQL. Each test logs in, creates its customers through khgledit with a name from Site.Unique,
 * then posts back list, edit, save, credit and batch pages. AddCustomer, Search, Rows and Upload
 * hold the shared steps. The tests share only the database, and the unique prefixes keep their
 * rows apart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace NewProDev.Tests
{
    public class CustomerTests
    {
        private const string List = "Admin/Customers/khgllist.aspx";
        private const string Edit = "Admin/Customers/khgledit.aspx";

        /// <summary>Adds a customer through khgledit as a user would; returns its id.</summary>
        private static int AddCustomer(Site site, string name, Dictionary<string, string> more = null)
        {
            // TextBox2 becomes khjc, the short name that the id is read back by at 544, so the
            // name must not be used by any other customer. Entries in "more" are written after
            // these two and can replace them.
            var fields = new Dictionary<string, string> { ["TextBox2"] = name, ["TextBox11"] = name + "有限公司" };
            if (more != null) foreach (var f in more) fields[f.Key] = f.Value;
            // The success alert is asserted first, so a failed save stops the test here instead of
            // at a missing id.
            Assert.Contains("alert('保存成功！')", site.PostBack(Edit, site.Get(Edit), "btnSaveClass", fields));
            return Convert.ToInt32(Site.Scalar("select id from khgl where khjc=@n", ("@n", name)));
        }

        private static string Search(Site site, string page, string keyword)
        {
            // List pages use btnSaveClass as their search button. The keyword goes in TextBox2
            // like the short name on the edit page.
            return site.PostBack(page, site.Get(page), "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = keyword });
        }

        /// <summary>Rows shown (one row checkbox each); searches use unique prefixes, so all are the test's own.</summary>
        private static int Rows(string html)
        {
            // Only the single-quoted name='ppdelid' is counted, so the select-all box, rendered as
            // name="blogall", adds nothing.
            return Regex.Matches(html, "name='ppdelid'").Count;
        }

        /// <summary>Posts a small file to the upload handler as the page script does.</summary>
        private static JsonNode Upload(string fileName)
        {
            // The same bytes are sent for every file name, so the different states at 617 and 620
            // come from the name alone.
            var form = new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 0x89, 0x50, 0x4E, 0x47 }), "upfile", fileName } };
            // This is a new client that holds none of the cookies of site.
            using (var http = new HttpClient { BaseAddress = new Uri(Site.Root) })
                return JsonNode.Parse(http.PostAsync("Admin/UploadHandler.ashx", form).Result.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void ListSearchesPagesAndDeletesOnlyUnusedCustomers()
        {
            var site = Site.LoggedIn();
            string p = Site.Unique("L");
            // Creates 22 customers, suffixed 00 to 21. Soft-deleting number 21 leaves 21 visible,
            // which page1 shows as 20 rows and page2 as 1.
            var ids = Enumerable.Range(0, 22).Select(i => AddCustomer(site, p + "-" + i.ToString("00"))).ToList();
            Site.Execute("update khgl set isdel=1 where id=@id", ("@id", ids[21]));

            string page1 = Search(site, List, p);
            Assert.Equal(20, Rows(page1));
            Assert.Contains("onClick=\"checkItem(this, 'blogall')\"", page1);
            Assert.Contains("name=\"blogall\"", page1);
            // No button and no fields are posted. The event target AspNetPager1 with argument "2"
            // is the postback a pager link makes.
            string page2 = site.PostBack(List, page1, null, null, "AspNetPager1", "2");
            Assert.Equal(1, Rows(page2));
            // The trailing '<' matches the name only as the whole text of its cell.
            Assert.Contains(p + "-01<", page1 + page2);
            Assert.DoesNotContain(p + "-21", page1 + page2);

            // Button2 with no ppdelid posted must ask for a selection.
            Assert.Contains("alert('请选择记录!')", site.PostBack(List, page1, "Button2"));
            // A jhbmx row with jhdw set to ids[0] gives that customer linked business data.
            // Deleting ids[0] and ids[1] together then shows both alerts: ids[0] keeps isdel 0 and
            // ids[1] gets isdel 1.
            Site.Execute("insert into jhbmx (jhdw, jhdwmc) values (@id, 'x')", ("@id", ids[0].ToString()));
            string done = site.PostBack(List, page1, "Button2", new Dictionary<string, string> { ["ppdelid"] = ids[0] + "," + ids[1] });
            Assert.Contains("alert('此记录有关联的业务数据不能删除!')", done);
            Assert.Contains("alert('删除完成!')", done);
            Assert.Equal(0, Convert.ToInt32(Site.Scalar("select isdel from khgl where id=@id", ("@id", ids[0]))));
            Assert.Equal(1, Convert.ToInt32(Site.Scalar("select isdel from khgl where id=@id", ("@id", ids[1]))));
            // Of the 22 customers, 01 and 21 are now deleted, leaving 20 (00 and 02 to 20),
            // exactly one full page.
            string after = Search(site, List, p);
            Assert.Equal(20, Rows(after));
            Assert.DoesNotContain(p + "-01<", after);

            // The test passes whether the edit path is in the returned script or in site.Url after
            // the request.
            Assert.Contains("khgledit.aspx?id=", site.PostBack(List, site.Get(List), "Button1") + site.Url);
        }

        [Fact]
        public void ListTakesALinkedConditionOnlyOverItsOwnColumns()
        {
            var site = Site.LoggedIn();
            string name = Site.Unique("链");
            AddCustomer(site, name);
            // The list is filtered by the TiaoJian query condition alone, with no search posted,
            // and must show just this customer.
            string linked = site.Get(List + "?TiaoJian=" + Uri.EscapeDataString("isdel=0 and khjc='" + name + "'"));
            Assert.Equal(1, Rows(linked));
            Assert.Contains(name + "<", linked);
            // The condition names a column that does not exist (khjcc). The list must still render
            // rows rather than fail.
            string typo = site.Get(List + "?TiaoJian=" + Uri.EscapeDataString("khjcc='" + name + "'"));
            Assert.True(Rows(typo) > 0);
        }

        [Fact]
        public void EditFillsPinyinAndParentUploadsImageAndCascadesRename()
        {
            var site = Site.LoggedIn();
            // The page method returns the pinyin initials of the product name: 角钢 gives "JG".
            Assert.Equal("JG", site.Call(Edit, "GetAbbreviation", new { productName = "角钢" }).GetValue<string>());

            var up = Upload("seal.png");
            Assert.Equal("Success", up["state"].GetValue<string>());
            string url = up["url"].GetValue<string>();
            // Requests the stored file back at the URL the handler returned.
            site.Get(url.TrimStart('/'));
            Assert.Equal("TypeNotAllow", Upload("x.aspx")["state"].GetValue<string>());

            string parent = Site.Unique("母公司");
            AddCustomer(site, parent);
            // Suggestions are objects with a "value" field, and the parent's short name must be
            // among those for its own prefix.
            var hints = site.Call(Edit, "GetCustomerSuggestions", new { prefix = parent }).AsArray();
            Assert.Contains(parent, hints.Select(h => h["value"].GetValue<string>()));

            string name = Site.Unique("客户");
            int id = AddCustomer(site, name, new Dictionary<string, string>
            {
                ["TextBox16"] = parent, ["TextBox6"] = "KH", ["upimg"] = url,
                ["DropDownList14"] = "民营", ["DropDownList15"] = "已分配", ["TextBox15"] = "2.5"
            });
            Assert.Equal(url, Site.Scalar("select upimg from khgl where id=@id", ("@id", id)));
            // Rows in xsskb and ckbmx carry the customer's id and name, so a rename can be checked
            // on them. The xsskb row is marked deleted and is still renamed (649).
            Site.Execute("insert into xsskb (khdw, khdwmc, isdel) values (@id, @n, 1)", ("@id", id.ToString()), ("@n", name));
            Site.Execute("insert into ckbmx (thdw, thdwmc) values (@id, @n)", ("@id", id.ToString()), ("@n", name));

            string path = Edit + "?id=" + id + "&edit=edit";
            string page = site.Get(path);
            Assert.Contains("src=\"" + url + "\"", page);
            // Editing to another customer's short name must alert and must not redirect to the
            // list. A new record with that name (643) gets a message that differs by one
            // character, so each assertion pins which path ran.
            string taken = site.PostBack(path, page, "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = parent });
            Assert.Contains("alert('客户简称已存在！')", taken);
            Assert.DoesNotContain("window.location='khgllist.aspx'", taken);
            string again = site.PostBack(Edit, site.Get(Edit), "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = parent, ["TextBox11"] = "再录" });
            Assert.Contains("alert('客户简称已经存在！')", again);
            Assert.DoesNotContain("window.location='khgllist.aspx'", again);

            string renamed = name + "新";
            // Only TextBox2 changes. The other values come from the freshly loaded form and must
            // survive, as 651 checks.
            Assert.Contains("alert('修改成功！')", site.PostBack(path, site.Get(path), "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = renamed }));
            Assert.Equal(renamed, Site.Scalar("select khdwmc from xsskb where khdw=@id", ("@id", id.ToString())));
            Assert.Equal(renamed, Site.Scalar("select thdwmc from ckbmx where thdw=@id", ("@id", id.ToString())));
            Assert.Equal("民营|已分配|2.5|" + parent + "|" + url, Site.Scalar(
                "select concat_ws('|', khxz, glryfp, tcbl, sjdw, upimg) from khgl where id=@id", ("@id", id)));

            // Deletes the uploaded file from the web project's folder, found five levels above the
            // test output directory.
            string file = Path.Combine(AppContext.BaseDirectory, "../../../../../src/NewProDev", url.TrimStart('/'));
            if (File.Exists(file)) File.Delete(file);
        }

        [Fact]
        public void SavePageAddsCustomerUnderParent()
        {
            var site = Site.LoggedIn();
            string parent = Site.Unique("上级");
            AddCustomer(site, parent);
            string name = Site.Unique("新客户");
            const string path = "Admin/Customers/CustomerSavePage.aspx";
            string page = site.Get(path);
            // The save page offers each existing customer as a parent option, with the short name
            // as both value and text.
            Assert.Contains("<option value=\"" + parent + "\">" + parent + "</option>", page);
            string done = site.PostBack(path, page, "btnSaveClass", new Dictionary<string, string>
            {
                ["TextBox2"] = name, ["TextBox11"] = name + "公司", ["DropDownList17"] = parent, ["DropDownList9"] = "是"
            });
            Assert.Contains("alert('保存成功')", done);
            // Fields not posted are saved as sxtype 0 and isdel 0. DropDownList9 sets ysbs.
            Assert.Equal(parent + "|0|是|0", Site.Scalar("select concat_ws('|', sjdw, sxtype, ysbs, isdel) from khgl where khjc=@n", ("@n", name)));
            string edit = path + "?id=" + Site.Scalar("select id from khgl where khjc=@n", ("@n", name)) + "&edit=edit";
            // Posting the loaded edit form unchanged must keep parent, ysbs and full name (676).
            Assert.Contains("alert('修改成功！')", site.PostBack(edit, site.Get(edit), "btnSaveClass"));
            Assert.Equal(parent + "|是|" + name + "公司", Site.Scalar("select concat_ws('|', sjdw, ysbs, khqc) from khgl where khjc=@n", ("@n", name)));
            // The main page must link to the save page.
            Assert.Contains("Customers/CustomerSavePage.aspx", site.Get("Admin/Main.aspx"));
        }

        [Fact]
        public void CreditLimitIsSetFromTheList()
        {
            var site = Site.LoggedIn();
            string p = Site.Unique("X");
            int id = AddCustomer(site, p + "a");
            int gone = AddCustomer(site, p + "b");
            // Soft-deleting the second customer leaves one match for the prefix.
            Site.Execute("update khgl set isdel=1 where id=@id", ("@id", gone));
            const string list = "Admin/Customers/CreditLimitList.aspx";
            string found = Search(site, list, p);
            Assert.Equal(1, Rows(found));
            string path = "Admin/Customers/CustomerCreditEditPage.aspx?id=" + id + "&edit=edit";
            // The edit link is relative to the Admin/Customers folder and single-quoted.
            Assert.Contains("href='" + path.Substring("Admin/Customers/".Length) + "'", found);

            // TextBox5 is sxje and DropDownList1 is sxtype (697).
            string done = site.PostBack(path, site.Get(path), "btnSaveClass", new Dictionary<string, string> { ["TextBox5"] = "8000", ["DropDownList1"] = "1" });
            Assert.Contains("alert('修改成功！')", done);
            Assert.Contains("window.location='CreditLimitList.aspx'", done);
            Assert.Equal("8000|1", Site.Scalar("select concat_ws('|', sxje, sxtype) from khgl where id=@id", ("@id", id)));
            // Reloading the edit page must show the saved choice selected.
            Assert.Equal("1", Site.FormFields(site.Get(path))["DropDownList1"]);
            // The list shows the limit with two decimals.
            Assert.Contains("8000.00", Search(site, list, p));
        }

        [Fact]
        public void BatchRenameRenamesTheCheckedCustomers()
        {
            var site = Site.LoggedIn();
            string p = Site.Unique("B");
            int a = AddCustomer(site, p + "a"), b = AddCustomer(site, p + "b"), c = AddCustomer(site, p + "c");
            Site.Execute("update khgl set isdel=1 where id=@id", ("@id", c));
            const string path = "Admin/Customers/CustomerBatchEditPage.aspx";
            string found = Search(site, path, p);
            Assert.Equal(2, Rows(found));
            // TextBox1 is written to both khjc and khqc of each checked id (714). Customer c is
            // deleted and is neither shown nor posted.
            string done = site.PostBack(path, found, "Button2", new Dictionary<string, string> { ["ppdelid"] = a + "," + b, ["TextBox1"] = p + "合并" });
            Assert.Contains("alert('修改完成!')", done);
            Assert.Equal(2, Convert.ToInt32(Site.Scalar("select count(*) from khgl where khjc=@n and khqc=@n and id in (@a, @b)", ("@n", p + "合并"), ("@a", a), ("@b", b))));
        }
    }
}
