/*
 * Shows xsskb records in a Repeater, at most 2000 per bind, filtered by a date range and several
 * dropdown and text criteria held as where-clause text in ViewState through TiaoJian. On the first
 * request both date boxes default to today, so the list starts with today's non-deleted rows;
 * ImageButton2_Click rebuilds the filter from all inputs. Helper methods called from the markup
 * turn stored ids and codes into names during binding, and GetTotal sums a named label across the
 * bound items.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Collections.Generic;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using System.Data.OleDb;
using NPOI.SS.UserModel;
using System.Web.Security;
using System.Security.Cryptography;
using System.Web.UI;
using NPOI.SS.Formula;

namespace Maticsoft.NewProDev.Admin.xsskb
{
    public partial class SalesPaymentReport : System.Web.UI.Page
    {
        Maticsoft.Model.xsskb MC = new Maticsoft.Model.xsskb();
        Maticsoft.Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();
        Maticsoft.Model.Customer KHMC = new Maticsoft.Model.Customer();
        Maticsoft.Model.SalesDept XSMC = new Maticsoft.Model.SalesDept();
        Maticsoft.Model.PaymentMethod FSMC = new Maticsoft.Model.PaymentMethod();
        Maticsoft.BLL.xsskb BC = new Maticsoft.BLL.xsskb();
        Maticsoft.BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        Maticsoft.BLL.CustomerService KHBC = new Maticsoft.BLL.CustomerService();
        Maticsoft.BLL.SalesDeptService XSBC = new Maticsoft.BLL.SalesDeptService();
        Maticsoft.BLL.PaymentMethodService FSBC = new Maticsoft.BLL.PaymentMethodService();
        #region 条件
        /// <summary>
        /// Where-clause text kept in ViewState across postbacks; it reads as an empty string until
        /// set.
        /// </summary>
        public string TiaoJian
        {
            get
            {
                object obj = this.ViewState["UseThingsTiaoJian"];
                if (obj == null)
                {
                    return "";
                }
                else
                {
                    return (string)obj;
                }
            }
            set
            {
                this.ViewState["UseThingsTiaoJian"] = value;
            }
        }
        #endregion

        #region  遍读开始
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                TiaoJian = "";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                // Both boxes take today's date as yyyy-MM-dd; with the time suffixes added below,
                // the first bind covers today from 00:00:00 to 23:59:59.
                TextBox2.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                TextBox1.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                // The dropdowns are filled on the first request only; ViewState keeps their items
                // and selections on postback.
                DropLoadSet2();
                DropLoadSet3(); 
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
        #endregion

        #region 数据绑定
        /// <summary>
        /// Binds up to 2000 rows of page pidx sorted on id; there is no pager, so rows beyond 2000
        /// are not shown.
        /// </summary>
        public void MyDataBind(int pidx)
        {
            List<Maticsoft.Model.xsskb> mlist = BC.GetPageList(2000, pidx, "id", false, TiaoJian);
            this.repeater.DataSource = mlist;
            this.repeater.DataBind();
        }
        #endregion

        /// <summary>
        /// Payment methods (fkfsm as text, id as value), with an empty-valued prompt item added
        /// last and selected; the search reads that empty value as no fkfs filter.
        /// </summary>
        public void DropLoadSet2()
        {
            this.DropDownList1.DataTextField = "fkfsm";
            this.DropDownList1.DataValueField = "id";
            this.DropDownList1.DataSource = GetPaymentMethods();
            this.DropDownList1.DataBind();
            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            this.DropDownList1.Items.Add(item);
            this.DropDownList1.SelectedIndex = this.DropDownList1.Items.Count - 1;
        }
        /// <summary>
        /// Sales departments (xsbm as text, id as value), with the same empty prompt item, which
        /// the search reads as no xsd filter.
        /// </summary>
        public void DropLoadSet3()
        {
            this.DropDownList4.DataTextField = "xsbm";
            this.DropDownList4.DataValueField = "id";
            this.DropDownList4.DataSource = GetSalesUnits();
            this.DropDownList4.DataBind();
            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            this.DropDownList4.Items.Add(item);
            this.DropDownList4.SelectedIndex = this.DropDownList4.Items.Count - 1;
        }
        #region 公共方法
        //销售点
        public static List<Maticsoft.Model.SalesDept> GetSalesUnits()
        {
            // Asks for the first page of 100 departments with no where clause and copies them into
            // a new list.
            Maticsoft.BLL.SalesDeptService bll = new Maticsoft.BLL.SalesDeptService();
            List<Maticsoft.Model.SalesDept> list = new List<Maticsoft.Model.SalesDept>();
            List<Maticsoft.Model.SalesDept> modelList = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.SalesDept model in modelList)
                list.Add(model);
            return list;
        }
        //付款方式
        public static List<Maticsoft.Model.PaymentMethod> GetPaymentMethods()
        {
            // Asks for the first page of 100 payment methods with no where clause and copies them
            // into a new list.
            Maticsoft.BLL.PaymentMethodService bll = new Maticsoft.BLL.PaymentMethodService();
            List<Maticsoft.Model.PaymentMethod> list = new List<Maticsoft.Model.PaymentMethod>();
            List<Maticsoft.Model.PaymentMethod> modelList = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.PaymentMethod model in modelList)
                list.Add(model);
            return list;
        }
        //销售点
        public string GetSalesUnitName()
        {
            // A null field evaluates to DBNull, whose ToString is empty, so such rows return an
            // empty name without a query; otherwise the count check guards GetModel, and the
            // result is the xsbm field.
            string id = this.Eval("xsd").ToString();
            string wdmc = "";
            if (!String.IsNullOrEmpty(id))
            {
                if (XSBC.GetCount("id=" + id) > 0)
                {
                    XSMC = XSBC.GetModel(int.Parse(id));
                    wdmc = XSMC.xsbm;
                }
            }
            return wdmc;
        }
        //支付方式
        public string GetPaymentMethodName()
        {
            // Same guarded lookup as GetSalesUnitName, for fkfs against payment methods, returning
            // fkfsm.
            string id = this.Eval("fkfs").ToString();
            string wdmc = "";
            if (!String.IsNullOrEmpty(id))
            {
                if (FSBC.GetCount("id=" + id) > 0)
                {
                    FSMC = FSBC.GetModel(int.Parse(id));
                    wdmc = FSMC.fkfsm;
                }
            }
            return wdmc;
        }
        //收款方式
        public string GetSettlementText()
        {
            // "0" and "1" map to two fixed labels; any other value, including empty, gives an
            // empty string.
            string wdmc = "";
            string sh = this.Eval("sksm").ToString();
            if (sh == "0") { wdmc = "现金"; }
            else if (sh == "1") { wdmc = "承兑"; }
            return wdmc;
        }
        protected string GetTotal(string objName)
        {
            System.Web.UI.WebControls.Label txt;
            double total = 0;
            for (int i = 0; i < repeater.Items.Count; i++)
            {
                txt = (System.Web.UI.WebControls.Label)repeater.Items[i].FindControl(objName);
                total = total + Convert.ToDouble(txt.Text);
            }
            return total.ToString();
        }
        #endregion

        #region  控件

        #region  搜索
        /// <summary>
        /// Rebuilds the whole filter from the inputs. The dates have their quotes doubled and get
        /// day-start and day-end times, so the end date is included; dropdown values are compared
        /// as quoted strings, and the keyword is matched as a substring of five columns.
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
            if (!string.IsNullOrEmpty(DropDownList1.SelectedValue))
            {
                TiaoJian = TiaoJian + " and fkfs ='" + DropDownList1.SelectedValue + "' ";
            }
            if (!string.IsNullOrEmpty(TextBox5.Text))
            {
                string key = TextBox5.Text.Replace("'", "''");
                TiaoJian = TiaoJian + " and (khdwmc  like '%" + key + "%' or htcode like '%" + key + "%' or fkr like '%" + key + "%' or skr like '%" + key + "%' or hkry like '%" + key + "%')";
            }
            if (!string.IsNullOrEmpty(DropDownList6.SelectedValue))
            {
                TiaoJian = TiaoJian + " and bs ='" + DropDownList6.SelectedValue + "' ";
            }
            if (!string.IsNullOrEmpty(DropDownList2.SelectedValue))
            {
                TiaoJian = TiaoJian + " and sklx ='" + DropDownList2.SelectedValue + "' ";
            }
            if (!string.IsNullOrEmpty(DropDownList4.SelectedValue))
            {
                TiaoJian = TiaoJian + " and xsd ='" + DropDownList4.SelectedValue + "' ";
            }
            if (!string.IsNullOrEmpty(DropDownList7.SelectedValue))
            {
                TiaoJian = TiaoJian + " and lb ='" + DropDownList7.SelectedValue + "' ";
            }
            if (!string.IsNullOrEmpty(DropDownList8.SelectedValue))
            {
                TiaoJian = TiaoJian + " and sksm ='" + DropDownList8.SelectedValue + "' ";
            }
            decimal minAmount;
            // An amount bound is added only when the text parses as a decimal, and it is written
            // with the invariant culture so the SQL always uses a '.' separator. Both bounds are
            // strict: 100 and 500 keep only amounts above 100 and below 500.
            if (decimal.TryParse(TextBox11.Text, out minAmount))
            {
                TiaoJian = TiaoJian + " and shishoujine >" + minAmount.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ";
            }
            decimal maxAmount;
            if (decimal.TryParse(TextBox12.Text, out maxAmount))
            {
                TiaoJian = TiaoJian + " and shishoujine <" + maxAmount.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ";
            }
            // Always binds page 1, at most 2000 rows.
            List<Maticsoft.Model.xsskb> mlist = BC.GetPageList(2000, 1, "id", false, TiaoJian);
            this.repeater.DataSource = mlist;
            this.repeater.DataBind();
        }
        #endregion

        #endregion
    }
}
