namespace Maticsoft.NewProDev.Admin.wlfh
{
    public partial class DeliveryLineListPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm fm1;
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        protected global::System.Web.UI.WebControls.TextBox TextBox1;
        protected global::System.Web.UI.WebControls.TextBox TextBox3;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList6;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        protected global::System.Web.UI.WebControls.TextBox TextBox5;
        protected global::System.Web.UI.WebControls.TextBox TextBox6;
        protected global::System.Web.UI.WebControls.TextBox TextBox9;
        protected global::System.Web.UI.WebControls.TextBox TextBox11;
        protected global::System.Web.UI.WebControls.TextBox TextBox12;
        protected global::System.Web.UI.WebControls.TextBox TextBox13;
        protected global::System.Web.UI.WebControls.TextBox TextBox14;
        protected global::System.Web.UI.WebControls.Button btnSaveClass;
        protected global::System.Web.UI.WebControls.Button btnSaveClass0;
        protected global::System.Web.UI.WebControls.Repeater repeater;
    }
}
