/*
 * Lists records for a chosen date range and set of filters in a repeater, fetching up to 2000 rows
 * in one page. The filter is held as SQL condition text in ViewState through TiaoJian, so it
 * survives postbacks. On the first request both date boxes are set to today and the list is bound.
 * On a search click the condition is rebuilt from every input. Helper methods called from the
 * markup through Eval turn stored ids and codes into display names, and GetTotal sums a named
 * label over the bound rows.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Maticsoft.Common;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Collections.Generic;
using System.Net.Mail;
using System.Security.Cryptography;

namespace Maticsoft.NewProDev.Admin.rckjetz
{
    public class StockDetailListPage : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm MainForm;
        protected TextBox TextBox2;
        protected TextBox TextBox1;
        protected TextBox TextBox5;
        protected DropDownList DropDownList6;
        protected DropDownList DropDownList4;
        protected TextBox TextBox11;
        protected TextBox TextBox12;
        protected Button btnSaveClass;
        protected Repeater repeater;

        Maticsoft.Model.rckjetz MC = new Maticsoft.Model.rckjetz();
        Maticsoft.Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();
        Maticsoft.Model.Customer KHMC = new Maticsoft.Model.Customer();
        /// <summary>
        /// XSMC and FSMC are reused by the row helpers: each call overwrites them with the model
        /// fetched for the current row.
        /// </summary>
        Maticsoft.Model.SalesDept XSMC = new Maticsoft.Model.SalesDept();
        Maticsoft.Model.PaymentMethod FSMC = new Maticsoft.Model.PaymentMethod();
        Maticsoft.BLL.rckjetz BC = new Maticsoft.BLL.rckjetz();
        Maticsoft.BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        Maticsoft.BLL.CustomerService KHBC = new Maticsoft.BLL.CustomerService();
        Maticsoft.BLL.SalesDeptService XSBC = new Maticsoft.BLL.SalesDeptService();
        Maticsoft.BLL.PaymentMethodService FSBC = new Maticsoft.BLL.PaymentMethodService();

        /// <summary>
        /// Filter condition text kept in ViewState so the search criteria outlive each postback; it
        /// reads as an empty string until first set.
        /// </summary>
        public string TiaoJian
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

        /// <summary>
        /// Runs its setup only on the first request, because postbacks keep the controls and the
        /// ViewState filter. With both date boxes set to today's date D, the first list shows rows
        /// with isdel=0 and rq from D 00:00:00 to D 23:59:59.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                TiaoJian = "";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                TextBox2.Text = DateTime.Now.ToString("yyyy-MM-dd");
                TextBox1.Text = DateTime.Now.ToString("yyyy-MM-dd");
                // Fills the department drop-down before any binding, so its empty default item is
                // selected when the search later reads it.
                DropLoadSet3();
                TiaoJian = "isdel=0 ";
                if (!string.IsNullOrEmpty(TextBox2.Text))
                {
                    // The date text is placed inside a quoted literal with a start-of-day time,
                    // and the upper bound below uses 23:59:59, so the range covers whole days.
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
        /// Loads page pidx of 2000 rows ordered by id, with false as the ordering flag, under the
        /// current filter, and binds them to the repeater.
        /// </summary>
        public void MyDataBind(int pidx)
        {
            List<Maticsoft.Model.rckjetz> modelList = BC.GetPageList(2000, pidx, "id", false, TiaoJian);
            repeater.DataSource = modelList;
            repeater.DataBind();
        }
        /// <summary>
        /// Binds departments with xsbm as text and id as value, then appends a "请选择" item with an
        /// empty value and selects it. ImageButton2_Click skips the department condition while that
        /// empty value is selected.
        /// </summary>
        public void DropLoadSet3()
        {
            DropDownList4.DataTextField = "xsbm";
            DropDownList4.DataValueField = "id";
            DropDownList4.DataSource = GetSalesUnits();
            DropDownList4.DataBind();
            System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem();
            item.Text = "请选择";
            item.Value = "";
            DropDownList4.Items.Add(item);
            DropDownList4.SelectedIndex = DropDownList4.Items.Count - 1;
        }
        /// <summary>
        /// Returns the first page of at most 100 departments ordered by id, copied into a new list.
        /// </summary>
        public static List<SalesDept> GetSalesUnits()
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
        /// <summary>
        /// Same pattern as GetSalesUnits for payment methods: the first 100 rows ordered by id.
        /// </summary>
        public static List<PaymentMethod> GetPaymentMethods()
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
        /// Works only while a row is being data-bound, because it reads xsd through Eval. It
        /// returns the department's xsbm, or an empty string when xsd is empty or no department has
        /// that id. Each row costs one count query plus one fetch.
        /// </summary>
        public string GetSalesUnitName()
        {
            string xsd = Eval("xsd").ToString();
            string retStr = "";
            if (!string.IsNullOrEmpty(xsd))
            {
                if (XSBC.GetCount("id=" + xsd) > 0)
                {
                    XSMC = XSBC.GetModel(int.Parse(xsd));
                    retStr = XSMC.xsbm;
                }
            }
            return retStr;
        }
        /// <summary>
        /// Same lookup as GetSalesUnitName, for the fkfs column against payment methods, returning
        /// fkfsm.
        /// </summary>
        public string GetPaymentMethodName()
        {
            string fkfs = Eval("fkfs").ToString();
            string retStr = "";
            if (!string.IsNullOrEmpty(fkfs))
            {
                if (FSBC.GetCount("id=" + fkfs) > 0)
                {
                    FSMC = FSBC.GetModel(int.Parse(fkfs));
                    retStr = FSMC.fkfsm;
                }
            }
            return retStr;
        }
        /// <summary>
        /// Maps the sksm code to a settlement label: "0" becomes 现金 and "1" becomes 承兑. Any other
        /// value gives an empty string.
        /// </summary>
        public string GetSettlementText()
        {
            string retStr = "";
            string state = Eval("sksm").ToString();
            if (state == "0")
            {
                retStr = "现金";

            }
            else if (state == "1")
            {
                retStr = "承兑";
            }
            return retStr;
        }
        /// <summary>
        /// Sums the text of the Label with ID objName in every repeater item. Every item must
        /// contain such a label with numeric text. For example, labels "10.5" and "4.5" give "15".
        /// </summary>
        protected string GetTotal(string objName)
        {
            Label lab;
            double total = 0.0;
            for (int i = 0; i < repeater.Items.Count; i++)
            {
                lab = (Label)(repeater.Items[i].FindControl(objName));
                total += Convert.ToDouble(lab.Text);

            }
            return total.ToString();
        }

        /// <summary>
        /// Starts again from isdel=0 on every search, so criteria that were cleared do not linger
        /// from an earlier search. Quotes in the user's text are doubled before it goes inside a
        /// SQL literal.
        /// </summary>
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            TiaoJian = "isdel=0 ";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                TiaoJian = TiaoJian + " and rq >='" + TextBox2.Text.Replace("'", "''") + " 00:00:00'";
            }
            if (!string.IsNullOrEmpty(TextBox1.Text))
            {
                TiaoJian = TiaoJian + " and rq <='" + TextBox1.Text.Replace("'", "''") + " 23:59:59'";
            }
            if (!string.IsNullOrEmpty(TextBox5.Text))
            {
                string keyword = TextBox5.Text.Replace("'", "''");
                // The keyword is matched as a substring in four columns. The ORs are wrapped in
                // parentheses so they join the rest of the condition with AND. Typing O'Neil
                // embeds O''Neil.
                TiaoJian = TiaoJian + " and (thdwmc  like '%" + keyword + "%' or dcode like '%" + keyword + "%' or htcode like '%" + keyword + "%' or gsmc like '%" + keyword + "%')";
            }
            if (!string.IsNullOrEmpty(DropDownList6.SelectedValue))
            {
                TiaoJian = TiaoJian + " and bs ='" + DropDownList6.SelectedValue.Replace("'", "''") + "' ";
            }
            if (!string.IsNullOrEmpty(DropDownList4.SelectedValue))
            {
                TiaoJian = TiaoJian + " and xsd ='" + DropDownList4.SelectedValue.Replace("'", "''") + "' ";
            }
            // The amount bounds are strict, and each one is applied only when its box parses as a
            // number, so an empty or non-numeric box means no bound. Formatting with the invariant
            // culture keeps a point as the decimal separator; 1234.5 stays "1234.5".
            double minAmount;
            if (double.TryParse(TextBox11.Text, out minAmount))
            {
                TiaoJian = TiaoJian + " and jine >" + minAmount.ToString(CultureInfo.InvariantCulture) + " ";
            }
            double maxAmount;
            if (double.TryParse(TextBox12.Text, out maxAmount))
            {
                TiaoJian = TiaoJian + " and jine <" + maxAmount.ToString(CultureInfo.InvariantCulture) + " ";
            }
            // Always shows page 1, because the filter has just changed.
            List<Maticsoft.Model.rckjetz> modelList = BC.GetPageList(2000, 1, "id", false, TiaoJian);
            repeater.DataSource = modelList;
            repeater.DataBind();
        }
    }
}
