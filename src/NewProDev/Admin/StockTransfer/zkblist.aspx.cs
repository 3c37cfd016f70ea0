/*
 * Lists the non-deleted records of the zkb table in GridView1, 20 per page, with a keyword and
 * warehouse search and a soft delete of checked rows. The where-clause text lives in ViewState
 * through TiaoJian, so the first load, the pager, the search and the delete all rebind from the
 * same filter across postbacks. Page_Load sets the filter once and fills the warehouse list,
 * ImageButton2_Click rebuilds the filter, and MyDataBind reads it. The public Get… and
 * BuildActionLinks methods are called from the markup while rows bind and turn stored ids and
 * codes into display text.
 */
using System;
using Maticsoft.Common;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Collections.Generic;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using System.Data.OleDb;
using NPOI.SS.UserModel;
using System.Web.Security;
using System.Security.Cryptography;
using System.Web.UI;

namespace Maticsoft.NewProDev.Admin.StockTransfer
{
    public partial class zkblist : System.Web.UI.Page
    {
        /// <summary>
        /// MC is reassigned by Button2_Click for each record it marks deleted; KFMC and XSMC are
        /// reassigned by the lookup helpers on every row.
        /// </summary>
        Maticsoft.Model.zkb MC = new Maticsoft.Model.zkb();
        Maticsoft.Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();
        Maticsoft.Model.Customer KHMC = new Maticsoft.Model.Customer();
        Maticsoft.Model.SalesDept XSMC = new Maticsoft.Model.SalesDept();
        Maticsoft.Model.PaymentMethod FSMC = new Maticsoft.Model.PaymentMethod();
        Maticsoft.BLL.zkb BC = new Maticsoft.BLL.zkb();
        Maticsoft.BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        Maticsoft.BLL.CustomerService KHBC = new Maticsoft.BLL.CustomerService();
        Maticsoft.BLL.SalesDeptService XSBC = new Maticsoft.BLL.SalesDeptService();
        Maticsoft.BLL.PaymentMethodService FSBC = new Maticsoft.BLL.PaymentMethodService();
        #region 条件
        public string userid, username;
        /// <summary>
        /// Where-clause text kept in ViewState so it survives postbacks; it reads as an empty
        /// string until something sets it, and that value goes to GetCount and GetPageList
        /// unchanged.
        /// </summary>
        public string TiaoJian
        {
            get
            {
                object obj = this.ViewState["UseThingsTiaoJian"];
                if (obj == null)
                {
                    return "";
                }
                else
                {
                    return (string)obj;
                }
            }
            set
            {
                this.ViewState["UseThingsTiaoJian"] = value;
            }
        }
        #endregion

        #region  遍读开始
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // The default filter hides records that Button2_Click flagged with isdel=1; a
                // TiaoJian query-string value is URL-decoded and passed with this default to
                // BC.SafeWhere, whose return value becomes the filter.
                TiaoJian = "isdel=0";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                // The dropdown is filled before the first bind; both steps run only on the first
                // request, and postbacks reuse the ViewState contents.
                DropLoadSet2();
                MyDataBind(1);
            }
        }
        #endregion

        /// <summary>
        /// Called per row from the markup: takes the row's ckkfmc value as a warehouse id and
        /// returns that warehouse's kfmc, or an empty string when the count finds no row with that
        /// id; the count check keeps GetModel from being called for a missing id.
        /// </summary>
        public string GetWarehouseName()
        {
            string id = this.Eval("ckkfmc").ToString();
            string wdmc = "";
            if (KFBC.GetCount("id=" + id) > 0)
            {
                KFMC = KFBC.GetModel(int.Parse(id));
                wdmc = KFMC.kfmc;
            }
            return wdmc;
        }
        /// <summary>
        /// Same lookup as GetWarehouseName, but for the receiving warehouse column rkkfmc.
        /// </summary>
        public string GetInWarehouseName()
        {
            string id = this.Eval("rkkfmc").ToString();
            string wdmc = "";
            if (KFBC.GetCount("id=" + id) > 0)
            {
                KFMC = KFBC.GetModel(int.Parse(id));
                wdmc = KFMC.kfmc;
            }
            return wdmc;
        }
        /// <summary>
        /// Same lookup for xsd against the sales department table, returning its xsbm field.
        /// </summary>
        public string GetSalesUnitName()
        {
            string id = this.Eval("xsd").ToString();
            string wdmc = "";
            if (XSBC.GetCount("id=" + id) > 0)
            {
                XSMC = XSBC.GetModel(int.Parse(id));
                wdmc = XSMC.xsbm;
            }
            return wdmc;
        }
        /// <summary>
        /// Maps the codes "1" to "6" to fixed labels; any other value, including an empty one,
        /// yields an empty string.
        /// </summary>
        public string Getjhtype()
        {
            string wdmc = "";
            string id = this.Eval("jhtype").ToString();
            if (id == "1") { wdmc = "布库入库"; }
            else if (id == "2") { wdmc = "厂家直供"; }
            else if (id == "3") { wdmc = "外地散购"; }
            else if (id == "4") { wdmc = "本地散购"; }
            else if (id == "5") { wdmc = "临时调拨"; }
            else if (id == "6") { wdmc = "借还换货"; }
            return wdmc;
        }
        /// <summary>
        /// "0" gives a red cross and "1" a blue tick, both as HTML markup; any other value shows
        /// nothing.
        /// </summary>
        public string GetAuditStatusText()
        {
            string wdmc = "";
            string sh = this.Eval("shsign").ToString();
            if (sh == "0") { wdmc = "<font color=red><strong>×</strong></font>"; }
            else if (sh == "1") { wdmc = "<font color=blue><strong>√</strong></font>"; }
            return wdmc;
        }
        #region 数据绑定
        /// <summary>
        /// The pager total is set from the same filter before page pidx of 20 rows sorted on id is
        /// fetched, so the page count and the rows stay consistent.
        /// </summary>
        public void MyDataBind(int pidx)
        {
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            List<Maticsoft.Model.zkb> mlist = BC.GetPageList(20, pidx, "id", false, TiaoJian);
            this.GridView1.DataSource = mlist;
            this.GridView1.DataBind();
        }
        #endregion

        /// <summary>
        /// Binds every returned warehouse (kfmc as text, id as value), then appends an empty-valued
        /// prompt item last and selects it; ImageButton2_Click reads that empty value as no
        /// warehouse filter.
        /// </summary>
        public void DropLoadSet2()
        {
            this.DropDownList2.DataTextField = "kfmc";
            this.DropDownList2.DataValueField = "id";
            this.DropDownList2.DataSource = GetWarehouses();
            this.DropDownList2.DataBind();
            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            this.DropDownList2.Items.Add(item);
            this.DropDownList2.SelectedIndex = this.DropDownList2.Items.Count - 1;
        }
        /// <summary>
        /// Asks for the first page of 100 warehouses with an empty where clause, so at most 100
        /// appear, and copies them into a new list.
        /// </summary>
        public static List<Maticsoft.Model.Warehouse> GetWarehouses()
        {
            Maticsoft.BLL.WarehouseService bll = new Maticsoft.BLL.WarehouseService();
            List<Maticsoft.Model.Warehouse> list = new List<Maticsoft.Model.Warehouse>();
            List<Maticsoft.Model.Warehouse> warehouses = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.Warehouse warehouse in warehouses)
                list.Add(warehouse);
            return list;
        }

        #region  控件
        /// <summary>
        /// Rebinds at the requested page index while keeping the ViewState filter.
        /// </summary>
        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            MyDataBind(e.NewPageIndex);
        }
        /// <summary>
        /// Adds hover highlighting only to data rows: onmouseover saves the current background
        /// colour in the script variable c, and onmouseout restores it.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {//绑定GridView1中RowDataBound事件
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }
        /// <summary>
        /// For each row, returns an edit link and a checkbox named ppdelid that carries the row id;
        /// Button2_Click reads the checked values from the posted ppdelid field. When the filter
        /// matches no records, it returns a message instead.
        /// </summary>
        public string BuildActionLinks()
        {
            string id = this.Eval("id").ToString();
            string caozuo = "";
            if (BC.GetCount(TiaoJian) > 0)
            {
                caozuo += "<a href='zkbedit.aspx?id=" + id + "&edit=edit'>修改</a>&nbsp;&nbsp;";
                caozuo += "<input type='checkbox' name='ppdelid' value=" + id + " onClick='checkItem(this, \"blogall\")'>";
            }
            else
            {
                caozuo = "还没有信息！";
            }
            return caozuo;
        }
        public string Cptype()
        {
            string id = this.Eval("id").ToString();
            string cptype = "";
            return cptype;
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("zkbedit.aspx?id=" + Request["id"]);
        }
        #region  搜索
        /// <summary>
        /// Rebuilds the filter from scratch. The keyword has its single quotes doubled and is
        /// matched as a substring of ckgs, rkgs and zkcode; for example, O'K becomes like '%O''K%'.
        /// A chosen warehouse id matches either ckkfmc or rkkfmc.
        /// </summary>
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            TiaoJian = "isdel =0 ";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                string key = TextBox2.Text.Replace("'", "''");
                TiaoJian = TiaoJian + " and (ckgs like '%" + key + "%' or rkgs like '%" + key + "%' or zkcode like '%" + key + "%')";
            }
            if (!string.IsNullOrEmpty(DropDownList2.SelectedValue))
            {
                TiaoJian = TiaoJian + " and (ckkfmc = '" + DropDownList2.SelectedValue + "' or  rkkfmc = '" + DropDownList2.SelectedValue + "')";
            }
            // Binds page 1 directly, because the new filter may yield fewer pages than the current
            // index.
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            List<Maticsoft.Model.zkb> mlist = BC.GetPageList(20, 1, "id", false, TiaoJian);
            this.GridView1.DataSource = mlist;
            this.GridView1.DataBind();
        }
        #endregion
        #region  BTNDEL
        /// <summary>
        /// Checked boxes that share a name post as one comma-separated value, so "12,15" yields ids
        /// 12 and 15. Each record is loaded, flagged isdel=1 and saved, which hides it through the
        /// isdel=0 filter instead of removing the row. A parse or update failure stops the loop,
        /// leaves the earlier ids already updated, and shows the exception message.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            try
            {
                string delid = Request["ppdelid"];
                if (string.IsNullOrEmpty(delid))
                {
                    MessageBox.Show("请选择记录!");
                }
                else
                {
                    string[] ids = delid.Split(',');
                    for (int i = 0; i < ids.Length; i++)
                    {
                        MC = BC.GetModel(int.Parse(ids[i]));
                        MC.isdel = 1;
                        BC.Update(MC);
                    }
                    MessageBox.Show("删除完成!");

                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            // The current page is rebound whether or not the delete succeeded.
            MyDataBind(AspNetPager1.CurrentPageIndex);

        }
        #endregion
        #endregion
    }
}
