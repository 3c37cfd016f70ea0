namespace Maticsoft.NewProDev.Admin.jzrwh
{
    public partial class SettlementEditPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        protected global::System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected global::System.Web.UI.WebControls.Button btnSaveClass;
        protected global::System.Web.UI.WebControls.Button btnSaveClass0;
    }
}
