/*
 * Edits one customer's sxje amount and sxtype value. The record is loaded by the id query value
 * when edit=edit is present and written back on save. Saving fetches the record again so its other
 * fields keep their stored values. It then emits a script that sends the browser to
 * CreditLimitList.aspx. The cancel button emits the same script.
 */
using System;
using Maticsoft.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Maticsoft.NewProDev.Admin.Customers
{
    public class CustomerCreditEditPage : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected TextBox TextBox5;
        protected DropDownList DropDownList1;
        protected Button btnSaveClass;
        protected Button btnSaveClass0;

        Maticsoft.Model.Customer MC = new Maticsoft.Model.Customer();
        Maticsoft.BLL.CustomerService BC = new Maticsoft.BLL.CustomerService();
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                // Default amount for requests without edit=edit. In that mode the save button does
                // nothing.
                TextBox5.Text = "0";

                if (Request.Params["edit"] == "edit")
                {
                    EditBind();
                }
            }

        }

        private void EditBind()
        {
            MC = BC.GetModel(int.Parse(Request.QueryString["id"]));

            // Shows two decimals, so 1500 is displayed as "1500.00". Assigning a SelectedValue
            // that is not among the list's items throws, and Page_Load does not catch it.
            this.TextBox5.Text = MC.sxje.ToString("0.00");
            this.DropDownList1.SelectedValue = MC.sxtype;
        }

        protected void btnSaveClass_Click(object sender, EventArgs e)
        {
            string edit = Request["edit"];
            if (edit == "edit")
            {
                try
                {


                    MC = BC.GetModel(int.Parse(Request.QueryString["id"]));
                    // Non-numeric text makes double.Parse throw. The catch below shows the error,
                    // and no update happens.
                    MC.sxje = double.Parse(this.TextBox5.Text);
                    MC.sxtype = DropDownList1.SelectedValue;
                    BC.Update(MC);

                    MessageBox.Show("修改成功！");
                    // Runs only after a successful update. The browser navigates once it executes
                    // this script.
                    Response.Write("<script>window.location='CreditLimitList.aspx';</script>");

                }
                catch (Exception ex)
                {
                    MessageBox.Show("操作失败！" + ex.Message);
                }
            }
        }

        protected void btnSaveClass0_Click(object sender, EventArgs e)
        {
            Response.Write("<script>window.location='CreditLimitList.aspx';</script>");
        }
    }
}
