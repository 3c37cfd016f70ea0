/*
 * Integration tests for the price list page and the closing-day page. Price lists are built in the
 * working table jgbls from pmwh rows, edited there, dated and then saved into jgb and jgbbm. After
 * the save, the test reloads the rows under that rqbm and edits a cell that writes back to jgb.
 * Each step checks the alert text along with the table state, including that a refused step leaves
 * the tables as they were.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace NewProDev.Tests
{
    public class PriceListTests
    {
        private const string List = "Admin/jgb/jgblist.aspx";

        /// <summary>
        /// Button9 filters the grid by mc in TextBox12, so later postbacks act on this test's rows.
        /// </summary>
        private static string Filter(Site site, string page, string mc)
        {
            return site.PostBack(List, page, "Button9", new Dictionary<string, string> { ["TextBox12"] = mc });
        }

        /// <summary>
        /// Returns the postback name of the first grid input for the column, e.g.
        /// GridView1$ctl02$jsj, or an empty string if none matches.
        /// </summary>
        private static string Cell(string page, string column)
        {
            return Regex.Match(page, "name=\"(GridView1\\$ctl\\d+\\$" + column + ")\"").Groups[1].Value;
        }

        [Fact]
        public void BuildPriceListFromRegionThenUpdateItsTemplate()
        {
            var site = Site.LoggedIn();
            string mc = Site.Unique("价板");
            Site.Execute("insert into pmwh (pmbm, pmmc, guige, caizhi, pinjism, jsj, wj, kc, sfwj, isdel) values (@c, @m, '10', 'Q235', 'HRB', 4000, 50, 10, '1', 0)",
                ("@c", Site.Unique("PM")), ("@m", mc));

            string page = site.Get(List);
            Assert.Contains("请选择区域!", site.PostBack(List, page, "Button2"));
            // With a region, Button2 fills jgbls from the pmwh rows; the row with mc is then found
            // and shown.
            page = Filter(site, site.PostBack(List, page, "Button2", new Dictionary<string, string> { ["DropDownList1"] = "华东" }), mc);
            string id = Site.Scalar("select id from jgbls where mc=@m", ("@m", mc)).ToString();
            Assert.Contains("value=\"" + mc + "\"", page);
            // binding without a region, or loading without a template, leaves the working list as it is
            Assert.Contains("请选择区域!", site.PostBack(List, page, "Button2", new Dictionary<string, string> { ["DropDownList1"] = "" }));
            Assert.Contains("请选择模版！", site.PostBack(List, page, "Button1"));
            // The same jgbls id is still there, so neither refused step rebuilt the working list.
            Assert.Equal(id, Site.Scalar("select id from jgbls where mc=@m", ("@m", mc))?.ToString());

            // Button6 sets wj on the rows checked in ppdelid to the TextBox8 value.
            site.PostBack(List, page, "Button6", new Dictionary<string, string> { ["ppdelid"] = id, ["TextBox8"] = "60" });
            Assert.Equal(60.0, Site.Scalar("select wj from jgbls where id=@i", ("@i", id)));
            site.PostBack(List, Filter(site, site.Get(List), mc), "Button3", new Dictionary<string, string> { ["ppdelid"] = id, ["TextBox11"] = "2026-12-13" });
            // The date posted in TextBox11 is stored as rqbm with its dashes removed and nine
            // zeros appended.
            Assert.Equal("20261213000000000", Site.Scalar("select rqbm from jgbls where id=@i", ("@i", id)));

            // a row not dated yet stops the save with nothing written and the working list kept
            Site.Execute("insert into jgbls (mc) values (@m)", ("@m", mc));
            // The undated row added above blocks Button8 with an alert, and no jgb row is written.
            Assert.Contains("请先执行执行日期功能！", site.PostBack(List, Filter(site, site.Get(List), mc), "Button8", new Dictionary<string, string> { ["DropDownList3"] = "" }));
            Assert.Equal(0L, Site.Scalar("select count(*) from jgb where mc=@m", ("@m", mc)));
            Site.Execute("delete from jgbls where mc=@m and rqbm=''", ("@m", mc));
            page = Filter(site, site.Get(List), mc);
            // After the undated row is removed, the save writes the dated row to jgb with the wj
            // set earlier.
            Assert.Contains("保存成功！", site.PostBack(List, page, "Button8", new Dictionary<string, string> { ["DropDownList3"] = "" }));
            Assert.Equal(60.0, Site.Scalar("select wj from jgb where mc=@m and rqbm='20261213000000000'", ("@m", mc)));
            // A jgbbm entry is added with rqbmc equal to the rqbm plus "+1"; the assert reads the
            // newest entry for that rqbm.
            Assert.Equal("20261213000000000+1", Site.Scalar("select rqbmc from jgbbm where rqbm='20261213000000000' order by id desc limit 1"));
            // The save empties jgbls as a whole, not just this test's rows.
            Assert.Equal(0L, Site.Scalar("select count(*) from jgbls"));

            // The template brings the saved rows back; an edited cell updates the price list row itself.
            page = site.PostBack(List, site.Get(List), "Button1", new Dictionary<string, string> { ["DropDownList3"] = "20261213000000000" });
            Site.Execute("insert into jgbls (mc) values (@m)", ("@m", mc));   // so too under a template with a date
            // The undated row again blocks the save, and jgb still holds only the one row saved
            // before.
            Assert.Contains("请先执行执行日期功能！", site.PostBack(List, Filter(site, page, mc), "Button8", new Dictionary<string, string> { ["TextBox11"] = "2026-12-14" }));
            Assert.Equal(1L, Site.Scalar("select count(*) from jgb where mc=@m", ("@m", mc)));
            Site.Execute("delete from jgbls where mc=@m and rqbm=''", ("@m", mc));
            page = Filter(site, page, mc);
            // An edited jsj cell with an empty date updates the existing jgb row under that rqbm
            // rather than adding one.
            Assert.Contains("保存成功！", site.PostBack(List, page, "Button8", new Dictionary<string, string> { [Cell(page, "jsj")] = "4100", ["TextBox11"] = "" }));
            Assert.Equal(4100.0, Site.Scalar("select jsj from jgb where mc=@m and rqbm='20261213000000000'", ("@m", mc)));
        }

        [Fact]
        public void ClosingDayIsKeptOnce()
        {
            var site = Site.LoggedIn();
            // All jzrwh rows are removed first because the page allows only one.
            Site.Execute("delete from jzrwh");
            string list = site.Get("Admin/jzrwh/jzrwhlist.aspx");
            Assert.Contains("请选择记录!", site.PostBack("Admin/jzrwh/jzrwhlist.aspx", list, "Button2"));
            // Button1 opens the edit page, and site.Url records where the request ended.
            string edit = site.PostBack("Admin/jzrwh/jzrwhlist.aspx", list, "Button1");
            Assert.Contains("jzrwhedit.aspx", site.Url);
            Assert.Contains("保存成功！", site.PostBack(site.Url, edit, "btnSaveClass", new Dictionary<string, string> { ["DropDownList1"] = "自然月", ["TextBox2"] = "25" }));
            string id = Site.Scalar("select id from jzrwh where jzsm='自然月' and yjr=25").ToString();

            list = site.Get("Admin/jzrwh/jzrwhlist.aspx");
            Assert.Contains("jzrwhedit.aspx?id=" + id + "&edit=edit", list);
            // With one row present, Button1 is refused with an alert.
            Assert.Contains("结转日只能维护一条", site.PostBack("Admin/jzrwh/jzrwhlist.aspx", list, "Button1"));

            string path = "Admin/jzrwh/jzrwhedit.aspx?id=" + id + "&edit=edit";
            edit = site.Get(path);
            Assert.Contains("value=\"25\"", edit);
            Assert.Contains("修改成功！", site.PostBack(path, edit, "btnSaveClass", new Dictionary<string, string> { ["TextBox2"] = "26" }));
            // The edit changes yjr on the same row.
            Assert.Equal(26, Site.Scalar("select yjr from jzrwh where id=@i", ("@i", id)));

            Assert.Contains("删除完成!", site.PostBack("Admin/jzrwh/jzrwhlist.aspx", site.Get("Admin/jzrwh/jzrwhlist.aspx"), "Button2", new Dictionary<string, string> { ["ppdelid"] = id }));
            // Deleting the only row leaves the table empty.
            Assert.Equal(0L, Site.Scalar("select count(*) from jzrwh"));
        }
    }
}
