/*
 * Shows inventory rows twenty per page and filters them by text boxes and a warehouse dropdown.
 * The filter string TiaoJian is kept in ViewState: Page_Load may seed it from the query string,
 * Button1_Click rebuilds it from the form, and paging reuses it through MyDataBind. While rows
 * bind, the markup-side helpers turn the stored warehouse id into a warehouse name, look up a
 * product's pinjism by pmbm, and render a selection checkbox. The warehouse dropdown is filled
 * only on first load, so on postbacks its items come back from view state.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Maticsoft.Common;
using Maticsoft.Model;
using Maticsoft.BLL;

namespace Maticsoft.NewProDev.Admin.kcb
{
    public partial class kcblist : System.Web.UI.Page
    {
        #region 实例化bll层
        Maticsoft.Model.Inventory MC = new Maticsoft.Model.Inventory();
        /// <summary>
        /// Reused by GetWarehouseName for every row; each lookup overwrites it with the warehouse
        /// it loads.
        /// </summary>
        Maticsoft.Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();


        Maticsoft.BLL.InventoryBll BC = new Maticsoft.BLL.InventoryBll();
        Maticsoft.BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        #endregion
        #region 表格绑定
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
            set { this.ViewState["UseThingsTiaoJian"] = value; }
        }
        #endregion
        public string userid;
        public string username;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                TiaoJian = "";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                // The dropdown is filled only on the first request, before the grid binds.
                DropLoadSet2();
                MyDataBind(1);
            }
        }
        #region 自定义函数
        public void MyDataBind(int pidx)
        {
            // The count and the page both use the current TiaoJian, so after a search the pager
            // pages through the searched set.
            AspNetPager1.RecordCount=BC.GetCount(TiaoJian); 
            List<Maticsoft.Model.Inventory> mylist = BC.GetPageList(20, pidx, "id", false, TiaoJian);
            this.GridView1.DataSource = mylist;
            this.GridView1.DataBind();
        }

        #endregion
        #region 分页控件
        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            MyDataBind(e.NewPageIndex);
        }
        #endregion
        #region 表格处理和表格绑定
         #region 数据绑定处理线
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {

                if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
                {


                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }
        #endregion
        #region 数据绑定-辅助函数lx
        public void DropLoadSet2()
        {
            this.DropDownList1.DataTextField = "kfmc";
            this.DropDownList1.DataValueField = "id";
            this.DropDownList1.DataSource = GetWarehouses();
            this.DropDownList1.DataBind();
            // The placeholder is appended after data binding and selected as the last item. Its
            // empty value is what Button1_Click treats as no warehouse filter.
            DropDownList1.Items.Add(new ListItem("请选择", ""));
            DropDownList1.SelectedIndex = DropDownList1.Items.Count - 1;
        }

        public static List<Maticsoft.Model.Warehouse> GetWarehouses()
        {
            Maticsoft.BLL.WarehouseService MC = new Maticsoft.BLL.WarehouseService();
            List<Maticsoft.Model.Warehouse> newMC = new List<Maticsoft.Model.Warehouse>();
            // Requests page 1 with a size of 100 and an empty filter, so at most 100 warehouses
            // are offered in the dropdown.
            List<Maticsoft.Model.Warehouse> mylist = MC.GetPageList(100, 1, "id", true, "");
            var query =
            from sModel in mylist
            select sModel;

            // The query and the loop copy the results into a fresh list, with the same items in
            // the same order.
            foreach (var ss in query)
            {
                newMC.Add(ss);
            }
            return newMC;
        }
        public string GetWarehouseName()
        {
            // The row's kfmc column holds a warehouse id, not a name. For example, "3" is parsed
            // to 3, a count on id=3 confirms the warehouse exists, and that warehouse's kfmc is
            // returned as the name.
            string id = this.Eval("kfmc").ToString();
            string name = "";
            int kfId;
            // An empty or non-numeric value skips the lookup, and the cell shows an empty string.
            if (!string.IsNullOrEmpty(id) && int.TryParse(id, out kfId))
            {
                // GetModel is called only when the count for that id is positive. A missing
                // warehouse also gives an empty name.
                if (KFBC.GetCount("id=" + kfId) > 0)
                {
                    KFMC = KFBC.GetModel(kfId);
                    name = KFMC.kfmc;
                }
            }
            return name;
        }
        public string GetPinJi()
        {
            string pmbm = this.Eval("pmbm").ToString();
            string grade = "";
            if (!string.IsNullOrEmpty(pmbm))
            {
                // Single quotes are doubled so that a pmbm such as O'B stays inside the SQL
                // literal. Only a page of size 1 is requested, and its first product supplies
                // pinjism.
                List<Maticsoft.Model.Product> products = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + pmbm.Replace("'", "''") + "'");
                if (products.Count > 0)
                {
                    grade = products[0].pinjism;
                }
            }
            return grade;
        }
        #endregion
        #endregion
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Starting from 1=1 lets every optional condition be appended with a leading "and",
            // whether or not an earlier one was added.
            TiaoJian = "1=1";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                // Example: with TextBox2 = A and TextBox5 = bolt, the filter becomes 1=1 and danw
                // = 'A' and pmmc like '%bolt%'.
                TiaoJian = TiaoJian + " and danw = '" + TextBox2.Text.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(DropDownList1.SelectedValue))
            {
                TiaoJian = TiaoJian + " and kfmc = '" + DropDownList1.SelectedValue + "'";
            }
            if (!string.IsNullOrEmpty(TextBox5.Text))
            {
                // Each like pattern wraps the input in %, so it matches anywhere in the column.
                TiaoJian = TiaoJian + " and pmmc like '%" + TextBox5.Text.Replace("'", "''") + "%'";
            }
            if (!string.IsNullOrEmpty(TextBox6.Text))
            {
                TiaoJian = TiaoJian + " and guige like '%" + TextBox6.Text.Replace("'", "''") + "%'";
            }
            if (!string.IsNullOrEmpty(TextBox3.Text))
            {
                TiaoJian = TiaoJian + " and ganghao like '%" + TextBox3.Text.Replace("'", "''") + "%'";
            }
            if (!string.IsNullOrEmpty(DropDownList1.SelectedValue))
            {
                TiaoJian = TiaoJian + " and kfmc = '" + DropDownList1.SelectedValue + "'";
            }
            // The search resets the pager to page 1 and binds directly, because the new filter can
            // have fewer pages than the page being viewed.
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            AspNetPager1.CurrentPageIndex = 1;
            List<Maticsoft.Model.Inventory> mylist = BC.GetPageList(20, 1, "id", false, TiaoJian);
            this.GridView1.DataSource = mylist;
            this.GridView1.DataBind();
        }
        #region 数据绑定-辅助函数lx
        /// <summary>
        /// GridView操作
        /// </summary>
        public string GetActionHtml()
        {
            string id = this.Eval("id").ToString();
            string html = "";

            // As on the other list pages, this runs one count per row. A zero count gives the
            // placeholder text instead of the checkbox.
            if (BC.GetCount(TiaoJian) > 0)
            {
                html +=  "<input type='checkbox' name='ppdelid' value=" + this.Eval("id") + " onClick=\"checkItem(this, 'blogall')\">";
            }
            else
            {
                html = "还没有信息！";
            }
            return html;
        }

        #endregion
        
}
}
