/*
 * Code-behind for an admin page that stages price-book rows in a draft table (PriceBookDraft),
 * lets the user bulk-edit the checked draft rows, and then saves them into PriceBook and
 * PriceBookCode. The draft is filled in one of two ways. Button2 copies products matching a fixed
 * filter, stamped with the chosen region. Button1 copies the PriceBook rows of the template chosen
 * in DropDownList3. Button3 to Button7 change one field on every checked draft row, then redirect
 * back to this page. Page_Load restores the filters and last-typed values from Session after each
 * redirect, and TiaoJian keeps the current SQL WHERE fragment in ViewState for paging.
 */
using Maticsoft.BLL;
using Maticsoft.Common;
using Maticsoft.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace Maticsoft.NewProDev.Admin.jgb
{
    public partial class jgblist : System.Web.UI.Page
    {
        #region 变量
        /// <summary>
        /// One instance of each model is created per page object and shared by the handlers. The
        /// loops overwrite its properties and pass the same object to Add or Update again on each
        /// iteration, instead of creating a new object per row.
        /// </summary>
        PriceBook MC = new PriceBook();
        PriceBookDraft MCLS = new PriceBookDraft();
        PriceBookCode MCBM = new PriceBookCode();
        Product PMC = new Product();
        PriceBookService BC = new PriceBookService();
        PriceBookDraftService BCLS = new PriceBookDraftService();
        PriceBookCodeService BCBM = new PriceBookCodeService();
        ProductService PBC = new ProductService();
        /// <summary>
        /// A new page object is built for every request, so these public fields hold only what the
        /// current request assigns. qymc is set from Session or DropDownList1 in Page_Load and
        /// Button2.
        /// </summary>
        public string userid;
        public string username;
        public string qymc;
        #endregion
        #region 重载
        /// <summary>
        /// The current WHERE fragment passed to the draft service's GetPageList by MyDataBind. It
        /// lives in ViewState, so it survives postbacks of this page but not a Response.Redirect,
        /// after which Page_Load rebuilds it from Session. It reads as an empty string until first
        /// set.
        /// </summary>
        public string TiaoJian
        {
            get
            {
                object saved = ViewState["UseThingsTiaoJian"];
                if (saved == null)
                {
                    return "";
                }
                return saved.ToString();
            }
            set
            {
                ViewState["UseThingsTiaoJian"] = value;
            }
        }
        #endregion
        #region 方法
        /// <summary>
        /// Makes a value fit inside a '...' SQL literal by doubling each single quote, so a'b
        /// becomes a''b. Null becomes an empty string. Callers add the surrounding quotes
        /// themselves.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Turns user text into a SQL numeric literal using the invariant culture. Round-trip
        /// formatting keeps full precision, so "1e3" gives "1000". Text that does not parse, such
        /// as "abc" or "1,5" (thousands separators are not allowed by NumberStyles.Float), gives
        /// the literal NULL. In SQL, a comparison such as zhijing &gt; NULL is never true, so that
        /// clause matches no rows.
        /// </summary>
        private static string SqlNumber(string value)
        {
            double number;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString("R", CultureInfo.InvariantCulture);
            }
            return "NULL";
        }
        #endregion
        /// <summary>
        /// Holds the Session["check"] value, which the bulk-edit handlers set to the first posted
        /// selection when it is not already set.
        /// </summary>
        public string strcheck;
        /// <summary>
        /// Runs its work only on the first GET, which includes the GET that follows each handler's
        /// redirect. It binds the two drop-downs, sets default edit values, and rebuilds TiaoJian
        /// from the filter values stored in Session. The restored text filters use exact equality,
        /// while Button9 builds them with LIKE.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The lists are bound first so that the region and template values restored below
                // can be selected among their items.
                DropLoadSet1();
                DropLoadSet2();
                // TiaoJian starts as "1=1" so each restored filter can be appended as " and ...".
                // The edit boxes get zero defaults that Session values may replace below.
                TextBox8.Text = "0.00"; TextBox10.Text = "0.00"; TextBox3.Text = "0"; TiaoJian = "1=1";
                if (Session["qymc"] != null)
                {
                    qymc = Session["qymc"].ToString();
                    DropDownList1.SelectedValue = qymc;
                }
                if (Session["mc"] != null)
                {
                    TextBox12.Text = Session["mc"].ToString();
                    TiaoJian = TiaoJian + " and mc = '" + SqlText(TextBox12.Text) + "'";
                }
                if (Session["guige"] != null)
                {
                    TextBox5.Text = Session["guige"].ToString();
                    TiaoJian = TiaoJian + " and guige = '" + SqlText(TextBox5.Text) + "'";
                }
                if (Session["caizhi"] != null)
                {
                    TextBox6.Text = Session["caizhi"].ToString();
                    TiaoJian = TiaoJian + " and caizhi = '" + SqlText(TextBox6.Text) + "'";
                }
                if (Session["pinjism"] != null)
                {
                    TextBox7.Text = Session["pinjism"].ToString();
                    TiaoJian = TiaoJian + " and pinjism = '" + SqlText(TextBox7.Text) + "'";
                }
                if (Session["zhijing"] != null)
                {
                    // Button9 stores zhijing and zhijing1 together, so zhijing1 is expected
                    // whenever zhijing is present.
                    TextBox1.Text = Session["zhijing"].ToString();
                    TextBox4.Text = Session["zhijing1"].ToString();
                    TiaoJian += "and zhijing > " + SqlNumber(TextBox1.Text) + " and zhijing < " + SqlNumber(TextBox4.Text);
                }
                if (Session["shichangjia"] != null)
                {
                    TextBox2.Text = Session["shichangjia"].ToString();
                    TiaoJian += "and shichangjia = " + SqlNumber(TextBox2.Text);
                }
                if (Session["mobanstr"] != null)
                {
                    DropDownList3.SelectedValue = Session["mobanstr"].ToString();
                }
                // These are the last values used by the bulk-edit handlers, saved in Session so
                // they still show after those handlers redirect back here.
                if (Session["TextBox8"] != null){TextBox8.Text = Session["TextBox8"].ToString();}
                if (Session["TextBox10"] != null) { TextBox10.Text = Session["TextBox10"].ToString(); }
                if (Session["DropDownList2"] != null) { DropDownList2.SelectedValue = Session["DropDownList2"].ToString(); }
                if (Session["TextBox3"] != null) { TextBox3.Text = Session["TextBox3"].ToString(); }                
                if (Session["TextBox11"] != null) { TextBox11.Text = Session["TextBox11"].ToString(); }
                // After restoration this is the region value, or the empty "请选择" item added by
                // DropLoadSet1 when nothing was stored.
                qymc = DropDownList1.SelectedValue; 
                // Once any bulk edit has stored Session["check"], the grid shows the first 200
                // draft rows with an empty condition, so it does not use the TiaoJian built above.
                // Without that key, the grid is not bound on this GET.
                if (Session["check"] != null)
                {
                    strcheck = Session["check"].ToString();
                    List<PriceBookDraft> _resultList = BCLS.GetPageList(200, 1, "id", false, "");
                    GridView1.DataSource = _resultList;
                    GridView1.DataBind();
                }
            }

        }

        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="pidx"></param>
        public void MyDataBind(int pidx)
        {
            // Binds page pidx at 20 rows per page, filtered by TiaoJian and ordered by id. Only
            // the pager calls it; the button handlers bind page 1 of 200 rows instead.
            List<PriceBookDraft> _resultList = BCLS.GetPageList(20, pidx, "id", false, TiaoJian);
            GridView1.DataSource = _resultList;
            GridView1.DataBind();
        }
        #endregion
        #region 分页
        /// <summary>
        /// 页更改后触发的分页方法
        /// </summary>
        /// <param name="src"></param>
        /// <param name="e"></param>
        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // Rebinds the grid to the page the pager is moving to, using the filter kept in
            // ViewState.
            MyDataBind(e.NewPageIndex);
        }
        #endregion
        #region 绑定行
        /// <summary>
        /// 绑定行--鼠标经过颜色高亮显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                // Only data rows get the hover script; header, footer and pager rows are left as
                // they are.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // The row's previous background colour is kept in the page-global JavaScript
                    // variable c so that onmouseout can put it back.
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }
        #endregion
        #region 操作
        /// <summary>
        /// Called from a data-binding expression in the markup, because Eval needs the current
        /// row's binding context. Every checkbox is named ppdelid, so the browser posts all checked
        /// ids under one name and Request["ppdelid"] reads them comma-joined, for example "3,7,12".
        /// GetCount("") counts the whole draft table once for each rendered row.
        /// </summary>
        public string CaoZuo()
        {
            string id = Eval("id").ToString();
            string str = "";
            if (BCLS.GetCount("") > 0)
            {
                str = str + "<input type='checkbox' name='ppdelid' value=" + id + " onClick=\"checkItem(this, 'blogall')\">";}
            else{str = "还没有信息！";}return str;
        }
        #endregion
        #region 修改
        /// <summary>
        /// Sets the service fee wj on every checked draft row. The pattern is shared by Button3 to
        /// Button7: read the posted ids and record them in Session["check"] only if that key is not
        /// set yet. Stop with a message if nothing is checked, then load, change and update each
        /// row by id. Parse errors and service errors are caught and shown, and rows updated before
        /// the error keep their change.
        /// </summary>
        protected void Button6_Click(object sender, EventArgs e)//修改服务费
        {
            try
            {
                string ppdelid = Request["ppdelid"];
                if (Session["check"] != null)
                {strcheck = Session["check"].ToString();}
                else{Session["check"] = ppdelid;}
                if (string.IsNullOrEmpty(ppdelid)){MessageBox.Show("请选择记录!");return;}
                string[] strArray = ppdelid.Split(',');
                for (int i = 0; i < strArray.Length; i++)
                {
                    MCLS=BCLS.GetModel(int.Parse(strArray[i]));
                    // double.Parse uses the server's current culture. A value that does not parse
                    // throws before any row is updated.
                    MCLS.wj = double.Parse(TextBox8.Text);
                    Session["TextBox8"] = TextBox8.Text;
                    BCLS.Updatewj(MCLS);
                }
            }catch (Exception ep){MessageBox.Show(ep.Message);}
            List<PriceBookDraft> _resultList = BCLS.GetPageList(200, 1, "id", false, "1=1");
            GridView1.DataSource = _resultList;
            GridView1.DataBind();
            // Response.Redirect ends this request and makes the browser GET the page again, so
            // Page_Load rebuilds the screen from Session.
            Response.Redirect("jgblist.aspx");
        }

        #endregion
        /// <summary>
        /// Same flow as Button6, but writes the market or settlement price jsj from TextBox10 and
        /// saves it in Session for Page_Load to restore.
        /// </summary>
        protected void Button5_Click(object sender, EventArgs e)//修改市场价
        {
            try
            {
                string ppdelid = Request["ppdelid"];
                if (Session["check"] != null)
                {strcheck = Session["check"].ToString();}
                else{Session["check"] = ppdelid;}
                if (string.IsNullOrEmpty(ppdelid)){MessageBox.Show("请选择记录!");return;}
                string[] strArray = ppdelid.Split(',');
                for (int i = 0; i < strArray.Length; i++)
                {
                    MCLS = BCLS.GetModel(int.Parse(strArray[i]));
                    MCLS.jsj = double.Parse(TextBox10.Text);
                    Session["TextBox10"] = TextBox10.Text;
                    BCLS.Updatejsj(MCLS);
                }
            }
            catch (Exception ep)
            {
                MessageBox.Show(ep.Message);
            }
            List<PriceBookDraft> _resultList = BCLS.GetPageList(200, 1, "id", false, "1=1");
            GridView1.DataSource = _resultList;
            GridView1.DataBind();
            Response.Redirect("jgblist.aspx");
        }

        /// <summary>
        /// Same flow as Button6 for the strip count bdsm. The value comes from DropDownList2 as a
        /// string, so no parsing can fail here.
        /// </summary>
        protected void Button4_Click(object sender, EventArgs e)//修改板带数目
        {
            try
            {
                string ppdelid = Request["ppdelid"];
                if (Session["check"] != null)
                {strcheck = Session["check"].ToString();}
                else{Session["check"] = ppdelid;}
                if (string.IsNullOrEmpty(ppdelid)){MessageBox.Show("请选择记录!");return;}
                string[] strArray = ppdelid.Split(',');
                for (int i = 0; i < strArray.Length; i++)
                {
                    MCLS = BCLS.GetModel(int.Parse(strArray[i]));
                    MCLS.bdsm = DropDownList2.SelectedValue;
                    Session["DropDownList2"] = DropDownList2.SelectedValue;
                    BCLS.Updatebdsm(MCLS);
                }
            }
            catch (Exception ep)
            {
                MessageBox.Show(ep.Message);
            }
            List<PriceBookDraft> _resultList = BCLS.GetPageList(200, 1, "id", false, "1=1");
            GridView1.DataSource = _resultList;
            GridView1.DataBind();
            Response.Redirect("jgblist.aspx");
        }

        /// <summary>
        /// Stamps every checked draft row with one date code built from TextBox11. The checked rows
        /// then share that rqbm, which Button8 copies into PriceBook and PriceBookCode.
        /// </summary>
        protected void Button3_Click(object sender, EventArgs e)//执行日期
        {
            try
            {
                string ppdelid = Request["ppdelid"];
                if (Session["check"] != null)
                {
                    strcheck = Session["check"].ToString();
                }
                else
                {
                    Session["check"] = ppdelid;
                }
                if (string.IsNullOrEmpty(ppdelid))
                {
                    MessageBox.Show("请选择记录!");return;
                }
                // The date is parsed once before the loop, so invalid text fails before any row
                // changes. The format gives 17 digits: year, month, day, hour, minute and second,
                // then milliseconds. A date-only entry therefore ends in nine zeros.
                string[] strArray = ppdelid.Split(',');string rqbm = DateTime.Parse(TextBox11.Text).ToString("yyyyMMddHHmmssfff");
                Session["TextBox11"] = TextBox11.Text;
                for (int i = 0; i < strArray.Length; i++)
                {
                    MCLS = BCLS.GetModel(int.Parse(strArray[i]));
                    MCLS.rqbm = rqbm; //执行日期编码
                    BCLS.Updatezxrq(MCLS);
                }
            }catch (Exception ep){MessageBox.Show(ep.Message);}
            List<PriceBookDraft> _resultList = BCLS.GetPageList(200, 1, "id", false, "");
            GridView1.DataSource = _resultList;
            GridView1.DataBind();
            Response.Redirect("jgblist.aspx");
        }

        /// <summary>
        /// Rebuilds the draft from products. It needs a region, clears the draft, and then copies
        /// up to 100 products matching "isdel=0 and sfwj =1", stamping each with today's date and
        /// the chosen region as pymc. pid is not set here; only Button1 copies a PriceBook id into
        /// it. The product filter is also left in TiaoJian for later paging.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)//绑定价格表
        {
            try
            {
                qymc = DropDownList1.SelectedValue;TiaoJian = "isdel=0 and sfwj =1";
                // With no region chosen, the method returns before the draft is cleared, so the
                // staged rows stay as they were.
                if (string.IsNullOrEmpty(qymc)) { MessageBox.Show("请选择区域!", "jgblist.aspx"); return; }
                if (!string.IsNullOrEmpty(DropDownList1.SelectedValue)) { Session["qymc"] = DropDownList1.SelectedValue; }
                // The draft is cleared before products are read. If a later step throws, the catch
                // shows the message and the rows added so far remain, because nothing here runs in
                // a transaction.
                BCLS.DeleteAll(0);//清空
                List<Product> _resultList = new ProductService().GetPageList(100, 1, "id", true, TiaoJian);//网价
                if (_resultList.Count > 0)
                {foreach (Product model in _resultList)
                {
                        MCLS.rqbm = model.rqbm;//价格表编号
                        MCLS.pmbm = model.pmbm;
                        MCLS.rq = System.DateTime.Now.Date;//日期
                        MCLS.chandi = model.chandi;//产地
                        MCLS.pymc = DropDownList1.SelectedValue;//厂商
                        MCLS.pinjism = model.pinjism;//牌号
                        MCLS.mc = model.pmmc;//品名
                        MCLS.guige = model.guige;//规格
                        MCLS.caizhi = model.caizhi;//材质
                        MCLS.jsj = model.jsj;//市场价、结算价
                        MCLS.wj = model.wj;//服务费
                        MCLS.kc = model.kc;//库存
                        MCLS.bdsm = model.bdsm;//板带数目
                        MCLS.bz = "";//备注
                        BCLS.Add(MCLS);
                    }
                }
            }
            catch (Exception ep)
            {
                MessageBox.Show(ep.Message);
            }
            List<PriceBookDraft> _resultList1 = BCLS.GetPageList(200, 1, "id", false, "");
            GridView1.DataSource = _resultList1;
            GridView1.DataBind();
        }
        /// <summary>
        /// Binds regions with qymc as both text and value, then appends an empty-valued "请选择" item
        /// last and selects it, so a fresh page has no region chosen. DropLoadSet2 follows the same
        /// pattern for templates, showing rqbmc and posting rqbm.
        /// </summary>
        public void DropLoadSet1()
        {DropDownList1.DataTextField = "qymc";DropDownList1.DataValueField = "qymc";DropDownList1.DataSource = GetRegions();DropDownList1.DataBind();ListItem item = new ListItem(); item.Text = "请选择"; item.Value = "";DropDownList1.Items.Add(item);DropDownList1.SelectedIndex = DropDownList1.Items.Count - 1;}
        //下拉框
        public void DropLoadSet2()
        {DropDownList3.DataTextField = "rqbmc";DropDownList3.DataValueField = "rqbm";DropDownList3.DataSource = GetJgBm();DropDownList3.DataBind();ListItem item = new ListItem();item.Text = "请选择";item.Value = "";DropDownList3.Items.Add(item);DropDownList3.SelectedIndex = DropDownList3.Items.Count - 1;}
        //获取区域
        public static List<Region> GetRegions()
        {RegionService bll = new RegionService();List<Region> all = new List<Region>();List<Region> list = bll.GetPageList(100, 1, "id", true, "");
            // Copies page 1 of up to 100 regions ordered by id into a new list; regions beyond the
            // first 100 are not offered.
            foreach (Region item in list){all.Add(item);}return all;}

        public static List<PriceBookCode> GetJgBm()
        {PriceBookCodeService bll = new PriceBookCodeService();List<PriceBookCode> all = new List<PriceBookCode>();List<PriceBookCode> list = bll.GetPageList(100, 1, "id", false, "");
            // Likewise limited to the first 100 PriceBookCode rows. Their rqbmc text is the value
            // Button8 builds as rqbm + "+" + the DropDownList2 value.
            foreach (PriceBookCode item in list){all.Add(item);}return all;}

        /// <summary>
        /// Same flow as Button6 for stock kc. Convert.ToInt32 rejects decimal text such as "1.5";
        /// the FormatException is caught and shown.
        /// </summary>
        protected void Button7_Click(object sender, EventArgs e)//修改库存
        {            
            try
            {
                string ppdelid = Request["ppdelid"];
                if (Session["check"] != null){strcheck = Session["check"].ToString();}else{Session["check"] = ppdelid;}
                if (string.IsNullOrEmpty(ppdelid)){MessageBox.Show("请选择记录!");return;}
                string[] strArray = ppdelid.Split(',');
                for (int i = 0; i < strArray.Length; i++)
                {
                    MCLS = BCLS.GetModel(int.Parse(strArray[i]));
                    MCLS.kc = Convert.ToInt32(TextBox3.Text);
                    Session["TextBox3"] = TextBox3.Text;
                    BCLS.Updatekc(MCLS);
                }
            }
            catch (Exception ep) { MessageBox.Show(ep.Message); }
            List<PriceBookDraft> _resultList = BCLS.GetPageList(200, 1, "id", false, "1=1");
            GridView1.DataSource = _resultList;
            GridView1.DataBind();
            Response.Redirect("jgblist.aspx");
        }
        /// <summary>
        /// Writes the grid's rows into PriceBook in one of three ways. With a template chosen and
        /// no date, it updates the existing PriceBook rows by pid. With a template and a date, or
        /// with no template, it adds new PriceBook rows and one PriceBookCode row. Exceptions are
        /// not caught here; they leave the using block before Complete, so enlisted database work
        /// is rolled back.
        /// </summary>
        protected void Button8_Click(object sender, EventArgs e)//生成价格表
        {
            using (var scope = new System.Transactions.TransactionScope())  //有行未执行日期时提示并结束，已写的行一起回滚
            {
            // A template value means the draft was loaded by Button1, so each row's pid field
            // holds the id of its source PriceBook row.
            if (!string.IsNullOrEmpty(DropDownList3.SelectedValue))//按模版,走二线，模版管理，选择模版后，保存
            {
                // With no date entered, the source rows are updated in place and no new
                // PriceBookCode is added.
                if (string.IsNullOrEmpty(TextBox11.Text))
                {
                    //不执行日期，只保存
                    for (int i = 0; i < GridView1.Rows.Count; i++)
                    {
                        TextBox pidp = (TextBox)GridView1.Rows[i].FindControl("pid");
                        TextBox rqbmp = (TextBox)GridView1.Rows[i].FindControl("rqbm"); //价格表编码
                        TextBox pymcp = (TextBox)GridView1.Rows[i].FindControl("pymc");
                        TextBox pinjismp = (TextBox)GridView1.Rows[i].FindControl("pinjism");
                        TextBox mcp = (TextBox)GridView1.Rows[i].FindControl("mc");
                        TextBox pmbmp = (TextBox)GridView1.Rows[i].FindControl("pmbm");
                        TextBox guigep = (TextBox)GridView1.Rows[i].FindControl("guige");
                        TextBox caizhip = (TextBox)GridView1.Rows[i].FindControl("caizhi");
                        TextBox jsjp = (TextBox)GridView1.Rows[i].FindControl("jsj");
                        TextBox wjp = (TextBox)GridView1.Rows[i].FindControl("wj");
                        TextBox kcp = (TextBox)GridView1.Rows[i].FindControl("kc");
                        TextBox bdsmp = (TextBox)GridView1.Rows[i].FindControl("bdsm");
                        // The pid text box carries the PriceBook id copied into the draft by
                        // Button1, which is how each grid row finds the record it overwrites.
                        MC = BC.GetModel(int.Parse(pidp.Text));
                        MC.rqbm = rqbmp.Text;
                        // The save date is always reset to today and chandi is always blanked,
                        // whatever the row held.
                        MC.rq = System.DateTime.Now.Date;
                        MC.chandi = "";
                        MC.pymc = pymcp.Text;
                        MC.pinjism = pinjismp.Text;
                        MC.pmbm = pmbmp.Text;
                        MC.mc = mcp.Text;
                        MC.guige = guigep.Text;
                        MC.caizhi = caizhip.Text;
                        // Values are parsed from the grid's edited text, so bad input throws out
                        // of the transaction before Complete.
                        MC.jsj = double.Parse(jsjp.Text);
                        MC.wj = double.Parse(wjp.Text);
                        MC.kc = Convert.ToInt32(kcp.Text);
                        MC.bdsm = bdsmp.Text;
                        BC.Update(MC);
                        BCLS.DeleteAll(0);
                    }
                }
                else
                {
                    //执行日期，保存
                    for (int i = 0; i < GridView1.Rows.Count; i++)
                    {
                        TextBox idp = (TextBox)GridView1.Rows[i].FindControl("id");
                        TextBox rqbmp = (TextBox)GridView1.Rows[i].FindControl("rqbm"); //价格表编码
                        TextBox pymcp = (TextBox)GridView1.Rows[i].FindControl("pymc");
                        TextBox pinjismp = (TextBox)GridView1.Rows[i].FindControl("pinjism");
                        TextBox mcp = (TextBox)GridView1.Rows[i].FindControl("mc");
                        TextBox pmbmp = (TextBox)GridView1.Rows[i].FindControl("pmbm");
                        TextBox guigep = (TextBox)GridView1.Rows[i].FindControl("guige");
                        TextBox caizhip = (TextBox)GridView1.Rows[i].FindControl("caizhi");
                        TextBox jsjp = (TextBox)GridView1.Rows[i].FindControl("jsj");
                        TextBox wjp = (TextBox)GridView1.Rows[i].FindControl("wj");
                        TextBox kcp = (TextBox)GridView1.Rows[i].FindControl("kc");
                        TextBox bdsmp = (TextBox)GridView1.Rows[i].FindControl("bdsm");
                        // A row whose rqbm box is empty is not added; JScript.AlertAndRedirect is
                        // called with a message asking the user to run the date function first.
                        if (string.IsNullOrEmpty(rqbmp.Text)) { JScript.AlertAndRedirect("请先执行执行日期功能！", "jgblist.aspx"); }
                        else
                        {
                            MC.rqbm = rqbmp.Text;
                            MC.rq = System.DateTime.Now.Date;
                            MC.chandi = "";
                            MC.pymc = pymcp.Text;
                            MC.pinjism = pinjismp.Text;
                            MC.mc = mcp.Text;
                            MC.pmbm = pmbmp.Text;
                            MC.guige = guigep.Text;
                            MC.caizhi = caizhip.Text;
                            MC.jsj = double.Parse(jsjp.Text);
                            MC.wj = double.Parse(wjp.Text);
                            MC.kc = Convert.ToInt32(kcp.Text);
                            MC.bdsm = bdsmp.Text;
                            MC.bz = "";//备注
                            // The same MC instance is passed to Add for every row, with each
                            // property set from that row first.
                            BC.Add(MC);
                        }
                        // MCBM is overwritten on every row, so after the loop it holds the last
                        // row's code. For example, rqbm X with DropDownList2 value Y gives rqbmc
                        // X+Y. With no rows the loop never assigns it, and Add below is still
                        // called with whatever the shared instance holds.
                        MCBM.rqbm = rqbmp.Text;//价格表编码
                        MCBM.rqbmc = rqbmp.Text + "+" + DropDownList2.SelectedValue;
                    }
                    BCBM.Add(MCBM);
                    BCLS.DeleteAll(0);
                }
            }
            else
            {//保存
                // With no template chosen, the rows are saved as new PriceBook records by the same
                // steps as the dated template branch, and one PriceBookCode is added from the last
                // row.
                for (int i = 0; i < GridView1.Rows.Count; i++)
                {
                    TextBox idp = (TextBox)GridView1.Rows[i].FindControl("id");
                    TextBox rqbmp = (TextBox)GridView1.Rows[i].FindControl("rqbm"); //价格表编码
                    TextBox pymcp = (TextBox)GridView1.Rows[i].FindControl("pymc");
                    TextBox pinjismp = (TextBox)GridView1.Rows[i].FindControl("pinjism");
                    TextBox mcp = (TextBox)GridView1.Rows[i].FindControl("mc");
                    TextBox pmbmp = (TextBox)GridView1.Rows[i].FindControl("pmbm");
                    TextBox guigep = (TextBox)GridView1.Rows[i].FindControl("guige");
                    TextBox caizhip = (TextBox)GridView1.Rows[i].FindControl("caizhi");
                    TextBox jsjp = (TextBox)GridView1.Rows[i].FindControl("jsj");
                    TextBox wjp = (TextBox)GridView1.Rows[i].FindControl("wj");
                    TextBox kcp = (TextBox)GridView1.Rows[i].FindControl("kc");
                    TextBox bdsmp = (TextBox)GridView1.Rows[i].FindControl("bdsm");
                    if (string.IsNullOrEmpty(rqbmp.Text)) { JScript.AlertAndRedirect("请先执行执行日期功能！", "jgblist.aspx"); }
                    else
                    {
                        MC.rqbm = rqbmp.Text;
                        MC.rq = System.DateTime.Now.Date;
                        MC.chandi = "";
                        MC.pymc = pymcp.Text;
                        MC.pinjism = pinjismp.Text;
                        MC.mc = mcp.Text;
                        MC.pmbm = pmbmp.Text;
                        MC.guige = guigep.Text;
                        MC.caizhi = caizhip.Text;
                        MC.jsj = double.Parse(jsjp.Text);
                        MC.wj = double.Parse(wjp.Text);
                        MC.kc = Convert.ToInt32(kcp.Text);
                        MC.bdsm = bdsmp.Text;
                        MC.bz = "";//备注
                        BC.Add(MC);
                    }
                    MCBM.rqbm = rqbmp.Text;//价格表编码
                    MCBM.rqbmc = rqbmp.Text + "+" + DropDownList2.SelectedValue;
                }
                BCBM.Add(MCBM);
                BCLS.DeleteAll(0);
            }
            // Reached only if nothing above threw; it marks the transaction to commit when the
            // scope is disposed.
            scope.Complete();
            }
            // Runs after the scope is disposed and so after the commit.
            JScript.AlertAndRedirect("保存成功！", "jgblist.aspx");
        }

        /// <summary>
        /// Builds a fresh LIKE filter from each non-empty search box, stores it in TiaoJian for
        /// paging, and shows page 1 of up to 200 draft rows. SqlText only doubles quotes, so % and
        /// _ typed by the user keep their LIKE wildcard meaning. An emptied box adds no clause but
        /// also leaves its earlier Session value, which Page_Load will restore later.
        /// </summary>
        protected void Button9_Click(object sender, EventArgs e)//查询
        {
            TiaoJian = "1=1";//----模糊匹配
            if (!string.IsNullOrEmpty(TextBox12.Text)) { Session["mc"] = TextBox12.Text; TiaoJian = TiaoJian + " and mc like '%" + SqlText(TextBox12.Text) + "%'"; }//品名
            if (!string.IsNullOrEmpty(TextBox5.Text)) { Session["guige"] = TextBox5.Text; TiaoJian = TiaoJian + " and guige like '%" + SqlText(TextBox5.Text) + "%'"; }//规格
            if (!string.IsNullOrEmpty(TextBox6.Text)) { Session["caizhi"] = TextBox6.Text; TiaoJian = TiaoJian + " and caizhi like '%" + SqlText(TextBox6.Text) + "%'"; }//材质
            if (!string.IsNullOrEmpty(TextBox7.Text)) { Session["pinjism"] = TextBox7.Text; TiaoJian = TiaoJian + " and pinjism like '%" + SqlText(TextBox7.Text) + "%'"; }//牌号
            if (!string.IsNullOrEmpty(TextBox1.Text)) 
            { 
                Session["zhijing"] = TextBox1.Text; Session["zhijing1"] = TextBox4.Text; 
                // Both bounds are exclusive: 10 and 20 give "zhijing > 10 and zhijing < 20". An
                // empty upper box becomes NULL, so the clause matches nothing.
                TiaoJian += " and zhijing > " + SqlNumber(TextBox1.Text) + " and zhijing < " + SqlNumber(TextBox4.Text);
            }//直径
            if (!string.IsNullOrEmpty(TextBox2.Text)) { Session["shichangjia"] = TextBox2.Text; TiaoJian += " and shichangjia = " + SqlNumber(TextBox2.Text); }
            List<PriceBookDraft> _resultList = BCLS.GetPageList(200, 1, "id", false, TiaoJian);
            GridView1.DataSource = _resultList;
            GridView1.DataBind();
        }

        /// <summary>
        /// Replaces the draft with the PriceBook rows of the chosen template, at most 100 of them.
        /// It keeps the template in Session for Page_Load, and leaves the template filter in
        /// TiaoJian.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)//执行当前模版加载数据
        {
            if (string.IsNullOrEmpty(DropDownList3.SelectedValue))
            {
                JScript.AlertAndRedirect("请选择模版！", "jgblist.aspx");
            }
            else
            {
                BCLS.DeleteAll(0);
                string moban = DropDownList3.SelectedValue;
                Session["mobanstr"] = moban;
                // The template's rqbm is quoted through SqlText before it is placed in the SQL
                // literal.
                TiaoJian = "rqbm = '" + SqlText(moban) + "'";
                List<PriceBook> _resultList = new PriceBookService().GetPageList(100, 1, "id", true, TiaoJian);
                if (_resultList.Count > 0)
                {
                    foreach (PriceBook model in _resultList)
                    {
                        MCLS.rqbm = model.rqbm;
                        // The source PriceBook id is kept in pid so that Button8, when no date is
                        // entered, can update these same records.
                        MCLS.pid = model.id;
                        MCLS.rq = model.rq;
                        MCLS.chandi = model.chandi;
                        MCLS.pymc = model.pymc;
                        MCLS.pinjism = model.pinjism;
                        MCLS.mc = model.mc;
                        MCLS.pmbm = model.pmbm;
                        MCLS.guige = model.guige;
                        MCLS.caizhi = model.caizhi;
                        MCLS.jsj = model.jsj;
                        MCLS.wj = model.wj;
                        MCLS.kc = model.kc;
                        MCLS.bdsm = model.bdsm;
                        MCLS.bz = model.bz;
                        BCLS.Add(MCLS);
                    }
                }
                List<PriceBookDraft> _resultList1 = BCLS.GetPageList(200, 1, "id", false, "1=1");
                GridView1.DataSource = _resultList1;
                GridView1.DataBind();
            }
        }
    }
}
