/*
 * Fills a print sheet for one ckb record chosen by the id request value. EditAction copies header
 * values into public string fields and binds up to 100 non-deleted detail lines with the same
 * ckcode to the repeater. Getshul, Getzhongl and Getheji each reload the record and sum up to
 * 10000 such lines on their own, returning "" when there is no id, so they do not rely on
 * EditAction having run.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

namespace Maticsoft.NewProDev.Admin.ckb
{
    public partial class PrintSheetPage : System.Web.UI.Page
    {
        #region 初始化定义
        Maticsoft.Model.ckb MC = new Maticsoft.Model.ckb();
        Maticsoft.Model.Customer LSMC = new Maticsoft.Model.Customer();
        Maticsoft.Model.CheckoutModel MXMC = new Maticsoft.Model.CheckoutModel();
        Maticsoft.Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();
        Maticsoft.BLL.ckb BC = new Maticsoft.BLL.ckb();
        Maticsoft.BLL.CustomerService LSBC = new Maticsoft.BLL.CustomerService();
        Maticsoft.BLL.CheckoutBll MXBC = new Maticsoft.BLL.CheckoutBll();
        Maticsoft.BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        #endregion
        public string PrintDate;
        public string ckcode;
        public string UnitName;
        public string CustomerType;
        public string ycode;
        public string Remark;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // Without an id nothing is loaded, and the header fields stay null.
                if (!string.IsNullOrEmpty(Request["id"]))
                {
                    EditAction();
                }

            }
        }
        //编辑时赋值
        public void EditAction()
        {
            MC = BC.GetModel(int.Parse(Request["id"]));
            // The customer is found by parsing thdw as an int id, so a non-numeric thdw makes
            // int.Parse throw.
            LSMC = LSBC.GetModel(int.Parse(MC.thdw));
            CustomerType = LSMC.sxlx;
            UnitName = MC.thdwmc;
            ycode=MC.ycode;
            Remark = MC.bz;
            // Keeps the date only, with no time.
            PrintDate = MC.kpdate.ToString("yyyy-MM-dd");
            ckcode =MC.ckcode;
            List<Maticsoft.Model.CheckoutModel> mxlist = MXBC.GetPageList(100, 1, "id", true, "ckcode = '"+MC.ckcode+"' and isdel=0");
            this.repeater.DataSource = mxlist;
            this.repeater.DataBind();
           
        }
        /// <summary>
        /// 计算总数量
        /// </summary>
        /// <returns></returns>
        public string Getshul()
        {
            string shul = "";
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                // The id parsed here is read from the query string, so the totals need id to
                // arrive there.
                string id = Request.QueryString["id"];
                MC = BC.GetModel(int.Parse(id));
                ckcode = MC.ckcode;
                double slheji = 0;
                List<Maticsoft.Model.CheckoutModel> slist = MXBC.GetPageList(10000, 1, "id", true, "ckcode = '" + MC.ckcode + "' and isdel=0");
                if (slist.Count > 0)
                {
                    foreach (var v in slist)
                    {
                        // The three sum methods share this pattern and differ only in the field
                        // summed and the format; for example, shul values 1.5 and 2 give "3.50".
                        slheji = slheji + v.shul;
                    }
                }
                shul = slheji.ToString("0.00");
            }
            return shul;
        }
        /// <summary>
        /// 计算总重量
        /// </summary>
        /// <returns></returns>
        public string Getzhongl()
        {
            string zhongl = "";
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                string id = Request.QueryString["id"];
                MC = BC.GetModel(int.Parse(id));
                ckcode = MC.ckcode;
                double zhonglheji = 0;
                List<Maticsoft.Model.CheckoutModel> slist = MXBC.GetPageList(10000, 1, "id", true, "ckcode = '" + MC.ckcode + "' and isdel=0");
                if (slist.Count > 0)
                {
                    foreach (var v in slist)
                    {
                        // xsdw values are summed and shown with four decimals, so 0.125 and 0.5
                        // give "0.6250".
                        zhonglheji = zhonglheji + v.xsdw;
                    }
                }
                zhongl = zhonglheji.ToString("0.0000");
            }
            return zhongl;
        }
        /// <summary>
        /// 计算总价
        /// </summary>
        /// <returns></returns>
        public string Getheji()
        {
            string pjheji = "";
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                string id = Request.QueryString["id"];
                MC = BC.GetModel(int.Parse(id));
                ckcode = MC.ckcode;
                double jineheji = 0;
                List<Maticsoft.Model.CheckoutModel> slist = MXBC.GetPageList(10000, 1, "id", true, "ckcode = '" + MC.ckcode + "' and isdel=0");
                if (slist.Count > 0)
                {
                    foreach (var v in slist)
                    {
                        // hjje amounts of 10.5 and 4.25 give "14.75".
                        jineheji = jineheji + v.hjje;

                    }
                }
                pjheji = jineheji.ToString("0.00");
            }
            return pjheji;
        }
    }
}
