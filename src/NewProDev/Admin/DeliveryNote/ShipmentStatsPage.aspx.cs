/*
 * Lists shipped line items for a date range or a set of filters and shows them in a repeater,
 * joining order headers (ddb) with shipment detail rows (ddfhbmx). The SQL filter is kept in view
 * state as a string of " and ..." clauses. The first load fills it with today's date range, and
 * the search button rebuilds it from the form controls. Both paths append it to the same SELECT.
 * Per-row helper methods are called while the repeater binds; they turn stored ids into names and
 * look up product and order-item values.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Common;
using System.Collections.Generic;
using MySqlConnector;

namespace Maticsoft.NewProDev.Admin.DeliveryNote
{
    /// <summary>
    /// One instance serves one request. The model fields below are overwritten by each per-row
    /// lookup, so they hold only the last row's values.
    /// </summary>
    public class ShipmentStatsPage : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm MainForm;
        protected TextBox TextBox2;
        protected TextBox TextBox1;
        protected TextBox TextBox3;
        protected DropDownList DropDownList6;
        protected DropDownList DropDownList1;
        protected TextBox TextBox5;
        protected TextBox TextBox6;
        protected TextBox TextBox9;
        protected TextBox TextBox11;
        protected TextBox TextBox12;
        protected TextBox TextBox13;
        protected TextBox TextBox14;
        protected Button btnSaveClass;
        protected Button btnSaveClass0;
        protected Repeater repeater;
        Maticsoft.Model.OrderItem MC = new Model.OrderItem();
        Model.Customer KHMC = new Model.Customer();
        Model.Warehouse KFMC = new Model.Warehouse();
        Model.SalesDept XSMC = new Model.SalesDept();
        Model.PaymentMethod FSMC = new Model.PaymentMethod();
        BLL.OrderItemService BC = new BLL.OrderItemService();
        BLL.CustomerService KHBC = new BLL.CustomerService();
        BLL.WarehouseService KFBC = new BLL.WarehouseService();
        BLL.SalesDeptService XSBC = new BLL.SalesDeptService();
        BLL.PaymentMethodService FSBC = new BLL.PaymentMethodService();

        /// <summary>
        /// WHERE fragment that survives postbacks in view state; it is read as "" when nothing is
        /// stored. Every value it holds must be empty or start with " and", because it is appended
        /// straight after "b.isdel=0".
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

        /// <summary>
        /// Work is done only on the first GET; postbacks keep the control values and the view-state
        /// filter.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["TiaoJian"] != null)
                {
                    TiaoJian = Maticsoft.DBUtility.DbHelperMySQL.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian, typeof(Maticsoft.Model.Order), typeof(Maticsoft.Model.DeliveryDetail));
                }

                // Both date boxes start at today's date, so the first listing covers only today's
                // shipments.
                TextBox2.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                TextBox1.Text = System.DateTime.Now.ToString("yyyy-MM-dd");

                TiaoJian = "";
                if (!string.IsNullOrEmpty(TextBox2.Text))
                {
                    // Date-only input gets times appended, so the range covers whole days: the
                    // "from" day starts at 00:00:00 and the "to" day ends at 23:59:59.
                    TiaoJian += " and b.fhdate >='" + TextBox2.Text + " 00:00:00'";
                }
                if (!string.IsNullOrEmpty(TextBox1.Text))
                {
                    TiaoJian += " and b.fhdate <='" + TextBox1.Text + " 23:59:59'";
                }

                // The dropdowns are filled before binding so that each shows its empty placeholder
                // as the selected item.
                DropLoadSet2();
                DropLoadSet4();

                MyDataBind(1);
            }
        }
        public void MyDataBind(int pidx)
        {
            // DISTINCT on b.id keeps one output row per shipment detail row even if the join
            // matches more than one order row.
            repeater.DataSource = CNVP.Framework.Helper.DbHelper.ExecuteDataSet("select DISTINCT(b.id),a.ddcode,a.kpdate,a.thdwmc,a.thd,a.htcode,a.xsd,a.kpzl,a.fkfs,a.caozr,a.jgbcode,a.jiagsm,b.pmmc,b.guige,b.pmbm,b.caizhi,b.shul,b.zhongl,b.fhdate,b.fhcode from ddb as a,ddfhbmx as b where a.ddcode = b.ddcode and b.isdel=0" + TiaoJian);
            repeater.DataBind();
        }

        /// <summary>
        /// Binds the warehouse list (text kfmc, value id), then appends a placeholder item with an
        /// empty value and selects it. The empty value is what ImageButton2_Click reads as "no
        /// warehouse filter".
        /// </summary>
        public void DropLoadSet2()
        {
            DropDownList1.DataTextField = "kfmc";
            DropDownList1.DataValueField = "id";
            DropDownList1.DataSource = GetWarehouses();
            DropDownList1.DataBind();

            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            DropDownList1.Items.Add(item);
            DropDownList1.SelectedIndex = DropDownList1.Items.Count - 1;
        }

        /// <summary>
        /// Copies the service result into a new list. The service is asked for page 1 with 100 as
        /// the size argument, so the dropdown shows at most what that call returns.
        /// </summary>
        public static List<Model.Warehouse> GetWarehouses()
        {
            BLL.WarehouseService bc = new BLL.WarehouseService();
            List<Model.Warehouse> a = new List<Model.Warehouse>();

            List<Model.Warehouse> bhlist = bc.GetPageList(100, 1, "id", true, "");
            foreach (Model.Warehouse bh in bhlist)
            {
                a.Add(bh);
            }
            return a;
        }

        /// <summary>
        /// Same pattern as DropLoadSet2 for sales departments (text xsbm, value id), ending with
        /// the empty placeholder selected.
        /// </summary>
        public void DropLoadSet4()
        {
            DropDownList6.DataTextField = "xsbm";
            DropDownList6.DataValueField = "id";
            DropDownList6.DataSource = GetSalesUnits();
            DropDownList6.DataBind();

            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            DropDownList6.Items.Add(item);
            DropDownList6.SelectedIndex = DropDownList6.Items.Count - 1;
        }

        public static List<Model.SalesDept> GetSalesUnits()
        {
            BLL.SalesDeptService bc = new BLL.SalesDeptService();
            List<Model.SalesDept> a = new List<Model.SalesDept>();

            List<Model.SalesDept> bhlist = bc.GetPageList(100, 1, "id", true, "");
            foreach (Model.SalesDept bh in bhlist)
            {
                a.Add(bh);
            }
            return a;
        }

        /// <summary>
        /// Must run inside a repeater data-binding expression, because Eval reads the current row.
        /// It turns the row's thd id into a warehouse name and returns "" when the id is empty or
        /// no warehouse matches.
        /// </summary>
        public string GetWarehouseName()
        {
            string kfbianm = "0";
            string result = "";
            kfbianm = this.Eval("thd").ToString();
            if (!String.IsNullOrEmpty(kfbianm))
            {
                // The count check comes before GetModel, so an unknown id yields "" rather than a
                // lookup on a missing record. A non-numeric id still reaches int.Parse and throws.
                if (KFBC.GetCount("id=" + kfbianm) > 0)
                {
                    KFMC = KFBC.GetModel(int.Parse(kfbianm));
                    result = KFMC.kfmc;
                }
            }
            
            return result;

        }

        /// <summary>
        /// Turns the row's fkfs id into a payment method name (fkfsm), or "" when the id is empty
        /// or unmatched.
        /// </summary>
        public string GetPaymentMethodName()
        {
            string fsbm = this.Eval("fkfs").ToString();
            string result = "";
            if (fsbm != "" && FSBC.GetCount("id=" + fsbm) > 0)
            {
                FSMC = FSBC.GetModel(int.Parse(fsbm));
                result = FSMC.fkfsm;
            }
            return result;

        }

        /// <summary>
        /// Turns the row's xsd id into a sales department name, following the same empty and count
        /// checks as the payment lookup.
        /// </summary>
        public string GetSalesUnitName()
        {
            string xsdbm = "0";
            string result = "";
            xsdbm = this.Eval("xsd").ToString();
            if (xsdbm != "" && XSBC.GetCount("id=" + xsdbm) > 0)
            {
                XSMC = XSBC.GetModel(int.Parse(xsdbm));
                result = XSMC.xsbm;
            }
            return result;

        }

        /// <summary>
        /// Uses the row's pmbm as a bound parameter to find non-deleted products, then returns the
        /// chandi of the first one, or "" if there are none.
        /// </summary>
        public string Getchandi()
        {
            string pmbm = this.Eval("pmbm").ToString();
            Maticsoft.BLL.ProductService bc = new Maticsoft.BLL.ProductService();
            List<Maticsoft.Model.Product> products = bc.GetPageList(1000, 1, "ID", false, "pmbm = @pmbm and isdel=0", new MySqlParameter("@pmbm", pmbm));
            string result = "";
            if (products.Count > 0)
            {
                result = products[0].chandi;
            }
            
            return result;

        }

        /// <summary>
        /// Looks up the order item matching both the row's product code and order code and returns
        /// its shul. It returns 0 when nothing matches.
        /// </summary>
        public double GetshulByPmbn()
        {
            string pmbm = this.Eval("pmbm").ToString();
            string ddcode = this.Eval("ddcode").ToString();
            double shul = 0;
            Maticsoft.BLL.OrderItemService bc = new Maticsoft.BLL.OrderItemService();
            List<Maticsoft.Model.OrderItem> orderItems = bc.GetPageList(1, 1, "ID", false, "pmbm = @pmbm and ddcode = @ddcode and isdel=0", new MySqlParameter("@pmbm", pmbm), new MySqlParameter("@ddcode", ddcode));
            if (orderItems.Count > 0)
            {
                shul = orderItems[0].shul;
            }
            return shul;

        }

        /// <summary>
        /// Same lookup as GetshulByPmbn, but returns the matched item's xsdw field, or 0 when
        /// nothing matches.
        /// </summary>
        public double GetzhonglByPmbn()
        {
            string pmbm = this.Eval("pmbm").ToString();
            string ddcode = this.Eval("ddcode").ToString();
            double zhongl = 0;
            Maticsoft.BLL.OrderItemService bc = new Maticsoft.BLL.OrderItemService();
            List<Maticsoft.Model.OrderItem> orderItems = bc.GetPageList(1, 1, "ID", false, "pmbm = @pmbm and ddcode = @ddcode and isdel=0", new MySqlParameter("@pmbm", pmbm), new MySqlParameter("@ddcode", ddcode));
            if (orderItems.Count > 0)
            {
                zhongl = orderItems[0].xsdw;
            }
            return zhongl;

        }

        /// <summary>
        /// Sums the Text of the Label with the given ID across all repeater items. For example,
        /// labels "2", "3.5" and "0" give "5.5". A missing label or an empty or non-numeric text
        /// throws.
        /// </summary>
        protected string GetTotal(string objName)
        {
            Label l;
            double s = 0;
            for (int i = 0; i < repeater.Items.Count; i++)
            {
                l = (Label)repeater.Items[i].FindControl(objName);
                s += System.Convert.ToDouble(l.Text);
            }
            return s.ToString();
        }
        /// <summary>
        /// Rebuilds the filter from scratch on each search, so clearing a box removes that
        /// condition. Each non-empty control adds one " and" clause. Text values have single quotes
        /// doubled by SqlText before they are put inside quoted literals.
        /// </summary>
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            TiaoJian = "";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                TiaoJian += " and b.fhdate >='" + SqlText(TextBox2.Text) + " 00:00:00'";
            }
            if (!string.IsNullOrEmpty(TextBox1.Text))
            {
                TiaoJian += " and b.fhdate <='" + SqlText(TextBox1.Text) + " 23:59:59'";
            }
            // An empty SelectedValue means the placeholder is chosen, so no warehouse clause is
            // added.
            if (!string.IsNullOrEmpty(DropDownList1.SelectedValue))
            {
                TiaoJian += " and a.thd = '" + SqlText(DropDownList1.SelectedValue) + "'";
            }
            if (!string.IsNullOrEmpty(DropDownList6.SelectedValue))
            {
                TiaoJian += " and a.xsd = '" + SqlText(DropDownList6.SelectedValue) + "'";
            }
            if (!string.IsNullOrEmpty(TextBox3.Text))
            {
                TiaoJian += " and a.thdwmc = '" + SqlText(TextBox3.Text) + "'";
            }
            if (!string.IsNullOrEmpty(TextBox9.Text))
            {
                TiaoJian += " and a.htcode = '" + SqlText(TextBox9.Text) + "'";
            }
            if (!string.IsNullOrEmpty(TextBox5.Text))
            {
                // Product name and specification use LIKE with % on both sides, so they match
                // anywhere in the text. Customer name and contract code need an exact match.
                TiaoJian += " and b.pmmc like '%" + SqlText(TextBox5.Text) + "%'";
            }
            if (!string.IsNullOrEmpty(TextBox6.Text))
            {
                TiaoJian += " and b.guige like '%" + SqlText(TextBox6.Text) + "%'";
            }
            if (!string.IsNullOrEmpty(TextBox11.Text))
            {
                // Quantity and weight bounds are compared as quoted literals taken from the text
                // boxes.
                TiaoJian += " and b.shul >= '" + SqlText(TextBox11.Text) + "'";
            }
            if (!string.IsNullOrEmpty(TextBox12.Text))
            {
                TiaoJian += " and b.shul <= '" + SqlText(TextBox12.Text) + "'";
            }
            if (!string.IsNullOrEmpty(TextBox13.Text))
            {
                TiaoJian += " and b.zhongl >= '" + SqlText(TextBox13.Text) + "'";
            }
            if (!string.IsNullOrEmpty(TextBox14.Text))
            {
                TiaoJian += " and b.zhongl <= '" + SqlText(TextBox14.Text) + "'";
            }

            repeater.DataSource = CNVP.Framework.Helper.DbHelper.ExecuteDataSet("select DISTINCT(b.id),a.ddcode,a.kpdate,a.thdwmc,a.thd,a.htcode,a.xsd,a.kpzl,a.fkfs,a.caozr,a.jgbcode,a.jiagsm,b.pmmc,b.guige,b.pmbm,b.caizhi,b.shul,b.zhongl,b.fhdate,b.fhcode from ddb as a,ddfhbmx as b where a.ddcode = b.ddcode and b.isdel=0" + TiaoJian);
            repeater.DataBind();

        }

        /// <summary>
        /// Doubles each single quote, so O'Neil becomes O''Neil inside a quoted SQL literal; null
        /// is passed through unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        protected void btnSaveClass0_Click(object sender, EventArgs e)
        {

        }
    }
}
