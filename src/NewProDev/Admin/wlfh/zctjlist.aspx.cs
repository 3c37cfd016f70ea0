/*
 * Lists delivery line rows joined to their orders: ddb as a and ddfhbmxzc as b, matched on ddcode,
 * with b rows not marked deleted, narrowed by a condition string kept in ViewState. The first
 * request sets both date boxes to today, limits b.zcdate to that day, fills the warehouse and
 * sales department lists and binds the repeater. The search handler rebuilds the condition from
 * every input and runs the same select again. While rows bind, helpers turn the thd, fkfs and xsd
 * ids into names, look up origin and order quantities by pmbm and ddcode, and GetTotal sums a
 * named label across bound items.
 */
using CNVP.Framework.Helper;
using Maticsoft.BLL;
using Maticsoft.Common;
using Maticsoft.Model;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Wuqi.Webdiyer;
using System.Web.Script.Serialization;
using MySqlConnector;

namespace Maticsoft.NewProDev.Admin.wlfh
{
    public partial class DeliveryLineListPage : System.Web.UI.Page
    {
        /// <summary>
        /// 搜索条件
        /// </summary>
        Maticsoft.Model.OrderItem MC = new Maticsoft.Model.OrderItem();
        Maticsoft.Model.Customer KHMC = new Maticsoft.Model.Customer();
        /// <summary>
        /// KFMC, FSMC and XSMC hold whichever record the last name lookup loaded; each helper
        /// reloads before reading, so nothing carries between rows.
        /// </summary>
        Maticsoft.Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();
        Maticsoft.Model.SalesDept XSMC = new Maticsoft.Model.SalesDept();
        Maticsoft.Model.PaymentMethod FSMC = new Maticsoft.Model.PaymentMethod();
        Maticsoft.BLL.OrderItemService BC = new Maticsoft.BLL.OrderItemService();
        Maticsoft.BLL.CustomerService KHBC = new Maticsoft.BLL.CustomerService();
        Maticsoft.BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        Maticsoft.BLL.SalesDeptService XSBC = new Maticsoft.BLL.SalesDeptService();
        Maticsoft.BLL.PaymentMethodService FSBC = new Maticsoft.BLL.PaymentMethodService();
        /// <summary>
        /// Every clause must begin with " and ", because the whole string is appended straight
        /// after b.isdel=0 in the select.
        /// </summary>
        public string TiaoJian
        {
            get
            {
                if (ViewState["UseThingsTiaoJian"] == null)
                {
                    return "";
                }
                else
                {
                    return ViewState["UseThingsTiaoJian"].ToString();
                }
            }
            set
            {
                ViewState["UseThingsTiaoJian"] = value;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["TiaoJian"] != null)
                {
                    this.TiaoJian = Maticsoft.DBUtility.DbHelperMySQL.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian, typeof(Maticsoft.Model.Order), typeof(Maticsoft.Model.DeliveryPiece));
                }
                // TextBox2 is the start date and TextBox1 the end date. With both set to day D the
                // filter becomes and b.zcdate >='D 00:00:00' and b.zcdate <='D 23:59:59', which
                // covers that whole day.
                this.TextBox2.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.TextBox1.Text = DateTime.Now.ToString("yyyy-MM-dd");
                TiaoJian = "";
                if (!string.IsNullOrEmpty(this.TextBox2.Text))
                {
                    this.TiaoJian = this.TiaoJian + " and b.zcdate >='" + this.TextBox2.Text + " 00:00:00'";
                }
                if (!string.IsNullOrEmpty(this.TextBox1.Text))
                {
                    this.TiaoJian = this.TiaoJian + " and b.zcdate <='" + this.TextBox1.Text + " 23:59:59'";
                }
                // Both lists end with a placeholder item whose value is empty, so the search
                // handler adds no filter for them until a real item is picked.
                DropLoadSet2();
                DropLoadSet4();
                this.MyDataBind(1);
            }
        }
        public void MyDataBind(int pidx)
        {
            // DISTINCT applies to the whole selected row, not only b.id. Every matching row is
            // bound at once with no paging. ImageButton2_Click runs the same select text, so the
            // two must change together.
            repeater.DataSource = CNVP.Framework.Helper.DbHelper.ExecuteDataSet("select DISTINCT(b.id),a.ddcode,a.kpdate,a.thdwmc,a.thd,a.htcode,a.xsd,a.kpzl,a.fkfs,a.caozr,a.jgbcode,a.jiagsm,a.yzshul,a.yzzhongl,b.pmmc,b.guige,b.pmbm,b.caizhi,b.shul,b.zhongl,b.zcdate,b.fhcode from ddb as a,ddfhbmxzc as b where a.ddcode = b.ddcode and b.isdel=0" + TiaoJian);

            repeater.DataBind();
        }

        public void DropLoadSet2()
        {
            DropDownList1.DataTextField = "kfmc";
            DropDownList1.DataValueField = "id";
            DropDownList1.DataSource = GetWarehouses();
            DropDownList1.DataBind();
            ListItem ilt = new ListItem();
            ilt.Text = "请选择";
            ilt.Value = "";
            this.DropDownList1.Items.Add(ilt);
            // The placeholder is added after binding, so it is the last item and becomes the
            // selected one.
            DropDownList1.SelectedIndex = DropDownList1.Items.Count - 1;

        }
        public static List<Maticsoft.Model.Warehouse> GetWarehouses()
        {
            Maticsoft.BLL.WarehouseService bll = new Maticsoft.BLL.WarehouseService();//调用业务逻辑 

            List<Maticsoft.Model.Warehouse> warehouses = new List<Maticsoft.Model.Warehouse>();
            // Only the first page of at most 100 warehouses, ordered by id, reaches the list.
            List<Maticsoft.Model.Warehouse> firstPage = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.Warehouse warehouse in firstPage)
            {
                warehouses.Add(warehouse);
            }
            return warehouses;
        }
        public void DropLoadSet4()
        {
            DropDownList6.DataTextField = "xsbm";
            DropDownList6.DataValueField = "id";
            DropDownList6.DataSource = GetSalesUnits();
            DropDownList6.DataBind();
            ListItem ilt = new ListItem();
            ilt.Text = "请选择";
            ilt.Value = "";
            this.DropDownList6.Items.Add(ilt);
            DropDownList6.SelectedIndex = DropDownList6.Items.Count - 1;

        }
        public static List<Maticsoft.Model.SalesDept> GetSalesUnits()
        {
            Maticsoft.BLL.SalesDeptService bll = new Maticsoft.BLL.SalesDeptService();//调用业务逻辑 

            List<Maticsoft.Model.SalesDept> salesDepts = new List<Maticsoft.Model.SalesDept>();
            // Same first-page limit of 100 as GetWarehouses.
            List<Maticsoft.Model.SalesDept> firstPage = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.SalesDept dept in firstPage)
            {
                salesDepts.Add(dept);
            }
            return salesDepts;
        }
        //客户仓库
        public string GetWarehouseName()
        {
            string thd = "0";
            string name = "";
            // An empty thd gives an empty name; a non-numeric one makes int.Parse throw.
            thd = this.Eval("thd").ToString();
            if (!string.IsNullOrEmpty(thd))
            {
                // The count check keeps GetModel from running on an id with no warehouse.
                if (KFBC.GetCount("id=" + int.Parse(thd)) > 0)
                {
                    this.KFMC = KFBC.GetModel(int.Parse(thd));
                    name = KFMC.kfmc;
                }
            }
            return name;
        }

        public string GetPaymentMethodName()
        {
            string fkfs = this.Eval("fkfs").ToString();
            string fkfsm = "";
            // The && stops before the count query when fkfs is empty. The raw fkfs text goes into
            // the id condition, and int.Parse then needs it to be numeric.
            if (fkfs != "" && FSBC.GetCount("id=" + fkfs) > 0)
            {
                this.FSMC = FSBC.GetModel(int.Parse(fkfs));
                fkfsm = FSMC.fkfsm;
            }
            return fkfsm;
        }

        public string GetSalesUnitName()
        {
            string xsd = "0";
            string name = "";
            xsd = this.Eval("xsd").ToString();
            // Same pattern as GetPaymentMethodName, returning the department's xsbm.
            if (xsd != "" && XSBC.GetCount("id=" + xsd) > 0)
            {
                this.XSMC = XSBC.GetModel(int.Parse(xsd));
                name = XSMC.xsbm;
            }
            return name;
        }

        public string Getchandi()
        {
            string pmbm = this.Eval("pmbm").ToString();
            string chandi = "";
            // Up to 1000 non-deleted products with this pmbm are loaded, but only the first one's
            // chandi is used; none gives an empty string.
            List<Maticsoft.Model.Product> products = new Maticsoft.BLL.ProductService().GetPageList(1000, 1, "ID", false, "pmbm = @pmbm and isdel=0", new MySqlParameter("@pmbm", pmbm));
            if (products.Count > 0)
            {
                chandi = products[0].chandi;
            }
            return chandi;
        }
        public double GetshulByPmbn()
        {
            string pmbm = this.Eval("pmbm").ToString();
            string ddcode = this.Eval("ddcode").ToString();
            double shul=0.0;
            // Takes the first non-deleted order line that matches both the row's pmbm and its
            // ddcode. The three methods below repeat this query and differ only in the field they
            // return: xsdw, yfpshul and yfpdw. Each gives 0.0 when nothing matches.
            List<Maticsoft.Model.OrderItem> orderList = new Maticsoft.BLL.OrderItemService().GetPageList(1, 1, "ID", false, "pmbm = @pmbm and ddcode = @ddcode and isdel=0", new MySqlParameter("@pmbm", pmbm), new MySqlParameter("@ddcode", ddcode));
            if (orderList.Count > 0)
            {
                shul = orderList[0].shul;
            }
            return shul;
        }
        public double GetzhonglByPmbn()
        {
            string pmbm = this.Eval("pmbm").ToString();
            string ddcode = this.Eval("ddcode").ToString();
            double zhongl = 0.0;
            List<Maticsoft.Model.OrderItem> orderList = new Maticsoft.BLL.OrderItemService().GetPageList(1, 1, "ID", false, "pmbm = @pmbm and ddcode = @ddcode and isdel=0", new MySqlParameter("@pmbm", pmbm), new MySqlParameter("@ddcode", ddcode));
            if (orderList.Count > 0)
            {
                zhongl = orderList[0].xsdw;
            }
            return zhongl;
        }
        public double GetyfshulByPmbn()
        {
            string pmbm = this.Eval("pmbm").ToString();
            string ddcode = this.Eval("ddcode").ToString();
            double shul = 0.0;
            List<Maticsoft.Model.OrderItem> orderList = new Maticsoft.BLL.OrderItemService().GetPageList(1, 1, "ID", false, "pmbm = @pmbm and ddcode = @ddcode and isdel=0", new MySqlParameter("@pmbm", pmbm), new MySqlParameter("@ddcode", ddcode));
            if (orderList.Count > 0)
            {
                shul = orderList[0].yfpshul;
            }
            return shul;
        }
        public double GetyfzhonglByPmbn()
        {
            string pmbm = this.Eval("pmbm").ToString();
            string ddcode = this.Eval("ddcode").ToString();
            double zhongl = 0.0;
            List<Maticsoft.Model.OrderItem> orderList = new Maticsoft.BLL.OrderItemService().GetPageList(1, 1, "ID", false, "pmbm = @pmbm and ddcode = @ddcode and isdel=0", new MySqlParameter("@pmbm", pmbm), new MySqlParameter("@ddcode", ddcode));
            if (orderList.Count > 0)
            {
                zhongl = orderList[0].yfpdw;
            }
            return zhongl;
        }

        protected string GetTotal(string objName)
        {

            Label l2;
            double ls = 0.00;


            for (int i = 0; i < repeater.Items.Count; i++)
            {
                l2 = (Label)repeater.Items[i].FindControl(objName);

                ls += Convert.ToDouble(l2.Text);
            }

            return ls.ToString();
        }
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            // Rebuilt from scratch on each search, so only the current inputs apply.
            TiaoJian = "";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                // Each value has its single quotes doubled before it goes inside a quoted literal.
                TiaoJian = TiaoJian + " and b.zcdate >='" + TextBox2.Text.Replace("'", "''") + " 00:00:00'";
            }
            if (!string.IsNullOrEmpty(TextBox1.Text))
            {
                TiaoJian = TiaoJian + " and b.zcdate <='" + TextBox1.Text.Replace("'", "''") + " 23:59:59'";
            }
            // An empty SelectedValue is the placeholder item, which adds no clause.
            if (!string.IsNullOrEmpty(DropDownList1.SelectedValue))
            {
                TiaoJian = TiaoJian + " and a.thd = '" + this.DropDownList1.SelectedValue.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(DropDownList6.SelectedValue))
            {
                TiaoJian = TiaoJian + " and a.xsd = '" + DropDownList6.SelectedValue.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(TextBox3.Text))
            {
                TiaoJian = TiaoJian + " and a.thdwmc = '" + TextBox3.Text.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(TextBox9.Text))
            {
                TiaoJian = TiaoJian + " and a.htcode = '" + TextBox9.Text.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(TextBox5.Text))
            {
                // Name and specification match anywhere in the text because of % on both sides, so
                // input 12 matches ab12cd.
                TiaoJian = TiaoJian + " and b.pmmc like '%" + TextBox5.Text.Replace("'", "''") + "%'";
            }
            if (!string.IsNullOrEmpty(TextBox6.Text))
            {
                TiaoJian = TiaoJian + " and b.guige like '%" + TextBox6.Text.Replace("'", "''") + "%'";
            }
            if (!string.IsNullOrEmpty(TextBox11.Text))
            {
                // TextBox11 and TextBox12 bound b.shul and TextBox13 and TextBox14 bound b.zhongl,
                // all inclusive, with the numbers sent as quoted strings.
                TiaoJian = TiaoJian + " and b.shul >= '" + TextBox11.Text.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(TextBox12.Text))
            {
                TiaoJian = TiaoJian + " and b.shul <= '" + TextBox12.Text.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(TextBox13.Text))
            {
                TiaoJian = TiaoJian + " and b.zhongl >= '" + TextBox13.Text.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(TextBox14.Text))
            {
                TiaoJian = TiaoJian + " and b.zhongl <= '" + TextBox14.Text.Replace("'", "''") + "'";
            }
            // Same select as MyDataBind, run with the new filter.
            this.repeater.DataSource = CNVP.Framework.Helper.DbHelper.ExecuteDataSet("select DISTINCT(b.id),a.ddcode,a.kpdate,a.thdwmc,a.thd,a.htcode,a.xsd,a.kpzl,a.fkfs,a.caozr,a.jgbcode,a.jiagsm,a.yzshul,a.yzzhongl,b.pmmc,b.guige,b.pmbm,b.caizhi,b.shul,b.zhongl,b.zcdate,b.fhcode from ddb as a,ddfhbmxzc as b where a.ddcode = b.ddcode and b.isdel=0" + TiaoJian);
            repeater.DataBind();
        }
        protected void btnSaveClass0_Click(object sender, EventArgs e)
        {

        }
    }
}
