/*
 * Shows a filtered, unpaged list of outbound records in a repeater, keeping the filter condition
 * in view state. On the first request the list is limited to records dated today, the warehouse
 * and sales-department drop-downs are filled, and the repeater is bound. The search button
 * rebuilds the condition from the date range, text boxes and drop-downs, then rebinds. As the
 * repeater binds, the row helpers resolve stored ids and codes to names and labels, and GetTotal
 * adds up a named label across all bound items.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;
using Maticsoft.Common;
using System.Collections.Generic;

namespace Maticsoft.NewProDev.Admin.ckb
{
    public partial class cktjlist : System.Web.UI.Page
    {
        /// <summary>
        /// Scratch models, overwritten by each lookup helper.
        /// </summary>
        Maticsoft.Model.CheckoutModel MC = new Maticsoft.Model.CheckoutModel();
        Maticsoft.Model.Customer KHMC = new Maticsoft.Model.Customer();
        Maticsoft.Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();
        Maticsoft.Model.SalesDept XSMC = new Maticsoft.Model.SalesDept();
        Maticsoft.BLL.CheckoutBll BC = new Maticsoft.BLL.CheckoutBll();
        Maticsoft.BLL.CustomerService KHBC = new Maticsoft.BLL.CustomerService();
        Maticsoft.BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        Maticsoft.BLL.SalesDeptService XSBC = new Maticsoft.BLL.SalesDeptService();
		/// <summary>
		/// The filter condition, persisted in view state so it survives postbacks; it reads as
		/// empty until first set.
		/// </summary>
		public string TiaoJian
		{
			set
			{
				//存储在ViewState中的调查,它表示搜索项.
				this.ViewState["UseThingsTiaoJian"] = value;
			}
			get
			{
				if (this.ViewState["UseThingsTiaoJian"] == null)
                    return "";
				else
					return this.ViewState["UseThingsTiaoJian"].ToString();
			}
		}
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                #region 初始化
                TiaoJian = "isdel=0";
                // A query-string filter is URL-decoded and merged by SafeWhere with the default,
                // and the result replaces the filter.
                if (Request.QueryString["TiaoJian"] != null)
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);

                // Both date boxes default to today in yyyy-MM-dd form, so the initial range runs
                // from today 00:00:00 to today 23:59:59 and only today's records show.
                TextBox2.Text = DateTime.Now.ToString("yyyy-MM-dd");
                TextBox1.Text = DateTime.Now.ToString("yyyy-MM-dd");
                if (!string.IsNullOrEmpty(TextBox2.Text))
                {
                    TiaoJian = TiaoJian + " and ckdate >='" + TextBox2.Text + " 00:00:00'";
                }
                if (!string.IsNullOrEmpty(TextBox1.Text))
                {
                    TiaoJian = TiaoJian + " and ckdate <='" + TextBox1.Text + " 23:59:59'";
                }
                // The drop-downs are filled before the first bind so they render with their
                // placeholders selected.
                DropLoadSet2();
                DropLoadSet4();
                MyDataBind(1);
                #endregion
            }
        }
        #region 数据
        /// <summary>
        /// 数据列表
        /// </summary>
        public void MyDataBind(int pidx)
        {
            //绑定显示
            List<Maticsoft.Model.CheckoutModel> models = BC.GetPageList(20000, pidx, "id", false, TiaoJian);
            // The query above asks for one page of up to 20000 rows, so the whole filtered set is
            // bound at once; this page has no pager.
            repeater.DataSource = models;

            repeater.DataBind();
      
			
        }
        #endregion
        #region 绑定设置列表
        //设置查询条件
        public void DropLoadSet2()
        {
            //1.DataSourceID,2.DataTextField,3.DataValueField,
            DropDownList1.DataTextField = "kfmc";
            // The warehouse id is the item value, so the search can compare thd with it; kfmc is
            // the shown text.
            DropDownList1.DataValueField = "id";
            DropDownList1.DataSource = GetWarehouses();
            DropDownList1.DataBind();
            // The placeholder is added after binding, then selected; its empty value makes the
            // search skip the warehouse condition.
            ListItem newItem = new ListItem();//新建一个ListItem对象,即新增项
            newItem.Text = "请选择";
            newItem.Value = "";
            DropDownList1.Items.Add(newItem);
            DropDownList1.SelectedIndex = DropDownList1.Items.Count - 1;
        }
        /// <summary>
        /// Loads the first 100 warehouses, sorted by id, into a new list; any beyond 100 are not
        /// offered.
        /// </summary>
        public static List<Warehouse> GetWarehouses()
        {
            Maticsoft.BLL.WarehouseService BC = new Maticsoft.BLL.WarehouseService();
            List<Warehouse> list = new List<Warehouse>();
            List<Maticsoft.Model.Warehouse> models = BC.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.Warehouse model in models)
            {
                list.Add(model);
            }
            return list;
        }
        /// <summary>
        /// Returns an empty string when thdw is empty or no customer with that id is counted;
        /// otherwise returns the customer's khjc.
        /// </summary>
        public string GetCustomerName()
        {
            string thdw = "0";
            string khmc = "";
            thdw = Eval("thdw").ToString();
            if (!string.IsNullOrEmpty(thdw) && KHBC.GetCount("id=" + thdw) > 0)  //转库、盘点的出库行没有提货单位
            {
                KHMC = KHBC.GetModel(int.Parse(thdw));
                khmc = KHMC.khjc;
            }
            return khmc;
        }
        /// <summary>
        /// Takes the first eight characters of jgbcode, so ABCDEFGH12 gives ABCDEFGH. An empty code
        /// gives an empty string, but a non-empty code shorter than eight characters makes
        /// Substring throw.
        /// </summary>
        public string GetPriceDate()
        {
            string jgbrq = "0";
            string jgbrqmc = "";
            jgbrq = Eval("jgbcode").ToString();
            if (jgbrq != null && jgbrq != "")
            {
                jgbrqmc = jgbrq.Substring(0, 8);
            }
            return jgbrqmc;
        }
        /// <summary>
        /// Same 1 to 10 delivery-method mapping as the paged list; unknown codes give an empty
        /// string.
        /// </summary>
        public string Getthfs()
        {
            string tihfs = "";
            string jlzt = Eval("tihfs").ToString();

            if (jlzt == "1")
            {
                tihfs = "GC自提";
            }
            else if (jlzt == "2")
            {
                tihfs = "KH自提";
            }
            else if (jlzt == "3")
            {
                tihfs = "直发";
            }
            else if (jlzt == "4")
            {
                tihfs = "直发工地";
            }
            else if (jlzt == "5")
            {
                tihfs = "自提工地";
            }
            else if (jlzt == "6")
            {
                tihfs = "划库销售";
            }
            else if (jlzt == "7")
            {
                tihfs = "布库";
            }
            else if (jlzt == "8")
            {
                tihfs = "回炉";
            }
            else if (jlzt == "9")
            {
                tihfs = "划库";
            }
            else if (jlzt == "10")
            {
                tihfs = "其他";
            }
            return tihfs;
        }
        /// <summary>
        /// Returns the warehouse kfmc only when thd is non-empty and a warehouse with that id is
        /// counted; otherwise returns an empty string.
        /// </summary>
        public string GetWarehouseName()
        {
            string thd = "0";
            string kfmc = "";
            thd = Eval("thd").ToString();
            if (!string.IsNullOrEmpty(thd))
            {
                if (KFBC.GetCount("id=" + thd) > 0)
                {
                    KFMC = KFBC.GetModel(int.Parse(thd));
                    kfmc = KFMC.kfmc;
                }
            }
            return kfmc;
        }
        /// <summary>
        /// Maps thzt 0, 1 and 2 to not shipped, shipped and completed; any other value gives an
        /// empty string.
        /// </summary>
        public string Getthzt()
        {
            string html = "";
            string jlzt = Eval("thzt").ToString();
            if (jlzt == "0")
            {
                html = "未发货";
            }
            if (jlzt == "1")
            {
                html = "已发货";
            }
            else if (jlzt == "2")
            {
                html = "已完成";
            }
            return html;
        }
        /// <summary>
        /// Returns the department's xsbm, or an empty string when xsd is empty or matches no
        /// department.
        /// </summary>
        public string GetSalesName()
        {
            string xsd = Eval("xsd").ToString();
            string xsdmc = "";
            if (!string.IsNullOrEmpty(xsd))
            {
                if (XSBC.GetCount("id=" + xsd) > 0)
                {
                    XSMC = XSBC.GetModel(int.Parse(xsd));
                    xsdmc = XSMC.xsbm;
                }
            }
            return xsdmc;
        }
        /// <summary>
        /// Fills the sales-department filter with id values and xsbm text, then appends and selects
        /// an empty-valued placeholder.
        /// </summary>
        public void DropLoadSet4()
        {
            DropDownList6.DataTextField = "xsbm";
            DropDownList6.DataValueField = "id";
            DropDownList6.DataSource = GetSalesList();
            DropDownList6.DataBind();
            ListItem newItem = new ListItem();//新建一个ListItem对象,即新增项
            newItem.Text = "请选择";
            newItem.Value = "";
            DropDownList6.Items.Add(newItem);
            DropDownList6.SelectedIndex = DropDownList6.Items.Count - 1;
        }
        /// <summary>
        /// Loads the first 100 sales departments, sorted by id, into a new list.
        /// </summary>
        public static  List<SalesDept> GetSalesList()
        {
            Maticsoft.BLL.SalesDeptService BC = new Maticsoft.BLL.SalesDeptService();
            List<SalesDept> list = new List<SalesDept>();
            List<Maticsoft.Model.SalesDept> models = BC.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.SalesDept model in models)
            {
                list.Add(model);
            }
            return list;
        }
        #endregion

        /// <summary>
        /// Each search rebuilds the filter from scratch, so a query-string filter from the first
        /// load is dropped.
        /// </summary>
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            TiaoJian = "isdel=0";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                // Date text is quote-escaped and padded with start-of-day and end-of-day times,
                // which makes both ends of the range inclusive.
                TiaoJian = TiaoJian + " and ckdate >='" + TextBox2.Text.Replace("'", "''") + " 00:00:00'";
            }
            if (!string.IsNullOrEmpty(TextBox1.Text))
            {
                TiaoJian = TiaoJian + " and ckdate <='" + TextBox1.Text.Replace("'", "''") + " 23:59:59'";
            }
            if (!string.IsNullOrEmpty(TextBox3.Text))
            {
                // Text conditions double single quotes first, so A'B becomes thdwmc like '%A''B%'.
                // thdwmc, pmmc and guige match substrings, while danw must match exactly.
                TiaoJian = TiaoJian + " and thdwmc like '%" + TextBox3.Text.Replace("'", "''") + "%'";
            }
            // The drop-down placeholders have empty values, so leaving them selected adds no
            // condition.
            if (!string.IsNullOrEmpty(DropDownList6.SelectedValue))
            {
                TiaoJian = TiaoJian + " and xsd = '" + DropDownList6.SelectedValue.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(TextBox4.Text))
            {
                TiaoJian = TiaoJian + " and danw = '" + TextBox4.Text.Replace("'", "''") + "'"; 
            }
            if (!string.IsNullOrEmpty(DropDownList1.SelectedValue))
            {
                TiaoJian = TiaoJian + " and thd = '" + DropDownList1.SelectedValue.Replace("'", "''") + "'";  
            }
            if (!string.IsNullOrEmpty(TextBox5.Text))
            {
                TiaoJian = TiaoJian + " and pmmc like '%" + TextBox5.Text.Replace("'", "''") + "%'";
            }
            if (!string.IsNullOrEmpty(TextBox6.Text))
            {
                TiaoJian = TiaoJian + " and guige like '%" + TextBox6.Text.Replace("'", "''") + "%'";
            }
            // Search results are capped at 2000 rows, unlike the 20000 of the first load.
            List<Maticsoft.Model.CheckoutModel> models = BC.GetPageList(2000, 1, "id", false, TiaoJian);
            repeater.DataSource = models;
            repeater.DataBind();
        }
        protected string GetTotal(string objName)
        {
            Label tb;
            double Total = 0;
            for (int i = 0; i < repeater.Items.Count; i++)
            {
                tb = (Label)repeater.Items[i].FindControl(objName);
                Total += Convert.ToDouble(tb.Text);
            }
            return Total.ToString();
        }
        protected void btnSaveClass0_Click(object sender, EventArgs e)
        {

        }
    }
}
