/*
 * Lists warehouses that are not soft-deleted, twenty per page, with edit links, an add button and
 * a delete button for checked rows. The filter TiaoJian starts as isdel=0 and is kept in
 * ViewState, so paging and deletes reuse it. Deleting never removes a row. Each checked warehouse
 * is marked isdel=1 and updated, unless PurchaseDetail or Checkout records still reference its id;
 * then it is left alone and a message is shown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Maticsoft.Common;
using Maticsoft.Model;
using Maticsoft.BLL;

namespace Maticsoft.NewProDev.Admin.kfwh
{
    public partial class DeveloperListPage : System.Web.UI.Page
    {
        #region 实例化bll层
        Maticsoft.Model.Warehouse MC = new Maticsoft.Model.Warehouse();

        Maticsoft.Model.PurchaseDetail JHMC = new Maticsoft.Model.PurchaseDetail();
        Maticsoft.Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();


        Maticsoft.BLL.WarehouseService BC = new Maticsoft.BLL.WarehouseService();

        Maticsoft.BLL.PurchaseDetailService JHBC = new Maticsoft.BLL.PurchaseDetailService();
        Maticsoft.BLL.CheckoutBll CKBC = new Maticsoft.BLL.CheckoutBll();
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
                // The isdel=0 base is passed as the second argument of BC.SafeWhere together with
                // the URL-decoded query value, and the result replaces it.
                TiaoJian = "isdel=0 ";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                MyDataBind(1);
            }
        }
        #region 自定义函数
        public void MyDataBind(int pidx)
        {
            // The count and the page share TiaoJian, so soft-deleted warehouses are left out of
            // both.
            AspNetPager1.RecordCount=BC.GetCount(TiaoJian); 
            List<Maticsoft.Model.Warehouse> mylist = BC.GetPageList(20, pidx, "id", false, TiaoJian);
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
                    

                    // On mouseover the old background is kept in the JavaScript variable c, and
                    // mouseout puts it back.
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }
        #endregion
        #region 数据绑定-辅助函数lx
        /// <summary>
        /// GridView操作
        /// </summary>
        public string GetActionHtml()
        {
            string id = this.Eval("id").ToString();
            string html = "";

            if (BC.GetCount(TiaoJian) > 0)
            {
                // The link carries edit=edit, which puts kfwhedit.aspx into edit mode for this id.
                html += "<a href='kfwhedit.aspx?id=" + this.Eval("id") + "&edit=edit'>" + "修改</a>&nbsp;&nbsp;";
                // Checked boxes post under the single name ppdelid, and Button2_Click reads them
                // back as a comma-joined list of ids.
                html += "<input type='checkbox' name='ppdelid' value=" + this.Eval("id") + " onClick=\"checkItem(this, 'blogall')\">";
            }
            else
            {
                html = "还没有信息！";
            }
            return html;
        }

        public string Cptype()
        {
            string id = this.Eval("id").ToString();
            string html = "";

            return html;
        }

        #endregion
        #endregion
        protected void Button1_Click(object sender, EventArgs e)
        {
            // No edit flag is passed, so kfwhedit.aspx opens in add mode.
            Response.Redirect("kfwhedit.aspx?id=" + Request["id"]);
        }
        protected void Button2_Click(object sender, EventArgs e)
        {
            try
            {
                //获取链接参数
                string retIds = Request["ppdelid"];
                if (string.IsNullOrEmpty(retIds))
                {
                    MessageBox.Show( "请选择记录!");
                }
                else
                {
                    string[] arrIds = retIds.Split(',');
                    for (int i = 0; i < arrIds.Length; i++)
                    {
                        // Each id is loaded first, so the reference checks and the soft delete
                        // both work on the stored record.
                        MC = BC.GetModel(int.Parse(arrIds[i]));
                        // A warehouse counts as referenced when a PurchaseDetail row has kfmc
                        // equal to its id, or a Checkout row has thd equal to it. For example, id
                        // 5 is kept if any PurchaseDetail row has kfmc='5'.
                        if (JHBC.GetCount("kfmc='" + MC.id + "'") > 0 || CKBC.GetCount("thd='" + MC.id + "'") > 0)
                        {
                            MessageBox.Show("此记录有关联的业务数据不能删除!");

                        }
                        else
                        {
                            // Soft delete: the row stays in the table but drops out of the isdel=0
                            // filter.
                            MC.isdel = 1;
                            BC.Update(MC);
                        }
                    }
                    // This message is shown after the loop even when the reference check skipped
                    // some ids.
                    MessageBox.Show("删除完成!");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            //重新绑定
            MyDataBind(AspNetPager1.CurrentPageIndex);
        }
    }
}
