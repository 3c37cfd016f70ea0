/*
 * Lists the detail rows of one delivery, picked by the fhcode request value, whose zhongl is
 * greater than yzzhongl and which are not marked deleted, twenty to a page in a grid. Page_Load
 * binds page 1 only on the first request, and the pager's page-change handler rebinds with the
 * requested page index. getyzhongl and getchandi read the current row's pmbm through Eval, so they
 * work only while a row is being bound; each looks up the matching product and returns one of its
 * fields.
 */
using CNVP.Framework.Helper;
using Maticsoft.BLL;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using Wuqi.Webdiyer;
using MySqlConnector;

namespace Maticsoft.NewProDev.Admin.wlfh
{
    public partial class pmselct : System.Web.UI.Page
    {
        Maticsoft.Model.DeliveryDetail MC = new Maticsoft.Model.DeliveryDetail();
        Maticsoft.Model.Product PMMC = new Maticsoft.Model.Product();
        Maticsoft.Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();
        Maticsoft.Model.ContractAttachment HTMC = new Maticsoft.Model.ContractAttachment();
        Maticsoft.BLL.DeliveryDetail BC = new DeliveryDetail();
        Maticsoft.BLL.ProductService PMBC = new Maticsoft.BLL.ProductService();
        Maticsoft.BLL.CheckoutBll CKBC = new Maticsoft.BLL.CheckoutBll();
        Maticsoft.BLL.ContractAttachment HTBC = new Maticsoft.BLL.ContractAttachment();
        /// <summary>
        /// 搜索条件
        /// </summary>
        public string userid, username;
        /// <summary>
        /// Kept in ViewState under the key UseThingsTiaoJian so it survives postbacks; the getter
        /// returns an empty string when nothing has been stored.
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
                TiaoJian = "";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    this.TiaoJian = Server.UrlDecode(Request.QueryString["TiaoJian"]);
                }
                this.MyDataBind(1);
            }
        }
        public void MyDataBind(int pidx)
        {
            // Single quotes in fhcode are doubled before the value goes inside the quoted literal.
            // A missing fhcode becomes an empty string, so the filter then matches only rows whose
            // fhcode is empty.
            List<Maticsoft.Model.DeliveryDetail> biao = BC.GetPageList(20, pidx, "id", false, "fhcode='" + (Request["fhcode"] ?? "").Replace("'", "''") + "' and zhongl>yzzhongl and isdel=0");
            GridView1.DataSource = biao;
            GridView1.DataBind();
        }
        protected void AspNetPager1_PageChanging(object src, PageChangingEventArgs e)
        {
            this.MyDataBind(e.NewPageIndex);
        }

        public string getyzhongl()
        {
            string weight = "";
            string pmbm = this.Eval("pmbm").ToString();
            // Asks for one row on page one, with pmbm passed as a parameter.
            List<Maticsoft.Model.Product> products = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = @pmbm", new MySqlParameter("@pmbm", pmbm));
            if (products.Count > 0)
            {
                // Four decimal places, so 2.5 becomes 2.5000; with no matching product the column
                // stays empty.
                weight = products[0].meijianzhongl.ToString("0.0000");
            }
            return weight;
        }
        public string getchandi()
        {
            string chandi = "";
            string pmbm = this.Eval("pmbm").ToString();
            // Same one-row lookup as getyzhongl; returns chandi of the first match, or an empty
            // string when there is none.
            List<Maticsoft.Model.Product> products = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = @pmbm", new MySqlParameter("@pmbm", pmbm));
            if (products.Count > 0)
            {
                chandi = products[0].chandi;
            }
            return chandi;
        }
    }
}
