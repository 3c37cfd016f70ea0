/*
 * Shows purchase-detail rows in a repeater, filtered by a where-clause kept in view state. On
 * first load the filter defaults to non-deleted rows whose rkdate falls on the current day.
 * Page_Load also fills the department and warehouse drop-downs, each ending with a selected
 * empty-valued prompt item, and binds the first 20-row page. The search handler rebuilds the
 * filter from every filled box or chosen list entry and binds up to 2000 rows at once. Per-row
 * helpers resolve stored ids to names, and GetTotal sums a named label across the bound items.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;

namespace Maticsoft.NewProDev.Admin.jhb
{
    public class ReportStatisticsList : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm fm1;
        protected TextBox TextBox2;
        protected TextBox TextBox1;
        protected TextBox TextBox3;
        protected DropDownList DropDownList6;
        protected TextBox TextBox4;
        protected DropDownList DropDownList1;
        protected TextBox TextBox5;
        protected TextBox TextBox6;
        protected TextBox TextBox7;
        protected TextBox TextBox8;
        protected TextBox TextBox9;
        protected TextBox TextBox10;
        protected TextBox TextBox11;
        protected TextBox TextBox12;
        protected TextBox TextBox13;
        protected TextBox TextBox14;
        protected Button btnSaveClass;
        protected Repeater repeater;

        Model.PurchaseDetail MC = new Model.PurchaseDetail();
        Model.Customer KHMC = new Model.Customer();
        Model.Warehouse KFMC = new Model.Warehouse();
        Model.SalesDept XSMC = new Model.SalesDept();

        BLL.PurchaseDetailService BC = new BLL.PurchaseDetailService();
        BLL.CustomerService KHBC = new BLL.CustomerService();
        BLL.WarehouseService KFBC = new BLL.WarehouseService();
        BLL.SalesDeptService XSBC = new BLL.SalesDeptService();

        public string TiaoJian
        {
            // The filter string is kept in ViewState across postbacks and reads as an empty string
            // when nothing is stored.
            set { ViewState["UseThingsTiaoJian"] = value; }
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
        }

        //加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                TiaoJian = "isdel=0";
                if( Request.QueryString["TiaoJian"] != null)
                { TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian); }


                // Both date boxes start at today's date in yyyy-MM-dd form. Adding the 00:00:00
                // and 23:59:59 bounds below makes the default range cover that whole day
                // inclusively.
                TextBox2.Text = DateTime.Now.ToString("yyyy-MM-dd");
                TextBox1.Text = DateTime.Now.ToString("yyyy-MM-dd");

                if (!string.IsNullOrEmpty(TextBox2.Text))
                { this.TiaoJian += " and rkdate >='" + TextBox2.Text + " 00:00:00'"; }

                if (!string.IsNullOrEmpty(TextBox1.Text))
                { this.TiaoJian += " and rkdate <='" + TextBox1.Text + " 23:59:59'"; }

                DropLoadSet4();
                DropLoadSet2();
                MyDataBind(1);
            }
        }

        //绑定表格
        public void MyDataBind(int pidx)
        {
            // Fetches page pidx of 20 rows ordered by id using the current filter; no record count
            // is taken here.
            List<Maticsoft.Model.PurchaseDetail> nodes = BC.GetPageList(20, pidx, "id",false, this.TiaoJian);
            
            repeater.DataSource = nodes;
            repeater.DataBind();

        }

        public void DropLoadSet4()
        {
            // Names are shown as text and ids as values, so the search compares xsd against a
            // department id.
            DropDownList6.DataTextField = "xsbm";       //文本
            DropDownList6.DataValueField = "id";        //键值
            
            DropDownList6.DataSource = GetSalesDepartments();
            DropDownList6.DataBind();
            
            // The prompt item is appended last and selected. Its empty value makes the search skip
            // the department condition until a real entry is chosen.
            ListItem all = new ListItem();
            all.Text = "请选择";
            all.Value = "";
            DropDownList6.Items.Add(all);
            DropDownList6.SelectedIndex = DropDownList6.Items.Count - 1;  //设置到最后一个        
        }

        //绑定销售部门
        public static List<Maticsoft.Model.SalesDept> GetSalesDepartments()
        {
            // Requests page 1 with size 100 ordered by id and copies the entries into a new list,
            // so only those returned rows appear in the drop-down.
            Maticsoft.BLL.SalesDeptService bll = new Maticsoft.BLL.SalesDeptService();
            List<Maticsoft.Model.SalesDept> xsd = new List<Maticsoft.Model.SalesDept>();
            List<Maticsoft.Model.SalesDept> nodes = bll.GetPageList(100, 1, "id", true,"");
            foreach (Maticsoft.Model.SalesDept info in nodes)
            {
                xsd.Add(info);

            }
            return xsd;
        }


        //绑定下拉列表
        public void DropLoadSet2()
        {
            // Warehouse names are shown and ids used as values, so the search compares kfmc
            // against a warehouse id; a selected empty prompt item closes the list as with
            // departments.
            DropDownList1.DataTextField = "kfmc";       //文本
            DropDownList1.DataValueField = "id";        //键值
            DropDownList1.DataSource = GetWarehouses();
            DropDownList1.DataBind();
            ListItem all = new ListItem();
            all.Text = "请选择";
            all.Value = "";
            DropDownList1.Items.Add(all);
            DropDownList1.SelectedIndex = DropDownList1.Items.Count - 1;  //设置到最后一个
        }

        //绑定库房名称
        public static List<Maticsoft.Model.Warehouse> GetWarehouses()
        {
            Maticsoft.BLL.WarehouseService bll = new Maticsoft.BLL.WarehouseService();
            List<Maticsoft.Model.Warehouse> list = new List<Maticsoft.Model.Warehouse>();
            List<Maticsoft.Model.Warehouse> nodes = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.Warehouse info in nodes)
            {
                list.Add(info);

            }
            return list;
        }

        //绑定客户名称
        public string GetSupplierName()
        {
            // Confirms that the jhdw id exists as a customer before loading it, so an unknown or
            // empty id gives an empty string.
            string id = Eval("jhdw").ToString();
            string mc = "";
            if (!string.IsNullOrEmpty(id))
            {
                if (KHBC.GetCount("id=" + id) > 0)
                {
                    KHMC = KHBC.GetModel(int.Parse(id));
                    mc = KHMC.khjc;
                }
            }
            return mc;
        }


        //绑定仓库名称
        public string GetWarehouseName()
        {
            // The kfmc id is existence-checked against warehouses before loading kfmc.
            string id = Eval("kfmc").ToString();
            string mc = "";
            if (!string.IsNullOrEmpty(id))
            {
                if (KFBC.GetCount("id=" + id) > 0)
                {
                    KFMC = KFBC.GetModel(int.Parse(id));
                    mc = KFMC.kfmc;
                }
            }
            return mc;
        }

        //绑定销售部门
        public string GetSalesDeptName()
        {
            // The xsd id is existence-checked against departments before loading xsbm.
            string id = Eval("xsd").ToString();
            string mc = "";
            if (!string.IsNullOrEmpty(id))
            {
                if (XSBC.GetCount("id=" + id) > 0)
                {
                    XSMC = XSBC.GetModel(int.Parse(id));
                    mc = XSMC.xsbm;
                }
            }
            return mc;
        }





        /// <summary>
        /// Maps jhtype codes 1 through 6 to fixed labels; other values return an empty string.
        /// </summary>
        public string Getjhtype()
        {
            string jhtype = "";
            string lx = this.Eval("jhtype").ToString();
            if (lx == "1")
            {
                jhtype = "布库入库";
            }
            else if (lx == "2")
            {
                jhtype = "厂家直供";
            }
            else if (lx == "3")
            {
                jhtype = "外地散购";
            }
            else if (lx == "4")
            {
                jhtype = "本地散购";
            }
            else if (lx == "5")
            {
                jhtype = "临时调拨";
            }
            else if (lx == "6")
            {
                jhtype = "借还换货";
            }
            return jhtype;
        }

        //合计
        protected string GetTotal(string objName)
        {
            // Sums the Text of the control with id objName in every bound repeater item,
            // converting under the current culture. For example, labels "1.5" and "2" give "3.5".
            // A missing control, or empty or non-numeric text, throws.
            Label tb;
            double Total = 0;
            for (int i = 0; i < repeater.Items.Count; i++)
            {
                tb = (Label)repeater.Items[i].FindControl(objName);
                Total += Convert.ToDouble(tb.Text);
            }
            return Total.ToString();
        }

        //查询按钮
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            // Starts again from non-deleted rows and appends one AND condition per filled field,
            // doubling single quotes in each value. Dates get day-start and day-end times, text
            // fields use substring LIKE, drop-downs and danw match exactly, and shishou and
            // zhijing take range bounds as quoted values.
            this.TiaoJian = "isdel=0";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            { this.TiaoJian += " and rkdate >='" + TextBox2.Text.Replace("'", "''") + " 00:00:00'"; }

            if (!string.IsNullOrEmpty(TextBox1.Text))
            { this.TiaoJian += " and rkdate <='" + TextBox1.Text.Replace("'", "''") + " 23:59:59'"; }

            if (!string.IsNullOrEmpty(TextBox3.Text))
            { this.TiaoJian += " and jhdwmc like '%" + TextBox3.Text.Replace("'", "''") + "%'"; }

            // An empty SelectedValue means the prompt item is chosen, so no department condition
            // is added.
            if (!string.IsNullOrEmpty(DropDownList6.SelectedValue))
            { this.TiaoJian += " and xsd = '" + DropDownList6.SelectedValue.Replace("'", "''") + "'"; }

            if (!string.IsNullOrEmpty(TextBox4.Text))
            { this.TiaoJian += " and danw = '"+TextBox4.Text.Replace("'", "''")+"'"; }

            // Same rule for the warehouse list: the prompt item adds no kfmc condition.
            if (!string.IsNullOrEmpty(DropDownList1.SelectedValue))
            { this.TiaoJian += " and kfmc = '" + DropDownList1.SelectedValue.Replace("'", "''") + "'"; }

            if (!string.IsNullOrEmpty(TextBox5.Text))
            { this.TiaoJian += " and pmmc like '%" + TextBox5.Text.Replace("'", "''") + "%'"; }

            if (!string.IsNullOrEmpty(TextBox6.Text))
            { this.TiaoJian += " and guige like '%" + TextBox6.Text.Replace("'", "''") + "%'"; }

            if (!string.IsNullOrEmpty(TextBox7.Text))
            { this.TiaoJian += " and ganghao like '%" + TextBox7.Text.Replace("'", "''") + "%'"; }

            if (!string.IsNullOrEmpty(TextBox8.Text))
            { this.TiaoJian += " and heyuehao like '%" + TextBox8.Text.Replace("'", "''") + "%'"; }

            if (!string.IsNullOrEmpty(TextBox9.Text))
            { this.TiaoJian += " and hetonghao like '%" + TextBox9.Text.Replace("'", "''") + "%'"; }

            if (!string.IsNullOrEmpty(TextBox10.Text))
            { this.TiaoJian += " and pymc like  '%" + TextBox10.Text.Replace("'", "''") + "%'"; }

            if (!string.IsNullOrEmpty(TextBox11.Text))
            { this.TiaoJian += " and shishou >= '" + TextBox11.Text.Replace("'", "''") + "'"; }

            if (!string.IsNullOrEmpty(TextBox12.Text))
            { this.TiaoJian += " and shishou <= '" + TextBox12.Text.Replace("'", "''") + "'"; }

            if (!string.IsNullOrEmpty(TextBox13.Text))
            { this.TiaoJian += " and zhijing >= '" + TextBox13.Text.Replace("'", "''") + "'"; }

            if (!string.IsNullOrEmpty(TextBox14.Text))
            { this.TiaoJian += " and zhijing <= '" + TextBox14.Text.Replace("'", "''") + "'"; }



            // Search results are one page of up to 2000 rows, not the 20-row page that MyDataBind
            // uses.
            List<Maticsoft.Model.PurchaseDetail> nodes = BC.GetPageList(2000, 1, "id", false, this.TiaoJian);         
            
            repeater.DataSource = nodes;
            repeater.DataBind();
        }
    }
}
