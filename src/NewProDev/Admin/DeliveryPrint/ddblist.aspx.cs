/*
 * Lists orders twenty per page in a grid with a pager, filtered by a condition string kept in
 * ViewState as TiaoJian. The first load sets a default condition, may combine it with one passed
 * in the query string, fills the warehouse drop-down and binds page 1. Paging rebinds with the
 * stored condition, and the search button replaces it with one built from the keyword box and the
 * chosen warehouse. The Get* methods are called for each bound row through Eval and turn stored
 * ids or codes into display names, looking them up through the service fields.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using Maticsoft.BLL;
using Maticsoft.Model;

namespace Maticsoft.NewProDev.Admin.DeliveryPrint
{
    public partial class ddblist : System.Web.UI.Page
    {
        #region 初始化定义
        Maticsoft.Model.Order MC = new Maticsoft.Model.Order();
        Maticsoft.Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();
        Maticsoft.Model.Customer KHMC = new Maticsoft.Model.Customer();
        Maticsoft.Model.SalesDept XSMC = new Maticsoft.Model.SalesDept();
        Maticsoft.Model.PaymentMethod FSMC = new Maticsoft.Model.PaymentMethod();
        Maticsoft.BLL.Order BC = new Maticsoft.BLL.Order();
        Maticsoft.BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        Maticsoft.BLL.CustomerService KHBC = new Maticsoft.BLL.CustomerService();
        Maticsoft.BLL.SalesDeptService XSBC = new Maticsoft.BLL.SalesDeptService();
        Maticsoft.BLL.PaymentMethodService FSBC = new Maticsoft.BLL.PaymentMethodService();
        public string userid;
        public string username;
        //搜索条件
        public String TiaoJian
        {
            // Kept in ViewState so a condition set on one request is still there when the pager or
            // a later postback rebinds; before any set it reads as an empty string.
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
        #endregion
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // The default is passed to BC.SafeWhere together with any query-string condition,
                // and whatever that call returns becomes the stored filter.
                TiaoJian = "isdel=0";
                #region 载入时跳转
                //当客户从一个页面跳转到当前页面时，转入一个搜索条件
                if (Request.QueryString["TiaoJian"] != null)
                {
                    //URL编码和解码UrlEncode和UrlDecode
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                #endregion
                // Runs only on the first request, before the first bind, so the drop-down already
                // holds its placeholder when a search reads its value.
                DropLoadSet2();
                //绑定列表
                MyDataBind(1);

            }

        }
        /// <summary>
        /// 获得提货仓库
        /// </summary>
        /// <returns></returns>
        public string Getthd()
        {
            // Reads the thd column of the row currently being bound, so this works only inside a
            // data-binding expression. The name is looked up only when a warehouse with that id
            // exists; otherwise an empty string is returned. GetModel gets the value through
            // int.Parse, so any matching value must be numeric.
            string thd = this.Eval("thd").ToString();
            string thdmc = "";
            if (KFBC.GetCount("id='" + thd + "'") > 0)
            {
                KFMC = KFBC.GetModel(int.Parse(thd));
                thdmc = KFMC.kfmc;
            }
            return thdmc;
        }

        /// <summary>
        /// 获得提货单位
        /// </summary>
        /// <returns></returns>
        public string GetCustomerName()
        {
            // Same lookup pattern as Getthd, on the thdw column against customers, returning khjc
            // or an empty string.
            string thdw = this.Eval("thdw").ToString();
            string thdwmc = "";
            if (KHBC.GetCount("id='" + thdw + "'") > 0)
            {
                KHMC = KHBC.GetModel(int.Parse(thdw));
                thdwmc = KHMC.khjc;
            }
            return thdwmc;
        }
        /// <summary>
        /// 获得销售单位
        /// </summary>
        /// <returns></returns>
        public string GetSalesOrgName()
        {
            // Same pattern on the xsd column against sales departments, returning xsbm.
            string xsd = this.Eval("xsd").ToString();
            string xsdmc = "";
            if (XSBC.GetCount("id='" + xsd + "'") > 0)
            {
                XSMC = XSBC.GetModel(int.Parse(xsd));
                xsdmc = XSMC.xsbm;
            }
            return xsdmc;
        }
        /// <summary>
        /// 获得欠票部门
        /// </summary>
        /// <returns></returns>
        public string GetRequestDeptName()
        {
            // qqbm starts as "0" and is overwritten only when a department matches. Doubling the
            // quotes in the count query keeps a value that contains an apostrophe inside its
            // string literal. An empty value or "0" skips GetModel, so the result stays empty.
            string qqbm = "0";
            string qqbmn = "";
            if (XSBC.GetCount("id='" + this.Eval("qqbm").ToString().Replace("'", "''") + "'") > 0)
            {
                qqbm = this.Eval("qqbm").ToString();
                if (qqbm != null && qqbm != "")
                {
                    if (qqbm != "0")
                    {
                        XSMC = XSBC.GetModel(int.Parse(qqbm));
                        qqbmn = XSMC.xsbm;
                    }
                }
            }
            return qqbmn;
        }
        //获得付款方式
        public string GetPaymentMethodName()
        {
            // Same pattern on the fkfs column against payment methods, returning fkfsm.
            string fkfs = this.Eval("fkfs").ToString();
            string fkfsm = "";
            if (FSBC.GetCount("id='" + fkfs + "'") > 0)
            {
                FSMC = FSBC.GetModel(int.Parse(fkfs));
                fkfsm = FSMC.fkfsm;
            }
            return fkfsm;
        }
        public string Getthfs()
        {
            string thfs = "";
            // Maps the tihfs code of the current row to a fixed label; for example, "3" gives 直发.
            // Codes 1 to 10 are known, and any other value, including an empty one, gives "".
            string gethfs = this.Eval("tihfs").ToString();
            if (gethfs == "1")
            {
                thfs = "GC自提";
            }
            else if (gethfs == "2")
            {
                thfs = "KH自提";
            }
            else if (gethfs == "3")
            {
                thfs = "直发";
            }
            else if (gethfs == "4")
            {
                thfs = "直发工地";
            }
            else if (gethfs == "5")
            {
                thfs = "自提工地";
            }
            else if (gethfs == "6")
            {
                thfs = "划库销售";
            }
            else if (gethfs == "7")
            {
                thfs = "布库";
            }
            else if (gethfs == "8")
            {
                thfs = "回炉";
            }
            else if (gethfs == "9")
            {
                thfs = "划库";
            }
            else if (gethfs == "10")
            {
                thfs = "其他";
            }
            return thfs;
        }
        //绑定列表
        public void MyDataBind(int pidx)//绑定数据
        {
            // The pager gets the total count for the same condition as the page query, so its page
            // numbers match the rows GetPageList can return, 20 per page.
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            //调用自定义存储过程，实现分页
            List<Maticsoft.Model.Order> orders = BC.GetPageList(20, pidx, "id", false, TiaoJian);
            //绑定数据源
            GridView1.DataSource = orders;
            GridView1.DataBind();
        }
        /// <summary>
        /// 点击页码按钮转到指定的数据页
        /// </summary>
        /// <param name="src"></param>
        /// <param name="e"></param>
        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // NewPageIndex is passed straight through; page 1 is the first page, as in Page_Load.
            MyDataBind(e.NewPageIndex);
        }

        /// <summary>
        /// 表格美化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                // Only data rows get the hover script; header and footer rows are left alone.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // The mouse-over saves the row's current background in the script variable c
                    // before highlighting, and the mouse-out below puts that saved color back.
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }
        //操作
        public string BuildRowActions()
        {

            string id = this.Eval("id").ToString();
            string links = "";
            // The count covers the whole current filter, not this row, so every bound row gets the
            // edit link and a checkbox named ppdelid that carries the row id.
            if (BC.GetCount(TiaoJian) > 0)
            {
                links += "<a href='ddbedit.aspx?id=" + id + "&edit=edit'>修改</a>&nbsp;&nbsp;";
                links += "<input type='checkbox' name='ppdelid' value=" + id + " onClick=\"checkItem(this, 'blogall')\">";
            }
            else
            {
                links = "还没有信息！";
            }
            return links;
        }
        public string Cptype()
        {
            string id = this.Eval("id").ToString();
            string tupian = "";
            return tupian;
        }
        public void DropLoadSet2()
        {
            // The text comes from kfmc and the value from id, so the selected value is the
            // warehouse id that ImageButton2_Click compares with the thd column.
            DropDownList2.DataTextField = "kfmc";
            DropDownList2.DataValueField = "id";
            DropDownList2.DataSource = GetWarehouseList();
            DropDownList2.DataBind();
            // A placeholder with an empty value is added last and selected, so by default a search
            // adds no warehouse condition.
            ListItem li = new ListItem();
            li.Text = "请选择";
            li.Value = "";
            DropDownList2.Items.Add(li);
            DropDownList2.SelectedIndex = DropDownList2.Items.Count - 1;
        }
        public static List<Maticsoft.Model.Warehouse> GetWarehouseList()
        {
            Maticsoft.BLL.WarehouseService bll = new Maticsoft.BLL.WarehouseService();
            List<Maticsoft.Model.Warehouse> warehouses = new List<Maticsoft.Model.Warehouse>();
            // Only the first page of 100 warehouses is read, so any further warehouses do not
            // appear in the drop-down.
            List<Maticsoft.Model.Warehouse> firstPage = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.Warehouse p in firstPage)
            {
                warehouses.Add(p);
            }
            return warehouses;
        }
        //修改链接
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Passes the request's id value unchanged to the edit page.
            Response.Redirect("ddbedit.aspx?id=" + Request["id"]);
        }

        //搜索
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            // The search rebuilds the condition from scratch, so a condition that came in through
            // the query string no longer applies.
            TiaoJian = "isdel =0 ";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                // Single quotes are doubled so the keyword stays inside the SQL string literals.
                // For keyword A'B and warehouse 3 the condition becomes isdel =0  and (thdwmc like
                // '%A''B%' or ddcode like '%A''B%' or htcode like '%A''B%') and thd = '3'.
                string keyword = TextBox2.Text.Replace("'", "''");
                TiaoJian = TiaoJian + " and (thdwmc like '%" + keyword + "%' or ddcode like '%" + keyword + "%' or htcode like '%" + keyword + "%')";
            }
            if (!string.IsNullOrEmpty(DropDownList2.SelectedValue))
            {
                TiaoJian = TiaoJian + " and thd = '" + DropDownList2.SelectedValue.Replace("'", "''") + "'";
            }
            // Uses the same count-then-page steps as MyDataBind, always starting at page 1 with
            // the new condition.
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            //调用自定义存储过程，实现分页
            List<Maticsoft.Model.Order> orders = BC.GetPageList(20, 1, "id", false, TiaoJian);
            //绑定数据源
            GridView1.DataSource = orders;
            GridView1.DataBind();
        }
    }
}
