/*
 * Lists Delivery records 20 per page with an AspNetPager and renders per-row action links and
 * status text. The filter lives in ViewState as TiaoJian: the first request sets it to isdel=0,
 * replaces it with BC.SafeWhere's result for any URL-decoded TiaoJian query value and that
 * default, and binds page 1, while later page changes rebind with the stored filter.
 * BuildActionLinks and GetStatusText read the current row's id through Eval, so they work only
 * inside the grid's data-binding expressions.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Wuqi.Webdiyer;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.BLL;
using System.Collections.Generic;

namespace Maticsoft.NewProDev.Admin.wlfh
{
    public class wlzclist : System.Web.UI.Page
    {
        public string userid;
        public string username;

        protected HtmlHead Head1;
        protected HtmlForm fm1;
        protected Button Button1;
        protected GridView GridView1;
        protected AspNetPager AspNetPager1;

        Maticsoft.Model.Delivery MC = new Maticsoft.Model.Delivery();
        Maticsoft.BLL.DeliveryManager BC = new Maticsoft.BLL.DeliveryManager();
        /// <summary>
        /// Kept in ViewState so it survives postbacks such as pager clicks; reads return "" until
        /// it is set.
        /// </summary>
        public string TiaoJian
        {
            get
            {
                if (this.ViewState["UseThingsTiaoJian"] == null)
                    return "";
                else
                    return this.ViewState["UseThingsTiaoJian"].ToString();
            }
            set { this.ViewState["UseThingsTiaoJian"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                TiaoJian = "isdel=0";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                MyDataBind(1);

            }
        }
        /// <summary>
        /// The pager's RecordCount uses the same filter as the page query, so 45 records give 3
        /// pages of 20.
        /// </summary>
        public void MyDataBind(int pidx)
        {
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            List<Maticsoft.Model.Delivery> deliveries = BC.GetPageList(20, pidx, "id", false, TiaoJian);
            GridView1.DataSource = deliveries;
            GridView1.DataBind();
        }
        protected void AspNetPager1_PageChanging(Object src, PageChangingEventArgs e)
        {
            MyDataBind(e.NewPageIndex);
        }
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }
        /// <summary>
        /// Returns an edit-mode link to wlzcedit.aspx plus a checkbox carrying the id when the
        /// filter matches any rows, otherwise a placeholder message; GetCount runs once per row.
        /// </summary>
        public string BuildActionLinks()
        {
            string id = this.Eval("id").ToString();
            string links = "";
            if (BC.GetCount(TiaoJian) > 0)
            {
                // 关联
                links = links + "<a href='wlzcedit.aspx?id=" + id + "&edit=edit'>装车确认</a>&nbsp;&nbsp;";
                links = links + "<input type='checkbox' name='ppdelid' value=" + id + " onClick=\"checkItem(this, 'blogall')\">";
            }
            else
            {
                links = "还没有信息！";
            }
            return links;
        }

        /// <summary>
        /// Maps issign values 0 to 3 to status labels, and any other value returns an empty string;
        /// each row costs a count query and a GetModel lookup.
        /// </summary>
        public string GetStatusText()
        {
            string id = this.Eval("id").ToString();
            string status = "";
            if (BC.GetCount(TiaoJian) > 0)
            {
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
        /// <summary>
        /// Always returns an empty string, but the Eval call still needs a data-binding context.
        /// </summary>
        public string Cptype()
        {
            string id = this.Eval("id").ToString();
            string cptype = "";
            return cptype;
        }
    }
}
