/*
 * Shows xsskb records in a paged grid filtered by a SQL condition string that is kept in view
 * state as TiaoJian. The first load seeds the condition with "isdel=0" and may merge in a
 * condition passed on the query string. The search button rebuilds the condition, paging rebinds
 * with it, and the delete button marks the checked, unaudited records as deleted before rebinding.
 * During grid binding, the template calls the helper methods, which read the current row with Eval
 * and turn stored ids and codes into display text or action links.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Maticsoft.BLL;
using Maticsoft.Common;
using Maticsoft.Model;

namespace Maticsoft.NewProDev.Admin.xsskb
{
    public partial class xsskblist : System.Web.UI.Page
    {
        public string userid;
        public string username;

        private Maticsoft.Model.xsskb MC = new Maticsoft.Model.xsskb();

        private Maticsoft.Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();
        private Maticsoft.Model.Customer KHMC = new Maticsoft.Model.Customer();
        private Maticsoft.Model.SalesDept XSMC = new Maticsoft.Model.SalesDept();
        private Maticsoft.Model.PaymentMethod FSMC = new Maticsoft.Model.PaymentMethod();

        private Maticsoft.BLL.xsskb BC = new Maticsoft.BLL.xsskb();

        private Maticsoft.BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        private Maticsoft.BLL.CustomerService KHBC = new Maticsoft.BLL.CustomerService();
        private Maticsoft.BLL.SalesDeptService XSBC = new Maticsoft.BLL.SalesDeptService();
        private Maticsoft.BLL.PaymentMethodService FSBC = new Maticsoft.BLL.PaymentMethodService();

        /// <summary>
        /// 查询条件
        /// </summary>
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
            set
            {
                this.ViewState["UseThingsTiaoJian"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.TiaoJian = "isdel=0";

                if (Request.QueryString["TiaoJian"] != null)
                {
                    // The decoded query-string condition goes through BC.SafeWhere together with
                    // the default "isdel=0", and the result replaces the filter.
                    this.TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                MyDataBind(1);
            }
        }

        /// <summary>
        /// Looks up the warehouse whose id is the row's kfmc value. GetCount is checked first, so a
        /// row whose id has no match shows an empty string instead of calling GetModel.
        /// </summary>
        public string GetWarehouseName()
        {
            string kfmm = this.Eval("kfmc").ToString();

            string kfs = "";

            if (this.KFBC.GetCount("id=" + kfmm) > 0)
            {
                this.KFMC = this.KFBC.GetModel(int.Parse(kfmm));

                kfs = KFMC.kfmc;
            }
            return kfs;

        }

        public string GetCustomerName()
        {
            string kfmm = this.Eval("jhdw").ToString();

            string kfs = "";

            if (this.KHBC.GetCount("id=" + kfmm) > 0)
            {
                this.KHMC = this.KHBC.GetModel(int.Parse(kfmm));

                kfs = KHMC.khjc;
            }
            return kfs;

        }

        public string GetSalesUnitName()
        {
            string kfmm = this.Eval("xsd").ToString();

            string kfs = "";

            if (this.XSBC.GetCount("id=" + kfmm) > 0)
            {
                this.XSMC = this.XSBC.GetModel(int.Parse(kfmm));

                kfs = XSMC.xsbm;
            }
            return kfs;

        }

        public string GetPaymentMethodName()
        {
            string kfmm = this.Eval("zffs").ToString();

            string kfs = "";

            if (this.FSBC.GetCount("id=" + kfmm) > 0)
            {
                this.FSMC = this.FSBC.GetModel(int.Parse(kfmm));

                kfs = FSMC.fkfsm;
            }
            return kfs;

        }

        /// <summary>
        /// Maps jhtype codes "1" to "6" to fixed labels; any other value, including an empty one,
        /// yields an empty string.
        /// </summary>
        public string Getjhtype()
        {
            string js = "";

            string kfmm = this.Eval("jhtype").ToString();

            if (kfmm == "1")
            {
                js = "布库入库";
            }
            else if (kfmm == "2")
            {
                js = "厂家直供";
            }
            else if (kfmm == "3")
            {
                js = "外地散购";
            }
            else if (kfmm == "4")
            {
                js = "本地散购";
            }
            else if (kfmm == "5")
            {
                js = "临时调拨";
            }
            else if (kfmm == "6")
            {
                js = "借还换货";
            }

            return js;

        }

        /// <summary>
        /// Turns shsign into an HTML mark: "0" gives a red cross, "1" gives a blue tick, and any
        /// other value shows nothing.
        /// </summary>
        public string GetAuditStatusText()
        {
            string xs = "";

            string kfmm = this.Eval("shsign").ToString();

            if (kfmm == "0")
            {
                xs = "<font color=red><strong>×</strong></font>";
            }
            else if (kfmm == "1")
            {
                xs = "<font color=blue><strong>√</strong></font>";
            }

            return xs;

        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="pidx"></param>
        public void MyDataBind(int pidx)
        {
            AspNetPager1.RecordCount = this.BC.GetCount(this.TiaoJian);

            List<Maticsoft.Model.xsskb> list = this.BC.GetPageList(20, pidx, "id", false, this.TiaoJian);

            this.GridView1.DataSource = list;

            this.GridView1.DataBind();
        }


        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            MyDataBind(e.NewPageIndex);
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < this.GridView1.Rows.Count; i++)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // The hover highlight keeps the row's previous background in the script
                    // variable c and restores it on mouseout.
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }

        /// <summary>
        /// 操作选项
        /// </summary>
        /// <returns></returns>
        public string GetActionLinks()
        {
            string id = this.Eval("id").ToString();

            string html = "";

            if (this.BC.GetCount(this.TiaoJian) > 0)
            {

                html = html + "<a href='xsskbedit.aspx?id=" + id + "&edit=edit'>修改</a>&nbsp;&nbsp;";
                html = html + "<input type='checkbox' name='ppdelid' value=" + id + " onClick=\"checkItem(this, 'blogall')\">";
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

            string lxs = "";
            return lxs;
        }

        public string GetPaymentMethodLabel()
        {
            string kfmm = this.Eval("fkfs").ToString();

            string kfs = "";

            if (this.FSBC.GetCount("id=" + kfmm) > 0)
            {
                this.FSMC = this.FSBC.GetModel(int.Parse(kfmm));

                kfs = FSMC.fkfsm;
            }
            return kfs;

        }

        public string GetSalesUnitLabel()
        {
            string kfmm = this.Eval("xsd").ToString();

            string kfs = "";

            if (this.XSBC.GetCount("id=" + kfmm) > 0)
            {
                this.XSMC = this.XSBC.GetModel(int.Parse(kfmm));

                kfs = XSMC.xsbm;
            }
            return kfs;

        }

        /// <summary>
        /// 新增记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("xsskbedit.aspx");
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            this.TiaoJian = "isdel=0";


            if (!string.IsNullOrEmpty(this.TextBox2.Text))
            {
                string keyword = this.TextBox2.Text.Replace("'", "''");
                this.TiaoJian = this.TiaoJian + " and (khdwmc like '%" + keyword + "%' or htcode like '%" + keyword + "%')";
            }

            AspNetPager1.RecordCount = this.BC.GetCount(this.TiaoJian);

            List<Maticsoft.Model.xsskb> list = this.BC.GetPageList(20, 1, "id", false, this.TiaoJian);

            this.GridView1.DataSource = list;

            this.GridView1.DataBind();

        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button2_Click(object sender, EventArgs e)
        {
            // Checkboxes that share the name ppdelid post as one comma-joined value, for example
            // "3,8". Each id is handled in turn. An audited record is left alone with a message,
            // and any other is marked isdel=1 instead of being removed. An exception stops the
            // remaining ids.
            try
            {
                string ids = Request["ppdelid"];
                if (string.IsNullOrEmpty(ids))
                {
                    MessageBox.Show("请选择记录!");
                }
                else
                {
                    string[] idArray = ids.Split(',');
                    for (int i = 0; i <= idArray.Length - 1; i++)
                    {
                        MC = BC.GetModel(int.Parse(idArray[i]));

                        if (MC.shsign > 0)
                        {
                            MessageBox.Show("已审核不能删除!");
                        }
                        else
                        {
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
            // Rebinds the current page even after a failure, so rows marked as deleted leave the
            // grid under the isdel=0 filter.
            this.MyDataBind(this.AspNetPager1.CurrentPageIndex);
        }

    }
}
