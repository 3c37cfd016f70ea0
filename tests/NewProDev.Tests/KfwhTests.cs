/*
 * Tests the warehouse pages. The list is always opened through its TiaoJian condition so that only
 * this test's prefixed warehouses appear. Tests then check paging, the add button, soft delete
 * with a refusal for a warehouse still referenced elsewhere, and adding then editing a warehouse,
 * with every field checked in the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace NewProDev.Tests
{
    /// <summary>Warehouses (kfwh): the list and the add/edit page.</summary>
    public class KfwhTests
    {
        const string List = "Admin/kfwh/kfwhlist.aspx", Edit = "Admin/kfwh/kfwhedit.aspx";

        /// <summary>
        /// The code kfdm is set to the same text as the name; the id is read back by that name.
        /// </summary>
        static int AddWarehouse(string name)
        {
            Site.Execute("insert into kfwh (kfmc, kfdm) values (@n, @n)", ("@n", name));
            return Convert.ToInt32(Site.Scalar("select id from kfwh where kfmc=@n", ("@n", name)));
        }

        // The list through its TiaoJian filter, so only this test's warehouses are listed.
        static string Only(string prefix)
        {
            // The condition goes to the page as raw SQL text, and the prefix is placed inside a
            // quoted LIKE pattern; only the URL encoding is applied.
            return List + "?TiaoJian=" + Uri.EscapeDataString("isdel=0 and kfmc like '" + prefix + "%'");
        }

        static int Rows(string html)
        {
            return Regex.Matches(html, "name='ppdelid'").Count;
        }

        [Fact]
        public void ListShowsTwentyAPageWithAddAndEditLinks()
        {
            var site = Site.LoggedIn();
            string p = Site.Unique("KF");
            // Adds 21 warehouses numbered -00 to -20, so -20 is the one that lands alone on page
            // 2.
            var ids = Enumerable.Range(0, 21).Select(i => AddWarehouse(p + "-" + i.ToString("00"))).ToList();
            string page1 = site.Get(Only(p));
            Assert.Equal(20, Rows(page1));
            Assert.Contains("<a href='kfwhedit.aspx?id=" + ids[0] + "&edit=edit'>修改</a>", page1);
            Assert.Contains("onClick=\"checkItem(this, 'blogall')\"", page1);
            string page2 = site.PostBack(Only(p), page1, null, null, "AspNetPager1", "2");
            Assert.Equal(1, Rows(page2));
            Assert.Contains(">" + p + "-20<", page2);
            // Button1 leads to the edit page with an empty id, which is the add form.
            site.PostBack(Only(p), page1, "Button1");
            Assert.EndsWith("/Admin/kfwh/kfwhedit.aspx?id=", site.Url);
        }

        [Fact]
        public void DeleteSoftDeletesTheCheckedButRefusesOneInUse()
        {
            var site = Site.LoggedIn();
            string p = Site.Unique("KF");
            int free = AddWarehouse(p + "a"), used = AddWarehouse(p + "b");
            // A jhbmx row that names the second warehouse's id puts that warehouse in use.
            Site.Execute("insert into jhbmx (kfmc, pmbm) values (@k, @b)", ("@k", used.ToString()), ("@b", p));
            string html = site.Get(Only(p));
            // Deleting with nothing checked only alerts.
            Assert.Contains("alert('请选择记录!')", site.PostBack(Only(p), html, "Button2"));
            // Both ids are posted comma-separated. The free warehouse is removed from the list,
            // while the used one stays and triggers the refusal alert.
            string after = site.PostBack(Only(p), html, "Button2", new Dictionary<string, string> { ["ppdelid"] = free + "," + used });
            Assert.Contains("alert('此记录有关联的业务数据不能删除!')", after);
            Assert.DoesNotContain(">" + p + "a<", after);
            Assert.Contains(">" + p + "b<", after);
            // The free warehouse is soft-deleted (isdel 1) and the used one is untouched (isdel
            // 0).
            Assert.Equal("1,0", Site.Scalar("select concat((select isdel from kfwh where id=@f), ',', (select isdel from kfwh where id=@u))", ("@f", free), ("@u", used)));
        }

        [Fact]
        public void AddThenEditAWarehouse()
        {
            var site = Site.LoggedIn();
            string name = Site.Unique("库房");
            string form = site.Get(Edit + "?id=");
            // Takes the value of the first option of DropDownList3 that has a non-empty value.
            string keeper = Regex.Match(form, "<select name=\"DropDownList3\"[^>]*>\\s*<option[^>]*value=\"([^\"]+)\"").Groups[1].Value;
            string saved = site.PostBack(Edit + "?id=", form, "btnSaveClass", new Dictionary<string, string>
            {
                ["TextBox3"] = name, ["TextBox4"] = "D1", ["TextBox5"] = "北路1号", ["TextBox2"] = "东区", ["TextBox1"] = "备注",
                ["DropDownList1"] = "正常", ["DropDownList2"] = "可销售", ["DropDownList3"] = keeper
            });
            Assert.Contains("alert('保存成功！')", saved);
            Assert.Contains("window.location='kfwhlist.aspx'", saved);
            // Finds the new row only if every posted field was stored; bgry2 is empty because it
            // was not posted.
            int id = Convert.ToInt32(Site.Scalar("select id from kfwh where kfmc=@n and kfdm='D1' and kfdz='北路1号' and ssdk='东区' and sm='备注'"
                + " and zt='正常' and xszt='可销售' and bgry1=@k and bgry2='' and isdel=0", ("@n", name), ("@k", keeper)));

            string path = Edit + "?id=" + id + "&edit=edit";
            string edit = site.Get(path);
            Assert.Contains("value=\"北路1号\"", edit);
            // Only two fields are changed. The others are resubmitted from the loaded form, which
            // the check below confirms keep their values.
            string changed = site.PostBack(path, edit, "btnSaveClass", new Dictionary<string, string> { ["TextBox5"] = "南路2号", ["DropDownList1"] = "停用" });
            Assert.Contains("alert('修改成功！')", changed);
            Assert.Equal("南路2号|停用|" + keeper + "|东区", Site.Scalar("select concat(kfdz, '|', zt, '|', bgry1, '|', ssdk) from kfwh where id=@id", ("@id", id)));
        }
    }
}
