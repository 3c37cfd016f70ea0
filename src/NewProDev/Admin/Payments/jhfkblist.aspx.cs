/*
 * Lists payment records in a grid, one 20-row page at a time, filtered by a where-clause that is
 * kept in view state. Users can search by a name fragment, open the edit page, or mark checked
 * records as deleted. Page_Load and the search handler build the filter, and both fetch a
 * matching-row count for the pager plus one page ordered by id. The markup calls the Get...
 * methods once per row through Eval to turn stored ids and codes into display text. The delete
 * handler reads back the checkbox values that GetActionLinks emits, then rebinds the pager's
 * current page.
 */
using System;
using Maticsoft.Common;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;

namespace Maticsoft.NewProDev.Admin.Payments
{
    public class PurchasePaymentList : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm fm1;
        protected TextBox TextBox2;
        protected Button btnSaveClass;
        protected Button Button1;
        protected Button Button2;
        protected GridView GridView1;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;

        /// <summary>
        /// The lookup helpers and the delete handler reassign these model fields, so after binding
        /// they hold whatever was loaded last.
        /// </summary>
        Model.Payment MC = new Model.Payment();
        Model.Warehouse KFMC = new Model.Warehouse();
        Model.Customer KHMC = new Model.Customer();
        Model.SalesDept XSMC = new Model.SalesDept();
        Model.PaymentMethod FSMC = new Model.PaymentMethod();

        BLL.PaymentService BC = new BLL.PaymentService();
        BLL.WarehouseService KFBC = new BLL.WarehouseService();
        BLL.CustomerService KHBC = new BLL.CustomerService();
        BLL.SalesDeptService XSBC = new BLL.SalesDeptService();
        BLL.PaymentMethodService FSBC = new BLL.PaymentMethodService();

        public string userid, username;

        /// <summary>
        /// Keeps the where-clause in ViewState so it survives postbacks; reading it before anything
        /// is stored gives an empty string rather than null.
        /// </summary>
        public string TiaoJian {
            set { ViewState["UseThingsTiaoJian"] = value; }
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
        }

        //加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Non-deleted rows are the default filter. A TiaoJian query-string value is
                // URL-decoded and passed with that default to SafeWhere, and the result replaces
                // the filter.
                TiaoJian = "isdel=0";
                if( Request.QueryString["TiaoJian"] != null)
                { TiaoJian = BC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian); }

                MyDataBind(1);                
            }

        }


        //绑定库房名称
        public string GetWarehouseName()
        {
            string id = "0";
            string mc = "";
            // A lookup happens only when the warehouse table has rows. The row's kfmc value is
            // treated as a warehouse id, and an empty or "0" id yields an empty string. A
            // non-numeric value makes int.Parse throw.
            if (KFBC.GetCount("") > 0)
            {
                id = this.Eval("kfmc").ToString();
                if (id != null && id != "")
                {
                    if (id != "0")
                    {
                        KFMC = KFBC.GetModel(int.Parse(id));
                        mc = KFMC.kfmc;
                    }
                }
            }
            return mc;
        }


        //绑定进货单位
        public string GetSupplierName()
        {
            string id = "0";
            string mc = "";
            // Same pattern as the warehouse lookup: jhdw is read as a customer id and the
            // customer's khjc is returned.
            if (KHBC.GetCount("") > 0)
            {
                id = this.Eval("jhdw").ToString();
                if ((id != null) && (id != ""))
                {
                    if (id != "0")
                    {
                        KHMC = KHBC.GetModel(int.Parse(id));
                        mc = KHMC.khjc;
                    }
                }
            }
            return mc;
        }





        public string GetSalesDeptName()
        {
            string id = "0";
            string mc = "";
            // xsd is read as a sales-department id and resolved to xsbm; an empty or "0" id gives
            // an empty string.
            if (XSBC.GetCount("") > 0)
            {
                id = this.Eval("xsd").ToString();
                if (id != null && id != "")
                {
                    if(id != "0")
                    {
                        XSMC = XSBC.GetModel(int.Parse(id));
                        mc = XSMC.xsbm;
                    }
                }
            }
            return mc;
        }

        //绑定付款方式
        public string GetPaymentMethodName()
        {
            string id = "0";
            string mc = "";
            // zffs is read as a payment-method id and resolved to fkfsm, with the same empty and
            // "0" handling.
            if (FSBC.GetCount("") > 0)
            {
                id = this.Eval("zffs").ToString();
                if (id != null && id != "")
                {
                    if (id != "0")
                    {
                        FSMC = FSBC.GetModel(int.Parse(id));
                        mc = FSMC.fkfsm;
                    }

                }
            }
            return mc;
        }

        
        /// <summary>
        /// Maps jhtype codes 1 through 6 to fixed labels; any other value, including empty, returns
        /// an empty string.
        /// </summary>
        public string Getjhtype()
        {
            string jhtype = "";
            string lx = this.Eval("jhtype").ToString();
            if (lx == "1")
            {
                jhtype = "布库入库";
            }
            else if (lx == "2")
            {
                jhtype = "厂家直供";
            }
            else if (lx == "3")
            {
                jhtype = "外地散购";
            }
            else if (lx == "4")
            {
                jhtype = "本地散购";
            }
            else if (lx == "5")
            {
                jhtype = "临时调拨";
            }
            else if (lx == "6")
            {
                jhtype = "借还换货";
            }
            return jhtype;
        }

        /// <summary>
        /// Returns raw HTML for shsign: a red cross for 0, a blue tick for 1, and an empty string
        /// for any other value.
        /// </summary>
        public string GetAuditStatus()
        {
            string shzt = "";
            string lx = this.Eval("shsign").ToString();
            if (lx == "0")
            {
                shzt = "<font color=red><strong>×</strong></font>";
            }
            else if (lx == "1")
            {
                shzt = "<font color=blue><strong>√</strong></font>";
            }
            return shzt;
        }


        //绑定列表

        public void MyDataBind(int pidx)
        {

            
            // The count of all matching rows becomes the pager's record count, which the pager
            // uses to size its page links. The fetch then takes page pidx of 20 rows, ordered by
            // id, with false passed as the ordering flag.
            AspNetPager1.RecordCount =BC.GetCount(this.TiaoJian);                            
            List<Maticsoft.Model.Payment> nodes = BC.GetPageList(20, pidx, "id", false, this.TiaoJian);
                       
            
            GridView1.DataSource = nodes;
            GridView1.DataBind();


        }


        //分页
        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // The pager's NewPageIndex is passed straight through, so MyDataBind takes page
            // numbers in the pager's numbering.
            MyDataBind(e.NewPageIndex);
        }
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                // Only data rows get the hover script. On mouseover it saves the row's background
                // in a page-level variable c, and on mouseout it restores it.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }


        public string GetActionLinks()
        {
            string id = this.Eval("id").ToString();
            string caozuo = "";
            // The count uses the whole current filter, not this row. Whenever the filter matches
            // anything, every row gets an edit link with its id and a checkbox named ppdelid whose
            // value is that id; Button2_Click reads those checkboxes back.
            if (BC.GetCount(this.TiaoJian) > 0)
            {
                caozuo += "<a href='PaymentEditPage.aspx?id=" + id + "&edit=edit'>修改</a>&nbsp;&nbsp;";
                caozuo += "<input type='checkbox' name='ppdelid' value=" + id + " onClick=\"checkItem(this, 'blogall')\">";
            }
            else {
                caozuo = "还没有信息！";
            }
            
            return caozuo;
        }

        public string Cptype()
        {
            string id = this.Eval("id").ToString();
            string caozuo = "";
            return caozuo;
        }

        //绑定付款方式

        public string GetPaymentMethodLabel()
        {
            // Unlike GetPaymentMethodName, this reads fkfs and first checks that a payment method
            // with that id exists, so an unknown id yields an empty string instead of a load.
            string bianm = this.Eval("fkfs").ToString();
            string returnvalue = "";
            if (FSBC.GetCount("id=" + bianm) > 0)
            {                
                FSMC = FSBC.GetModel(int.Parse(bianm));
                returnvalue = FSMC.fkfsm;
            }
            return returnvalue;
        }

        public string GetSalesDeptLabel()
        {
            // Existence-checked lookup of the xsd department id, returning xsbm or an empty
            // string.
            string bianm = this.Eval("xsd").ToString();
            string returnvalue = "";
            if (XSBC.GetCount("id=" + bianm) > 0)
            {
                XSMC = XSBC.GetModel(int.Parse(bianm));
                returnvalue = XSMC.xsbm;
            }
            return returnvalue;
        }


        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("PaymentEditPage.aspx");
        }

        //查询按钮
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            // A search rebuilds the filter from scratch, dropping any query-string filter. It adds
            // a thdwmc substring match with single quotes doubled and always binds page 1.
            this.TiaoJian = "isdel=0";
            if (!string.IsNullOrEmpty(TextBox2.Text))
            {
                this.TiaoJian += " and  thdwmc like '%" + TextBox2.Text.Replace("'", "''") + "%'";
            }                        
            AspNetPager1.RecordCount =BC.GetCount(this.TiaoJian);
            List<Maticsoft.Model.Payment> nodes = BC.GetPageList(20, 1, "id", false, this.TiaoJian);            
            
            GridView1.DataSource = nodes;
            GridView1.DataBind();
        }

        //删除
           protected void Button2_Click(object sender, EventArgs e)
        {
            try
            {
                // Checked ppdelid boxes post as one comma-separated value; for example "12,15"
                // splits into ids 12 and 15.
                string deleids = Request["ppdelid"];
                if (string.IsNullOrEmpty(deleids))
                {
                   
                    MessageBox.Show("请选择记录!");
    
                }
                else
                {
                    string[] ids = deleids.Split(',');
                    for (int i = 0; i < ids.Length; i++)
                    {
                        MC = BC.GetModel(int.Parse(ids[i]));
                        // Records with shsign above zero are refused. Others are soft-deleted by
                        // setting isdel to 1, which the isdel=0 filter then hides. A message is
                        // shown for each id.
                        if (MC.shsign > 0)
                        {
                            MessageBox.Show("已审核的记录不能删除!");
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
                // An exception, for example from a non-numeric id, ends the loop; ids already
                // updated keep their change.
                MessageBox.Show(ex.Message);
            }
            // Rebinding runs after both success and failure, so the grid reflects any rows just
            // soft-deleted.
            MyDataBind(AspNetPager1.CurrentPageIndex);
        }
    }
}
