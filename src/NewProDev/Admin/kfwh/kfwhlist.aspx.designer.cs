namespace Maticsoft.NewProDev.Admin.kfwh
{
    public partial class DeveloperListPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm fm1;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    }
}
