/*
 * Edits the vehicle and freight details of one delivery record chosen by the id query value, then
 * sends the browser back to wlfhlist.aspx. On the first request Page_Load fills defaults, loads
 * the record and its detail rows through EditBind when edit=edit, and disables the boxes that only
 * show figures. The save handler reloads the record by id and copies the editable inputs onto it.
 * It then marks the record as having a vehicle assigned and stamps the same fcdate on the detail
 * rows that share its fhcode.
 */
using CNVP.Framework;
using CNVP.Framework.Helper;
using Maticsoft.BLL;
using Maticsoft.Common;
using Maticsoft.Model;
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Maticsoft.NewProDev.Admin.wlfh
{
    public partial class wlfhedit : System.Web.UI.Page
    {
        Maticsoft.Model.Delivery MC = new Maticsoft.Model.Delivery();
        Maticsoft.Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();
        Maticsoft.Model.DeliveryDetail MXMC = new Maticsoft.Model.DeliveryDetail();
        Maticsoft.BLL.DeliveryManager BC = new Maticsoft.BLL.DeliveryManager();
        Maticsoft.BLL.CheckoutBll CKBC = new Maticsoft.BLL.CheckoutBll();
        Maticsoft.BLL.DeliveryDetail MXBC = new Maticsoft.BLL.DeliveryDetail();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                TextBox2.Text = "0";
                // Defaults to the current time; on save this text goes through DateTime.Parse into
                // fcdate, so edits must stay parseable.
                TextBox22.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                if (Request.Params["edit"] == "edit")
                {
                    EditBind();
                }
                // None of the disabled boxes is read on save; only TextBox9 to TextBox13,
                // TextBox16, TextBox17, TextBox22 and DropDownList1 are copied back.
                TextBox1.Enabled = false;
                TextBox2.Enabled = false;
                TextBox3.Enabled = false;
                TextBox4.Enabled = false;
                TextBox5.Enabled = false;
                TextBox6.Enabled = false;
                TextBox7.Enabled = false;
                TextBox8.Enabled = false;
                TextBox15.Enabled = false;
                TextBox18.Enabled = false;
                TextBox19.Enabled = false;
                TextBox20.Enabled = false;
                TextBox21.Enabled = false;


            }

        }
        private void EditBind()
        {
            // int.Parse throws when id is missing or not a number, and this method has no catch.
            MC = BC.GetModel(Int32.Parse(Request.QueryString["id"]));
            TextBox1.Text = MC.ddcode;
            TextBox2.Text = MC.fhcode;
            TextBox3.Text = MC.htcode;
            TextBox4.Text = MC.jgbcode;
            TextBox5.Text = MC.fhdate.ToString("yyyy-MM-dd");
            TextBox6.Text = MC.pmmc;
            TextBox7.Text = MC.yfshul.ToString("0.00");
            TextBox8.Text = MC.yfdw.ToString("0.00");
            TextBox9.Text = MC.checode;
            TextBox10.Text = MC.siji;
            TextBox11.Text = MC.chengyr;
            TextBox12.Text = MC.tel;
            TextBox13.Text = MC.sfz;
            // Setting SelectedValue to a value that none of the list items has throws
            // ArgumentOutOfRangeException, so jspt must match an option.
            DropDownList1.SelectedValue = MC.jspt;
            TextBox15.Text = MC.yfjsdw.ToString("0.00");
            TextBox16.Text = MC.yfdj.ToString("0.00");
            TextBox17.Text = MC.yunf.ToString("0.00");
            TextBox18.Text = MC.yzshul.ToString("0.00");
            TextBox19.Text = MC.yzdw.ToString("0.00");
            TextBox20.Text = MC.syshul.ToString("0.00");
            TextBox21.Text = MC.sydw.ToString("0.00");
            // Detail rows that share the record's fhcode and are not marked deleted, up to 1000 on
            // one page.
            List<Maticsoft.Model.DeliveryDetail> biao = MXBC.GetPageList(1000, 1, "id", false, "fhcode ='"+MC.fhcode+"' and isdel=0");
            GridView1.DataSource = biao;
            GridView1.DataBind();

        }

        protected void btnSaveClass_Click(object sender, EventArgs e)
        {
            string edit = Request["edit"];
            if (edit == "edit")
            {

                // A failure while parsing id, fcdate, yfdj or yunf, or in an update, is shown
                // through MessageBox and does not stop the redirect below. A failure inside the
                // detail loop leaves the record, and any detail rows before it, already updated.
                try
                {
                    MC = BC.GetModel(int.Parse(Request.QueryString["id"].ToString()));
                    MC.siji = TextBox10.Text;
                    MC.checode = TextBox9.Text;
                    MC.chengyr = TextBox11.Text;
                    MC.fcdate = DateTime.Parse(TextBox22.Text);
                    MC.tel = TextBox12.Text;
                    MC.sfz = TextBox13.Text;
                    MC.jspt = DropDownList1.SelectedValue;
                    MC.yfdj = double.Parse(TextBox16.Text);
                    MC.yunf = double.Parse(TextBox17.Text);
                    // 1 is the value the list page shows as vehicle assigned.
                    MC.issign = 1;
                    BC.Update(MC);
                    // This filter has no isdel condition, so detail rows marked deleted also get
                    // the new fcdate; each row is reloaded by id before its update.
                    List<Maticsoft.Model.DeliveryDetail> biao = new Maticsoft.BLL.DeliveryDetail().GetPageList(1000, 1, "ID", false, "fhcode ='" + MC.fhcode + "'");
                    foreach (Maticsoft.Model.DeliveryDetail bf in biao)
                    {
                        MXMC = MXBC.GetModel(bf.id);
                        MXMC.fcdate = DateTime.Parse(TextBox22.Text);
                        MXBC.Update(MXMC);
                    }
                    MessageBox.Show("保存成功！");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("操作失败！" + ex.Message);

                }
            }
            // Runs after every click, whatever the edit value and whether the save succeeded.
            Response.Write("<script>window.location='wlfhlist.aspx';</script>");
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < this.GridView1.Rows.Count; i++)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {

                    // c keeps the row's original background so onmouseout can restore it after the
                    // light-blue highlight.
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }
    }
}
