namespace Maticsoft.NewProDev.Admin.ckb
{
    public partial class ShipmentReceiptPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater repeater;
    }
}
