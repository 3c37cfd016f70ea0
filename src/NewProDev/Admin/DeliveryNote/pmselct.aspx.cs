/*
 * Shows the order detail lines (ddbmx) that can still be added to one delivery note. The note
 * comes from the "pid" request value. Its order code and delivery code drive a parameterized query
 * that drops every product already on a non-deleted shipment line of that note. Small helper
 * methods give per-product weight and grade for display.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MySqlConnector;

namespace Maticsoft.NewProDev.Admin.DeliveryNote
{
    public class pmselct : System.Web.UI.Page
    {
        Model.Delivery MC = new Model.Delivery();

        Model.Product WHMC = new Model.Product();
        Model.CheckoutModel CKMC = new Model.CheckoutModel();
        Model.ContractAttachment HTMC = new Model.ContractAttachment();
        BLL.DeliveryManager BC = new BLL.DeliveryManager();

        BLL.ProductService WHBC = new BLL.ProductService();
        BLL.CheckoutBll CKBC = new BLL.CheckoutBll();
        BLL.ContractAttachment HTBC = new BLL.ContractAttachment();
        /// <summary>
        /// Holds the raw "pid" request value once MyDataBind has run.
        /// </summary>
        public string SelectedId;
        public string userid;
        public string username;
        protected HtmlHead Head1;
        protected HtmlForm MainForm;
        protected GridView GridView1;




        /// <summary>
        /// Filter text kept in view state; Page_Load fills it from the URL-decoded "TiaoJian" query
        /// value.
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
                if (Request.QueryString["TiaoJian"] != null)
                {
                    TiaoJian = Server.UrlDecode(Request.QueryString["TiaoJian"]);
                }

                MyDataBind(1);
            }
        }
        /// <summary>
        /// 数据绑定
        /// </summary>
        /// <param name="pidx">页数</param>
        public void MyDataBind(int pidx)
        {
            // "pid" must be present and numeric, otherwise int.Parse throws before any query runs.
            SelectedId = Request["pid"];
            MC = BC.GetModel(int.Parse(SelectedId));
            string fhcode = MC.fhcode;
            string ddcode = MC.ddcode;
            // The NOT EXISTS subquery removes each ddbmx line whose pmbm already has a non-deleted
            // ddfhbmx row under this delivery's fhcode, so only products not yet shipped on this
            // note remain.
            GridView1.DataSource = Maticsoft.DBUtility.DbHelperMySQL.Query("SELECT t1.* FROM ddbmx t1 WHERE t1.ddcode = @ddcode and t1.isdel=0 and NOT EXISTS (SELECT 1 FROM ddfhbmx t2 WHERE t2.fhcode = @fhcode and t2.pmbm = t1.pmbm and t2.isdel=0)", new MySqlConnector.MySqlParameter("@ddcode", ddcode), new MySqlConnector.MySqlParameter("@fhcode", fhcode));

            GridView1.DataBind();
        }

        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            MyDataBind(e.NewPageIndex);
        }

        /// <summary>
        /// Returns the constant "0" whatever the row; GetshulByZl below does the same.
        /// </summary>
        public string GetshulByLx()
        {
            string the_str = "";
            the_str = "0";
            return the_str;
        }

        public string GetshulByZl()
        {
            string the_str = "";
            the_str = "0";
            return the_str;
        }

        /// <summary>
        /// Returns the first matching product's meijianzhongl with four decimals, so 1.5 gives
        /// "1.5000". It returns "0.0000" when no product has this code.
        /// </summary>
        public string GetWeightByProductCode(string pmbm)
        {
            double the_zhongl = 0;
            List<Maticsoft.Model.Product> products = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = @pmbm", new MySqlParameter("@pmbm", pmbm));
            if (products.Count > 0)
            {
                the_zhongl = products[0].meijianzhongl;
            }
            return the_zhongl.ToString("0.0000");
        }

        /// <summary>
        /// Returns the first matching product's pinjism, or "" when no product has this code.
        /// </summary>
        public string GetGradeByProductCode(string pmbm)
        {
            string the_datas = "";
            List<Maticsoft.Model.Product> products = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = @pmbm", new MySqlParameter("@pmbm", pmbm));
            if (products.Count > 0)
            {
                the_datas = products[0].pinjism;
            }
            return the_datas;
        }
    }
}
