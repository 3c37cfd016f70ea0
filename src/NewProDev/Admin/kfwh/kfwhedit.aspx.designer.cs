namespace Maticsoft.NewProDev.Admin.kfwh
{
    public partial class kfwhedit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox TextBox1;
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        protected global::System.Web.UI.WebControls.TextBox TextBox3;
        protected global::System.Web.UI.WebControls.TextBox TextBox4;
        protected global::System.Web.UI.WebControls.TextBox TextBox5;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList3;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList4;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList5;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList6;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList7;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList8;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList2;
        protected global::System.Web.UI.WebControls.Button btnSaveClass;
        protected global::System.Web.UI.WebControls.Button btnSaveClass0;
    }
}
