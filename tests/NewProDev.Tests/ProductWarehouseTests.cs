/*
 * Integration tests for the product pages under Admin/ProductWarehouse: the list's search, delete
 * and .xls import, the edit page and the add popup. Products are seeded in pmwh with SQL or posted
 * through the forms built by Fields. Xls builds a workbook in memory and Upload posts it as a
 * browser would. After each step the tests check alert text, redirects or closing script, and the
 * pmwh values, including pymc, the name's initials followed by guige.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using NPOI.HSSF.UserModel;
using Xunit;

namespace NewProDev.Tests
{
    /// <summary>Products (ProductWarehouse): the list with search, delete and .xls import, the edit page and the add popup.</summary>
    public class ProductWarehouseTests
    {
        /// <summary>
        /// The three pages the tests drive: the list, the edit form, and the popup reached from the
        /// main menu.
        /// </summary>
        const string List = "Admin/ProductWarehouse/ProductListPage.aspx", Edit = "Admin/ProductWarehouse/pmwhedit.aspx",
            Popup = "Admin/ProductWarehouse/ProductSavePage.aspx";

        /// <summary>
        /// Looks the id up by pmbm, so callers pass a pmbm unique to the test.
        /// </summary>
        static int AddProduct(string chandi, string pmmc, string guige, string pmbm)
        {
            Site.Execute("insert into pmwh (chandi, pmmc, guige, caizhi, pmbm, danwei, bucshux, bucshuom, sfwj) values (@c, @m, @g, 'HRB400', @b, '吨', '1', '过磅', '0')",
                ("@c", chandi), ("@m", pmmc), ("@g", guige), ("@b", pmbm));
            return Convert.ToInt32(Site.Scalar("select id from pmwh where pmbm=@b", ("@b", pmbm)));
        }

        /// <summary>
        /// The fields both forms need, with DropDownList6 "1"; the tests switch it to "0" to make
        /// TextBox14 required.
        /// </summary>
        static Dictionary<string, string> Fields(string chandi, string pmmc, string guige)
        {
            return new Dictionary<string, string>
            {
                ["TextBox2"] = chandi, ["TextBox3"] = pmmc, ["TextBox5"] = guige, ["TextBox7"] = "Q235", ["TextBox27"] = "过磅",
                ["DropDownList1"] = "吨", ["DropDownList6"] = "1"
            };
        }

        [Fact]
        public void SearchByKeywordListsMatchesWithAddAndEditLinks()
        {
            var site = Site.LoggedIn();
            string cd = Site.Unique("CD");
            // miss has a different chandi, but its pmbm still contains the keyword, so the search
            // below must not match on pmbm.
            int hit = AddProduct(cd, "螺纹钢", "12", cd + "A"), miss = AddProduct(Site.Unique("CD"), "螺纹钢", "14", cd + "B");
            string html = site.Get(List);
            string found = site.PostBack(List, html, "Button3", new Dictionary<string, string> { ["TextBox2"] = cd });
            Assert.Contains("<a href='pmwhedit.aspx?id=" + hit + "&edit=edit'>修改</a>", found);
            Assert.Contains("onClick=\"checkItem(this, 'blogall')\"", found);
            Assert.DoesNotContain("pmwhedit.aspx?id=" + miss + "&", found);
            site.PostBack(List, html, "Button1");
            // Button1 opens the edit page with an empty id, as for a new product.
            Assert.EndsWith("/Admin/ProductWarehouse/pmwhedit.aspx?id=", site.Url);
        }

        [Fact]
        public void DeleteRefusesAProductThatLinesUse()
        {
            var site = Site.LoggedIn();
            string cd = Site.Unique("CD");
            // used is then referenced by a ckbmx line through its pmbm.
            int free = AddProduct(cd, "圆钢", "10", cd + "F"), used = AddProduct(cd, "圆钢", "12", cd + "U");
            Site.Execute("insert into ckbmx (pmbm, pmmc) values (@b, '圆钢')", ("@b", cd + "U"));
            string html = site.PostBack(List, site.Get(List), "Button3", new Dictionary<string, string> { ["TextBox2"] = cd });
            Assert.Contains("alert('请选择记录!')", site.PostBack(List, html, "Button2"));
            // Both ids are posted comma-separated; free is deleted and used is refused, so both
            // alerts appear in one response.
            string after = site.PostBack(List, html, "Button2", new Dictionary<string, string> { ["ppdelid"] = free + "," + used });
            Assert.Contains("alert('删除完成!')", after);
            Assert.Contains("alert('此记录有关联的业务数据不能删除!')", after);
            // Deletion sets isdel to 1 and keeps the row; used stays at 0.
            Assert.Equal("1,0", Site.Scalar("select concat((select isdel from pmwh where id=@f), ',', (select isdel from pmwh where id=@u))", ("@f", free), ("@u", used)));
        }

        /// <summary>
        /// Row 0 holds the 23 column titles and row r + 1 the r-th argument. A null argument leaves
        /// its row index uncreated, so the sheet keeps a gap at that position.
        /// </summary>
        static byte[] Xls(params string[][] rows)
        {
            var book = new HSSFWorkbook();
            var sheet = book.CreateSheet("品名");
            // The rows a test passes must follow this column order, which Row in the import test
            // matches, 23 values wide.
            var all = new[] { "产地,品名,规格,材质,计量备注,单位,品级,小类,大类,直径,每件数量,每件重量,是否网价,厚度,宽度,长度,捆尺寸上,捆尺寸下,工艺,钢牌号,标准,出厂状态,计量说明".Split(',') }.Concat(rows).ToArray();
            for (int r = 0; r < all.Length; r++)
            {
                if (all[r] == null) continue; // a blank row: none stored
                var row = sheet.CreateRow(r);
                for (int c = 0; c < all[r].Length; c++) row.CreateCell(c).SetCellValue(all[r][c]);
            }
            using (var ms = new MemoryStream()) { book.Write(ms); return ms.ToArray(); }
        }

        // Posts the page's form as multipart/form-data with a file in the FileUpload, as a browser does.
        static string Upload(string path, string html, string button, string fileField, string fileName, byte[] file)
        {
            // Every field Site.FormFields reads from the page is sent, so the postback carries the
            // page's state.
            var form = new MultipartFormDataContent();
            foreach (var f in Site.FormFields(html)) form.Add(new StringContent(f.Value), "\"" + f.Key + "\"");
            // Including the button's name marks it as the clicked button for the ASP.NET postback.
            form.Add(new StringContent("导入"), "\"" + button + "\"");
            var content = new ByteArrayContent(file);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/vnd.ms-excel");
            // The file part carries the file field's name and the file name, so the page can check
            // the extension.
            form.Add(content, "\"" + fileField + "\"", "\"" + fileName + "\"");
            // The post goes through its own HttpClient at Site.Root, and a failed status fails the
            // test with the body as the message.
            using (var http = new HttpClient { BaseAddress = new Uri(Site.Root) })
            {
                var response = http.PostAsync(path, form).Result;
                string body = response.Content.ReadAsStringAsync().Result;
                Assert.True(response.IsSuccessStatusCode, body);
                return body;
            }
        }

        [Fact]
        public void ImportFromXlsAddsEveryRowWithItsOwnCode()
        {
            var site = Site.LoggedIn();
            string cd = Site.Unique("CD");
            // Column 9 repeats guige and column 15 is "9", which the query below checks as zhijing
            // and changdu.
            string[] Row(string guige) => new[] { cd, "螺纹钢", guige, "HRB400", "过磅", "吨", "正品", "螺纹钢", "建材", guige, "", "", "0", "", "", "9", "", "", "", "", "", "", "1" };
            // Three data rows with a blank row between the first and second.
            string page = Upload(List, site.Get(List), "Button4", "FileUpload1", cd + ".xls", Xls(Row("18"), null, Row("20"), Row("22")));
            Assert.Contains("alert('保存成功')", page);
            // Three distinct pmbm values show that each row got its own code.
            Assert.Equal(3L, Site.Scalar("select count(distinct pmbm) from pmwh where chandi=@c", ("@c", cd)));
            // pymc is the name's initials plus guige, so LWG18, LWG20 and LWG22 are ordered by
            // guige.
            Assert.Equal("LWG18,LWG20,LWG22", Site.Scalar("select group_concat(pymc order by guige) from pmwh where chandi=@c and zhijing=guige and changdu=9 and isdel=0", ("@c", cd)));
            // a file of another type is refused and not kept in the site's uploads folder
            DateTime from = DateTime.Now;
            Assert.Contains("alert('只能导入xls文件!')", Upload(List, site.Get(List), "Button4", "FileUpload1", cd + ".txt", System.Text.Encoding.UTF8.GetBytes("产地,品名")));
            // Probes each second from before the upload to a second after it, since the stored
            // name would start with the save time.
            using (var http = new HttpClient { BaseAddress = new Uri(Site.Root) })
                for (DateTime t = from; t <= DateTime.Now.AddSeconds(1); t = t.AddSeconds(1))
                    Assert.Equal(System.Net.HttpStatusCode.NotFound, http.GetAsync("Admin/uploads/" + t.ToString("yyyyMMddhhmmss") + cd + ".txt").Result.StatusCode);
        }

        [Fact]
        public void AddShowsThePinyinAsTypedAndRefusesADuplicate()
        {
            var site = Site.LoggedIn();
            // The initials for the name come from this page method; the form also calls it through
            // pinyinPreview.
            Assert.Equal("JG", site.Call(Edit, "GetAbbreviation", new { productName = "角钢" }).GetValue<string>());
            string cd = Site.Unique("CD");
            string form = site.Get(Edit + "?id=");
            Assert.Contains("pinyinPreview('pmwhedit.aspx', 'TextBox3', 'TextBox5', 'TextBox4')", form);
            var fields = Fields(cd, "角钢", "50*5");
            // With DropDownList6 at "0", TextBox14 must be a number: an empty value and "1,5kg"
            // are both refused, and "1.5" is accepted.
            fields["DropDownList6"] = "0";
            Assert.Contains("alert('计量说明选择理论，必须填写每件重量！')", site.PostBack(Edit + "?id=", form, "btnSaveClass", fields));
            fields["TextBox14"] = "1,5kg";
            Assert.Contains("alert('计量说明选择理论，必须填写每件重量！')", site.PostBack(Edit + "?id=", form, "btnSaveClass", fields));
            fields["TextBox14"] = "1.5";
            string saved = site.PostBack(Edit + "?id=", form, "btnSaveClass", fields);
            Assert.Contains("alert('保存成功！')", saved);
            Assert.Contains("window.location='ProductListPage.aspx'", saved);
            // pmbm is the TextBox1 value the new form came with, and pymc is the initials plus
            // guige, giving JG50*5.
            Assert.Equal("JG50*5", Site.Scalar("select pymc from pmwh where chandi=@c and pmbm=@b and meijianzhongl=1.5", ("@c", cd), ("@b", Site.FormFields(form)["TextBox1"])));
            // A second save of the same fields from a fresh form is refused and does not redirect,
            // so pmwh keeps one row for cd.
            string dup = site.PostBack(Edit + "?id=", site.Get(Edit + "?id="), "btnSaveClass", fields);
            Assert.Contains("alert('已有相同记录不能录入！')", dup);
            Assert.DoesNotContain("window.location='ProductListPage.aspx'", dup);
            Assert.Equal(1L, Site.Scalar("select count(*) from pmwh where chandi=@c", ("@c", cd)));
        }

        [Fact]
        public void EditShowsTheProductCodeAndARenameReachesTheLines()
        {
            var site = Site.LoggedIn();
            string cd = Site.Unique("CD"), code = "KG-" + cd;
            int id = AddProduct(cd, "圆钢", "10", code);
            // Rows in jhbmx, ckbmx and kcb share the product's pmbm, so the rename can be checked
            // in each of them.
            Site.Execute("insert into jhbmx (pmbm, pmmc, guige) values (@b, '圆钢', '10'); insert into ckbmx (pmbm, pmmc, guige) values (@b, '圆钢', '10');"
                + " insert into kcb (pmbm, pmmc, guige) values (@b, '圆钢', '10')", ("@b", code));
            string path = Edit + "?id=" + id + "&edit=edit";
            string form = site.Get(path);
            Assert.Equal(code, Site.FormFields(form)["TextBox1"]);
            string saved = site.PostBack(path, form, "btnSaveClass", new Dictionary<string, string> { ["TextBox3"] = "盘螺" });
            Assert.Contains("alert('修改成功！')", saved);
            // The new name reaches pmmc in all three tables, and pymc becomes PL10 in both jhbmx
            // and pmwh.
            Assert.Equal("盘螺|盘螺|盘螺|PL10|PL10", Site.Scalar("select concat((select pmmc from jhbmx where pmbm=@b), '|', (select pmmc from ckbmx where pmbm=@b), '|',"
                + " (select pmmc from kcb where pmbm=@b), '|', (select pymc from jhbmx where pmbm=@b), '|', (select pymc from pmwh where pmbm=@b))", ("@b", code)));
        }

        [Fact]
        public void PopupFromTheMenuAddsAProductAndCloses()
        {
            var site = Site.LoggedIn();
            Assert.Contains("href=\"ProductWarehouse/ProductSavePage.aspx\"", site.Get("Admin/Main.aspx"));
            string cd = Site.Unique("CD");
            string form = site.Get(Popup);
            var fields = Fields(cd, "盘螺", "8");
            fields["DropDownList6"] = "0";
            fields["TextBox14"] = "1,5kg";
            // The refused save must not run window.close(), so the popup stays open for
            // correction.
            string typo = site.PostBack(Popup, form, "btnSaveClass", fields);
            Assert.Contains("alert('计量说明选择理论，必须填写每件重量！')", typo);
            Assert.DoesNotContain("window.close()", typo);
            // The save is posted from the same form that was loaded, so its TextBox1 code is what
            // the last query looks up.
            string saved = site.PostBack(Popup, form, "btnSaveClass", Fields(cd, "盘螺", "8"));
            Assert.Contains("alert('保存成功！')", saved);
            Assert.Contains("window.close()", saved);
            string dup = site.PostBack(Popup, site.Get(Popup), "btnSaveClass", Fields(cd, "盘螺", "8"));
            Assert.Contains("alert('已有相同记录不能录入！')", dup);
            Assert.DoesNotContain("window.close()", dup);
            Assert.Equal("PL8", Site.Scalar("select pymc from pmwh where chandi=@c and pmbm=@b", ("@c", cd), ("@b", Site.FormFields(form)["TextBox1"])));
        }
    }
}
