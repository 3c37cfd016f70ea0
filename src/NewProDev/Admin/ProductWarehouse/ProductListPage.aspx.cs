/*
 * Lists products in a paged grid and handles search, adding, Excel import and soft deletion. The
 * current filter lives in view state as a SQL condition string. Load, search and every page change
 * pass it to the product service for both the row count and the page of 20 rows. Grid template
 * helpers render per-row text, an edit link, and a checkbox whose values the delete button reads
 * back. Import saves an uploaded .xls file, turns its first sheet into a DataTable, and adds each
 * row that does not match an existing product. Delete marks records with isdel=1, which the
 * default filter hides.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Maticsoft.Common;
using Maticsoft.Model;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using System.Net.Mail;
using System.Data.Common;
using System.Net.Sockets;
using Wuqi.Webdiyer;
using System.Collections.Generic;
using System.Security.Policy;
using System.Security.Cryptography;
using System.Collections.Concurrent;
using Pinyin4net;
using Pinyin4net.Format;
using System.Web.Services;

namespace Maticsoft.NewProDev.Admin.ProductWarehouse
{
    public class ProductListPage : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm fm1;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.Button Button3;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.FileUpload FileUpload1;
        protected System.Web.UI.WebControls.Button Button4;
        protected System.Web.UI.WebControls.GridView GridView1;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;

        /// <summary>
        /// One Product model is reused for every imported row and every deleted record. Each import
        /// row sets again the fields it fills before Add.
        /// </summary>
        Maticsoft.Model.Product MC = new Maticsoft.Model.Product();
        Maticsoft.Model.PurchaseDetail JHMC = new Maticsoft.Model.PurchaseDetail();
        Maticsoft.Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();
        Maticsoft.Model.ContractAttachment HTMC = new Maticsoft.Model.ContractAttachment();

        Maticsoft.BLL.ProductService BC = new Maticsoft.BLL.ProductService();
        /// <summary>
        /// The purchase detail and checkout services are counted in delete, to find records that
        /// reference a product code.
        /// </summary>
        Maticsoft.BLL.PurchaseDetailService JHBC = new Maticsoft.BLL.PurchaseDetailService();
        Maticsoft.BLL.CheckoutBll CKBC = new Maticsoft.BLL.CheckoutBll();
        Maticsoft.BLL.ContractAttachment HTBC = new Maticsoft.BLL.ContractAttachment();
        public string userid = "";
        public string username = "";


        /// <summary>
        /// 数据库检索条件
        /// </summary>
        public string TiaoJian
        {
            get
            {
                // With no stored value the filter is empty. Keeping it in view state carries a
                // search across postbacks such as paging.
                if (ViewState["UseThingsTiaoJian"] == null)
                {
                    return "";
                }
                return ViewState["UseThingsTiaoJian"].ToString();
            }
            set
            {
                ViewState["UseThingsTiaoJian"] = value;
            }

        }



        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The default filter shows only records that are not soft-deleted.
                TiaoJian = "isdel=0";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    // A filter from the query string is URL-decoded and handed, with the default,
                    // to BC.SafeWhere; its result becomes the filter.
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }

                MyDataBind(1);
            }
        }
        public void MyDataBind(int pidx)
        {
            // The total count is set before binding so the pager can work out its page count. Then
            // page pidx of 20 rows, ordered by id, is bound with the same filter.
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            List<Maticsoft.Model.Product> enlist = BC.GetPageList(20, pidx, "id", false, TiaoJian);
            GridView1.DataSource = enlist;
            GridView1.DataBind();
        }

        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // Paging rebinds using the page the pager is moving to, while the filter still comes
            // from view state.
            MyDataBind(e.NewPageIndex);
        }


        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {

                    // Hover highlight: the current background is kept in the script variable c and
                    // restored on mouse out.
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");

                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }

        }

        public string YesNoLabel()
        {
            // Called from the grid template during binding. "0" gives the first label; any other
            // value, including empty, gives the second.
            string sfwj = Eval("sfwj").ToString();
            string zt = "";
            if (sfwj == "0")
            {
                zt = "否";
            }
            else
            {
                zt = "是";
            }

            return zt;
        }
        /// <summary>
        /// 操作
        /// </summary>
        /// <returns></returns>
        public string ActionLinks()
        {
            string id = Eval("id").ToString();
            string cz = "";


            // Runs a count with the current filter for each rendered row. While rows exist, it
            // returns an edit link carrying edit=edit and a checkbox named ppdelid that holds the
            // id.
            if (BC.GetCount(TiaoJian) > 0)
            {


                cz += "<a href='pmwhedit.aspx?id=" + id + "&edit=edit'>修改</a>&nbsp;&nbsp;";
                // All checked ppdelid boxes post under one name, so Button2 reads their ids as one
                // comma-joined string, e.g. "12,15".
                cz += "<input type='checkbox' name='ppdelid' value=" + id + " onClick=\"checkItem(this, 'blogall')\">";



            }
            else
            {
                cz = "还没有信息！";
            }


            return cz;
        }

        public string Cptype()
        {
            // Always returns an empty string.
            string id= Eval("id").ToString();
            string cz = "";
            return cz;
        }

        //查询
        protected void Button3_Click(object sender, EventArgs e)
        {
            // Doubling single quotes keeps the text inside the SQL string literal, e.g. a'b
            // becomes a''b.
            string key = TextBox2.Text.Replace("'", "''");
            // The new filter replaces any earlier one, matches a substring in three columns, and
            // is stored so that paging keeps it.
            TiaoJian = "(chandi like '%"+key+"%' or pmmc like '%" + key + "%' or pymc like '%" + key + "%') and isdel=0";
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            // Resets to page 1 because the previous page index may lie beyond the new result
            // count.
            AspNetPager1.CurrentPageIndex = 1;
            List<Maticsoft.Model.Product> enlist = BC.GetPageList(20, 1, "id", false, TiaoJian);
            GridView1.DataSource = enlist;
            GridView1.DataBind();
        }


        /// <summary>
        /// 添加按钮
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Request["id"] may be empty on this postback, and then the edit page gets an empty
            // id.
            Response.Redirect("pmwhedit.aspx?id=" + Request["id"]);
        }


        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        protected void Button4_Click(object sender, EventArgs e)
        {
            try
            {
                DataSet ds = new DataSet();

                string paths = FileUpload1.FileName;//获取选择的文件名
                HttpFileCollection files = HttpContext.Current.Request.Files;//获取上传的文件集合
                string rootPath = Server.MapPath("~/");
                string url = "";
                for (int i = 0; i < files.Count; i++)
                {
                    // Every pass reads the FileUpload1 file, whatever the number of files in the
                    // request, so url ends up as the last name processed.
                    HttpPostedFile oFile1 = this.FileUpload1.PostedFile;
                    url = Path.GetFileName(oFile1.FileName);
                    // The extension test ignores case, so .XLS passes. Any other type stops the
                    // import before anything is saved or rebound.
                    if (Path.GetExtension(url).ToLowerInvariant() != ".xls")//只导入Import能读的xls
                    {
                        MessageBox.Show("只能导入xls文件!");
                        return;
                    }

                    // Prefixes the saved name with a timestamp using the 12-hour hh format.
                    string newTime = DateTime.Now.ToString("yyyyMMddhhmmss");
                    url = newTime + url;
                    string uploadPath = "../uploads/";//上传文件路径
                    if (url.Length > 0)
                    {
                        // Saved under uploads relative to the current request's folder. Import
                        // then reads from Admin/uploads under the site root.
                        oFile1.SaveAs(HttpContext.Current.Request.MapPath(uploadPath) + url); //将流写入目标       
                    }
                }
                DataTable dt = Import(rootPath + "/Admin/uploads/" + url);
                ds.Tables.Add(dt);
                if (ds.Tables[0].Rows.Count > 0)//插入之前先判断数据是否重复
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // The product code is "KG-" plus the current time to ten-thousandths of a
                        // second plus the row index, e.g. row 3 ends in "3".
                        MC.pmbm = "KG-" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + i;
                        // Columns are read by position, 0 to 22. A sheet with fewer columns throws
                        // and ends the import.
                        MC.chandi= ds.Tables[0].Rows[i][0].ToString(); 
                        MC.pmmc = ds.Tables[0].Rows[i][1].ToString();
                        MC.guige = ds.Tables[0].Rows[i][2].ToString();
                        // pymc joins the name's abbreviation with the spec, e.g. name "ab-1" and
                        // spec "20" give "AB20".
                        MC.pymc = GetAbbreviation(MC.pmmc)+MC.guige;
                        MC.caizhi= ds.Tables[0].Rows[i][3].ToString();
                        MC.bucshuom = ds.Tables[0].Rows[i][4].ToString();
                        MC.danwei = ds.Tables[0].Rows[i][5].ToString();
                        MC.pinjism = ds.Tables[0].Rows[i][6].ToString();
                        MC.xiaoleib = ds.Tables[0].Rows[i][7].ToString();
                        MC.dalei = ds.Tables[0].Rows[i][8].ToString();
                        // Blank cells (left DBNull by Import, whose text is empty) default to
                        // zero. Other text must parse as a number, or the import stops at this row
                        // and keeps the rows already added.
                        if (!string.IsNullOrEmpty(ds.Tables[0].Rows[i][9].ToString()))
                        {
                            MC.zhijing = int.Parse(ds.Tables[0].Rows[i][9].ToString());
                        }
                        else
                        {
                            MC.zhijing = 0;
                        }
                        if (!string.IsNullOrEmpty(ds.Tables[0].Rows[i][10].ToString()))
                        {
                            MC.meijianshul = int.Parse(ds.Tables[0].Rows[i][10].ToString());
                        }
                        else
                        {
                            MC.meijianshul = 0;
                        }
                        if (!string.IsNullOrEmpty(ds.Tables[0].Rows[i][11].ToString()))
                        {
                            MC.meijianzhongl = double.Parse(ds.Tables[0].Rows[i][11].ToString());
                        }
                        else
                        {
                            MC.meijianzhongl =0.00;
                        }
                        MC.sfwj = ds.Tables[0].Rows[i][12].ToString();
                        if (!string.IsNullOrEmpty(ds.Tables[0].Rows[i][13].ToString()))
                        {
                            MC.houdu = double.Parse(ds.Tables[0].Rows[i][13].ToString());
                        }
                        else
                        {
                            MC.houdu = 0.00;
                        }
                        if (!string.IsNullOrEmpty(ds.Tables[0].Rows[i][14].ToString()))
                        {
                            MC.kuaidu = double.Parse(ds.Tables[0].Rows[i][14].ToString());
                        }
                        else
                        {
                            MC.kuaidu = 0.00;
                        }
                        if (!string.IsNullOrEmpty(ds.Tables[0].Rows[i][15].ToString()))
                        {
                            MC.changdu = double.Parse(ds.Tables[0].Rows[i][15].ToString());
                        }
                        else
                        {
                            MC.changdu = 0.00;
                        }
                        if (!string.IsNullOrEmpty(ds.Tables[0].Rows[i][16].ToString()))
                        {
                            MC.kuncuns = double.Parse(ds.Tables[0].Rows[i][16].ToString());
                        }
                        else
                        {
                            MC.kuncuns = 0.00;
                        }
                        if (!string.IsNullOrEmpty(ds.Tables[0].Rows[i][17].ToString()))
                        {
                            MC.kuncunx = double.Parse(ds.Tables[0].Rows[i][17].ToString());
                        }
                        else
                        {
                            MC.kuncunx = 0.00;
                        }
                        MC.gongyi = ds.Tables[0].Rows[i][18].ToString();
                        MC.gangpaihao = ds.Tables[0].Rows[i][19].ToString();
                        MC.biaozhun = ds.Tables[0].Rows[i][20].ToString();
                        MC.chuchangzt = ds.Tables[0].Rows[i][21].ToString();
                        MC.bucshux = ds.Tables[0].Rows[i][22].ToString();
                        // Fields the sheet does not supply start at zero or empty.
                        MC.jsj = 0.00;
                        MC.wj = 0.00;
                        MC.kc = 0;
                        MC.bdsm = "";
                        MC.rqbm = "";


                        MC.isdel = 0;
                        // A row is skipped without a message when a product with the same chandi,
                        // pmmc, guige and caizhi exists. Quotes are doubled as in the search.
                        if (BC.GetCount("chandi='"+ MC.chandi.Replace("'", "''") + "' and pmmc='" + MC.pmmc.Replace("'", "''") + "' and guige='" + MC.guige.Replace("'", "''") + "' and caizhi='" + MC.caizhi.Replace("'", "''") + "'")>0)
                        {

                        }
                        else
                        {
                            BC.Add(MC);
                            // A message call is made for each inserted row.
                            MessageBox.Show("保存成功");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存出错" + ex);
            }
            // The grid is rebound to page 1 after success or failure, but not after the early
            // return for a non-xls file.
            MyDataBind(1);
        }

        /// <summary>
        /// 生成英文简写
        /// </summary>
        /// <param name="productName"></param>
        /// <returns></returns>
        [WebMethod]
        public static string GetAbbreviation(string productName)
        {
            // Characters above 127 become the first letter of their first pinyin reading, and a
            // character with no reading is kept as it is. ASCII letters are uppercased, while
            // digits, spaces and punctuation are dropped, e.g. "ab-1" gives "AB". The method is
            // static and marked WebMethod so page script can call it as a page method.
            if (string.IsNullOrEmpty(productName))
                return "";

            try
            {
                string result = "";
                foreach (char c in productName)
                {
                    // 处理中文字符
                    if (c > 127)
                    {
                        string[] pinyin = GetPinyin(c);
                        if (pinyin != null && pinyin.Length > 0)
                        {
                            // 取拼音首字母大写
                            result += pinyin[0][0].ToString();
                        }
                        else
                        {
                            // 无法获取拼音时保留原字符
                            result += c.ToString();
                        }
                    }
                    // 保留字母（只取大写）
                    else if (char.IsLetter(c))
                    {
                        result += char.ToUpper(c).ToString();
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // A failure comes back as text starting "Error: " instead of an exception, and the
                // import would store that text in pymc.
                return "Error: " + ex.Message;
            }
        }

        // 获取单个字符的拼音
        private static string[] GetPinyin(char c)
        {
            // Uppercase output without tone marks, so the first character of a reading is a
            // capital letter.
            HanyuPinyinOutputFormat format = new HanyuPinyinOutputFormat();
            format.CaseType = HanyuPinyinCaseType.UPPERCASE;
            format.ToneType = HanyuPinyinToneType.WITHOUT_TONE;

            try
            {
                // A character with several readings gives several strings, and GetAbbreviation
                // takes the first. Any exception yields null, which the caller treats like no
                // reading.
                return PinyinHelper.ToHanyuPinyinStringArray(c, format);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 导入EXCEL
        /// 将Excel文件转换成Datatable
        /// </summary>
        /// <param name="strFileName">excel文件路径</param>
        /// <returns>返回datatable</returns>
        public static DataTable Import(string strFileName)
        {
            DataTable dt = new DataTable();
            // Opens the file read-only, and the using block closes it when the table is returned
            // or an exception escapes. HSSFWorkbook reads only the binary .xls format.
            using (FileStream fileStream = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
            {
                //读取Excel(xls)
                HSSFWorkbook book = new HSSFWorkbook(fileStream);
                ISheet sheet = book.GetSheetAt(0); // 工作表sheet
                                                   //将excel中的数据写入到datatable

                var Rows = sheet.GetRowEnumerator();               // 行
                //创建一个个的列  
                //获取第一行  
                var firstRow = sheet.GetRow(0);
                // The first row sets the columns: its LastCellNum is the column count and each
                // cell's text becomes a column name. Every header cell up to that count must exist
                // and the names must differ, or Columns.Add throws.
                var cellCount = firstRow.LastCellNum;//获取列数
                //给datatable创建列，
                //就是把excel的第一行读出来，每一个单元格就是一个列，列的类型默认string类型
                for (int j = 0; j < cellCount; j++)
                {
                    var cell = firstRow.GetCell(j);
                    dt.Columns.Add(cell.ToString());
                }
                //从第二行开始循环读取数据
                for (int i = sheet.FirstRowNum + 1; i <= sheet.LastRowNum; i++)
                {
                    IRow row = sheet.GetRow(i);
                    if (row == null) continue;//空行
                    DataRow dr = dt.NewRow();//创建一个和当前excel表中一样的row
                    // Cells past the header's column count are ignored, and missing cells stay
                    // DBNull in the DataRow.
                    for (int k = row.FirstCellNum; k < cellCount; ++k)//循环读每一个单元格
                    {
                        if (row.GetCell(k) != null)//如果单元格内容不为空，则将里面的内容存储到dt中
                            dr[k] = row.GetCell(k).ToString();
                    }
                    dt.Rows.Add(dr);
                }
                return dt;
            }



        }





        protected void Button2_Click(object sender, EventArgs e)
        {
            try
            {


                // Holds the checked ids joined by commas. With nothing checked it is null, and the
                // handler stops here.
                string ids = Request["ppdelid"];
                if (string.IsNullOrEmpty(ids))
                {
                    MessageBox.Show("请选择记录!");
                    return;
                }
                string[] arritem = ids.Split(',');//按逗号分割选中的编号
                for (var i = 0; i < arritem.Length; i++)//遍历数组成员  
                {
                    // A non-numeric id throws and the catch ends the loop, leaving earlier
                    // deletions in place.
                    MC = BC.GetModel(int.Parse(arritem[i]));

                    // A product is kept when its pmbm appears in any purchase detail or checkout
                    // record.
                    if(JHBC.GetCount("pmbm='"+ MC.pmbm + "'")>0 || CKBC.GetCount("pmbm='" + MC.pmbm + "'") > 0)
                    {
                        MessageBox.Show("此记录有关联的业务数据不能删除!");
                    }
                    else
                    {
                        // Soft delete: the record stays in storage with isdel=1, which the default
                        // and search filters exclude.
                        MC.isdel = 1;
                        BC.Update(MC);
                        MessageBox.Show("删除完成!");
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }


            // Rebinds the page the pager is currently on, so the list reflects the deletions.
            MyDataBind(AspNetPager1.CurrentPageIndex);
        }
    }
}
