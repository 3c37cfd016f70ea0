namespace NewProDev.common
{
    public partial class themes
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;
    }
}
