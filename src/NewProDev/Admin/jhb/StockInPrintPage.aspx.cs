/*
 * Builds a printable stock-in voucher for one purchase record chosen by the "id" query value.
 * EditBind loads the purchase and resolves its warehouse and supplier ids into display fields. It
 * then binds the record's non-deleted detail lines to the repeater. The total methods each reload
 * the same purchase and details on their own and return formatted sums.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Common;
using Maticsoft.Model;

namespace Maticsoft.NewProDev.Admin.jhb
{
    public class StockInPrintPage : System.Web.UI.Page
    {
        Maticsoft.Model.Purchase MC = new Model.Purchase();
        Model.Product PMMC = new Model.Product();
        Model.Customer LSMC = new Model.Customer();
        Model.PurchaseDetail MXMC = new Model.PurchaseDetail();
        Model.Warehouse KFMC = new Model.Warehouse();
        BLL.Purchase BC = new BLL.Purchase();
        BLL.ProductService PMBC = new BLL.ProductService();
        BLL.CustomerService LSBC = new BLL.CustomerService();
        BLL.PurchaseDetailService MXBC = new BLL.PurchaseDetailService();
        BLL.WarehouseService KFBC = new BLL.WarehouseService();
        /// <summary>
        /// Filled by EditBind for display: warehouse name, the purchase code, supplier short name
        /// and supplier phone.
        /// </summary>
        public string WarehouseName;
        public string jhcode;
        public string PurchaseSite;
        public string ContactPhone;
        public string RecordId;
        protected HtmlForm form1;
        protected Repeater repeater;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                EditBind();
            }
        }

        /// <summary>
        /// The check reads Request["id"] from any request collection, but the parse reads only the
        /// query string, so the id has to arrive in the URL. The stored kfmc and jhdw values must
        /// be numeric ids, because both go through int.Parse.
        /// </summary>
        private void EditBind()
        {
            if (!(string.IsNullOrEmpty(Request["id"])))
            {
                MC = BC.GetModel(int.Parse(Request.QueryString["id"]));
                jhcode = MC.jhcode;

                KFMC = KFBC.GetModel(int.Parse(MC.kfmc));
                WarehouseName = KFMC.kfmc;
                LSMC = LSBC.GetModel(int.Parse(MC.jhdw));
                PurchaseSite = LSMC.khjc;
                ContactPhone = LSMC.lxdh;
                // Detail lines are matched on the purchase code and exclude soft-deleted rows; the
                // call passes 100 as its size argument.
                List<Maticsoft.Model.PurchaseDetail> mx = MXBC.GetPageList(100, 1, "id", true, "jhcode = '" + MC.jhcode + "' and isdel=0");
                repeater.DataSource = mx;
                repeater.DataBind();
            }
        }


        /// <summary>
        /// Sums meijshul over up to 10000 non-deleted detail lines of the purchase, formatted to
        /// two decimals. It returns "0.00" when there are no lines and "" when no id is given.
        /// </summary>
        public string Getshul()
        {
            string the_str = "";
            if (!(string.IsNullOrEmpty(Request["id"])))
            {
                string id = Request.QueryString["id"];
                MC = BC.GetModel(int.Parse(id));
                jhcode = MC.jhcode;
                double the_shul = 0;
                List<Maticsoft.Model.PurchaseDetail> mx = MXBC.GetPageList(10000, 1, "id", true, "jhcode = '" + MC.jhcode + "' and isdel=0");
                if (mx.Count > 0)
                {
                    foreach (Maticsoft.Model.PurchaseDetail a in mx)
                    {
                        the_shul = the_shul + a.meijshul;
                    }

                }
                the_str = the_shul.ToString("0.00");
            }
            return the_str;
        }

        /// <summary>
        /// Same as Getshul but sums zhongl and formats to four decimals.
        /// </summary>
        public string Getzhongl()
        {
            string the_str = "";
            if (!(string.IsNullOrEmpty(Request["id"])))
            {
                string id = Request.QueryString["id"];
                MC = BC.GetModel(int.Parse(id));
                jhcode = MC.jhcode;
                double the_zhongl = 0;
                List<Maticsoft.Model.PurchaseDetail> mx = MXBC.GetPageList(10000, 1, "id", true, "jhcode = '" + MC.jhcode + "' and isdel=0");
                if (mx.Count > 0)
                {
                    foreach (Maticsoft.Model.PurchaseDetail a in mx)
                    {
                        the_zhongl = the_zhongl + a.zhongl;
                    }

                }
                the_str = the_zhongl.ToString("0.0000");
            }
            return the_str;
        }

        /// <summary>
        /// Sums unit price times quantity over the lines. For example, lines (2.5 × 4) and (1 × 3)
        /// give 13, printed as "13.0000".
        /// </summary>
        public string Getheji()
        {
            string the_str = "";
            if (!(string.IsNullOrEmpty(Request["id"])))
            {
                string id = Request.QueryString["id"];
                MC = BC.GetModel(int.Parse(id));
                jhcode = MC.jhcode;
                double the_heji = 0;
                List<Maticsoft.Model.PurchaseDetail> mx = MXBC.GetPageList(10000, 1, "id", true, "jhcode = '" + MC.jhcode + "' and isdel=0");
                if (mx.Count > 0)
                {
                    foreach (Maticsoft.Model.PurchaseDetail a in mx)
                    {
                        the_heji = the_heji + a.danjia * a.yuanfa;
                    }

                }
                the_str = the_heji.ToString("0.0000");
            }
            return the_str;
        }

        /// <summary>
        /// Runs per repeater row: it reads the row's pmbm and returns the first matching product's
        /// pinjism, or "" when none match.
        /// </summary>
        public string Getpinji()
        {
            string the_datas = "";
            string pmbm = this.Eval("pmbm").ToString();
            List<Maticsoft.Model.Product> pmlist = PMBC.GetPageList(1, 1, "id", true, "pmbm = '" + pmbm + "'");
            if (pmlist.Count > 0)
            {
                the_datas = pmlist[0].pinjism;
            }
            return the_datas;
        }
    }
}
