/*
 * Searches active materials that are not yet in a plan and adds one, with a quantity, as a detail
 * row of that plan. The plan id comes from the plan_id query string, and Page_Load returns early
 * without it. A search, started by the button or by the text box's "txtValue_ENTER" postback,
 * fills the radio list. Each item's text starts with the material code and its value is the
 * material id. Saving reads the code back from the selected text, requires a root technical BOM
 * row for it, inserts the detail, and then writes the plan id back to the parent window.
 */
using FineUIPro;
using Maticsoft.BLL;
using Maticsoft.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace NewProDev.Admin.Plan
{
    public partial class PlanWzAdd : PageBase
    {
        /// <summary>
        /// Business objects for material lookup, plan detail inserts and BOM lookup, created once
        /// per page instance.
        /// </summary>
        Maticsoft.BLL.ly_inma0010 materialBll = new Maticsoft.BLL.ly_inma0010();
        Maticsoft.BLL.ly_material_plan_detail planDetailBll = new Maticsoft.BLL.ly_material_plan_detail();
        Maticsoft.BLL.ly_bm0031 bomBll = new Maticsoft.BLL.ly_bm0031();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Request.QueryString["plan_id"]))
            {
                return;
            }

            if (!IsPostBack)
            {

            }
            else
            {
                string eventArgs = GetRequestEventArgument();
                // A postback with this event argument runs the same search as the button.
                if (eventArgs == "txtValue_ENTER")
                {
                    search();
                }
            }
        }
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            search();
        }
        protected void search()
        {
            // Input that is empty or one character long returns before the list is cleared, so
            // earlier results stay shown.
            if (txtValue.Text.Trim() == "") return;
            if (txtValue.Text.Trim().Length < 2) return;
            this.RadioButtonList1.Items.Clear();
            // Single quotes are doubled so the term fits inside the quoted SQL literals below.
            string value = txtValue.Text.Trim().Replace("'", "''");
            // Parsing and re-stringing plan_id puts only an integer into the query; a non-numeric
            // value throws.
            string plan_id = int.Parse(Request.QueryString["plan_id"]).ToString();
            // Matches the term anywhere in the code, mch or xhc, keeps only rows with is_use=1,
            // and drops codes already detailed under this plan.
            System.Data.DataTable source = this.materialBll.GetList(String.Format(" (wzbh like '%{0}%' or  mch like '%{1}%' or  xhc like '%{2}%') and is_use=1  and wzbh not in ( select wzbh from ly_material_plan_detail where plan_id={3})  ", value, value, value, plan_id)).Tables[0];

            for (int i = 0; i < source.Rows.Count; i++)
            {
                // The text begins with the code so btn_save can recover it by splitting on '-'.
                string itemText = source.Rows[i]["wzbh"] + " - " + source.Rows[i]["mch"] + " - " + source.Rows[i]["xhc"]+" - " + source.Rows[i]["gg"]+" - " + source.Rows[i]["dw"];
                string itemValue = source.Rows[i]["id"].ToString();
                RadioButtonList1.Items.Add(itemText, itemValue);
                
            }
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (RadioButtonList1.SelectedItem == null)
            {
                Alert.ShowInTop("无选择物资"); return;
            }
            if (txtNum.Text == "")
            {
                txtNum.Focus(); Alert.ShowInTop("无数量"); return;
            }
            if(RadioButtonList1.SelectedItem.Text.Split('-').Length==0)
            { Alert.ShowInTop("无选择物资"); return; }

            // For example, "A100 - Bolt - M8 - ..." gives "A100".
            string wzbh = RadioButtonList1.SelectedItem.Text.Split('-')[0].Trim();
            //检查是否有技术BOM
            List<Maticsoft.Model.ly_bm0031> bommodellist = this.bomBll.GetModelList(" component='"+ wzbh.Replace("'", "''")+"' and parent is null ");
            // Only a code that has a row with component equal to it and a null parent can be
            // added.
            if (bommodellist.Count <= 0) { Alert.ShowInTop("所选择物资："+ wzbh + " 没有技术BOM！"); return; }
            Maticsoft.Model.ly_material_plan_detail model = new Maticsoft.Model.ly_material_plan_detail();
            model.plan_count = decimal.Parse(txtNum.Text);
            model.wzbh = wzbh;
            model.plan_id = int.Parse(Request.QueryString["plan_id"]);
            model.sys_date = System.DateTime.Now;
            model.employee = this.GetIdentityUser().userName;
            // Nothing happens on a result of 0; the dialog stays open.
            int row = this.planDetailBll.Add(model);
            if (row > 0)
            {
                // Returns the plan id to the parent window, then hides this window with a
                // postback.
                PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(new System.String[]
                    {
                    model.plan_id.ToString()
                        }) + ActiveWindow.GetHidePostBackReference());
            }
        }



    }
}
