/*
 * Lists non-deleted customers in a GridView, 20 per page by id, with an edit link and a selection
 * checkbox on each row. The WHERE fragment TiaoJian is kept in ViewState. The first load sets it
 * to "isdel=0", and the search handler replaces it. Every page change rebinds through MyDataBind
 * with whatever filter is current, so search results stay filtered while paging.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Maticsoft.BLL;
using Newtonsoft.Json;
using System.Web.Services;
using Maticsoft.DBUtility;
using Wuqi.Webdiyer;
namespace Maticsoft.NewProDev.Admin.Customers
{
    public class CreditLimitList : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm MainForm;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.CheckBox ReceivedCheckBox;
        protected System.Web.UI.WebControls.CheckBox PaidCheckBox;
        protected System.Web.UI.WebControls.Button btnSaveClass;
        protected System.Web.UI.WebControls.GridView GridView1;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        private Maticsoft.Model.Customer MC = new Maticsoft.Model.Customer();
        private Maticsoft.BLL.CustomerService BC = new Maticsoft.BLL.CustomerService();
        /// <summary>
        /// WHERE-clause fragment shared by the count query and the page query; it returns an empty
        /// string until something has been stored under "UseThingsTiaoJian".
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
        public string userid;    //ID
        public string username;     //名称
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                TiaoJian = "isdel=0";
                MyDataBind(1);
            }
        }
        /// <summary>
        /// The record count comes from the same filter as the page query, so the pager's page count
        /// matches the rows shown; pidx starts at 1.
        /// </summary>
        public void MyDataBind(int pidx)
        {   //绑定数据库连接表
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            List<Maticsoft.Model.Customer> catlist = BC.GetPageList(20, pidx, "id",false, TiaoJian);
            this.GridView1.DataSource = catlist; //绑定数据库连接
            this.GridView1.DataBind();
        }

        /// <summary>
        /// Only the page index changes here; the filter comes back from ViewState, not from the
        /// search controls.
        /// </summary>
        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            MyDataBind(e.NewPageIndex);
        }
        /// <summary>
        /// 加亮显示Gridview1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The mouseover script saves the old background in the script variable c, and the
                // mouseout script below restores it, so the two attributes depend on each other.
                e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
            }
        }
        /// <summary>
        /// Runs during row data binding, where Eval reads the bound row's id; it issues one count
        /// query for every rendered row.
        /// </summary>
        public string RenderActions()
        {
            string id = this.Eval("id").ToString();
            string str = "";
            if (BC.GetCount(TiaoJian) > 0)
            {

                str += "<a href='CustomerCreditEditPage.aspx?id=" + id + "&edit=edit'>信用额度</a>&nbsp;&nbsp;";
                str += "<input type='checkbox' name='ppdelid' value=" + id + " onClick=\"checkItem(this, 'blogall')\">";
            }
            else
                str = "还没有信息！";
            return str;
        }
        /// <summary>
        /// Always returns an empty string; the id it reads is not used.
        /// </summary>
        public string Cptype()
        {
            string tpeid = this.Eval("id").ToString();
            string str = "";
            return str;
        }
        /// <summary>
        /// Doubles each single quote so the text fits inside a single-quoted SQL literal: O'Neil
        /// becomes O''Neil, and null becomes "".
        /// </summary>
        private static string SqlSafe(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Builds the filter from scratch, so conditions from an earlier search are not carried
        /// over.
        /// </summary>
        protected void ImageButton2_Click(object sender, EventArgs e)//用关键字搜索记录
        {
            string where = "";
            // Each ticked box adds its own equality condition, so ticking both boxes requires both
            // flags.
            if (ReceivedCheckBox.Checked)
            {
                where = where + " and ysbs='是'";
            }
            if (PaidCheckBox.Checked)
            {
                where = where + " and yfbs='是'";
            }
            string keyword = SqlSafe(TextBox2.Text);
            // The four LIKE tests are wrapped in parentheses so their ORs cannot bypass isdel=0;
            // an empty keyword gives '%%', which matches any non-null value.
            TiaoJian = "isdel=0 and (ssqy like '%" + keyword + "%' or khjc like '%" + keyword + "%' or sjdw like '%" + keyword + "%'" +
                " or khpy like '%" + keyword + "%') " + where;
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            // Moves the pager back to page 1 to match the rows bound below.
            AspNetPager1.CurrentPageIndex = 1;
            List<Maticsoft.Model.Customer> catlist = BC.GetPageList(20, 1, "id", false, TiaoJian);
            GridView1.DataSource = catlist; //绑定数据库连接
            this.GridView1.DataBind();
        }
    }
}
