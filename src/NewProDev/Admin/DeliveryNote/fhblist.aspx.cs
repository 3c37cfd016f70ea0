/*
 * Lists orders, 20 per page, so that a user can pick one to allocate for shipment. The filter is
 * kept in ViewState under TiaoJian, so the pager and the search button both query with the same
 * condition. It starts as isdel=0. A query-string condition can narrow it, and a keyword and a
 * warehouse search replaces it. The public row helpers are called from grid templates: each uses
 * Eval on the current row to turn stored ids and codes into display names, or to build the action
 * links.
 */
namespace Maticsoft.NewProDev.Admin.DeliveryNote
{
    using Maticsoft.BLL;
    using Maticsoft.Model;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Wuqi.Webdiyer;

    public class fhblist : Page
    {
        #region Private Fields
        Maticsoft.Model.Order MC = new Maticsoft.Model.Order();
        Warehouse KFMC = new Warehouse();
        Customer KHMC = new Customer();
        SalesDept XSMC = new SalesDept();
        PaymentMethod FSMC = new PaymentMethod();
        Maticsoft.BLL.Order BC = new Maticsoft.BLL.Order();
        WarehouseService KFBC = new WarehouseService();
        CustomerService KHBC = new CustomerService();
        SalesDeptService XSBC = new SalesDeptService();
        PaymentMethodService FSBC = new PaymentMethodService();
        #endregion

        #region Public Fields
        public string userid;
        public string username;
        #endregion

        #region Protected Controls
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm MainForm;
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList2;
        protected global::System.Web.UI.WebControls.Button btnSaveClass;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
        #endregion

        #region Properties

        /// <summary>
        /// 获取或设置搜索条件
        /// </summary>
        public string TiaoJian
        {
            get
            {
                if (this.ViewState["UseThingsTiaoJian"] == null)
                {
                    return "";
                }
                else
                {
                    return this.ViewState["UseThingsTiaoJian"].ToString();
                }
            }
            set
            {
                this.ViewState["UseThingsTiaoJian"] = value;
            }
        }

        #endregion

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The default condition shows only orders that are not deleted. A decoded
                // query-string condition goes through BC.SafeWhere together with that default, and
                // the result becomes the filter.
                this.TiaoJian = "isdel=0";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    this.TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }

                DropLoadSet2();
                MyDataBind(1);
            }
        }
        #endregion

        /// <summary>
        /// An empty thd yields an empty name. The count check makes sure GetModel runs only for an
        /// id that exists, at the cost of two queries per row.
        /// </summary>
        public string Getthd()
        {
            string outval = this.Eval("thd").ToString();
            string name = "";
            if (outval != "" && KFBC.GetCount("id=" + outval) > 0)
            {
                KFMC = KFBC.GetModel(int.Parse(outval));
                name = KFMC.kfmc;
            }
            return name;
        }
        /// <summary>
        /// Same lookup pattern as Getthd: the thdw id is turned into the customer's short name
        /// khjc.
        /// </summary>
        public string GetCustomerShortName()
        {
            string outval = this.Eval("thdw").ToString();
            string name = "";
            if (outval != "" && KHBC.GetCount("id=" + outval) > 0)
            {
                KHMC = KHBC.GetModel(int.Parse(outval));
                name = KHMC.khjc;
            }
            return name;
        }
        /// <summary>
        /// Turns the xsd id into the sales department's xsbm, or returns an empty string when the
        /// id is empty or unknown.
        /// </summary>
        public string GetSalesmanCodeForShipment()
        {
            string outval = this.Eval("xsd").ToString();
            string name = "";
            if (outval != "" && XSBC.GetCount("id=" + outval) > 0)
            {
                XSMC = XSBC.GetModel(int.Parse(outval));
                name = XSMC.xsbm;
            }
            return name;
        }
        /// <summary>
        /// 获取付款方式
        /// </summary>
        /// <returns>返回名称</returns>
        public string GetPaymentMethodName()
        {
            // Turns the fkfs id into the payment-method name fkfsm, with the same empty and
            // unknown handling.
            string outval = this.Eval("fkfs").ToString();
            string name = "";
            if (outval != "" && FSBC.GetCount("id=" + outval) > 0)
            {
                FSMC = FSBC.GetModel(int.Parse(outval));
                name = FSMC.fkfsm;
            }
            return name;
        }
        public string Getthfs()
        {
            string jhlx = "";
            string outval = this.Eval("tihfs").ToString();

            // Codes "1" to "10" map to pickup-method labels. Any other value, including an empty
            // one, gives an empty string.
            if (outval == "1")
            {
                jhlx = "GC自提";
            }
            else if (outval == "2")
            {
                jhlx = "KH自提";
            }
            else if (outval == "3")
            {
                jhlx = "直发";


            }
            else if (outval == "4")
            {
                jhlx = "直发工地";
            }
            else if (outval == "5")
            {
                jhlx = "自提工地";
            }
            else if (outval == "6")
            {
                jhlx = "划库销售";

            }
            else if (outval == "7")
            {
                jhlx = "布库";
            }
            else if (outval == "8")
            {
                jhlx = "回炉";
            }
            else if (outval == "9")
            {
                jhlx = "划库";
            }
            else if (outval == "10")
            {
                jhlx = "其他";
            }
            return jhlx;
        }
        public void MyDataBind(int pidx)
        {
            // The record count and the page use the same filter, so the pager's page total matches
            // the rows shown. pidx is the page number requested from GetPageList, and each page
            // holds 20 rows.
            this.AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            List<Maticsoft.Model.Order> orders = BC.GetPageList(20, pidx, "id", false, TiaoJian);
            GridView1.DataSource = orders;
            GridView1.DataBind();
        }
        protected void AspNetPager1_PageChanging(object src, PageChangingEventArgs e)
        {
            // Rebinds with the page the pager is moving to. The filter comes from ViewState, so
            // the current search is kept.
            MyDataBind(e.NewPageIndex);
        }
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // On mouseover the row saves its current background in the script variable c.
                    // On mouseout it restores it, so alternating row colours come back.
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }
        /// <summary>
        /// 获取操作
        /// </summary>
        /// <returns>返回操作</returns>
        public string BuildActionLinks()
        {
            string id = this.Eval("id").ToString();
            string links = "";

            // Counts all orders under the current filter, not just this row. While a row is being
            // bound, that count normally includes the row itself.
            if (BC.GetCount(TiaoJian) > 0)
            {
                // Each row links to fhbedit.aspx in edit mode. It also gets a checkbox named
                // ppdelid that carries the order id for client-side bulk selection.
                links = links + "<a href='fhbedit.aspx?id=" + id + "&edit=edit'>分货</a>&nbsp;&nbsp;";
                links = links + "<input type='checkbox' name='ppdelid' value=" + id + " onClick=\"checkItem(this, 'blogall')\">";
            }
            else
            {
                links = "还没有信息！";
            }
            return links;
        }

        #region DropLoadSet
        /// <summary>
        /// 加载库房
        /// </summary>
        public void DropLoadSet2()
        {
            DropDownList2.DataTextField = "kfmc";
            DropDownList2.DataValueField = "id";
            DropDownList2.DataSource = GetWarehouses();
            DropDownList2.DataBind();
            // The placeholder is added after the warehouses and selected, so an empty
            // SelectedValue means "no warehouse filter" in the search handler.
            ListItem li = new ListItem();
            li.Text = "请选择";
            li.Value = "";
            DropDownList2.Items.Add(li);
            DropDownList2.SelectedIndex = DropDownList2.Items.Count - 1;
        }

        public static List<Warehouse> GetWarehouses()
        {
            Maticsoft.BLL.WarehouseService bll = new Maticsoft.BLL.WarehouseService();
            List<Maticsoft.Model.Warehouse> ls = new List<Maticsoft.Model.Warehouse>();
            // Takes the first 100 warehouses in id order and copies them into a new list.
            List<Maticsoft.Model.Warehouse> mlist = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.Warehouse mx in mlist)
            {
                ls.Add(mx);
            }
            return ls;
        }
        #endregion

        #region 搜索
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            // Search rebuilds the filter from scratch, so any condition from the query string is
            // dropped. Single quotes are doubled, for example A'B becomes A''B. The keyword is
            // matched against the customer name, the order code and the contract code.
            TiaoJian = "isdel =0 ";
            if (!string.IsNullOrEmpty(this.TextBox2.Text))
            {
                string keyword = TextBox2.Text.Replace("'", "''");
                TiaoJian = TiaoJian + " and (thdwmc like '%" + keyword + "%' or ddcode like '%" + keyword + "%' or htcode like '%" + keyword + "%')";
            }
            if (!string.IsNullOrEmpty(this.DropDownList2.SelectedValue))
            {
                TiaoJian = TiaoJian + " and thd = '" + DropDownList2.SelectedValue.Replace("'", "''") + "'";
            }
            this.AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            // Binds page 1 of the new result, 20 rows per page, and resets the pager's record
            // count.
            List<Maticsoft.Model.Order> orders = BC.GetPageList(20, 1, "id", false, TiaoJian);
            GridView1.DataSource = orders;
            GridView1.DataBind();
        }
        #endregion

        #region Cptype
        /// <summary>
        /// 获取方法
        /// </summary>
        /// <returns>返回方法</returns>
        public string Cptype()
        {
            // Returns an empty string for every row.
            string id = this.Eval("id").ToString();
            string ishw = "";
            return ishw;
        }
        #endregion


    }
}
