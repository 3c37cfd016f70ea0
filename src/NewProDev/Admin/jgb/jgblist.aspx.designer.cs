namespace Maticsoft.NewProDev.Admin.jgb
{
    public partial class jgblist
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm fm1;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList3;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.TextBox TextBox12;
        protected global::System.Web.UI.WebControls.TextBox TextBox5;
        protected global::System.Web.UI.WebControls.TextBox TextBox6;
        protected global::System.Web.UI.WebControls.TextBox TextBox7;
        protected global::System.Web.UI.WebControls.TextBox TextBox1;
        protected global::System.Web.UI.WebControls.TextBox TextBox4;
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        protected global::System.Web.UI.WebControls.Button Button9;
        protected global::System.Web.UI.WebControls.TextBox TextBox8;
        protected global::System.Web.UI.WebControls.RangeValidator R1;
        protected global::System.Web.UI.WebControls.Button Button6;
        protected global::System.Web.UI.WebControls.TextBox TextBox10;
        protected global::System.Web.UI.WebControls.RangeValidator R2;
        protected global::System.Web.UI.WebControls.Button Button5;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList2;
        protected global::System.Web.UI.WebControls.Button Button4;
        protected global::System.Web.UI.WebControls.TextBox TextBox3;
        protected global::System.Web.UI.WebControls.RangeValidator R3;
        protected global::System.Web.UI.WebControls.Button Button7;
        protected global::System.Web.UI.WebControls.TextBox TextBox11;
        protected global::System.Web.UI.WebControls.Button Button3;
        protected global::System.Web.UI.WebControls.Button Button8;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
