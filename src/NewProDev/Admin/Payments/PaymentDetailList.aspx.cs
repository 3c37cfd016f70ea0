/*
 * Shows Payment records in a Repeater, filtered by a date range and by several list, text and
 * amount filters. The first load fills both date boxes with today and fills the payment-method and
 * sales-department lists, each with an empty-valued placeholder selected. It then binds today's
 * non-deleted records. The search handler rebuilds the whole WHERE fragment from the controls and
 * rebinds page 1, up to 2000 rows. During binding, the templates call the row helpers to turn
 * stored ids and codes into display text. GetTotal then adds up a named Label across the bound
 * items.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Maticsoft.BLL;
using Newtonsoft.Json;
using System.Web.Services;
using Maticsoft.DBUtility;
using Wuqi.Webdiyer;
namespace Maticsoft.NewProDev.Admin.Payments
{
    public class PaymentDetailList : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm MainForm;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.DropDownList DropDownList1;
        protected System.Web.UI.WebControls.TextBox TextBox5;
        protected System.Web.UI.WebControls.DropDownList DropDownList2;
        protected System.Web.UI.WebControls.DropDownList DropDownList6;
        protected System.Web.UI.WebControls.DropDownList DropDownList4;
        protected System.Web.UI.WebControls.TextBox TextBox11;
        protected System.Web.UI.WebControls.TextBox TextBox12;
        protected System.Web.UI.WebControls.Button btnSaveClass;
        protected System.Web.UI.WebControls.Repeater repeater;
        private Maticsoft.Model.Payment MC = new Maticsoft.Model.Payment();
        private Maticsoft.Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();
        private Maticsoft.Model.Customer KHMC = new Maticsoft.Model.Customer();
        private Maticsoft.Model.SalesDept XSMC = new Maticsoft.Model.SalesDept();
        private Maticsoft.Model.PaymentMethod FSMC = new Maticsoft.Model.PaymentMethod();
        private Maticsoft.BLL.PaymentService BC = new Maticsoft.BLL.PaymentService();
        private Maticsoft.BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        private Maticsoft.BLL.CustomerService KHBC = new Maticsoft.BLL.CustomerService();
        private Maticsoft.BLL.SalesDeptService XSBC = new Maticsoft.BLL.SalesDeptService();
        private Maticsoft.BLL.PaymentMethodService FSBC = new Maticsoft.BLL.PaymentMethodService();
        /// <summary>
        /// WHERE fragment kept in ViewState between postbacks; it reads as "" when nothing is
        /// stored.
        /// </summary>
        public string TiaoJian
        {
            set
            {
                this.ViewState["UseThingsTiaoJian"] = value;
            }
            get
            {

                if (this.ViewState["UseThingsTiaoJian"] == null)
                {

                    return "";
                }

                return this.ViewState["UseThingsTiaoJian"].ToString();
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                TiaoJian = "";
                // The query-string value is URL-decoded and passed to PaymentService.SafeWhere
                // together with the current filter.
                if (Request.QueryString["TiaoJian"] != null)
                {
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                // The yyyy-MM-dd format lets the " 00:00:00" and " 23:59:59" suffixes below form
                // full timestamps, so each bound covers the whole day.
                TextBox2.Text = DateTime.Now.ToString("yyyy-MM-dd");
                TextBox1.Text = DateTime.Now.ToString("yyyy-MM-dd");
                DropLoadSet2();
                DropLoadSet3();
                // The default filter starts from non-deleted rows and adds the two date boxes just
                // filled with today.
                TiaoJian = "isdel=0 ";
                if (!string.IsNullOrEmpty(TextBox2.Text))
                {
                    TiaoJian = TiaoJian + " and rq >='" + TextBox2.Text + " 00:00:00'";
                }
                if (!string.IsNullOrEmpty(TextBox1.Text))
                {
                    TiaoJian = TiaoJian + " and rq <='" + TextBox1.Text + " 23:59:59'";
                }
                MyDataBind(1);
            }
        }
        /// <summary>
        /// Loads one page of up to 2000 rows by id; no pager is wired here, so rows beyond that
        /// size are not shown.
        /// </summary>
        public void MyDataBind(int pidx)
        {   //绑定数据库连接表
            List<Maticsoft.Model.Payment> catlist = BC.GetPageList(2000, pidx, "id", false, TiaoJian);
            repeater.DataSource = catlist; //绑定数据库连接
            repeater.DataBind();
        }
        /// <summary>
        /// Binds payment methods (text fkfsm, value id), then appends a placeholder with an empty
        /// value and selects it as the last item; the search handler skips empty values, so by
        /// default there is no payment-method condition.
        /// </summary>
        public void DropLoadSet2()
        {
            //绑定菜单值
            DropDownList1.DataTextField = "fkfsm";
            DropDownList1.DataValueField = "id";
            DropDownList1.DataSource = GetPaymentMethods();
            DropDownList1.DataBind();
            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            DropDownList1.Items.Add(item);
            DropDownList1.SelectedIndex = DropDownList1.Items.Count - 1;
        }
        /// <summary>
        /// Same pattern for sales departments, with xsbm shown and id as the value.
        /// </summary>
        public void DropLoadSet3()
        {
            //绑定菜单值
            DropDownList4.DataTextField = "xsbm";
            DropDownList4.DataValueField = "id";
            DropDownList4.DataSource = GetSalesDepts();
            DropDownList4.DataBind();
            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            DropDownList4.Items.Add(item);
            DropDownList4.SelectedIndex = DropDownList4.Items.Count - 1;
        }
        /// <summary>
        /// Only the first page of up to 100 departments is returned, copied into a new list.
        /// </summary>
        public static List<Maticsoft.Model.SalesDept> GetSalesDepts()
        {
            Maticsoft.BLL.SalesDeptService bll = new Maticsoft.BLL.SalesDeptService();
            List<Maticsoft.Model.SalesDept> list = new List<Maticsoft.Model.SalesDept>();
            List<Maticsoft.Model.SalesDept> modelList = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.SalesDept model in modelList)
            {
                list.Add(model);
            }
            return list;
        }
        public static List<Maticsoft.Model.PaymentMethod> GetPaymentMethods()
        {
            Maticsoft.BLL.PaymentMethodService bll = new Maticsoft.BLL.PaymentMethodService();
            List<Maticsoft.Model.PaymentMethod> list = new List<Maticsoft.Model.PaymentMethod>();
            List<Maticsoft.Model.PaymentMethod> modelList = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.PaymentMethod model in modelList)
            {
                list.Add(model);
            }
            return list;
        }
        /// <summary>
        /// Runs once for each repeater item during binding. A count query confirms the id exists
        /// before GetModel loads it, which costs two queries per row. It returns "" when xsd is
        /// empty or when no department matches.
        /// </summary>
        public string GetSalesDeptName()
        {
            string xsd = this.Eval("xsd").ToString();
            string str = "";
            if (!string.IsNullOrEmpty(xsd))
            {
                if (XSBC.GetCount("id=" + xsd) > 0)
                {
                    XSMC = XSBC.GetModel(Convert.ToInt32(xsd));
                    str = XSMC.xsbm;
                }
            }

            return str;
        }
        /// <summary>
        /// Same lookup for the payment method stored in fkfs, returning its fkfsm name or "".
        /// </summary>
        public string GetPaymentMethodName()
        {
            string fkfs = this.Eval("fkfs").ToString();
            string str = "";
            if (!string.IsNullOrEmpty(fkfs))
            {
                if (FSBC.GetCount("id=" + fkfs) > 0)
                {
                    FSMC = FSBC.GetModel(Convert.ToInt32(fkfs));
                    str = FSMC.fkfsm;
                }
            }

            return str;
        }
        /// <summary>
        /// Maps sksm "0" to 现金 and "1" to 承兑; any other value, including an empty one, yields "".
        /// </summary>
        public string GetSettlementStatus()
        {
            string result = "";
            string sksm = this.Eval("sksm").ToString();
            if (sksm == "0")
            {
                result = "现金";
            }
            else if (sksm == "1")
            {
                result = "承兑";
            }
            return result;
        }
        /// <summary>
        /// Finds the control called objName in every bound item and adds up its text as a double.
        /// For example, labels "10.5" and "2" give "12.5", and no items gives "0". It only reflects
        /// rows after the repeater has been bound.
        /// </summary>
        protected string GetTotal(string objName)
        {
            Label label;
            double total = 0;
            for (int i = 0; i < repeater.Items.Count; i++)
            {
                label = (Label)this.repeater.Items[i].FindControl(objName);
                total += Convert.ToDouble(label.Text);
            }
            return total.ToString();
        }
        private static string SqlSafe(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        protected void ImageButton2_Click(object sender, EventArgs e)//用关键字搜索记录
        {
            // Rebuilds the filter from isdel=0 on every search, so earlier conditions never pile
            // up.
            TiaoJian = "isdel=0 ";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                TiaoJian = TiaoJian + " and rq >='" + SqlSafe(TextBox2.Text) + " 00:00:00'";
            }
            if (!string.IsNullOrEmpty(TextBox1.Text))
            {
                TiaoJian = TiaoJian + " and rq <='" + SqlSafe(TextBox1.Text) + " 23:59:59'";
            }
            // An empty value, which is the placeholder, adds no condition, so that filter means
            // "any".
            if (!string.IsNullOrEmpty(DropDownList1.SelectedValue))
            {
                TiaoJian = TiaoJian + " and fkfs ='" + SqlSafe(DropDownList1.SelectedValue) + "' ";
            }
            if (!string.IsNullOrEmpty(TextBox5.Text))
            {
                string keyword = SqlSafe(TextBox5.Text);
                // The keyword is matched anywhere in four columns, grouped in parentheses so the
                // ORs stay inside the AND chain.
                TiaoJian = TiaoJian + " and (thdwmc  like '%" + keyword + "%' or pcode like '%" + keyword + "%' or fkr like '%" + keyword + "%' or skr like '%" + keyword + "%')";
            }
            if (!string.IsNullOrEmpty(DropDownList2.SelectedValue))
            {
                TiaoJian = TiaoJian + " and sklx ='" + SqlSafe(DropDownList2.SelectedValue) + "' ";
            }
            if (!string.IsNullOrEmpty(DropDownList6.SelectedValue))
            {
                TiaoJian = TiaoJian + " and bs ='" + SqlSafe(DropDownList6.SelectedValue) + "' ";
            }
            if (!string.IsNullOrEmpty(DropDownList4.SelectedValue))
            {
                TiaoJian = TiaoJian + " and xsd ='" + SqlSafe(DropDownList4.SelectedValue) + "' ";
            }
            double minAmount;
            // Text that does not parse adds no bound. Both bounds are strict, and InvariantCulture
            // keeps a dot as the decimal mark: "100" becomes " and jine >100 ".
            if (double.TryParse(TextBox11.Text, out minAmount))
            {
                TiaoJian = TiaoJian + " and jine >" + minAmount.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ";
            }
            double maxAmount;
            if (double.TryParse(TextBox12.Text, out maxAmount))
            {
                TiaoJian = TiaoJian + " and jine <" + maxAmount.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ";
            }
            // Same query as MyDataBind, always starting at page 1.
            List<Maticsoft.Model.Payment> catlist = BC.GetPageList(2000, 1, "id", false, TiaoJian);
            repeater.DataSource = catlist; //绑定数据库连接
            this.repeater.DataBind();
        }
    }
}
