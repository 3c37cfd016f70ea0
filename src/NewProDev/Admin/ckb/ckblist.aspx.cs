/*
 * Lists outbound records in a paged grid. The rows are filtered by a WHERE-style condition string
 * that is kept in view state, so it survives postbacks. On the first request that string is built
 * from a default plus an optional query-string filter, the warehouse drop-down is filled and page
 * 1 is bound. The search button rebuilds the string from the keyword box and the warehouse choice,
 * and the pager and delete handlers rebind with whatever string is stored. While the grid binds,
 * the row helpers look up warehouse, customer, department and payment-method records to turn
 * stored ids and codes into display text, overwriting the shared model fields on each lookup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;
using Maticsoft.Common;
using System.Collections.Generic;

namespace Maticsoft.NewProDev.Admin.ckb
{
	public partial class ckblist : System.Web.UI.Page
	{
        public string userid;
        public string username;

        /// <summary>
        /// Scratch models: each lookup helper below replaces one of these with the record it loads,
        /// so their contents reflect only the last row looked up.
        /// </summary>
        Maticsoft.Model.ckb MC = new Maticsoft.Model.ckb();
        Maticsoft.Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();
        Maticsoft.Model.Customer KHMC = new Maticsoft.Model.Customer();
        Maticsoft.Model.SalesDept XSMC = new Maticsoft.Model.SalesDept();
        Maticsoft.Model.PaymentMethod FSMC = new Maticsoft.Model.PaymentMethod();

        Maticsoft.BLL.ckb BC = new Maticsoft.BLL.ckb();
        Maticsoft.BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        Maticsoft.BLL.CustomerService KHBC = new Maticsoft.BLL.CustomerService();
        Maticsoft.BLL.SalesDeptService XSBC = new Maticsoft.BLL.SalesDeptService();
        Maticsoft.BLL.PaymentMethodService FSBC = new Maticsoft.BLL.PaymentMethodService();
      
		/// <summary>
		/// The current filter condition, passed as-is to the count and page queries. It is backed
		/// by view state so it persists across postbacks, and reads as an empty string until first
		/// set.
		/// </summary>
		public string TiaoJian
		{
			set
			{
				//存储在ViewState中的调查,它表示搜索项.
				this.ViewState["UseThingsTiaoJian"] = value;
			}
			get
			{
				if (this.ViewState["UseThingsTiaoJian"] == null)
                    return "";
				else
					return this.ViewState["UseThingsTiaoJian"].ToString();
			}
		}
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                #region 初始化
                // Every list starts by excluding rows flagged as deleted.
                TiaoJian = "isdel=0 ";
                // A filter arriving in the query string is URL-decoded and handed to SafeWhere
                // together with the default, and SafeWhere's result replaces the filter.
                if (Request.QueryString["TiaoJian"]!=null)
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                // The warehouse list is filled before binding so the search drop-down is ready on
                // the first render.
                DropLoadSet2();
                MyDataBind(1);
                #endregion
            }
        }
        /// <summary>
        /// Called for each grid row: returns the kfmc of the warehouse whose id is in thd, or an
        /// empty string when thd is empty or no warehouse with that id is counted.
        /// </summary>
        public string Getthd()
        {
            string thd = "0";
            string kfmc = "";
            thd = Eval("thd").ToString();
            // The count check keeps GetModel from being called for an id that has no record.
            if (!string.IsNullOrEmpty(thd) && KFBC.GetCount("id=" + thd) > 0)
            {
                KFMC = KFBC.GetModel(int.Parse(thd));
                kfmc = KFMC.kfmc;
            }
            return kfmc;
        }
        /// <summary>
        /// Returns the khjc of the customer whose id is in thdw, or an empty string when no such
        /// customer is counted.
        /// </summary>
        public string GetCustomerName()
        {
            string thdw = Eval("thdw").ToString();
            string khmc = "";
            if (KHBC.GetCount("id=" + thdw) > 0)
            {
                KHMC = KHBC.GetModel(int.Parse(thdw));
                khmc = KHMC.khjc;
            }
            return khmc;
        }
        /// <summary>
        /// Returns the xsbm of the department in xsd; an empty xsd gives an empty string because
        /// the department may be left unset.
        /// </summary>
        public string GetSalesName()
        {
            string xsd = Eval("xsd").ToString();
            string xsdmc = "";
            if (!string.IsNullOrEmpty(xsd) && XSBC.GetCount("id=" + xsd) > 0)  //销售对、欠款部门可不选
            {
                XSMC = XSBC.GetModel(int.Parse(xsd));
                xsdmc = XSMC.xsbm;
            }
            return xsdmc;
        }
        /// <summary>
        /// Same lookup as GetSalesName, but for the optional department held in qqbm.
        /// </summary>
        public string GetDebtDeptName()
        {
            string qqbm = Eval("qqbm").ToString();
            string qqbmmc = "";
            if (!string.IsNullOrEmpty(qqbm) && XSBC.GetCount("id=" + qqbm) > 0)  //销售对、欠款部门可不选
            {
                XSMC = XSBC.GetModel(int.Parse(qqbm));
                qqbmmc = XSMC.xsbm;
            }
            return qqbmmc;
        }
        /// <summary>
        /// Returns the fkfsm of the payment method in fkfs, or an empty string when no matching
        /// record is counted.
        /// </summary>
        public string GetPaymentMethod()
        {
            string fkfs = Eval("fkfs").ToString();
            string fkfsm = "";
            if (FSBC.GetCount("id=" + fkfs) > 0)
            {
                FSMC = FSBC.GetModel(int.Parse(fkfs));
                fkfsm = FSMC.fkfsm;
            }
            return fkfsm;
        }
        /// <summary>
        /// Maps cktype codes 0, 1 and 2 to outbound-type labels; any other value, including an
        /// empty one, yields an empty string.
        /// </summary>
        public string Getckfs()
        {
            string ckfs="";
            string cktype = Eval("cktype").ToString();
            if (cktype == "0")
            {
                ckfs = "库存销售";
            }
            else if (cktype == "1")
            {
                ckfs = "外采销售";
            }
            else if (cktype == "2")
            {
                ckfs = "集采销售";
            }
            return ckfs;
        }
        /// <summary>
        /// Maps tihfs codes 1 through 10 to delivery-method labels by exact string match, so "3"
        /// gives 直发 while "03" or an unknown code gives an empty string.
        /// </summary>
        public string Getthfs()
        {
            string tihfs = "";
            string jlzt = Eval("tihfs").ToString();

            if (jlzt == "1")
            {
                tihfs = "GC自提";
            }
            else if (jlzt == "2")
            {
                tihfs = "KH自提";
            }
            else if (jlzt == "3")
            {
                tihfs = "直发";
            }
            else if (jlzt == "4")
            {
                tihfs = "直发工地";
            }
            else if (jlzt == "5")
            {
                tihfs = "自提工地";
            }
            else if (jlzt == "6")
            {
                tihfs = "划库销售";
            }
            else if (jlzt == "7")
            {
                tihfs = "布库";
            }
            else if (jlzt == "8")
            {
                tihfs = "回炉";
            }
            else if (jlzt == "9")
            {
                tihfs = "划库";
            }
            else if (jlzt == "10")
            {
                tihfs = "其他";            
            }
            return tihfs;
        }
        #region 数据
        /// <summary>
        /// 数据列表
        /// </summary>
        public void MyDataBind(int pidx)
        {
            //绑定显示

            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);

            // Fetches page pidx, 20 records per page, with the same stored filter that set the
            // pager's record count just above, so the count and the rows describe the same set.
            List<Maticsoft.Model.ckb> models = BC.GetPageList(20, pidx, "id", false, TiaoJian);

            GridView1.DataSource = models;

            GridView1.DataBind();
			
        }
        /// <summary>
        /// Passes the pager's requested page index straight to the rebind, which reuses the stored
        /// filter.
        /// </summary>
        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            MyDataBind(e.NewPageIndex);
        }
        #endregion
        #region DataGrid列表中的处理
        /// <summary>
        /// Adds inline scripts that save a row's background colour on mouse-over, highlight the
        /// row, and restore the saved colour on mouse-out.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                // Header and footer rows never receive the highlight script.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    //加上鼠标效果，和特殊显示的变化
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");                
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }
        //操作
        public string GetOperations()
        {
            // Builds the per-row action cell: an edit link carrying the row id, and a checkbox
            // named ppdelid whose value is that id. All checked boxes post back under that one
            // name, which Button2_Click reads as a comma-separated id list.
            string id = Eval("id").ToString();
            string html = "";
            // Runs a count on the stored filter for every row; when the count is zero the cell
            // shows a no-data message instead of the controls.
            if (BC.GetCount(TiaoJian) > 0)
            {

                html = html + "<a href='ckbedit.aspx?id=" + id + "&edit=edit'>修改</a>&nbsp;&nbsp;";
                html = html + "<input type='checkbox' name='ppdelid' value=" + id + " onClick=\"checkItem(this, 'blogall')\">";
            }
            else
            {
                html = "还没有信息！";
            }
            return html;
        }
        //发票类型
        public string Cptype()
        {
            // Returns an empty string for every row.
            string id = Eval("id").ToString();
            string html = "";
            return html;
        }
        #endregion

        #region 绑定设置列表
        //设置查询条件
        public void DropLoadSet2()
        {
            //1.DataSourceID,2.DataTextField,3.DataValueField,
            DropDownList2.DataTextField = "kfmc";
            // The warehouse id is the item value, so the search can compare thd with it, while
            // kfmc is the shown text.
            DropDownList2.DataValueField = "id";
            DropDownList2.DataSource = GetWarehouses();
            DropDownList2.DataBind();
            // The placeholder is added after DataBind so binding does not clear it, and it is then
            // selected; its empty value makes the search skip the warehouse condition.
            ListItem newItem = new ListItem();//新建一个ListItem对象,即新增项
            newItem.Text = "请选择";
            newItem.Value = "";
            DropDownList2.Items.Add(newItem);
            DropDownList2.SelectedIndex = DropDownList2.Items.Count - 1;
        }
        /// <summary>
        /// Uses its own service instance to load only the first page of 100 warehouses, sorted by
        /// id, and copies them into a new list, so warehouses beyond the first 100 are not offered.
        /// </summary>
        public static List<Warehouse> GetWarehouses()
        {
            Maticsoft.BLL.WarehouseService BC = new Maticsoft.BLL.WarehouseService();
            List<Warehouse> list = new List<Warehouse>();
            List<Maticsoft.Model.Warehouse> models = BC.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.Warehouse model in models)
            {
                list.Add(model);
            }
            return list;
        }
        #endregion

        /// <summary>
        /// Opens the edit page with the id from the request; when the request has no id, the URL
        /// ends with an empty id value.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("ckbedit.aspx?id=" + Request["id"]);
        }
        /// <summary>
        /// Shows a red cross for shsign 0 and a blue tick for 1; any other value leaves the cell
        /// blank.
        /// </summary>
        public string GetAuditStatus()
        {
            string html = "";
            string jlzt = Eval("shsign").ToString();
            if (jlzt == "0")
            {
                html = "<font color=red><strong>×</strong></font>";
            }
            else if (jlzt == "1")
            {
                html = "<font color=blue><strong>√</strong></font>";
            }
            return html;
        }
        /// <summary>
        /// The search rebuilds the filter from scratch, so a filter that came in through the query
        /// string is dropped once the user searches.
        /// </summary>
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            TiaoJian = "isdel =0 ";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                // Single quotes are doubled before the keyword goes into the quoted pattern, so
                // O'Neil becomes O''Neil; the keyword is matched as a substring of thdwmc, ckcode
                // or htcode.
                string keyword = TextBox2.Text.Replace("'", "''");
                TiaoJian = TiaoJian + " and (thdwmc like '%" + keyword + "%' or ckcode like '%" + keyword + "%' or htcode like '%" + keyword + "%')";//显示出货单位
            }
            // The placeholder item has an empty value, so choosing it adds no warehouse condition.
            if (!string.IsNullOrEmpty(DropDownList2.SelectedValue))
            {
                TiaoJian = TiaoJian + " and thd = '" + DropDownList2.SelectedValue.Replace("'", "''") + "'"; 
            }
            // Uses the same count-then-page sequence as MyDataBind, starting at page 1 for the new
            // filter.
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);

            List<Maticsoft.Model.ckb> models = BC.GetPageList(20, 1, "id", false, TiaoJian);

            GridView1.DataSource = models;

            GridView1.DataBind();
        }
        protected void Button2_Click(object sender, EventArgs e)
        {
            try
            {
                // With several boxes checked, the request holds their values joined by commas,
                // e.g. "12,15,20", which the split below turns into three deletes.
                string ck = Request["ppdelid"];
                if (string.IsNullOrEmpty(ck))
                {
                    MessageBox.Show("请选择记录!");
                }
                else
                {
                    string[] delid;
                    delid = ck.Split(',');
                    for (int i=0;i<delid.Length;i++)
                    {
                        // Ids are deleted one at a time. If one fails to parse or delete, control
                        // jumps to the catch: the ids before it stay deleted and the rest are not
                        // attempted.
                        BC.Delete(int.Parse(delid[i]));
                    }
                    MessageBox.Show("删除完成!");
                }
            }
            catch (Exception p)
            {
                MessageBox.Show(p.Message);
            }
            // Rebinds the current page whether or not the deletes succeeded, so the grid shows the
            // rows still present.
            MyDataBind(AspNetPager1.CurrentPageIndex);
        }
    }
}
