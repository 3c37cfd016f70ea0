/*
 * Reports transfer item rows from zkbmx joined to their zkb headers on zkcode, filtered by date
 * range, warehouse, product name, spec and quantity bounds. TiaoJian holds a chain of " and …"
 * clauses appended straight after the join condition, so it must be empty or start with " and ".
 * Page_Load fills both date boxes with today, loads the warehouse list and binds today's rows.
 * ImageButton2_Click then rebuilds TiaoJian from every control and binds again. The warehouse-name
 * helpers read the current repeater data item and GetTotal reads the bound items, so they work
 * only during or after repeater binding.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Maticsoft.Model;
using Maticsoft.BLL;
using System.Collections.Generic;
using CNVP.Framework.Helper;

namespace Maticsoft.NewProDev.Admin.StockTransfer
{
    public class TransferStatisticsPage : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm MainForm;
        protected TextBox TextBox2;
        protected TextBox TextBox1;
        protected DropDownList DropDownList1;
        protected TextBox TextBox5;
        protected TextBox TextBox6;
        protected TextBox TextBox11;
        protected TextBox TextBox12;
        protected TextBox TextBox13;
        protected TextBox TextBox14;
        protected Button btnSaveClass;
        protected Repeater repeater;

        /// <summary>
        /// Stored in ViewState under "UseThingsTiaoJian" so it lasts across postbacks. The getter
        /// returns "" when nothing has been stored.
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

                    // Passes the decoded query value, the current filter and the zkb and
                    // TransferItem model types to DbHelperMySQL.SafeWhere.
                    TiaoJian = Maticsoft.DBUtility.DbHelperMySQL.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian, typeof(Maticsoft.Model.zkb), typeof(Maticsoft.Model.TransferItem));
                }                
                TextBox2.Text = DateTime.Now.ToString("yyyy-MM-dd");
                TextBox1.Text = DateTime.Now.ToString("yyyy-MM-dd");
                DropLoadSet2();
                // Starts with " and " because MyDataBind appends the filter directly after
                // a.zkcode = b.zkcode.
                TiaoJian = " and b.isdel=0";
                if (!string.IsNullOrEmpty(TextBox2.Text))
                {
                    // For a day D the two bounds read b.zkdate >= 'D 00:00:00' and b.zkdate <= 'D
                    // 23:59:59', which covers all of that day.
                    TiaoJian += " and b.zkdate >='" + TextBox2.Text + " 00:00:00'";
                }

                if (!string.IsNullOrEmpty(TextBox1.Text))
                {
                    TiaoJian += " and b.zkdate <='" + TextBox1.Text + " 23:59:59'";
                }

                MyDataBind(1);
            }
        }

        private Maticsoft.Model.Purchase MC = new Maticsoft.Model.Purchase();        
        private Warehouse KFMC = new Warehouse();
        private Customer KHMC = new Customer();
        private SalesDept XSMC = new SalesDept();
        private PaymentMethod FSMC = new PaymentMethod();
        private Maticsoft.BLL.Purchase BC = new Maticsoft.BLL.Purchase();        
        private WarehouseService KFBC = new WarehouseService();
        private CustomerService KHBC = new CustomerService();
        private SalesDeptService XSBC = new SalesDeptService();
        private PaymentMethodService FSBC = new PaymentMethodService();

        public void MyDataBind(int pidx)
        {            
            // Joins zkb as a and zkbmx as b, taking the header columns ckgs, rkgs, ckkfmc, rkkfmc
            // and caozr together with every item column.
            repeater.DataSource = DbHelper.ExecuteDataSet("select  DISTINCT(b.id),a.ckgs,a.rkgs,a.ckkfmc,a.rkkfmc,a.caozr,b.* from zkb as a,zkbmx as b where a.zkcode = b.zkcode"+TiaoJian);
            repeater.DataBind();
        }

        public void DropLoadSet2()
        {
            DropDownList1.DataTextField = "kfmc";
            DropDownList1.DataValueField = "id";
            //绑定下拉列表数据
            DropDownList1.DataSource = GetWarehouses();
            DropDownList1.DataBind();
            // The placeholder is added after DataBind so it ends up last, and selecting index
            // Count - 1 makes it the default. Its empty value makes ImageButton2_Click skip the
            // warehouse clause.
            ListItem c = new ListItem();
            c.Text = "请选择";
            c.Value = "";
            DropDownList1.Items.Add(c);
            DropDownList1.SelectedIndex = DropDownList1.Items.Count - 1;
        }

        public static List<Warehouse> GetWarehouses()
        {
            WarehouseService bll = new WarehouseService();
            List<Warehouse> list = new List<Warehouse>();
            // Passes 100, page 1, "id", true and an empty filter, then copies the result into a
            // new list. The method is static, so it needs no page instance.
            List<Warehouse> warehouses = bll.GetPageList(100, 1, "id", true, "");
            foreach (Warehouse warehouse in warehouses)
            {
                list.Add(warehouse);
            }
            return list;

        }

        public string GetFromWarehouseName()
        {
            // Eval reads ckkfmc from the current repeater data item, so this works only during
            // data binding. An id with no warehouse gives "", and a non-integer id makes int.Parse
            // throw.
            string id = Eval("ckkfmc").ToString();
            string mc = "";
            if (KFBC.GetCount("id=" + id) > 0)
            {
                KFMC = KFBC.GetModel(int.Parse(id));
                mc = KFMC.kfmc;
            }
            return mc;
        }

        public string GetToWarehouseName()
        {
            // Same lookup as GetFromWarehouseName, reading rkkfmc instead.
            string id = Eval("rkkfmc").ToString();
            string mc = "";
            if (KFBC.GetCount("id=" + id) > 0)
            {
                KFMC = KFBC.GetModel(int.Parse(id));
                mc = KFMC.kfmc;
            }
            return mc;
        }



        /// <summary>
        /// Sums the Label named objName in each repeater item, so it must run after binding. Labels
        /// "2" and "3.5" give "5.5". A missing Label, or empty or non-numeric text, throws.
        /// </summary>
        protected string GetTotal(string objName)
        {
            Label txtge;
            double shuliang = 0;
            for (int i = 0; i < repeater.Items.Count; i++)
            {
                txtge = (Label)repeater.Items[i].FindControl(objName);
                shuliang += Convert.ToDouble(txtge.Text);
            }
            return shuliang.ToString();
        }

        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            // Each non-empty control adds one AND clause and empty controls add nothing, so with
            // every box empty only isdel=0 remains.
            TiaoJian = " and b.isdel=0";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                TiaoJian += " and b.zkdate >='" + SafeSql(TextBox2.Text) + " 00:00:00'";                
            }

            if (!string.IsNullOrEmpty(TextBox1.Text))
            {
                TiaoJian += " and b.zkdate <='" + SafeSql(TextBox1.Text) + " 23:59:59'";
            }
            if (!string.IsNullOrEmpty(DropDownList1.SelectedValue))
            {
                // A warehouse matches either side of the transfer: ckkfmc, the source shown on the
                // print page, or rkkfmc, the destination.
                TiaoJian += " and (a.ckkfmc = '" + SafeSql(DropDownList1.SelectedValue) + "' or a.rkkfmc = '" + SafeSql(DropDownList1.SelectedValue) + "')";
            }
            if (!string.IsNullOrEmpty(TextBox5.Text))
            {
                TiaoJian += " and b.pmmc like '%" + SafeSql(TextBox5.Text) + "%'";                
            }
            if (!string.IsNullOrEmpty(TextBox6.Text))
            {
                TiaoJian += " and b.guige like '%" + SafeSql(TextBox6.Text) + "%'";
            }
            if (!string.IsNullOrEmpty(TextBox11.Text))
            {
                // Quantity and chukdunw bounds are inclusive and written as quoted literals, so 10
                // and 20 give b.shul >= '10' and b.shul <= '20'.
                TiaoJian += " and b.shul >= '" + SafeSql(TextBox11.Text) + "'";                
            }

            if (!string.IsNullOrEmpty(TextBox12.Text))
            {
                TiaoJian += " and b.shul <= '" + SafeSql(TextBox12.Text) + "'";
            }

            if (!string.IsNullOrEmpty(TextBox13.Text))
            {
                TiaoJian += " and b.chukdunw >= '" + SafeSql(TextBox13.Text) + "'";
            }

            if (!string.IsNullOrEmpty(TextBox14.Text))
            {
                TiaoJian += " and b.chukdunw <= '" + SafeSql(TextBox14.Text) + "'";
            }
            


            repeater.DataSource = DbHelper.ExecuteDataSet("select  DISTINCT(b.id),a.ckgs,a.rkgs,a.ckkfmc,a.rkkfmc,a.caozr,b.* from zkb as a,zkbmx as b where a.zkcode = b.zkcode" + TiaoJian);
            repeater.DataBind();
        }

        /// <summary>
        /// Doubling single quotes keeps a typed quote inside its literal, so it's becomes it''s.
        /// Null becomes "".
        /// </summary>
        private static string SafeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
