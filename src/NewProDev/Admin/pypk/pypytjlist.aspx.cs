/*
 * Lists packing records by joining header rows (pypkb, alias a) to detail rows (pypkmx, alias b)
 * on pycode and binding them to a repeater. The filter is kept in ViewState as a string of " and
 * ..." fragments appended after the fixed where clause, so each fragment must start with " and ".
 * First load sets both date boxes to today, fills the warehouse list and binds today's rows;
 * ImageButton2_Click rebuilds the filter from every input and rebinds.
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
    public partial class PackingListPage : System.Web.UI.Page
    {
        //公用变量
        Maticsoft.Model.Purchase MC = new Maticsoft.Model.Purchase();
        Maticsoft.Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();
        Maticsoft.Model.Customer KHMC = new Maticsoft.Model.Customer();
        Maticsoft.Model.SalesDept XSMC = new Maticsoft.Model.SalesDept();
        Maticsoft.Model.PaymentMethod FSMC = new Maticsoft.Model.PaymentMethod();
        Maticsoft.BLL.Purchase BC = new Maticsoft.BLL.Purchase();
        Maticsoft.BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        Maticsoft.BLL.CustomerService KHBC = new Maticsoft.BLL.CustomerService();
        Maticsoft.BLL.SalesDeptService XSBC = new Maticsoft.BLL.SalesDeptService();
        Maticsoft.BLL.PaymentMethodService FSBC = new Maticsoft.BLL.PaymentMethodService();

        /// <summary>
        /// 页面的查询条件
        /// </summary>
        public string TiaoJian
        {
            get
            {
                // Null until first set; the getter turns that into an empty string so appending it
                // after the where clause stays valid.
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
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["TiaoJian"] != null)
                {
                    //查询条件
                    TiaoJian = Maticsoft.DBUtility.DbHelperMySQL.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian, typeof(Maticsoft.Model.StockTake), typeof(Maticsoft.Model.StockTakeLine));
                }
                // Both boxes get today's date as yyyy-MM-dd, which the range below widens to the
                // whole day.
                TextBox2.Text = DateTime.Now.ToString("yyyy-MM-dd");
                TextBox1.Text = DateTime.Now.ToString("yyyy-MM-dd");
                DropLoadSet2();//仓库
                          //查询条件
                TiaoJian = "";
                if (!string.IsNullOrEmpty(TextBox2.Text))
                {
                    // Start date at 00:00:00 and end date at 23:59:59 make both days inclusive;
                    // with both boxes on day D the filter is a.rq >='D 00:00:00' and a.rq <='D
                    // 23:59:59'.
                    TiaoJian = TiaoJian + " and a.rq >='" + TextBox2.Text + " 00:00:00'";
                }
                if (!string.IsNullOrEmpty(TextBox1.Text))
                {
                    TiaoJian = TiaoJian + " and a.rq <='" + TextBox1.Text + " 23:59:59'";
                }
                //查询条件
                MyDataBind(1);
                
            }
        }

        /// <summary>
        /// 列表绑定数据
        /// </summary>
        /// <param name="pidx">页码索引</param>
        public void MyDataBind(int pidx)
        {
            // DISTINCT applies to the whole selected row; bshul and bzhongl alias the detail
            // quantity and weight so they don't clash with the header's shul and zhongl.
            repeater.DataSource = CNVP.Framework.Helper.DbHelper.ExecuteDataSet("select DISTINCT(b.id),a.pypktype,a.rq,a.kfmc,a.pycode,a.shul,a.zhongl,b.pmbm,b.pmmc,b.guige,b.caizhi,b.chandi,b.shul as bshul,b.zhongl as bzhongl  from pypkb as a,pypkmx as b where a.pycode = b.pycode and b.isdel=0" + TiaoJian);
            repeater.DataBind();
        }

        public void DropLoadSet2()
        {
            DropDownList1.DataTextField = "kfmc";
            DropDownList1.DataValueField = "id";
            DropDownList1.DataSource = GetWarehouses();
            DropDownList1.DataBind();
            // The placeholder is added after binding, with an empty value, and selected;
            // ImageButton2_Click skips the warehouse filter while it is chosen.
            ListItem l = new ListItem();
            l.Text = "请选择";
            l.Value = "";
            DropDownList1.Items.Add(l);
            DropDownList1.SelectedIndex = DropDownList1.Items.Count - 1;
        }

        public static System.Collections.Generic.List<Maticsoft.Model.Warehouse> GetWarehouses()
        {
            Maticsoft.BLL.WarehouseService BC = new Maticsoft.BLL.WarehouseService();
            System.Collections.Generic.List<Maticsoft.Model.Warehouse> list = new System.Collections.Generic.List<Maticsoft.Model.Warehouse>();
            // Only the first page of at most 100 warehouses, ordered on id, reaches the drop-down;
            // the entries are copied into a new list.
            System.Collections.Generic.List<Maticsoft.Model.Warehouse> warehouses = BC.GetPageList(100, 1, "id", true, "");
            foreach (Model.Warehouse warehouse in warehouses)
            {
                list.Add(warehouse);
            }
            return list;
        }

        public string GetWarehouseName()
        {
            // Eval reads the kfmc field of the row being bound, which holds a warehouse id, so
            // this works only inside the repeater's data-binding.
            string id = this.Eval("kfmc").ToString();
            string name;
            // Counting first means an id with no warehouse yields an empty name instead of a
            // GetModel call; a found model is kept in the shared KFMC field.
            if (KFBC.GetCount("id=" + id) > 0)
            {
                KFMC = KFBC.GetModel(int.Parse(id));
                name = KFMC.kfmc;
            }
            else
            {
                name = "";
            }
            return name;
        }

        public string GetTransferWarehouseName()
        {
            string id = this.Eval("rkkfmc").ToString();
            string name;
            if (KFBC.GetCount("id=" + id) > 0)
            {
                KFMC = KFBC.GetModel(int.Parse(id));
                name = KFMC.kfmc;
            }
            else
            {
                name = "";
            }
            return name;
        }

        protected string GetTotal(string objName)
        {
            Label l;
            double sum = 0;
            // Adds up the Text of the named Label in each repeater item, so it gives a total only
            // once the repeater is bound and each text parses as a number; with no items the sum
            // is 0.
            for (int i = 0; i < repeater.Items.Count; i++)
            {
                l = (Label)repeater.Items[i].FindControl(objName);
                sum += System.Convert.ToDouble(l.Text);
            }
            return sum.ToString();
        }

        private static string SqlValue(string value)
        {
            // Null becomes an empty string and each single quote is doubled, so a'b is written as
            // a''b inside the quoted literal.
            return value == null ? "" : value.Replace("'", "''");
        }

        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            // The filter is rebuilt from scratch on each click, so only inputs filled now apply;
            // each non-empty box or selection adds one and-fragment.
            TiaoJian = "";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                TiaoJian = TiaoJian + " and a.rq >='" + SqlValue(TextBox2.Text) + " 00:00:00'";
            }
            if (!string.IsNullOrEmpty(TextBox1.Text))
            {
                TiaoJian = TiaoJian + " and a.rq <='" + SqlValue(TextBox1.Text) + " 23:59:59'";
            }
            if (!string.IsNullOrEmpty(DropDownList1.SelectedValue))
            {
                // The selected value is the warehouse id bound in DropLoadSet2, compared with the
                // header's kfmc column.
                TiaoJian = TiaoJian + " and a.kfmc = '" + SqlValue(DropDownList1.SelectedValue) + "'";
            }
            if (!string.IsNullOrEmpty(DropDownList2.SelectedValue))
            {
                TiaoJian = TiaoJian + " and a.pypktype = '" + SqlValue(DropDownList2.SelectedValue) + "'";
            }
            if (!string.IsNullOrEmpty(TextBox5.Text))
            {
                TiaoJian = TiaoJian + " and b.pmmc like '%" + SqlValue(TextBox5.Text) + "%'";
            }
            if (!string.IsNullOrEmpty(TextBox6.Text))
            {
                TiaoJian = TiaoJian + " and b.guige like '%" + SqlValue(TextBox6.Text) + "%'";
            }
            if (!string.IsNullOrEmpty(TextBox11.Text))
            {
                TiaoJian = TiaoJian + " and b.shul >= '" + SqlValue(TextBox11.Text) + "'";
            }
            if (!string.IsNullOrEmpty(TextBox12.Text))
            {
                TiaoJian = TiaoJian + " and b.shul <= '" + SqlValue(TextBox12.Text) + "'";
            }
            if (!string.IsNullOrEmpty(TextBox13.Text))
            {
                TiaoJian = TiaoJian + " and b.zhongl >= '" + SqlValue(TextBox13.Text) + "'";
            }
            if (!string.IsNullOrEmpty(TextBox14.Text))
            {
                TiaoJian = TiaoJian + " and b.zhongl <= '" + SqlValue(TextBox14.Text) + "'";
            }
        //查询条件
            repeater.DataSource = CNVP.Framework.Helper.DbHelper.ExecuteDataSet("select DISTINCT(b.id),a.pypktype,a.rq,a.kfmc,a.pycode,a.shul,a.zhongl,b.pmbm,b.pmmc,b.guige,b.caizhi,b.chandi,b.shul as bshul,b.zhongl as bzhongl  from pypkb as a,pypkmx as b where a.pycode = b.pycode and b.isdel=0" + TiaoJian);
            // The query text matches MyDataBind's, so a change to its columns or join must be made
            // in both places.
            repeater.DataBind();

        }
    }
}
