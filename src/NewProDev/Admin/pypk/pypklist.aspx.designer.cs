namespace Maticsoft.NewProDev.Admin.pypk
{
    public partial class pypklist
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm ContentForm;

        protected global::System.Web.UI.WebControls.TextBox TextBox2;

        protected global::System.Web.UI.WebControls.Button Button3;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.GridView GridView1;

        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    }
}
