/*
 * Lists inventory rows for one kfmc value taken from the request in a GridView, and lets the user
 * narrow them with a text search. The filter is held in TiaoJian, which is kept in ViewState, so
 * pager postbacks through AspNetPager1_PageChanging rebind with whatever Page_Load or
 * Button1_Click last stored. GetWeightByCode and GetGradeByCode look up the Product with a given
 * pmbm and return its weight or grade as text. User text enters the filter only after SafeSql has
 * doubled its quotes.
 */
using Maticsoft.BLL;
using Maticsoft.Common;
using Maticsoft.Model;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Wuqi.Webdiyer;

namespace Maticsoft.NewProDev.Admin.StockTransfer
{
    public class StockProductSelectPage : System.Web.UI.Page
    {
        public string userid;
        public string username;
        protected HtmlHead Head1;
        protected HtmlForm MainForm;
        protected TextBox TextBox2;
        protected Button Button1;
        protected GridView GridView1;

        /// <summary>
        /// Kept in ViewState under "UseThingsTiaoJian" because a Page's fields are lost between
        /// requests. The getter gives "" until a value is stored.
        /// </summary>
        public string TiaoJian
        {
            get
            {
                if (ViewState["UseThingsTiaoJian"] == null)
                {
                    return "";
                }
                else
                {
                    return ViewState["UseThingsTiaoJian"].ToString();
                }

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
                // Runs only on the first request. A missing kfmc still yields kfmc = '', since
                // SafeSql turns null into "".
                TiaoJian = "kfmc = '" + SafeSql(Request["kfmc"]) + "'";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    // The decoded TiaoJian query value and the current filter both go to
                    // BC.SafeWhere, and its result replaces the filter.
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                MyDataBind(1);
            }
        }

        private Inventory MC = new Inventory();
        private Product WHMC = new Product();
        private CheckoutModel CKMC = new CheckoutModel();
        private Maticsoft.Model.ContractAttachment HTMC = new Maticsoft.Model.ContractAttachment();


        private InventoryBll BC = new InventoryBll();
        private ProductService WHBC = new ProductService();
        private CheckoutBll CKBC = new CheckoutBll();
        private Maticsoft.BLL.ContractAttachment HTBC = new Maticsoft.BLL.ContractAttachment();


        public void MyDataBind(int pidx)
        {
            List<Inventory> LC = BC.GetPageList(40, pidx, "id", false, TiaoJian);
            GridView1.DataSource = LC;
            GridView1.DataBind();
        }

        protected void AspNetPager1_PageChanging(object src, PageChangingEventArgs e)
        {
            MyDataBind(e.NewPageIndex);
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // An empty search box leaves the grid and the stored filter unchanged.
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                // Keeps the kfmc restriction and ORs the text over four columns, so "abc" gives
                // pmmc like '%abc%' or pinji like '%abc%' and so on. Storing the filter means
                // later page changes keep this search.
                TiaoJian = "kfmc = '" + SafeSql(Request["kfmc"]) + "' and (pmmc like '%" + SafeSql(TextBox2.Text) + "%' or pinji like '%" + SafeSql(TextBox2.Text) + "%' or guige like '%" + SafeSql(TextBox2.Text) + "%' or caizhi like '%" + SafeSql(TextBox2.Text) + "%')";
                // Search results are always bound from page 1, passing 20 where MyDataBind passes
                // 40.
                List<Inventory> LC = BC.GetPageList(20, 1, "id", false, TiaoJian);
                GridView1.DataSource = LC;
                GridView1.DataBind();
            }
        }

        public string GetshulByLx()
        {
            string ghsh = "";
            ghsh = "0";
            return ghsh;
        }


        public string GetshulByZl()
        {
            string ghsh = "";
            ghsh = "0";
            return ghsh;
        }


        /// <summary>
        /// With no matching product the weight stays 0 and the result is "0.0000". A weight of 1.5
        /// becomes "1.5000".
        /// </summary>
        public string GetWeightByCode(string pmbm)
        {
            double zhongl = 0;
            List<Product> ZLB = new ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SafeSql(pmbm) + "'");
            if (ZLB.Count > 0)
            {
                zhongl = ZLB[0].meijianzhongl;
            }
            return zhongl.ToString("0.0000");
        }

        /// <summary>
        /// Returns pinjism of the first product with that pmbm, or "" when none matches.
        /// </summary>
        public string GetGradeByCode(string pmbm)
        {
            string pinj = "";
            List<Product> ZLB = new ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SafeSql(pmbm) + "'");
            if (ZLB.Count > 0)
            {
                pinj = ZLB[0].pinjism;
            }
            return pinj;
        }

        /// <summary>
        /// Doubling each single quote keeps it inside the quoted SQL literal, so it's becomes
        /// it''s.
        /// </summary>
        private static string SafeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
