/*
 * Shows statistics on order items, listed in a repeater, with the filter kept in ViewState as
 * TiaoJian. On the first load the filter is set to live items whose ckdate falls on the current
 * day. The warehouse and sales department drop-downs are then filled, and up to 20000 rows are
 * bound. The search button rebuilds the condition from the date range, customer name, sales
 * department, unit, warehouse, product name and spec, and binds up to 2000 rows. The public
 * helpers are called from repeater templates: they use Eval on the current row to turn ids and
 * codes into display names. GetTotal adds up a named label across all rows.
 */
namespace Maticsoft.NewProDev.Admin.DeliveryPrint
{
    using Maticsoft.BLL;
    using Maticsoft.Model;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;


    public class OrderStatisticsList : Page
    {
        #region Private Fields
        /// <summary>
        /// BC is the order item service, so every query here lists order items, not order headers.
        /// </summary>
        OrderItem MC = new OrderItem();
        Customer KHMC = new Customer();
        Warehouse KFMC = new Warehouse();
        SalesDept XSMC = new SalesDept();

        OrderItemService BC = new OrderItemService();
        CustomerService KHBC = new CustomerService();
        WarehouseService KFBC = new WarehouseService();
        SalesDeptService XSBC = new SalesDeptService();
        #endregion

        #region Protected Controls
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm MainForm;
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        protected global::System.Web.UI.WebControls.TextBox TextBox1;
        protected global::System.Web.UI.WebControls.TextBox TextBox3;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList6;
        protected global::System.Web.UI.WebControls.TextBox TextBox4;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        protected global::System.Web.UI.WebControls.TextBox TextBox5;
        protected global::System.Web.UI.WebControls.TextBox TextBox6;
        protected global::System.Web.UI.WebControls.TextBox TextBox7;
        protected global::System.Web.UI.WebControls.TextBox TextBox8;
        protected global::System.Web.UI.WebControls.TextBox TextBox9;
        protected global::System.Web.UI.WebControls.Button btnSaveClass;
        protected global::System.Web.UI.WebControls.Button btnSaveClass0;
        #endregion

        #region Protected Controls
        protected global::System.Web.UI.WebControls.Repeater repeater;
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
                TiaoJian = "isdel=0";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    // A decoded query-string condition goes through BC.SafeWhere together with the
                    // default isdel=0, and the result replaces it.
                    this.TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                // Both date boxes are set to today, so the emptiness checks below always pass on
                // the first load. The first view covers ckdate from today 00:00:00 to 23:59:59.
                this.TextBox2.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.TextBox1.Text = DateTime.Now.ToString("yyyy-MM-dd");
                if (!string.IsNullOrEmpty(this.TextBox2.Text))
                {
                    TiaoJian = TiaoJian + " and ckdate >='" + TextBox2.Text + " 00:00:00'";
                }
                if (!string.IsNullOrEmpty(this.TextBox1.Text))
                {
                    TiaoJian = TiaoJian + " and ckdate <='" + TextBox1.Text + " 23:59:59'";
                }

                DropLoadSet2();
                DropLoadSet4();
                MyDataBind(1);
            }
        }
        #endregion

        #region MyDataBind
        /// <summary>
        /// 数据绑定
        /// </summary>
        /// <param name="pidx">参数说明</param>
        public void MyDataBind(int pidx)
        {
            // Asks for page pidx with 20000 rows per page. Page_Load calls it with 1.
            List<Maticsoft.Model.OrderItem> mlist = BC.GetPageList(20000, pidx, "id", false, TiaoJian);
            repeater.DataSource = mlist;
            repeater.DataBind();

        }
        #endregion

        #region DropLoadSet
        /// <summary>
        /// 加载库房
        /// </summary>
        public void DropLoadSet2()
        {
            DropDownList1.DataTextField = "kfmc";
            DropDownList1.DataValueField = "id";
            DropDownList1.DataSource = GetWarehouses();
            DropDownList1.DataBind();
            ListItem li = new ListItem();
            li.Text = "请选择";
            // The placeholder has an empty value and is selected last, so a search without a
            // chosen warehouse adds no thd condition.
            li.Value = "";
            DropDownList1.Items.Add(li);
            DropDownList1.SelectedIndex = DropDownList1.Items.Count - 1;
        }

        public static List<Warehouse> GetWarehouses()
        {
            Maticsoft.BLL.WarehouseService bll = new Maticsoft.BLL.WarehouseService();
            List<Maticsoft.Model.Warehouse> ls = new List<Maticsoft.Model.Warehouse>();
            // Takes the first 100 warehouses in id order.
            List<Maticsoft.Model.Warehouse> mlist = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.Warehouse mx in mlist)
            {
                ls.Add(mx);
            }
            return ls;
        }
        #endregion

        #region GetDeliveryCustomerName
        /// <summary>
        /// 获取提货单位
        /// </summary>
        /// <returns>返回单位简称</returns>
        public string GetDeliveryCustomerName()
        {
            string customerId = "0";
            string customerName = "";
            // Unlike GetWarehouseName, there is no emptiness check before the thdw value goes into
            // the count condition.
            customerId = this.Eval("thdw").ToString();
            if (KHBC.GetCount("id=" + customerId) > 0)
            {
                KHMC = KHBC.GetModel(int.Parse(customerId));
                customerName = KHMC.khjc;
            }
            return customerName;
        }
        #endregion

        #region GetJgbDate
        /// <summary>
        /// 获取编号中的日期
        /// </summary>
        /// <returns>返回日期</returns>
        public string GetJgbDate()
        {
            string outval = this.Eval("jgbcode").ToString();
            string name = "";
            if (outval != null && outval != "")
            {
                // Returns the first 8 characters of jgbcode. Substring throws
                // ArgumentOutOfRangeException if a non-empty code is shorter than 8 characters.
                name = outval.Substring(0, 8);
            }
            return name;
        }
        /// <summary>
        /// 获取提货方式
        /// </summary>
        /// <returns>返回提货方式</returns>
        public string Getthfs()
        {
            string thfs = "";
            string outval = this.Eval("tihfs").ToString();
            // Uses the same code-to-label table as the order list: "1" to "10" map to pickup
            // methods, and anything else gives an empty string.
            if (outval == "1")
            {
                thfs = "GC自提";

            }
            else if (outval == "2")
            {
                thfs = "KH自提";
            }
            else if (outval == "3")
            {
                thfs = "直发";


            }
            else if (outval == "4")
            {
                thfs = "直发工地";
            }
            else if (outval == "5")
            {
                thfs = "自提工地";
            }
            else if (outval == "6")
            {
                thfs = "划库销售";

            }
            else if (outval == "7")
            {
                thfs = "布库";
            }
            else if (outval == "8")
            {
                thfs = "回炉";
            }
            else if (outval == "9")
            {
                thfs = "划库";
            }
            else if (outval == "10")
            {
                thfs = "其他";
            }
            return thfs;
        }
        /// <summary>
        /// 获取库房名称
        /// </summary>
        /// <returns>返回库房名称</returns>
        public string GetWarehouseName()
        {
            string ckid = "0";
            string ckname = "";
            ckid = this.Eval("thd").ToString();
            if (!string.IsNullOrEmpty(ckid))
            {
                // The count check makes sure GetModel runs only for a warehouse id that exists. An
                // empty or unknown id returns an empty string.
                if (KFBC.GetCount("id=" + ckid) > 0)
                {
                    KFMC = KFBC.GetModel(int.Parse(ckid));
                    ckname = KFMC.kfmc;
                }
            }

            return ckname;
        }
        /// <summary>
        /// 获取发货状态
        /// </summary>
        /// <returns>返回发货状态</returns>
        public string Getjhtype()
        {
            string jhlx = "";
            string outval = this.Eval("thzt").ToString();
            // This first if stands apart from the else-if chain below. The codes 0, 1 and 2 never
            // overlap, so each gives exactly one label, and any other value gives an empty string.
            if (outval == "0")
            {
                jhlx = "未发货";

            }
            if (outval == "1")
            {
                jhlx = "已发货";
            }
            else if (outval == "2")
            {
                jhlx = "已完成";
            }
            return jhlx;
        }
        public string GetSalesmanName()
        {
            string xsdid = "0";
            string xsdname = "";
            xsdid = this.Eval("xsd").ToString();
            // The id is quoted in the count condition but parsed with int.Parse for GetModel. A
            // value that matches a row must also be numeric, or the parse throws.
            if (XSBC.GetCount("id='" + xsdid + "'") > 0)
            {
                XSMC = XSBC.GetModel(int.Parse(xsdid));
                xsdname = XSMC.xsbm;
            }
            return xsdname;
        }
        public void DropLoadSet4()
        {
            // Shows each sales department's xsbm and stores its id as the value. The search
            // handler compares that value with xsd.
            DropDownList6.DataTextField = "xsbm";
            DropDownList6.DataValueField = "id";
            DropDownList6.DataSource = GetSalesmen();
            DropDownList6.DataBind();
            ListItem li = new ListItem();
            li.Text = "请选择";
            li.Value = "";
            DropDownList6.Items.Add(li);
            DropDownList6.SelectedIndex = DropDownList6.Items.Count - 1;
        }
        public static List<SalesDept> GetSalesmen()
        {
            Maticsoft.BLL.SalesDeptService bll = new Maticsoft.BLL.SalesDeptService();
            List<Maticsoft.Model.SalesDept> ls = new List<Maticsoft.Model.SalesDept>();
            // Takes the first 100 sales departments in id order.
            List<Maticsoft.Model.SalesDept> mlist = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.SalesDept mx in mlist)
            {
                ls.Add(mx);
            }
            return ls;
        }
        #endregion
        #region 搜索
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            // Rebuilds the filter from scratch and adds one AND clause for each non-empty field,
            // with single quotes doubled. The dates cover whole days (00:00:00 to 23:59:59). The
            // customer name, product name and spec use LIKE '%…%', while the sales department,
            // unit and warehouse must match exactly.
            TiaoJian = "isdel=0 ";
            if (!string.IsNullOrEmpty(this.TextBox2.Text))
            {
                TiaoJian = TiaoJian + " and ckdate >='" + TextBox2.Text.Replace("'", "''") + " 00:00:00'";
            }
            if (!string.IsNullOrEmpty(this.TextBox1.Text))
            {
                TiaoJian = TiaoJian + " and ckdate <='" + TextBox1.Text.Replace("'", "''") + " 23:59:59'";
            }

            if (!string.IsNullOrEmpty(this.TextBox3.Text))
            {
                TiaoJian = TiaoJian + " and thdwmc like '%" + TextBox3.Text.Replace("'", "''") + "%'";
            }
            if (!string.IsNullOrEmpty(this.DropDownList6.SelectedValue))
            {
                TiaoJian = TiaoJian + " and xsd = '" + DropDownList6.SelectedValue.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(this.TextBox4.Text))
            {
                TiaoJian = TiaoJian + " and danw = '" + TextBox4.Text.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(this.DropDownList1.SelectedValue))
            {
                TiaoJian = TiaoJian + " and thd = '" + DropDownList1.SelectedValue.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(this.TextBox5.Text))
            {
                TiaoJian = TiaoJian + " and pmmc like '%" + TextBox5.Text.Replace("'", "''") + "%'";
            }
            if (!string.IsNullOrEmpty(this.TextBox6.Text))
            {
                TiaoJian = TiaoJian + " and guige like '%" + TextBox6.Text.Replace("'", "''") + "%'";
            }
            // A search returns at most 2000 rows, fewer than the 20000 of the first load.
            List<Maticsoft.Model.OrderItem> mlist = BC.GetPageList(2000, 1, "id", false, TiaoJian);
            repeater.DataSource = mlist;
            repeater.DataBind();
        }
        #endregion
        #region 统计
        /// <summary>
        /// 获取列合计
        /// </summary>      
        /// <returns>返回统计值</returns>
        protected string GetTotal(string objName)
        {
            Label total;
            double result = 0;
            for (int i = 0; i < repeater.Items.Count; i++)
            {
                total = (Label)repeater.Items[i].FindControl(objName);
                result += Convert.ToDouble(total.Text);
            }
            return result.ToString();
        }
        #endregion

        protected void btnSaveClass0_Click(object sender, EventArgs e)
        {
        }
    }
}
