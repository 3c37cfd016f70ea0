/*
 * Adds or edits a single jzrwh record through one dropdown (jzsm) and one numeric text box (yjr),
 * then sends the browser back to jzrwhlist.aspx. The query value edit=edit together with an id
 * puts both the first load and the save into edit mode. Any other request adds a new record. Both
 * paths go through the BLL object BC, and the model field MC is the object that gets filled and
 * saved.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.Common;
namespace Maticsoft.NewProDev.Admin.jzrwh
{
    public partial class SettlementEditPage : System.Web.UI.Page
    {
        #region 实例化bll层
        Maticsoft.Model.jzrwh MC = new Maticsoft.Model.jzrwh();



        Maticsoft.BLL.jzrwh BC = new Maticsoft.BLL.jzrwh();
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // A new record shows 0 here; in edit mode EditBind overwrites it with the stored
                // value right after.
                TextBox2.Text = "0";
                if (Request.Params["edit"] == "edit")
                {


                    EditBind();
                }
            }
        }
        /// <summary>
        /// 列表记录修改
        /// </summary>
        private void EditBind()
        {
            // int.Parse throws when id is absent or not a number, so edit mode needs a numeric id
            // in the query string.
            MC = BC.GetModel(int.Parse(Request.QueryString["id"]));
            
                DropDownList1.SelectedValue = MC.jzsm;
            
            TextBox2.Text = MC.yjr.ToString();
        }

        protected void btnSaveClass_Click(object sender, EventArgs e)
        {

            string edit = Request["edit"];
            if (edit == "edit")
            {
                try
                {
                    // The stored record is reloaded before the form values are copied in, so any
                    // column the form does not show keeps its stored value.
                    MC = BC.GetModel(int.Parse(Request.QueryString["id"]));
                    MC.jzsm = DropDownList1.SelectedValue;
                    // A non-numeric entry makes Convert.ToInt32 throw. The catch then shows the
                    // message and returns, so the page stays put instead of going to the list.
                    MC.yjr = System.Convert.ToInt32(TextBox2.Text);
                    BC.Update(MC);
                    MessageBox.Show("修改成功！");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("操作失败！" + ex.Message);
                    return;
                }
            }
            else
            {




                try
                {
                    // MC is the fresh model created with this page request, so only these two
                    // fields are set before Add.
                    MC.jzsm = DropDownList1.SelectedValue;
                    MC.yjr = System.Convert.ToInt32(TextBox2.Text);
                    BC.Add(MC);
                    MessageBox.Show("保存成功！");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("操作失败！" + ex.Message);
                    return;
                }
            }

            // Reached only after a successful save, because both catch blocks return. The written
            // script moves the browser to the list on the client side.
            Response.Write("<script>window.location='jzrwhlist.aspx';</script>");

        }

        protected void btnSaveClass0_Click(object sender, EventArgs e)
        {
            Response.Redirect("jzrwhlist.aspx");
        }
    }
}
