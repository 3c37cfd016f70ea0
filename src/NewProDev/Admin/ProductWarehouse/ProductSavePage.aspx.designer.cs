namespace Maticsoft.NewProDev.Admin.ProductWarehouse
{
    public partial class ProductSavePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox TextBox1;

        protected global::System.Web.UI.WebControls.TextBox TextBox2;

        protected global::System.Web.UI.WebControls.TextBox TextBox8;

        protected global::System.Web.UI.WebControls.TextBox TextBox3;

        protected global::System.Web.UI.WebControls.TextBox TextBox9;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.TextBox TextBox4;

        protected global::System.Web.UI.WebControls.TextBox TextBox5;

        protected global::System.Web.UI.WebControls.TextBox TextBox10;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

        protected global::System.Web.UI.WebControls.TextBox TextBox27;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;

        protected global::System.Web.UI.WebControls.TextBox TextBox7;

        protected global::System.Web.UI.WebControls.TextBox TextBox11;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList2;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList3;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList4;

        protected global::System.Web.UI.WebControls.TextBox TextBox12;

        protected global::System.Web.UI.WebControls.RangeValidator changdu0;

        protected global::System.Web.UI.WebControls.TextBox TextBox13;

        protected global::System.Web.UI.WebControls.RangeValidator changdu7;

        protected global::System.Web.UI.WebControls.TextBox TextBox14;

        protected global::System.Web.UI.WebControls.RangeValidator changdu6;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList5;

        protected global::System.Web.UI.WebControls.TextBox TextBox17;

        protected global::System.Web.UI.WebControls.RangeValidator changdu5;

        protected global::System.Web.UI.WebControls.TextBox TextBox18;

        protected global::System.Web.UI.WebControls.RangeValidator changdu2;

        protected global::System.Web.UI.WebControls.TextBox TextBox6;

        protected global::System.Web.UI.WebControls.RangeValidator changdu;

        protected global::System.Web.UI.WebControls.TextBox TextBox20;

        protected global::System.Web.UI.WebControls.RangeValidator changdu4;

        protected global::System.Web.UI.WebControls.TextBox TextBox21;

        protected global::System.Web.UI.WebControls.RangeValidator changdu3;

        protected global::System.Web.UI.WebControls.TextBox TextBox22;

        protected global::System.Web.UI.WebControls.TextBox TextBox23;

        protected global::System.Web.UI.WebControls.TextBox TextBox24;

        protected global::System.Web.UI.WebControls.TextBox TextBox25;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList6;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;

        protected global::System.Web.UI.WebControls.Button btnSaveClass;
    }
}
