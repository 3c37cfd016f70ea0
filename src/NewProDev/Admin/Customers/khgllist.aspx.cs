/*
 * Lists non-deleted customers in a paged, searchable grid and soft-deletes checked rows by setting
 * isdel to 1. A customer is not deleted while purchase-detail or checkout records reference it.
 * The filter is kept in view state as TiaoJian, built at first load or by the search button, and
 * reused by paging and after deletes. Row links lead to khgledit.aspx in edit mode. Button1 opens
 * khgledit.aspx without edit=edit, which that page treats as adding a new customer.
 */
using System;
using Maticsoft.Common;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Script.Services;
using Maticsoft.Model;

namespace Maticsoft.NewProDev.Admin.Customers
{
    public class khgllist : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm fm1;
        protected TextBox TextBox2;
        protected CheckBox ysbs;
        protected CheckBox yfbs;
        protected Button btnSaveClass;
        protected Button Button1;
        protected Button Button2;
        protected GridView GridView1;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;

        Maticsoft.Model.Customer MC = new Maticsoft.Model.Customer();
        Maticsoft.Model.PurchaseDetail JHMC = new Maticsoft.Model.PurchaseDetail();
        Maticsoft.Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();
        Maticsoft.Model.INJ_NewsInfo HTMC = new Maticsoft.Model.INJ_NewsInfo();
        Maticsoft.BLL.CustomerService BC = new Maticsoft.BLL.CustomerService();
        Maticsoft.BLL.PurchaseDetailService JHBC = new Maticsoft.BLL.PurchaseDetailService();
        Maticsoft.BLL.CheckoutBll CKBC = new Maticsoft.BLL.CheckoutBll();
        Maticsoft.BLL.INJ_NewsInfo HTBC = new Maticsoft.BLL.INJ_NewsInfo();
        public string userid, username;
        /// <summary>
        /// WHERE-clause text shared by GetCount and GetPageList. It is stored in ViewState so
        /// postbacks keep the current filter, and it is "" before first use.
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
                    // The URL-decoded query filter and the default "isdel=0" both go to SafeWhere,
                    // and its result becomes the starting filter.
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                };

                MyDataBind(1);
            }
        }

        public void MyDataBind(int pidx)
        {
            // The count and the page of 20 rows use the same filter, so the pager's links match
            // the grid.
            this.AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            List<Maticsoft.Model.Customer> list = BC.GetPageList(20, pidx, "id", false, TiaoJian);

            this.GridView1.DataSource = list;
            this.GridView1.DataBind();

        }

        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            MyDataBind(e.NewPageIndex);
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                // Data rows get a hover color. The script variable c holds the previous background
                // so onmouseout can restore it.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }

        }

        /// <summary>
        /// Uses Eval, so it only works while a grid row is being bound. It runs one GetCount per
        /// rendered row.
        /// </summary>
        public string BuildActionLinks()
        {
            string strid = this.Eval("id").ToString();
            string str = "";

            if (BC.GetCount(TiaoJian) > 0)
            {
                str += "<a href='khgledit.aspx?id=" + strid + "&edit=edit'>修改</a>&nbsp;&nbsp;";
                // Checked boxes named ppdelid post as one comma-separated id list for
                // Button2_Click.
                str += "<input type='checkbox' name='ppdelid' value=" + strid + " onClick=\"checkItem(this, 'blogall')\">";

            }
            else
            {
                str = "还没有信息！";
            }
            return str;
        }
        public string Cptype()
        {
            string strid = this.Eval("id").ToString();
            String str = "";
            return str;
        }

        /// <summary>
        /// The keyword is matched against ssqy, khjc, sjdw and khpy. Each checked box adds an exact
        /// ='是' condition. Doubled quotes keep the keyword inside its SQL literal.
        /// </summary>
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            string str = "";
            if (this.ysbs.Checked == true)
            {
                str = str + " and ysbs='是'";
            }
            if (this.yfbs.Checked == true)
            {
                str = str + " and yfbs='是'";
            }

            string keyword = this.TextBox2.Text.Replace("'", "''");
            this.TiaoJian = "isdel=0 and (ssqy like '%" + keyword + "%' or khjc like '%" + keyword + "%' or sjdw like '%" + keyword + "%' or khpy like '%" + keyword + "%') " + str;
            this.AspNetPager1.RecordCount = BC.GetCount(TiaoJian);
            // A new filter starts again at page 1.
            this.AspNetPager1.CurrentPageIndex = 1;

            List<Maticsoft.Model.Customer> list = BC.GetPageList(20, 1, "id", false, TiaoJian);

            this.GridView1.DataSource = list;
            this.GridView1.DataBind();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Request["id"] is normally empty on this list page, which opens the edit page in add
            // mode.
            Response.Redirect("khgledit.aspx?id=" + Request["id"]);
        }

        /// <summary>
        /// Processes each checked id on its own and shows one message per id. Linked records are
        /// skipped, the others are marked deleted, and an unparsable id stops the loop in the
        /// catch.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            try
            {
                String strid = Request["ppdelid"];
                if (strid == "" || strid == null)
                {
                    MessageBox.Show("请选择记录!");
                }
                else
                {
                    string[] ids = strid.Split(',');
                    for (int i = 0; i < ids.Length; i++)
                    {
                        MC = BC.GetModel(int.Parse(ids[i]));

                        // References are matched on the id as text. For id 12 the conditions are
                        // "jhdw = '12'" and "thdw='12'", so either kind of record blocks the
                        // delete.
                        if (JHBC.GetCount("jhdw = '"+ MC.id +"'") > 0 || CKBC.GetCount("thdw='" + MC.id + "'") > 0)
                        {
                            MessageBox.Show("此记录有关联的业务数据不能删除!");
                        }
                        else
                        {
                            // A soft delete: the row stays in the table, but the filters built on
                            // this page start with isdel=0, so it drops out of the list.
                            MC.isdel = 1;
                            BC.Update(MC);
                            MessageBox.Show("删除完成!");
                        }
                    }

                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Rebinds the current page whether deletes succeeded or failed.
            MyDataBind(this.AspNetPager1.CurrentPageIndex);
        }

    }
}
