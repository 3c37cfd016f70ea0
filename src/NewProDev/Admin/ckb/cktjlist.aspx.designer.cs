namespace Maticsoft.NewProDev.Admin.ckb
{
    public partial class cktjlist
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm MainForm;

        protected global::System.Web.UI.WebControls.TextBox TextBox2;

        protected global::System.Web.UI.WebControls.TextBox TextBox1;

        protected global::System.Web.UI.WebControls.TextBox TextBox3;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList6;

        protected global::System.Web.UI.WebControls.TextBox TextBox4;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;

        protected global::System.Web.UI.WebControls.TextBox TextBox5;

        protected global::System.Web.UI.WebControls.TextBox TextBox6;

        protected global::System.Web.UI.WebControls.TextBox TextBox7;

        protected global::System.Web.UI.WebControls.TextBox TextBox8;

        protected global::System.Web.UI.WebControls.TextBox TextBox9;

        protected global::System.Web.UI.WebControls.Button btnSaveClass;

        protected global::System.Web.UI.WebControls.Button btnSaveClass0;

        protected global::System.Web.UI.WebControls.Repeater repeater;
    }
}
