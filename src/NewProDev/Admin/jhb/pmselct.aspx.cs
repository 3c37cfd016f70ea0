/*
 * Lists products in a grid. First load binds page 1 of 40 rows under a view-state where-clause
 * that defaults to non-deleted products. The search button replaces the filter with a keyword
 * matched against pmmc, pymc, guige or caizhi and binds 20 rows. GetWeightByCode and
 * GetGradeByCode each query the single product with a given pmbm code.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;

namespace Maticsoft.NewProDev.Admin.jhb
{
    public class pmselct: System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm fm1;
        protected TextBox TextBox2;
        protected Button Button1;
        protected GridView GridView1;

        Model.Inventory MC = new Model.Inventory();
        Model.Product WHMC = new Model.Product();
        Model.CheckoutModel CKMC  = new Model.CheckoutModel();
        Model.ContractAttachment HTMC = new Model.ContractAttachment();
        BLL.InventoryBll BC = new BLL.InventoryBll();
        BLL.ProductService WHBC = new BLL.ProductService();
        BLL.CheckoutBll CKBC = new BLL.CheckoutBll();
        BLL.ContractAttachment HTBC = new BLL.ContractAttachment();
        public string userid, username;

        public string TiaoJian
        {
            // The filter is kept in ViewState across postbacks and reads as an empty string when
            // unset.
            set { ViewState["UseThingsTiaoJian"] = value; }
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
        }

        //加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                TiaoJian = "isdel=0";
                // A TiaoJian query-string value is URL-decoded and passed with the isdel=0 default
                // to SafeWhere, whose result becomes the filter.
                if (Request.QueryString["TiaoJian"] != null)
                { TiaoJian = WHBC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian); }

                 MyDataBind(1);
            }

        }

        //绑定列表

        public void MyDataBind(int pidx)
        {
            // Page size is 40 here but 20 in the search handler, so the two views bind different
            // row counts.
            List<Maticsoft.Model.Product> nodes = WHBC.GetPageList(40, pidx, "id", false, this.TiaoJian);

            GridView1.DataSource = nodes;
            GridView1.DataBind();
        }

        //分页
        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            MyDataBind(e.NewPageIndex);
        }



        protected void Button1_Click(object sender, EventArgs e)
        { 
             // An empty search box leaves the filter and grid as they were. Otherwise the filter
             // restarts from isdel=0, and the keyword, with quotes doubled, must appear in any one
             // of the four columns.
             if (!string.IsNullOrEmpty(TextBox2.Text))                
             {
                 string keyword = TextBox2.Text.Replace("'", "''");
                 this.TiaoJian = "isdel=0 ";
                 this.TiaoJian += " and (pmmc like '%" + keyword + "%' or pymc like '%" + keyword + "%' or guige like '%" + keyword + "%' or caizhi like '%" + keyword + "%')";
                 List<Maticsoft.Model.Product> nodes = WHBC.GetPageList(20, 1, "id", false, this.TiaoJian);

                 GridView1.DataSource = nodes;
                 GridView1.DataBind();
             }
        }

        public string GetshulByLx()
        {
            return "0";
        }

        public string GetshulByZl()
        {
            return "0";
        }

        public string GetWeightByCode(string pmbm)
        {
            double zl = 0;
            // Fetches at most one product whose pmbm equals the code, treating null as empty. With
            // no match the weight stays 0, and the result has four decimals; for example, 1.5
            // becomes "1.5000".
            List<Maticsoft.Model.Product> nodes = new BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + (pmbm ?? "").Replace("'", "''") + "'");
            if (nodes.Count > 0)
            {
                zl = nodes[0].meijianzhongl;
            }
            return zl.ToString("0.0000");
        }
         
        public string GetGradeByCode(string pmbm)
        {
            string pj = "";
            // Same single-row lookup by pmbm, returning pinjism or an empty string when nothing
            // matches.
            List<Maticsoft.Model.Product> nodes = new BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + (pmbm ?? "").Replace("'", "''") + "'");
            if (nodes.Count > 0)
            {
                pj = nodes[0].pinjism;
            }
            return pj;
        }
        




    }
}
