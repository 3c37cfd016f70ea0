/*
 * Tests the stock list's search. It seeds two warehouses and stock rows whose steel numbers share
 * one prefix, posts the search form with different filters, and counts the result rows by their
 * ppdelid checkboxes.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace NewProDev.Tests
{
    /// <summary>Stock list (kcb/kcblist).</summary>
    public class KcbTests
    {
        const string List = "Admin/kcb/kcblist.aspx";

        /// <summary>
        /// Reads the id back by name, so the name must not already exist in the table.
        /// </summary>
        static int AddWarehouse(string name)
        {
            Site.Execute("insert into kfwh (kfmc) values (@n)", ("@n", name));
            return Convert.ToInt32(Site.Scalar("select id from kfwh where kfmc=@n", ("@n", name)));
        }

        /// <summary>
        /// Each listed row carries one ppdelid checkbox, so the count of those equals the number of
        /// rows shown.
        /// </summary>
        static int Rows(string html)
        {
            return Regex.Matches(html, "name='ppdelid'").Count;
        }

        [Fact]
        public void FiltersByWarehouseUnitNameSpecAndSteelNumberTwentyAPage()
        {
            var site = Site.LoggedIn();
            string g = Site.Unique("GH");
            int w1 = AddWarehouse(g + "甲库"), w2 = AddWarehouse(g + "乙库");
            // Puts 21 rows in the first warehouse and 1 in the second. The stock row stores the
            // warehouse id as text in kfmc.
            for (int i = 0; i < 21; i++)
                Site.Execute("insert into kcb (kfmc, pmmc, guige, danw, ganghao, shul) values (@k, '螺纹钢', '12', '吨', @g, 1)", ("@k", w1.ToString()), ("@g", g + "-" + i));
            Site.Execute("insert into kcb (kfmc, pmmc, guige, danw, ganghao, shul) values (@k, '圆钢', '8', '件', @g, 5)", ("@k", w2.ToString()), ("@g", g + "-x"));

            string html = site.Get(List);
            // The empty "please select" option is the default; the pattern accepts the selected
            // attribute on either side of value.
            Assert.Matches("<option (selected=\"selected\" )?value=\"\"( selected=\"selected\")?>请选择</option>", html);
            // every warehouse: 22 rows over two pages
            string all = site.PostBack(List, html, "Button1", new Dictionary<string, string> { ["TextBox3"] = g });
            Assert.Equal(20, Rows(all));
            string page2 = site.PostBack(List, all, null, null, "AspNetPager1", "2");
            Assert.Equal(2, Rows(page2));
            Assert.Contains("class=\"pager-current\" data-page=\"1\"", site.PostBack(List, page2, "Button1")); // a new search starts at page 1
            // every filter at once
            string one = site.PostBack(List, html, "Button1", new Dictionary<string, string>
            {
                ["DropDownList1"] = w2.ToString(), ["TextBox2"] = "件", ["TextBox5"] = "圆", ["TextBox6"] = "8", ["TextBox3"] = g
            });
            Assert.Equal(1, Rows(one));
            Assert.Contains(">" + g + "乙库<", one);
            Assert.Contains(">" + g + "-x<", one);
            // the warehouse alone rules out the other warehouse's stock
            string none = site.PostBack(List, html, "Button1", new Dictionary<string, string> { ["DropDownList1"] = w1.ToString(), ["TextBox5"] = "圆钢", ["TextBox3"] = g });
            Assert.Equal(0, Rows(none));
            Assert.Contains("还没有信息！", none);
        }
    }
}
