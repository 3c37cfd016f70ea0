/*
 * Lists INJ_NewsInfo rows forty per page, ordered by NewsID, for the customer id taken from the
 * first comma-separated part of the thdwmc request value. The filter is kept in ViewState as
 * TiaoJian. The first load may combine it with a query-string condition through BC.SafeWhere, and
 * the search button rebuilds it with an htbh keyword.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using Maticsoft.BLL;
using Maticsoft.Model;

namespace Maticsoft.NewProDev.Admin.ckb {
    public partial class htselect : System.Web.UI.Page {
        protected void Page_Load(object sender , EventArgs e) {
            // 调取后台数据库
            if (!IsPostBack) {
                // thdwmc must be present, since Split is called on it directly. If its first part
                // is not an integer, TryParse leaves khid at 0 and the filter becomes khid = 0.
                string[] thdw = Request["thdwmc"].Split(',');
                int khid;
                int.TryParse(thdw[0], out khid);
                TiaoJian = "khid = " + khid;

                //当客户从一个页面跳转到当前页面时，转入一个搜索条件
                if (Request.QueryString["TiaoJian"] != null)
                {
                    //URL编码和解码UrlEncode和UrlDecode
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                //绑定列表
                MyDataBind(1);
            }
        }

        #region 初始化定义
        Maticsoft.Model.INJ_NewsInfo MC = new Maticsoft.Model.INJ_NewsInfo();
        Maticsoft.Model.PurchaseDetail JHMC = new Maticsoft.Model.PurchaseDetail();
        Maticsoft.Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();
        Maticsoft.Model.ContractAttachment HTMC = new Maticsoft.Model.ContractAttachment();
        Maticsoft.BLL.INJ_NewsInfo BC = new Maticsoft.BLL.INJ_NewsInfo();
        Maticsoft.BLL.PurchaseDetailService JHBC = new Maticsoft.BLL.PurchaseDetailService();
        Maticsoft.BLL.CheckoutBll CKBC = new Maticsoft.BLL.CheckoutBll();
        Maticsoft.BLL.ContractAttachment HTBC = new Maticsoft.BLL.ContractAttachment();

        //搜索条件
        public String TiaoJian {
            // ViewState keeps the filter across postbacks; before it is set it reads as "".
            get {
                if (ViewState["UseThingsTiaoJian"] == null)
                    return "";
                else
                    return ViewState["UseThingsTiaoJian"].ToString();
            }

            set {
                ViewState["UseThingsTiaoJian"] = value;
            }
        }

        #endregion

        //绑定列表
        public void MyDataBind(int pidx) {
            //调用自定义存储过程，实现分页
            List<Maticsoft.Model.INJ_NewsInfo> contracts = BC.GetPageList(40, pidx, "NewsID", true, TiaoJian);
            //绑定数据源
            GridView1.DataSource = contracts;
            GridView1.DataBind();
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e) {
            int khid;
            int.TryParse(Request["thdwmc"].Split(',')[0], out khid);
            // The condition is rebuilt from the customer id and the keyword with its quotes
            // doubled, so a query-string condition from the first load no longer applies. An empty
            // box gives like '%%', which matches every non-null htbh.
            TiaoJian = "khid = " + khid + " and htbh like '%" + TextBox2.Text.Replace("'", "''") + "%'";
            MyDataBind(1);
        }
    }
}
