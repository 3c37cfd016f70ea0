/*
 * Lists items to pick from in one of two modes, chosen by the cklx request value. With "0" or "2"
 * it shows Inventory rows whose kfmc equals the thd request value; with any other value it shows
 * Product rows. The filter is kept in ViewState as TiaoJian, and the pager and search button read
 * cklx again on each request to pick the mode. The Get* methods supply quantity, weight, grade and
 * price for display, either from the current bound row through Eval or from a product code passed
 * in.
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

namespace Maticsoft.NewProDev.Admin.ckb
{
    public partial class pmselct : System.Web.UI.Page
    {
        #region 初始化定义
        Maticsoft.Model.Inventory MC = new Maticsoft.Model.Inventory();
        Maticsoft.Model.Product WHMC = new Maticsoft.Model.Product();
        Maticsoft.Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();
        Maticsoft.Model.ContractAttachment HTMC = new Maticsoft.Model.ContractAttachment();
        Maticsoft.BLL.InventoryBll BC = new Maticsoft.BLL.InventoryBll();
        Maticsoft.BLL.ProductService WHBC = new Maticsoft.BLL.ProductService();
        Maticsoft.BLL.CheckoutBll CKBC = new Maticsoft.BLL.CheckoutBll();
        Maticsoft.BLL.ContractAttachment HTBC = new Maticsoft.BLL.ContractAttachment();
        #endregion

        public string userid;
        public string username;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string cklx = Request["cklx"];
                string thd = Request["thd"];
                // Quotes in thd are doubled, and a missing thd becomes an empty string, giving
                // kfmc = ''.
                TiaoJian = "kfmc = '" + (thd ?? "").Replace("'", "''") + "' ";
                //当客户从一个页面跳转到当前页面时，转入一个搜索条件
                if (Request.QueryString["TiaoJian"] != null)
                {
                    //URL编码和解码UrlEncode和UrlDecode
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                //绑定列表
                if (cklx == "0" || cklx=="2")
                {
                    // Inventory mode pages with the stored filter.
                    MyDataBind(1);
                }
                else
                {
                    MyDataBind1(1);
                }

            }
        }
        //搜索条件
        public String TiaoJian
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

        //绑定列表
        public void MyDataBind(int pidx)
//绑定数据
        {
            //调用自定义存储过程，实现分页
            List<Maticsoft.Model.Inventory> kcblist = BC.GetPageList(40, pidx, "id", false, TiaoJian);
            //绑定数据源
            GridView1.DataSource = kcblist;
            GridView1.DataBind();
        }
        //绑定列表
        public void MyDataBind1(int pidx)
        //绑定数据
        {
            // Product mode passes an empty condition rather than TiaoJian, so its pages list every
            // product whatever an earlier search set.
            List<Maticsoft.Model.Product> pmlist = WHBC.GetPageList(40, pidx, "id", false, "");
            GridView1.DataSource = pmlist;
            GridView1.DataBind();
        }
        /// <summary>
        /// 点击页码按钮转到指定的数据页
        /// </summary>
        /// <param name="src"></param>
        /// <param name="e"></param>
        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // The mode is read from the request again here, and the page size stays at 40.
            string cklx = Request["cklx"];
            if (cklx == "0" || cklx=="2")
            {
                MyDataBind(e.NewPageIndex);
            }
            else
            {
                MyDataBind1(e.NewPageIndex);
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            string cklx = Request["cklx"];
            // Searches bind page 1 with 20 rows, while the first bind and paging use 40.
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                string keyword = TextBox2.Text.Replace("'", "''");
                if (cklx == "0" || cklx=="2")
                {
                    // The inventory search keeps the kfmc restriction and matches the keyword in
                    // pmmc, pinji, guige or caizhi. For thd A and keyword ab this gives kfmc = 'A'
                    // and (pmmc like '%ab%' or pinji like '%ab%' or guige like '%ab%' or caizhi
                    // like '%ab%').
                    TiaoJian = "kfmc = '" + (Request["thd"] ?? "").Replace("'", "''") + "' " + " and (pmmc like '%" + keyword + "%' or pinji like '%" + keyword + "%' or guige like '%" + keyword + "%' or caizhi like '%" + keyword + "%')";
                    List<Maticsoft.Model.Inventory> kcblist = BC.GetPageList(20, 1, "id", false, TiaoJian);
                    GridView1.DataSource = kcblist;
                    GridView1.DataBind();
                }
                else
                {
                    // The product search starts from isdel=0 and matches the keyword in pmmc,
                    // pymc, guige or caizhi.
                    TiaoJian = "isdel=0 ";
                    TiaoJian = TiaoJian + " and (pmmc like '%" + keyword + "%' or pymc like '%" + keyword + "%' or guige like '%" + keyword + "%' or caizhi like '%" + keyword + "%')";
                    List<Maticsoft.Model.Product> pmlist = WHBC.GetPageList(20, 1, "id", false, TiaoJian);
                    GridView1.DataSource = pmlist;
                    GridView1.DataBind();
                }
            }
            else
            {
                if (cklx == "0" || cklx=="2")
                {
                    // With an empty box, inventory mode reuses whatever TiaoJian holds, so an
                    // earlier keyword condition stays in effect.
                    List<Maticsoft.Model.Inventory> kcblist = BC.GetPageList(20, 1, "id", false, TiaoJian);
                    GridView1.DataSource = kcblist;
                    GridView1.DataBind();
                }
                else
                {
                    // Product mode resets the condition to isdel=0.
                    TiaoJian = "isdel=0 ";
                    List<Maticsoft.Model.Product> pmlist = WHBC.GetPageList(20, 1, "id", false, TiaoJian);
                    GridView1.DataSource = pmlist;
                    GridView1.DataBind();
                }
            }

        }
        /// <summary>
        /// 计算不同的列表
        /// </summary>
        /// <returns></returns>
        public string GetshulByLx()
        {
            string cklx = Request["cklx"];
            string shul = "";
            if (cklx == "0" ||cklx=="2")
            {
                // Inventory mode reloads the Inventory record by the bound row's id and shows its
                // shul with two decimals; product mode shows "0".
                string id = this.Eval("id").ToString();
                MC = BC.GetModel(int.Parse(id));
                shul = MC.shul.ToString("0.00");
            }
            else
            {
                shul = "0";
            }
            return shul;
        }
        /// <summary>
        /// 计算不同的列表总重
        /// </summary>
        /// <returns></returns>
        public string GetshulByZl()
        {
            string cklx = Request["cklx"];
            string sjzl = "";
            if (cklx == "0" || cklx == "2")
            {
                string id = this.Eval("id").ToString();
                MC = BC.GetModel(int.Parse(id));
                // sjzl is shown with four decimals.
                sjzl = MC.sjzl.ToString("0.0000");
            }
            else
            {
                sjzl = "0";
            }
            return sjzl;
        }
        /// <summary>
        /// 计算添加的图纸厂品的重量
        /// </summary>
        /// <returns></returns>
        public string GetWeightByCode(string pmbm)
        {
            double zl = 0;
            // Takes meijianzhongl from the first product with this pmbm, or gives "0.0000" when
            // none matches.
            List<Maticsoft.Model.Product> pmlist = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + pmbm + "'");
            if (pmlist.Count > 0)
            {
                zl = pmlist[0].meijianzhongl;
            }

            return zl.ToString("0.0000");
        }
        /// <summary>
        /// 计算添加的图纸厂品的平均长
        /// </summary>
        /// <returns></returns>
        public string GetGradeByCode(string pmbm)
        {
            string pj = "";
            List<Maticsoft.Model.Product> pmlist = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + pmbm + "'");
            if (pmlist.Count > 0)
            {
                // Gives pinjism of the first matching product, or "" when none matches.
                pj = pmlist[0].pinjism;
            }

            return pj;
        }
        /// <summary>
        /// 计算物资信息的价格
        /// </summary>
        /// <returns></returns>
        public double GetSalesPrice()
        {
            double danj = 0;
            string jgsm = Request["jgsm"];
            string jgbcode = (Request["jgbcode"] ?? "").Replace("'", "''");
            string htcode = (Request["htcode"] ?? "").Replace("'", "''");
            // The price-book row must match jgbcode on rqbm and the bound row's pmmc, guige and
            // caizhi. If jgsm equals "网价", wj is used; any other value uses jsj.
            List<Maticsoft.Model.PriceBook> jglist = new Maticsoft.BLL.PriceBookService().GetPageList(1, 1, "ID", false, "rqbm='" + jgbcode + "' and  mc='" + this.Eval("pmmc").ToString() + "' and guige='"+this.Eval("guige").ToString()+ "' and caizhi ='" + this.Eval("caizhi").ToString() + "'");
            if (jglist.Count > 0)
            {
                if (jgsm == "网价")
                {
                    danj = jglist[0].wj;
                }
                else
                {
                    danj = jglist[0].jsj;
                }
            }
            // A contract line that matches htcode and the same three values overrides that price
            // when its dj text parses to a non-zero number. For example, a price-book price of
            // 4200 with dj "4150" gives 4150, dj "" or "0" keeps 4200, and with no match in either
            // source the result is 0.
            List<Maticsoft.Model.ContractAttachment> htlist = new Maticsoft.BLL.ContractAttachment().GetPageList(1, 1, "ID", false, "htbh='" + htcode + "' and  ggmc='" + this.Eval("pmmc").ToString() + "' and ggxh='" + this.Eval("guige").ToString() + "' and cz ='" + this.Eval("caizhi").ToString() + "'");
            if (htlist.Count > 0)
            {
                double htdj;
                if (double.TryParse(htlist[0].dj, out htdj) && htdj != 0)
                {
                    danj = htdj;
                }
            }   
            return danj;
        }
    }
}
