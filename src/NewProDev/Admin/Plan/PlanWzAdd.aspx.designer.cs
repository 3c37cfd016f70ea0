namespace NewProDev.Admin.Plan
{
    public partial class PlanWzAdd
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel topPanel;

        protected global::FineUIPro.TextBox txtValue;

        protected global::FineUIPro.Button btnSelect;

        protected global::FineUIPro.Panel Panel2;

        protected global::FineUIPro.NumberBox txtNum;

        protected global::FineUIPro.Button btn_save;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.RadioButtonList RadioButtonList1;
    }
}
