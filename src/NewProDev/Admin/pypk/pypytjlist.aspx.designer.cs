namespace Maticsoft.NewProDev.Admin.pypk
{

    public partial class PackingListPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm MainForm;
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        protected global::System.Web.UI.WebControls.TextBox TextBox1;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList2;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        protected global::System.Web.UI.WebControls.TextBox TextBox5;
        protected global::System.Web.UI.WebControls.TextBox TextBox6;
        protected global::System.Web.UI.WebControls.TextBox TextBox11;
        protected global::System.Web.UI.WebControls.TextBox TextBox12;
        protected global::System.Web.UI.WebControls.TextBox TextBox13;
        protected global::System.Web.UI.WebControls.TextBox TextBox14;
        protected global::System.Web.UI.WebControls.Button btnSaveClass;
        protected global::System.Web.UI.WebControls.Repeater repeater;
    }
}
