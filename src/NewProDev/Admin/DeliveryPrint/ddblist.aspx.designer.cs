namespace Maticsoft.NewProDev.Admin.DeliveryPrint
{
    public partial class ddblist
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm MainForm;
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList2;
        protected global::System.Web.UI.WebControls.Button btnSaveClass;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    }
}
