/*
 * Lists delivery records twenty to a page with a pager and gives each row an edit link, a checkbox
 * and a status text. The filter starts as isdel=0 in ViewState; on the first request, if a
 * TiaoJian query value is present, it is replaced by what BC.SafeWhere returns for that
 * URL-decoded value. Page changes rebind with the same stored filter. The row helpers read the
 * bound item's id through Eval, so they work only during data binding.
 */
using CNVP.Framework.Helper;
using Maticsoft.BLL;
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Wuqi.Webdiyer;

namespace Maticsoft.NewProDev.Admin.wlfh
{
    public partial class DispatchListPage : System.Web.UI.Page
    {
        Maticsoft.Model.Delivery MC = new Maticsoft.Model.Delivery();
        Maticsoft.BLL.DeliveryManager BC = new Maticsoft.BLL.DeliveryManager();
        /// <summary>
        /// 搜索条件
        /// </summary>
        public string userid, username;
        /// <summary>
        /// Kept in ViewState so every page change reuses the filter chosen on the first request.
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
                TiaoJian = "isdel=0";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    // The current filter isdel=0 is passed as the second argument, and SafeWhere's
                    // result replaces it.
                    this.TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                this.MyDataBind(1);
            }
        }
        public void MyDataBind(int pidx)
        {
            // Count and page use the same filter, so 45 matches give the pager 3 pages of 20.
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            List<Maticsoft.Model.Delivery> biao = BC.GetPageList(20, pidx, "id", false, TiaoJian);
            GridView1.DataSource = biao;
            GridView1.DataBind();
        }
        protected void AspNetPager1_PageChanging(object src, PageChangingEventArgs e)
        {
            this.MyDataBind(e.NewPageIndex);


        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < this.GridView1.Rows.Count; i++)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {

                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }
        public string GetOperations()
        {
            string id = this.Eval("id").ToString();
            string links = "";
            // The count is taken over the whole filter, not this row.
            if (BC.GetCount(TiaoJian) > 0)
            {
                // edit=edit makes wlfhedit load this record and take its save branch.
                links = links + "<a href='wlfhedit.aspx?id=" + id + "&edit=edit'>分配车辆</a>&nbsp;&nbsp;";
                links = links + "<input type='checkbox' name='ppdelid' value=" + id + " onClick=\"checkItem(this, 'blogall')\">";
            }
            else
            {
                links = "还没有信息！";
            }
            return links;
        }
        public string GetStatusText()
        {
            string id = this.Eval("id").ToString();
            string status = "";
            if (BC.GetCount(TiaoJian) > 0)
            {
                // Reloads the record by id to read issign; 0 to 3 map to the four status texts and
                // any other value gives an empty string. wlfhedit's save sets 1.
                MC = BC.GetModel(int.Parse(id));
                if (MC.issign == 0)
                {
                    status = "未分配车辆";
                }
                else if (MC.issign == 1)
                {
                    status = "已分配车辆";
                }
                else if (MC.issign == 2)
                {
                    status = "已装货";
                }
                else if (MC.issign == 3)
                {
                    status = "已完成";
                }
            }
            else
            {
                status = "还没有信息！";
            }
            return status;
        }
        public string Cptype()
        {
            // Returns an empty string for every row.
            string id = this.Eval("id").ToString();
            string cptype = "";
            return cptype;
        }
    }
}
