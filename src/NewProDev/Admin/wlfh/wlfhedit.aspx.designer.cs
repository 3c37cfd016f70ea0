namespace Maticsoft.NewProDev.Admin.wlfh
{
    public partial class wlfhedit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox TextBox1;
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        protected global::System.Web.UI.WebControls.TextBox TextBox3;
        protected global::System.Web.UI.WebControls.TextBox TextBox4;
        protected global::System.Web.UI.WebControls.TextBox TextBox5;
        protected global::System.Web.UI.WebControls.TextBox TextBox6;
        protected global::System.Web.UI.WebControls.TextBox TextBox7;
        protected global::System.Web.UI.WebControls.TextBox TextBox8;
        protected global::System.Web.UI.WebControls.TextBox TextBox9;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RFV1;
        protected global::System.Web.UI.WebControls.TextBox TextBox10;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RFV2;
        protected global::System.Web.UI.WebControls.TextBox TextBox11;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RFV3;
        protected global::System.Web.UI.WebControls.TextBox TextBox12;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RFV4;
        protected global::System.Web.UI.WebControls.TextBox TextBox13;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RFV5;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        protected global::System.Web.UI.WebControls.TextBox TextBox15;
        protected global::System.Web.UI.WebControls.TextBox TextBox16;
        protected global::System.Web.UI.WebControls.TextBox TextBox17;
        protected global::System.Web.UI.WebControls.TextBox TextBox22;
        protected global::System.Web.UI.WebControls.TextBox TextBox18;
        protected global::System.Web.UI.WebControls.TextBox TextBox19;
        protected global::System.Web.UI.WebControls.TextBox TextBox20;
        protected global::System.Web.UI.WebControls.TextBox TextBox21;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.Button btnSaveClass;
    }
}
