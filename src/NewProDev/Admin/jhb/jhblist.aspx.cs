/*
 * Purchase list page: shows non-deleted purchase records in a GridView, 20 per page, with an
 * AspNetPager that drives paging. The filter string lives in view state. Page_Load starts it as
 * "isdel=0", and the keyword search replaces it. Every bind first counts the matching records for
 * the pager, then fetches one page. Per-row helpers turn stored ids and codes into names, icons
 * and action links.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Common;
using System.Collections.Generic;

namespace Maticsoft.NewProDev.Admin.jhb
{
    public class jhblist : System.Web.UI.Page
    {
        public string userid;
        public string username;
        protected HtmlHead Head1;
        protected HtmlForm MainForm;
        protected TextBox TextBox2;
        protected Button btnSaveClass;
        protected Button Button1;
        protected GridView GridView1;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        Maticsoft.Model.Purchase MC = new Model.Purchase();
        Model.Warehouse KFMC = new Model.Warehouse();
        Model.Customer KHMC = new Model.Customer();
        Model.SalesDept XSMC = new Model.SalesDept();
        Model.PaymentMethod FSMC = new Model.PaymentMethod();
        BLL.Purchase BC = new BLL.Purchase();
        BLL.WarehouseService KFBC = new BLL.WarehouseService();
        BLL.CustomerService KHBC = new BLL.CustomerService();
        BLL.SalesDeptService XSBC = new BLL.SalesDeptService();
        BLL.PaymentMethodService FSBC = new BLL.PaymentMethodService();



        /// <summary>
        /// View-state filter used as the whole WHERE text, so it must always be a complete
        /// condition, starting from "isdel=0".
        /// </summary>
        public string TiaoJian
        {
            get
            {
                return (this.ViewState["UseThingsTiaoJian"] == null ? "" : this.ViewState["UseThingsTiaoJian"].ToString());
            }
            set
            {
                this.ViewState["UseThingsTiaoJian"] = value;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                TiaoJian = "isdel=0";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    // A URL-supplied condition is passed with the default filter to BC.SafeWhere,
                    // and its result becomes the active filter.
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }

                MyDataBind(1);
            }
        }



        /// <summary>
        ///数据绑定
        /// </summary>
        public string GetWarehouseName()
        {
            string kfbianm = this.Eval("kfmc").ToString();
            string result = "";
            if (kfbianm != "" && KFBC.GetCount("id=" + kfbianm) > 0)
            {
                KFMC = KFBC.GetModel(int.Parse(kfbianm));
                result = KFMC.kfmc;
            }
            return result;

        }
        /// <summary>
        /// Turns the row's jhdw id into the customer short name khjc. Unlike the warehouse lookup,
        /// it does not check for an empty id first.
        /// </summary>
        public string GetCustomerName()
        {
            string jhdwbm = this.Eval("jhdw").ToString();
            string result = "";
            if (KHBC.GetCount("id=" + jhdwbm) > 0)
            {
                KHMC = KHBC.GetModel(int.Parse(jhdwbm));
                result = KHMC.khjc;
            }
            return result;

        }

        /// <summary>
        /// Turns audit flag "0" into a red cross and "1" into a blue tick, both as HTML; any other
        /// value gives "".
        /// </summary>
        public string GetAuditStatus()
        {
            string the_datas = "";
            string the_shsign = this.Eval("shsign").ToString();
            if (the_shsign == "0")
            {
                the_datas = "<font color=red><strong>×</strong></font>";
            }
            else if (the_shsign == "1")
            {
                the_datas = "<font color=blue><strong>√</strong></font>";
            }
            return the_datas;
        }

        public string GetSalesUnitName()
        {
            string xsdbm = this.Eval("xsd").ToString();
            string result = "";
            if (xsdbm != "" && XSBC.GetCount("id=" + xsdbm) > 0)
            {
                XSMC = XSBC.GetModel(int.Parse(xsdbm));
                result = XSMC.xsbm;
            }
            return result;

        }
        /// <summary>
        /// Turns the row's zffs id into a payment method name; there is no empty-id check here.
        /// </summary>
        public string GetPaymentMethodName()
        {
            string fsbm = this.Eval("zffs").ToString();
            string result = "";
            if (FSBC.GetCount("id=" + fsbm) > 0)
            {
                FSMC = FSBC.GetModel(int.Parse(fsbm));
                result = FSMC.fkfsm;
            }
            return result;

        }

        /// <summary>
        /// Maps purchase type codes "1" to "6" to fixed labels; any other code gives "".
        /// </summary>
        public string Getjhtype()
        {
            string datas = "";
            string jhtype = this.Eval("jhtype").ToString();
            if (jhtype == "1")
            {
                datas = "布库入库";
            }
            else if (jhtype == "2")
            {
                datas = "厂家直供";
            }
            else if (jhtype == "3")
            {
                datas = "外地散购";
            }
            else if (jhtype == "4")
            {
                datas = "本地散购";
            }
            else if (jhtype == "5")
            {
                datas = "临时调拨";
            }
            else if (jhtype == "6")
            {
                datas = "借还换货";
            }

            return datas;


        }

        /// <summary>
        /// 绑定
        /// </summary>
        /// <param name="pidx">页数</param>
        public void MyDataBind(int pidx)
        {
            // The record count is set before fetching the page, so the pager knows how many pages
            // exist when it renders.
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);

            List<Maticsoft.Model.Purchase> model = BC.GetPageList(20, pidx, "id", false, TiaoJian);
            GridView1.DataSource = model;

            GridView1.DataBind();
        }

        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            MyDataBind(e.NewPageIndex);
        }

        /// <summary>
        /// Each data row gets two client handlers. On mouse-over, the script saves the current
        /// background in a script variable c and sets a light blue. On mouse-out, it restores c.
        /// </summary>
        protected void GridView1_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    //鼠标经过时，行背景色变
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }
        /// <summary>
        /// 操作GRIDVIEW记录
        /// </summary>
        /// <returns></returns>
        public string GetOperationHtml()
        {
            // BC.GetCount runs once for each row. When records match the filter, the row shows an
            // edit link to jhbedit.aspx carrying the id and a "ppdelid" checkbox whose value is
            // the id. The checkbox's click handler is checkItem(this, "blogall").
            string ID = this.Eval("id").ToString();
            string datas = "";
            if (BC.GetCount(TiaoJian) > 0)
            {
                datas += "<a href='jhbedit.aspx?id=" + ID + "&edit=edit'>修改</a>&nbsp;&nbsp;";
                datas += "<input type=" + "'checkbox'" + " name=" + "'ppdelid'" + " value=" + ID + "" + " onClick=" + "'checkItem(this, \"blogall\")'" + ">";//删除
            }
            else
            {
                datas = "还没有信息！";
            }
            return datas;
        }
        /// <summary>
        /// Replaces the whole filter instead of adding to it. A keyword matches the supplier name,
        /// the purchase code or the ydcode anywhere in the text. The pager returns to page 1, so
        /// the new results start at their first page.
        /// </summary>
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            TiaoJian = "isdel =0 ";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                string keyword = SqlText(TextBox2.Text);
                TiaoJian += " and (jhdwmc like '%" + keyword + "%' or jhcode like '%" + keyword + "%' or ydcode like '%" + keyword + "%')";
            }
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            AspNetPager1.CurrentPageIndex = 1;
            List<Maticsoft.Model.Purchase> model = BC.GetPageList(20, 1, "id", false, TiaoJian);
            GridView1.DataSource = model;

            GridView1.DataBind();
        }

        /// <summary>
        /// Doubles single quotes so the keyword stays inside its quoted LIKE literal; null is
        /// returned unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Opens the edit page with no id in the URL.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("jhbedit.aspx");
        }

        /// <summary>
        /// Reads the row id but always returns "".
        /// </summary>
        public string Cptype()
        {
            string ID = this.Eval("id").ToString();
            string datas = "";
            return datas;
        }
    }
}
