/*
 * Lists stock-take records 20 to a page, with the current filter condition kept in view state so
 * paging postbacks reuse it. The first load starts from "isdel=0", optionally merged through
 * SafeWhere with a condition from the query string. The search button rebuilds the filter from the
 * keyword box. Both paths rebind from page 1, and the pager event rebinds the page it asks for.
 * The public helper methods are for the grid template: each reads the current row through Eval to
 * build links, the warehouse name and the check-status mark.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Maticsoft.Model;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Maticsoft.NewProDev.Admin.pypk
{
    public partial class pypklist : System.Web.UI.Page
    {
        Maticsoft.Model.StockTake MC = new Maticsoft.Model.StockTake();
        Maticsoft.Model.PurchaseDetail JHMC = new Maticsoft.Model.PurchaseDetail();
        Maticsoft.Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();
        Maticsoft.Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();

        Maticsoft.BLL.StockTakeService BC = new BLL.StockTakeService();
        Maticsoft.BLL.PurchaseDetailService JHBC = new Maticsoft.BLL.PurchaseDetailService();
        Maticsoft.BLL.CheckoutBll CKBC = new Maticsoft.BLL.CheckoutBll();
        Maticsoft.BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();

        public string userid, username;
        /// <summary>
        /// Filter condition kept in view state under "UseThingsTiaoJian"; reads as an empty string
        /// until it is set.
        /// </summary>
        public string TiaoJian
        {
            get
            {
                if (ViewState["UseThingsTiaoJian"] == null)
                    return "";
                else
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
                TiaoJian = "isdel=0";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    // The URL-decoded query-string condition and the default filter go through
                    // SafeWhere, and its result becomes the whole filter.
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                MyDataBind(1);
            }
        }

        public void MyDataBind(int pidx)
        {
            // The record count and the page of rows use the same filter, so the pager total
            // matches the listed rows; rows are ordered by id.
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            List<StockTake> list = BC.GetPageList(20, pidx, "id", false, TiaoJian);
            GridView1.DataSource = list;
            GridView1.DataBind();
        }

        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            MyDataBind(e.NewPageIndex);
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }

        public string BuildActionLinks()
        {
            string pyid = this.Eval("id").ToString();
            string str = "";
            // The count is run again for every row. When no records match, the cell shows
            // placeholder text instead of the edit link and the ppdelid checkbox.
            if (BC.GetCount(TiaoJian) > 0)
            {
                str = str + "<a href='pypkedit.aspx?id=" + pyid + "&edit=edit'>修改</a>&nbsp;&nbsp;";
                str = str + "<input type='checkbox' name='ppdelid' value=" + pyid + " onClick=\"checkItem(this, 'blogall')\">";
            }
            else
            {
                str = "还没有信息！";
            }
            return str;
        }

        public string Cptype()
        {
            string spid = this.Eval("pypktype").ToString();
            string str = "";
            return str;
        }

        public string GetStorageName()
        {
            string kid = "0";
            string str = "";
            if (KFBC.GetCount("") > 0)
            {
                // The row's kfmc column holds a warehouse id. Empty or "0" gives an empty name;
                // otherwise int.Parse is used, so a non-numeric value throws.
                kid = this.Eval("kfmc").ToString();
                if (kid != null && kid != "")
                {
                    if (kid != "0")
                    {
                        KFMC = KFBC.GetModel(int.Parse(kid));
                        str = KFMC.kfmc;
                    }
                }
            }
            return str;
        }

        public string GetCheckStatus()
        {
            string ztstr = "";
            string zt = this.Eval("shsign").ToString();
            // "0" renders a red cross, "1" a blue check, and any other value nothing.
            if (zt == "0")
            {
                ztstr = "<font color=red><strong>×</strong></font>";
            }
            else if (zt == "1")
            {
                ztstr = "<font color=blue><strong>√</strong></font>";
            }
            return ztstr;
        }


        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("pypkedit.aspx?id=" + Request["id"]);
        }

        protected void Button3_Click(object sender, EventArgs e)
        {
            // A search starts again from "isdel=0", dropping any query-string condition. Quotes
            // are doubled, and the keyword is matched anywhere in pycode or pypktype.
            TiaoJian = "isdel=0";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                string key = TextBox2.Text.Replace("'", "''");
                TiaoJian = TiaoJian + " and (pycode like '%" + key + "%' or pypktype like '%" + key + "%')";
            }
            MyDataBind(1);
        }
    }
}
