/*
 * Shows records in a GridView, 20 per page, paged by an AspNetPager. The filter condition is kept
 * in ViewState through TiaoJian, starts as isdel=0, and is narrowed by a text search. The pager's
 * record count and the grid's rows are always read with the same condition. Row helpers called
 * from the markup format codes, audit marks, department names and action links. Button1 opens the
 * edit page for a new record, and Button2 marks checked, unaudited records as deleted.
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
using Maticsoft.BLL;
using Maticsoft.Model;


using System.Data.SqlClient;

using System.Net.Mail;
using Wuqi.Webdiyer;

namespace Maticsoft.NewProDev.Admin.rckjetz
{
    public class rckjetzlist : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm MainForm;
        protected TextBox TextBox2;
        protected Button btnSaveClass;
        protected Button Button1;
        protected Button Button2;
        protected GridView GridView1;
        protected AspNetPager AspNetPager1;

        Maticsoft.Model.rckjetz MC = new Maticsoft.Model.rckjetz();
        Maticsoft.Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();
        Maticsoft.Model.Customer KHMC = new Maticsoft.Model.Customer();
        Maticsoft.Model.SalesDept XSMC = new Maticsoft.Model.SalesDept();
        Maticsoft.Model.PaymentMethod FSMC = new Maticsoft.Model.PaymentMethod();
        Maticsoft.BLL.rckjetz BC = new Maticsoft.BLL.rckjetz();
        Maticsoft.BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        Maticsoft.BLL.CustomerService KHBC = new Maticsoft.BLL.CustomerService();
        Maticsoft.BLL.SalesDeptService XSBC = new Maticsoft.BLL.SalesDeptService();
        Maticsoft.BLL.PaymentMethodService FSBC = new Maticsoft.BLL.PaymentMethodService();

        public string userid;
        public string username;

        public string TiaoJian
        {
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

        /// <summary>
        /// On the first request the filter starts as isdel=0. When a TiaoJian query value is
        /// present, it is URL-decoded and the result of BC.SafeWhere replaces the filter.
        /// </summary>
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
        /// Maps jhtype codes "1" to "6" to their labels; any other code gives an empty string.
        /// </summary>
        public string Getjhtype()
        {
            string retStr = "";
            string state = Eval("jhtype").ToString();
            if (state == "1")
            {
                retStr = "布库入库";

            }
            else if (state == "2")
            {
                retStr = "厂家直供";
            }
            else if (state == "3")
            {
                retStr = "外地散购";
            }
            else if (state == "4")
            {
                retStr = "本地散购";
            }
            else if (state == "5")
            {
                retStr = "临时调拨";
            }
            else if (state == "6")
            {
                retStr = "借还换货";
            }
            return retStr;

        }

       
        /// <summary>
        /// Returns HTML: a red cross for shsign "0" and a blue tick for "1", and an empty string
        /// for anything else.
        /// </summary>
        public string GetAuditStatus()
        {
            string retStr = "";
            string state = Eval("shsign").ToString();
            if (state == "0")
            {
                retStr = "<font color=red><strong>×</strong></font>";
            }
            else if (state == "1")
            {
                retStr = "<font color=blue><strong>√</strong></font>";
            }
            return retStr;
        }
        

        /// <summary>
        /// Sets the pager's record count from the same condition as the page query, so the page
        /// count matches the rows. For example, 45 matching records give 3 pages of 20.
        /// </summary>
        public void MyDataBind(int pidx)
        {

            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);

            List<Maticsoft.Model.rckjetz> modelList = BC.GetPageList(20, pidx, "id", false, TiaoJian);
            GridView1.DataSource = modelList;
            GridView1.DataBind();
        }

        /// <summary>
        /// Binds the page the pager is moving to.
        /// </summary>
        protected void AspNetPager1_PageChanging(object src, PageChangingEventArgs e)
        {
            MyDataBind(e.NewPageIndex);
        }

        /// <summary>
        /// For data rows, adds a mouseover handler that saves the current background colour in c
        /// before highlighting, and a mouseout handler that restores it.
        /// </summary>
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
        /// Builds an edit link carrying the id and edit=edit, which the edit page checks to load
        /// the record. It also adds a checkbox named ppdelid, whose checked values Button2_Click
        /// reads. BC.GetCount runs once per row with the current filter.
        /// </summary>
        public string GetOperationLinks()
        {
            string id = Eval("id").ToString();
            string retStr = "";

            if (BC.GetCount(TiaoJian) > 0)
            {
                retStr = retStr + "<a href='rckjetzedit.aspx?id=" + id + "&edit=edit'>修改</a>&nbsp;&nbsp;";
                retStr = retStr + "<input type='checkbox' name='ppdelid' value=" + id + " onClick=\"checkItem(this, 'blogall')\">";
            }
            else
            {
                retStr = "还没有信息！";
            }

            return retStr;
        }
        public string Cptype()
        {
            string cpid = Eval("id").ToString();
            string retStr = "";
            return retStr;
        }

        /// <summary>
        /// Unlike the detail page's version, this does not check for an empty xsd before building
        /// the count condition.
        /// </summary>
        public string GetSalesUnitName()
        {
            string xsd = Eval("xsd").ToString();
            string retStr = "";
            if (XSBC.GetCount("id=" + xsd) > 0)
            {
                XSMC = XSBC.GetModel(int.Parse(xsd));
                retStr = XSMC.xsbm;
            }
            return retStr;

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("rckjetzedit.aspx");
        }

        /// <summary>
        /// Rebuilds the filter from isdel=0 and the search text, which is matched in thdwmc or
        /// htcode with quotes doubled. It rebinds from page 1 and refreshes the record count.
        /// </summary>
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            TiaoJian = "isdel=0";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                TiaoJian = TiaoJian + " and (thdwmc like '%" + TextBox2.Text.Replace("'", "''") + "%' or htcode like '%" + TextBox2.Text.Replace("'", "''") + "%')";
            }
            
            AspNetPager1.RecordCount = BC.GetCount(TiaoJian);

            List<Maticsoft.Model.rckjetz> modelList = BC.GetPageList(20, 1, "id", false, TiaoJian);
            GridView1.DataSource = modelList;
            GridView1.DataBind();



        }

        /// <summary>
        /// Checked boxes that share the name ppdelid are posted as one comma-joined value, such as
        /// "3,8". Each listed record that has no audit mark gets isdel=1 and is updated, so it
        /// leaves the isdel=0 list. Audited records are left unchanged. An exception shows its
        /// message and stops the remaining ids. The grid is then rebound at the pager's current
        /// page.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            try
            {
                string ids = Request["ppdelid"];
                if (string.IsNullOrEmpty(ids))
                {
                    MessageBox.Show("请选择记录!");
                }
                else
                {
                    string[] strs = ids.Split(',');
                    for (int i = 0; i < strs.Length; i++)
                    {
                        MC = BC.GetModel(Int32.Parse(strs[i]));
                        if (MC.shsign > 0)
                        {
                            MessageBox.Show("已审核不能进行删除!");
                        }
                        else
                        {
                            MC.isdel = 1;
                            BC.Update(MC);
                            MessageBox.Show("操作成功!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            MyDataBind(AspNetPager1.CurrentPageIndex);
        }

    }
}
