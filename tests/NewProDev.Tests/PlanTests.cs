/*
 * Tests for adding a material to a plan through Admin/Plan/PlanWzAdd.aspx, plus a check that the
 * theme page opens. Materials are seeded in ly_inma0010, and only one of them gets a ly_bm0031
 * row. The test searches, selects and saves through postbacks. It then checks the
 * ly_material_plan_detail row, that the saved material is no longer offered, and that the material
 * without a ly_bm0031 row is refused.
 */
using System.Collections.Generic;
using Xunit;

namespace NewProDev.Tests
{
    public class PlanTests
    {
        /// <summary>
        /// Shared by all tests in the class to pick plan ids.
        /// </summary>
        private static readonly System.Random Random = new System.Random();

        [Fact]
        public void AddMaterialToPlan()
        {
            var site = Site.LoggedIn();
            Assert.Contains("href=\"Plan/PlanWzAdd.aspx\"", site.Get("Admin/Main.aspx"));
            string code = Site.Unique("WZ"), bare = Site.Unique("WZ");
            // A random plan id from 100000 up makes it unlikely that rows from earlier runs
            // already sit under this plan.
            int plan = Random.Next(100000, int.MaxValue);
            Site.Execute("insert into ly_inma0010 (wzbh, mch, xhc, gg, dw, is_use) values (@a, '圆钢', 'Q235', '20', '吨', 1), (@b, '圆钢', 'Q235', '22', '吨', 1)", ("@a", code), ("@b", bare));
            // Only code gets a ly_bm0031 row; bare has none, which is what the last step relies
            // on.
            Site.Execute("insert into ly_bm0031 (component, parent) values (@a, null)", ("@a", code));
            string path = "Admin/Plan/PlanWzAdd.aspx?plan_id=" + plan;
            string page = site.Get(path);

            // Posts back as txtValue with its ENTER argument, as pressing Enter in the box does,
            // and lists the match as code, name, grade, size and unit.
            page = site.PostBack(path, page, null, new Dictionary<string, string> { ["txtValue"] = code }, "txtValue", "txtValue_ENTER");
            Assert.Contains(code + " - 圆钢 - Q235 - 20 - 吨", page);
            string id = Site.Scalar("select id from ly_inma0010 where wzbh=@a", ("@a", code)).ToString();

            // A save with a quantity but no selection is refused, and a save with a selection but
            // no quantity is refused too.
            Assert.Contains("无选择物资", site.PostBack(path, page, "btn_save", new Dictionary<string, string> { ["txtNum"] = "5" }));
            Assert.Contains("无数量", site.PostBack(path, page, "btn_save", new Dictionary<string, string> { ["RadioButtonList1"] = id }));

            string saved = site.PostBack(path, page, "btn_save", new Dictionary<string, string> { ["RadioButtonList1"] = id, ["txtNum"] = "5" });
            Assert.Contains("activeWindowWriteBack", saved);
            // The detail row is stored under plan_id with the count posted and employee "admin".
            Assert.Equal("admin", Site.Scalar("select employee from ly_material_plan_detail where plan_id=@p and wzbh=@a and plan_count=5", ("@p", plan), ("@a", code)));

            // Once in the plan, the material is no longer offered; one without a BOM is refused.
            page = site.PostBack(path, site.Get(path), "btnSelect", new Dictionary<string, string> { ["txtValue"] = "Q235" });
            // Now that code is in the plan, the Q235 search no longer offers it.
            Assert.DoesNotContain(code + " -", page);
            string bareId = Site.Scalar("select id from ly_inma0010 where wzbh=@b", ("@b", bare)).ToString();
            // Searches for bare, selects it and saves in two chained postbacks.
            page = site.PostBack(path, site.PostBack(path, site.Get(path), "btnSelect", new Dictionary<string, string> { ["txtValue"] = bare }), "btn_save",
                new Dictionary<string, string> { ["RadioButtonList1"] = bareId, ["txtNum"] = "1" });
            Assert.Contains("所选择物资：" + bare + " 没有技术BOM！", page);
        }

        [Fact]
        public void ThemePageOpens()
        {
            Assert.Contains("界面主题", new Site().Get("common/themes.aspx"));
        }
    }
}
