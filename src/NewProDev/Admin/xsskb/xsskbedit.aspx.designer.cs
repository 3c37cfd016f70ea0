namespace Maticsoft.NewProDev.Admin.xsskb
{
    public partial class xsskbedit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        protected global::System.Web.UI.WebControls.TextBox TextBox1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox TextBox11;
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        protected global::System.Web.UI.WebControls.TextBox TextBox3;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
        protected global::System.Web.UI.WebControls.TextBox TextBox4;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator9;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList3;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox TextBox5;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.TextBox TextBox6;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.TextBox TextBox7;
        protected global::System.Web.UI.WebControls.TextBox TextBox8;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList4;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList5;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
        protected global::System.Web.UI.WebControls.TextBox TextBox9;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList6;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList7;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
        protected global::System.Web.UI.WebControls.TextBox TextBox10;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList8;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator11;
        protected global::System.Web.UI.WebControls.Button btnSaveClass;
    }
}
