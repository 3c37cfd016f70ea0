/*
 * Shows a 20-row page of products in GridView1 and lets the user narrow it by keyword. The filter
 * lives in ViewState through TiaoJian, so Page_Load, the pager handler and the search button all
 * share one condition, and MyDataBind reads it for whatever page is asked for. First load takes
 * the filter from the query string and binds page 1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Common;
using Wuqi.Webdiyer;

namespace Maticsoft.NewProDev.Admin.pypk
{
    public partial class pmselct : System.Web.UI.Page
    {
        #region 实例化
        //公用变量
        Maticsoft.Model.Product MC = new Maticsoft.Model.Product();
        Maticsoft.Model.PurchaseDetail JHMC = new Maticsoft.Model.PurchaseDetail();
        Maticsoft.Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();
        Maticsoft.Model.ContractAttachment HTMC = new Maticsoft.Model.ContractAttachment();
        Maticsoft.BLL.ProductService BC = new Maticsoft.BLL.ProductService();
        Maticsoft.BLL.PurchaseDetailService JHBC = new Maticsoft.BLL.PurchaseDetailService();
        Maticsoft.BLL.CheckoutBll CKBC = new Maticsoft.BLL.CheckoutBll();
        Maticsoft.BLL.ContractAttachment HTBC = new Maticsoft.BLL.ContractAttachment();

        public string userid;
        public string username;
        #endregion

        #region 查询-未导入
        /// <summary>
        /// 查询条件
        /// </summary>        
        public string TiaoJian
        {
            get
            {
                // ViewState keeps the condition across postbacks; before anything is stored the
                // getter returns an empty string, never null.
                if (ViewState["UseThingsTiaoJian"] == null)
                {
                    return "";
                }
                else
                {
                    return ViewState["UseThingsTiaoJian"].ToString();
                }
            }
            set { ViewState["UseThingsTiaoJian"] = value; }
        }
        #endregion

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //查询条件
                TiaoJian = "";
                // The URL-decoded value goes to BC.SafeWhere together with the current empty
                // condition, and its result becomes the stored filter.
                if (Request.QueryString["TiaoJian"] != null)
                {
                    //查询条件
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                MyDataBind(1);
            }
        }
        #endregion

        #region 列表绑定数据
        /// <summary>
        /// 列表绑定数据
        /// </summary>
        /// <param name="pidx">页码索引</param>
        public void MyDataBind(int pidx)
        {
            // Fetches page pidx of 20 rows, keyed on id, under the stored condition; the grid is
            // rebound from that list on every call.
            System.Collections.Generic.List<Maticsoft.Model.Product> l = BC.GetPageList(20, pidx, "id", false, TiaoJian);

            GridView1.DataSource = l;
            GridView1.DataBind();
        }
        #endregion

        protected void AspNetPager1_PageChanging(object src, PageChangingEventArgs e)
        {
            MyDataBind(e.NewPageIndex);
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Each search restarts from the isdel=0 base, so an earlier keyword never stacks with
            // a new one.
            TiaoJian = "isdel=0 ";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                // Doubling single quotes keeps the keyword inside its literals, e.g. a'b becomes
                // a''b; the one keyword is matched against four columns joined by or.
                string keyword = TextBox2.Text.Replace("'", "''");
                TiaoJian = TiaoJian + " and (pmmc like '%" + keyword
                                     + "%' or pymc like '%" + keyword
                                     + "%' or guige like '%" + keyword
                                     + "%' or caizhi like '%" + keyword + "%')";
                // Only a non-empty keyword rebinds page 1; an empty box resets the stored
                // condition but leaves the shown rows until the next bind.
                System.Collections.Generic.List<Maticsoft.Model.Product> l = BC.GetPageList(20, 1, "id", false, TiaoJian);

                GridView1.DataSource = l;
                GridView1.DataBind();
            }
        }
    }
}
