namespace Maticsoft.NewProDev.Admin.wlfh
{
    public partial class DispatchListPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm fm1;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    }
}
