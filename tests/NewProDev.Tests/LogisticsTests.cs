/*
 * Tests the logistics pages. ArrangeDelivery writes an order, an order line, a delivery and a
 * delivery line directly, all under one code, in the state allocation would leave them. The tests
 * then assign a vehicle, confirm loading through the SaveProducts web method, and run the
 * loaded-pieces report. LastListPage follows the pager to the newest rows, and Num reads one
 * numeric column for a code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace NewProDev.Tests
{
    /// <summary>wlfh: vehicle assignment, loading confirmation, loaded-pieces report.</summary>
    public class LogisticsTests
    {
        /// <summary>An order with one line (10 pcs / 25 t) and a fresh delivery of 4 pcs / 10 t of it, as allocation leaves them.</summary>
        private static int ArrangeDelivery(string code)
        {
            // The same code serves as product code, order code, contract code and delivery code.
            // The product's piece weight is 2.5.
            Site.Execute("insert into pmwh (pmbm,pmmc,guige,caizhi,chandi,meijianzhongl) values (@c,'螺纹钢','HRB400 20','HRB400','鞍钢',2.5)", ("@c", code));
            Site.Execute("insert into ddb (ddcode,kpdate,thcode,thd,xsd,fkfs,thdw,thdwmc,htcode,shul,sjdw,ssgs,bs) values (@c,now(),now(),'1','1','1','1','物流客户',@c,10,25,'示例公司','0')", ("@c", code));
            // The order line has 10 pieces / 25 t, of which 4 / 10 are already allocated. These
            // match the delivery and delivery line below.
            Site.Execute("insert into ddbmx (ddcode,pmbm,pmmc,guige,caizhi,shul,xsdw,yfpshul,yfpdw) values (@c,@c,'螺纹钢','HRB400 20','HRB400',10,25,4,10)", ("@c", code));
            Site.Execute("insert into ddfhb (ddcode,fhcode,htcode,fhdate,fcdate,pmmc,yfshul,yfdw,caozr) values (@c,@c,@c,now(),now(),'螺纹钢HRB400 20,',4,10,'admin')", ("@c", code));
            Site.Execute("insert into ddfhbmx (ddcode,fhcode,htcode,fhdate,fcdate,pmbm,pmmc,guige,caizhi,shul,zhongl) values (@c,@c,@c,now(),now(),@c,'螺纹钢','HRB400 20','HRB400',4,10)", ("@c", code));
            return Convert.ToInt32(Site.Scalar("select id from ddfhb where fhcode=@c", ("@c", code)));
        }

        /// <summary>The list page holding the newest deliveries (lists are ordered oldest first, 20 a page).</summary>
        private static string LastListPage(Site site, string path)
        {
            string html = site.Get(path);
            // Takes the highest data-page number in the pager, or 1 when there is no pager, and
            // posts the pager event only if there is more than one page.
            int last = Regex.Matches(html, "data-page=\"(\\d+)\"").Select(m => int.Parse(m.Groups[1].Value)).DefaultIfEmpty(1).Max();
            return last > 1 ? site.PostBack(path, html, null, null, "AspNetPager1", last.ToString()) : html;
        }

        private static double Num(string sql, string code)
        {
            return Convert.ToDouble(Site.Scalar(sql, ("@c", code)));
        }

        [Fact]
        public void VehicleIsAssignedFromTheListOfDeliveries()
        {
            var site = Site.LoggedIn();
            string gone = Site.Unique("WLX"), code = Site.Unique("WLA");
            ArrangeDelivery(gone);
            // A soft-deleted delivery made just before must not appear in the list.
            Site.Execute("update ddfhb set isdel=1 where fhcode=@c", ("@c", gone));
            int id = ArrangeDelivery(code);

            string list = LastListPage(site, "Admin/wlfh/wlfhlist.aspx");
            Assert.Contains("wlfhedit.aspx?id=" + id + "&edit=edit", list);
            Assert.DoesNotContain(gone, list);

            string path = "Admin/wlfh/wlfhedit.aspx?id=" + id + "&edit=edit";
            string page = site.Get(path);
            Assert.Contains("value=\"" + code + "\"", page);
            string saved = site.PostBack(path, page, "btnSaveClass", new Dictionary<string, string>
            {
                ["TextBox9"] = "辽A12345", ["TextBox10"] = "张三", ["TextBox11"] = "顺达物流", ["TextBox12"] = "13800000000",
                ["TextBox13"] = "210102199001011234", ["DropDownList1"] = "是", ["TextBox16"] = "120", ["TextBox17"] = "600", ["TextBox22"] = "2026-03-01 08:30:00"
            });
            Assert.Contains("alert('保存成功！')", saved);
            Assert.Contains("window.location='wlfhlist.aspx'", saved);
            // The save sets issign to 1 and stores TextBox17's 600 as yunf, along with the
            // vehicle, driver, carrier and DropDownList1 choice.
            Assert.Equal("辽A12345|张三|顺达物流|是|1|600", Site.Scalar("select concat(checode,'|',siji,'|',chengyr,'|',jspt,'|',issign,'|',yunf) from ddfhb where id=@id", ("@id", id)));
            // The departure time posted in TextBox22 is written to the delivery line's fcdate.
            Assert.Equal(new DateTime(2026, 3, 1, 8, 30, 0), Convert.ToDateTime(Site.Scalar("select fcdate from ddfhbmx where fhcode=@c", ("@c", code))));
            Assert.Contains("已分配车辆", LastListPage(site, "Admin/wlfh/wlfhlist.aspx"));
        }

        [Fact]
        public void LoadingAFreshDeliveryUpdatesOrderDeliveryAndLines()
        {
            var site = Site.LoggedIn();
            string code = Site.Unique("WLB"), other = Site.Unique("WLO");
            int id = ArrangeDelivery(code);
            // A pending loading row under another code must not show on this delivery's loading
            // page.
            Site.Execute("insert into ddfhbmxzcls (fhcode,pmbm,pmmc) values (@c,@c,'别的装车')", ("@c", other));

            string list = LastListPage(site, "Admin/wlfh/wlzclist.aspx");
            Assert.Contains("<a href='wlzcedit.aspx?id=" + id + "&edit=edit'>装车确认</a>&nbsp;&nbsp;<input type='checkbox' name='ppdelid' value=" + id + " onClick=\"checkItem(this, 'blogall')\">", list);
            Assert.Contains(">" + code + "</td>", site.Get("Admin/wlfh/pmselct.aspx?fhcode=" + code));

            string path = "Admin/wlfh/wlzcedit.aspx?id=" + id + "&edit=edit";
            string page = site.Get(path);
            Assert.DoesNotContain(other, page);
            var f = Site.FormFields(page);
            // RawRow is five of the page's form values joined by "@", and each product row carries
            // it.
            string raw = string.Join("@", f["TextBox1"], f["TextBox2"], f["TextBox22"], f["pid"], f["TextBox15"]);
            var row = new
            {
                RawRow = raw, id = "", ProductCode = code, ProductName = "螺纹钢", PinyinName = "", zhijing = "", pinji = "", guige = "HRB400 20", caizhi = "HRB400",
                chandi = "鞍钢", Quantity = "4", zhongl = "10", yzhongl = "2.5", jszhongl = "10.2", FurnaceNumber = "L-" + code, SequenceNumber = "1", isdel = "0"
            };
            // Posts a header element, a full row, and the same row with an empty Quantity. The
            // call fails, and none of the rows is stored.
            var failed = site.Call("Admin/wlfh/wlzcedit.aspx", "SaveProducts", new { products = new object[] { new { RawRow = raw }, row, row with { Quantity = "" } } });
            Assert.False((bool)failed["Success"]);
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from ddfhbmxzc where fhcode=@c", ("@c", code)))); // the first row is not kept either
            var result = site.Call("Admin/wlfh/wlzcedit.aspx", "SaveProducts", new { products = new object[] { new { RawRow = raw }, row } });
            Assert.True((bool)result["Success"], (string)result["Message"]);

            // Loading writes an outbound row of 4 pieces / 10 t with type 装车.
            Assert.Equal("4|10|装车", Site.Scalar("select concat(shul,'|',xsdw,'|',cktype) from ckbmx where fhcode=@c and isdel=0", ("@c", code)));
            Assert.Equal(10, Num("select yzzhongl from ddb where ddcode=@c", code));
            // The order line had 25 t, and 10 t loaded leaves 15.
            Assert.Equal(15, Num("select yzsyzhongl from ddbmx where ddcode=@c", code));
            Assert.Equal(10, Num("select yzzhongl from ddbmx where ddcode=@c", code));
            // The delivery has nothing left to load, and yfjsdw takes the row's jszhongl of 10.2.
            Assert.Equal("4|10|0|0|10.2", Site.Scalar("select concat(yzshul,'|',yzdw,'|',yzsyshul,'|',yzsyzhongl,'|',yfjsdw) from ddfhb where id=@id", ("@id", id)));
            // Stock for the code drops by 4 pieces / 10 t. This test adds no stock row for it, so
            // the result is negative.
            Assert.Equal("-4|-10", Site.Scalar("select concat(shul,'|',sjzl) from kcb where pmbm=@c", ("@c", code)));
            Assert.Equal("4|10|0|0", Site.Scalar("select concat(yzshul,'|',yzzhongl,'|',yzsyshul,'|',yzsyzhongl) from ddfhbmx where fhcode=@c", ("@c", code)));
            // Reloading the page shows the saved furnace number.
            Assert.Contains("value='L-" + code + "'", site.Get(path));
            Assert.Contains("没有待装车的发货明细", site.Get("Admin/wlfh/pmselct.aspx?fhcode=" + code));
            // Adds a delivery line with an apostrophe code under the other code, together with its
            // product row.
            Site.Execute("insert into ddfhbmx (fhcode,pmbm,zhongl) values (@c,@p,1); insert into pmwh (pmbm,meijianzhongl) values (@p,2.5)", ("@c", other), ("@p", other + "'"));
            Assert.Contains(">2.5000</td>", site.Get("Admin/wlfh/pmselct.aspx?fhcode=" + other)); // a code with an apostrophe finds its product
        }

        [Fact]
        public void LoadedPiecesReportFiltersAndTotals()
        {
            var site = Site.LoggedIn();
            string code = Site.Unique("WLC"), name = Site.Unique("报表钢");
            Site.Execute("insert into kfwh (kfmc) values (concat(@c,'库'))", ("@c", code));
            string kf = Site.Scalar("select max(id) from kfwh where kfmc=concat(@c,'库')", ("@c", code)).ToString();
            // The order's thd holds the new warehouse id, which the report filter matches.
            Site.Execute("insert into ddb (ddcode,kpdate,thd,xsd,fkfs,thdwmc,htcode) values (@c,now(),@k,'','','报表客户',@c)", ("@c", code), ("@k", kf)); // saved without sales dept and payment method
            // The order line has 6 pieces / 15 t under an apostrophe code.
            Site.Execute("insert into ddbmx (ddcode,pmbm,shul,xsdw) values (@c,@p,6,15)", ("@c", code), ("@p", code + "'"));
            // There are two loaded rows for the same product: 2 pieces / 5 t and 4 pieces / 10.5
            // t.
            Site.Execute("insert into ddfhbmxzc (ddcode,fhcode,pmbm,pmmc,guige,shul,zhongl,zcdate) values (@c,concat(@c,'-1'),@p,@n,'Φ20',2,5,now()),(@c,concat(@c,'-2'),@p,@n,'Φ20',4,10.5,now())",
                ("@c", code), ("@p", code + "'"), ("@n", name));

            string page = site.Get("Admin/wlfh/zctjlist.aspx");
            // Filters by product name, warehouse and TextBox11 "3". Only the 4-piece row (-2)
            // remains, so the totals are 4 pieces and 10.5 t.
            string html = site.PostBack("Admin/wlfh/zctjlist.aspx", page, "btnSaveClass", new Dictionary<string, string>
            {
                ["TextBox5"] = name, ["DropDownList1"] = kf, ["TextBox11"] = "3"
            });
            Assert.Contains(code + "-2", html);
            Assert.DoesNotContain(code + "-1", html);
            Assert.Contains("<td>" + code + "库</td>", html);
            Assert.Contains("<td id=\"totalshul\">4</td>", html);
            Assert.Contains("<td id=\"totalzhongl\">10.5</td>", html);
            Assert.Matches("<td>6</td>\\s*<td>15</td>", html); // the order line, found by a code with an apostrophe
        }
    }
}
