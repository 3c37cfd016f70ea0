/*
 * Creates or edits a single Payment record. The first load seeds defaults (zero amounts, today's
 * date and a fixed, disabled company name) and fills the payment-method and sales-department
 * lists. With edit=edit, it also copies the record named by the id query value into the controls.
 * Saving either reloads that record, overwrites it from the controls and updates it, or fills a
 * new model and adds it. A successful save ends with a script redirect to jhfkblist.aspx. Two JSON
 * web methods supply autocomplete options for the customer box and for contracts.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Maticsoft.BLL;
using Newtonsoft.Json;
using System.Web.Services;
using Maticsoft.DBUtility;
using Wuqi.Webdiyer;
using Maticsoft.Common;
namespace Maticsoft.NewProDev.Admin.Payments
{
    public class PaymentEditPage : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList DropDownList1;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox TextBox9;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.TextBox TextBox3;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
        protected System.Web.UI.WebControls.TextBox TextBox4;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator9;
        protected System.Web.UI.WebControls.DropDownList DropDownList3;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.TextBox TextBox5;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected System.Web.UI.WebControls.TextBox TextBox6;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.TextBox TextBox7;
        protected System.Web.UI.WebControls.TextBox TextBox8;
        protected System.Web.UI.WebControls.DropDownList DropDownList4;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected System.Web.UI.WebControls.DropDownList DropDownList6;
        protected System.Web.UI.WebControls.Button btnSaveClass;
        /// <summary>
        /// Model being saved; in add mode it is the instance created with each request.
        /// </summary>
        private Maticsoft.Model.Payment MC = new Maticsoft.Model.Payment();
        private Maticsoft.Model.TransferItemDraft LSMC = new Maticsoft.Model.TransferItemDraft();
        private Maticsoft.Model.TransferItem MXMC = new Maticsoft.Model.TransferItem();
        private Maticsoft.BLL.PaymentService BC = new Maticsoft.BLL.PaymentService();
        private Maticsoft.BLL.TransferItemDraftService LSBC = new Maticsoft.BLL.TransferItemDraftService();
        private Maticsoft.BLL.TransferItemService MXBC = new Maticsoft.BLL.TransferItemService();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Amounts default to "0.00" so double.Parse on save succeeds if the user leaves
                // them untouched.
                TextBox3.Text = "0.00";
                TextBox4.Text = "0.00";
                TextBox5.Text = DateTime.Now.ToString("yyyy-MM-dd"); ;
                TextBox9.Text = "示例公司";
                // The lists must be filled before MyDataBind2 sets SelectedValue on them, so these
                // calls come first.
                DropLoadSet2();
                DropLoadSet3();
                // The company name box is read-only for the user; in edit mode MyDataBind2
                // replaces its text with the stored gsmc.
                TextBox9.Enabled = false;
                if (Request["edit"] == "edit")
                {
                    MyDataBind2(1);
                }
            }
        }
        /// <summary>
        /// Reads the id query value with int.Parse, so a missing or non-numeric id throws. TextBox1
        /// is filled as "thdw,thdwmc", the same shape as the customer autocomplete value that the
        /// save handler splits.
        /// </summary>
        public void MyDataBind2(int pidx)
        {
            MC = BC.GetModel(int.Parse(Request.QueryString["id"]));
            DropDownList1.SelectedValue = MC.sklx;
            TextBox1.Text = MC.thdw+ ","+ MC.thdwmc;
            // Amounts are shown with two decimals, for example 12.5 as "12.50".
            TextBox3.Text = MC.jine.ToString("0.00");
            TextBox4.Text = MC.txje.ToString("0.00");
            DropDownList3.SelectedValue = MC.fkfs;
            TextBox5.Text = MC.rq.ToString("yyyy-MM-dd");
            TextBox6.Text = MC.fkr;
            TextBox7.Text = MC.skr;
            TextBox2.Text = MC.fkzy;
            TextBox8.Text = MC.pcode;
            DropDownList4.SelectedValue = MC.xsd;
            TextBox9.Text = MC.gsmc;
            DropDownList6.SelectedValue = MC.bs;
            // A record with shsign above 0 loses its Save button, so it cannot be resaved from
            // this page.
            if (MC.shsign > 0)
            {
                btnSaveClass.Visible = false;
            }
        }
        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; null gives "".
        /// </summary>
        private static string SqlSafe(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Returns at most 100 contracts whose khid equals the quoted customer id.
        /// </summary>
        public static List<Maticsoft.Model.INJ_NewsInfo> Gethtcode(string khid)
        {
            Maticsoft.BLL.INJ_NewsInfo bll = new Maticsoft.BLL.INJ_NewsInfo();
            List<Maticsoft.Model.INJ_NewsInfo> list = new List<Maticsoft.Model.INJ_NewsInfo>();
            List<Maticsoft.Model.INJ_NewsInfo> modelList = bll.GetPageList(100, 1, "NewsID", true, "khid = '"+ SqlSafe(khid)+"'");
            foreach (Maticsoft.Model.INJ_NewsInfo model in modelList)
            {
                list.Add(model);
            }
            return list;
        }
        public void DropLoadSet2()
        {
            //绑定菜单值
            DropDownList3.DataTextField = "fkfsm";
            DropDownList3.DataValueField = "id";
            DropDownList3.DataSource = GetPaymentMethods();
            DropDownList3.DataBind();
            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            DropDownList3.Items.Add(item);
            DropDownList3.SelectedIndex = DropDownList3.Items.Count - 1;
        }
        public void DropLoadSet3()
        {
            //绑定菜单值
            DropDownList4.DataTextField = "xsbm";
            DropDownList4.DataValueField = "id";
            DropDownList4.DataSource = GetSalesDeptItems();
            DropDownList4.DataBind();
            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            DropDownList4.Items.Add(item);
            DropDownList4.SelectedIndex = DropDownList4.Items.Count - 1;
        }
        public static List<Maticsoft.Model.SalesDept> GetSalesDeptOptions()
        {
            Maticsoft.BLL.SalesDeptService bll = new Maticsoft.BLL.SalesDeptService();
            List<Maticsoft.Model.SalesDept> list = new List<Maticsoft.Model.SalesDept>();
            List<Maticsoft.Model.SalesDept> modelList = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.SalesDept model in modelList)
            {
                list.Add(model);
            }
            return list;
        }
        public static List<Maticsoft.Model.Customer> GetCustomers()
        {
            Maticsoft.BLL.CustomerService bll = new Maticsoft.BLL.CustomerService();
            List<Maticsoft.Model.Customer> list = new List<Maticsoft.Model.Customer>();
            List<Maticsoft.Model.Customer> modelList = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.Customer model in modelList)
            {
                list.Add(model);
            }
            return list;
        }
        public static List<Maticsoft.Model.SalesDept> GetSalesDeptItems()
        {
            Maticsoft.BLL.SalesDeptService bll = new Maticsoft.BLL.SalesDeptService();
            List<Maticsoft.Model.SalesDept> list = new List<Maticsoft.Model.SalesDept>();
            List<Maticsoft.Model.SalesDept> modelList = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.SalesDept model in modelList)
            {
                list.Add(model);
            }
            return list;
        }
        public static List<Maticsoft.Model.PaymentMethod> GetPaymentMethods()
        {
            Maticsoft.BLL.PaymentMethodService bll = new Maticsoft.BLL.PaymentMethodService();
            List<Maticsoft.Model.PaymentMethod> list = new List<Maticsoft.Model.PaymentMethod>();
            List<Maticsoft.Model.PaymentMethod> modelList = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.PaymentMethod model in modelList)
            {
                list.Add(model);
            }
            return list;
        }
        /// <summary>
        /// Like the other loaders it returns only the first 100 rows, but with false as the
        /// ordering flag.
        /// </summary>
        public static List<Maticsoft.Model.PriceBookCode> GetBranchOffices()
        {
            Maticsoft.BLL.PriceBookCodeService bll = new Maticsoft.BLL.PriceBookCodeService();
            List<Maticsoft.Model.PriceBookCode> list = new List<Maticsoft.Model.PriceBookCode>();
            List<Maticsoft.Model.PriceBookCode> modelList = bll.GetPageList(100, 1, "id", false, "");
            foreach (Maticsoft.Model.PriceBookCode model in modelList)
            {
                list.Add(model);
            }
            return list;
        }
        public static List<Maticsoft.Model.Users> Getuser()
        {
            Maticsoft.BLL.Users bll = new Maticsoft.BLL.Users();
            List<Maticsoft.Model.Users> list = new List<Maticsoft.Model.Users>();
            List<Maticsoft.Model.Users> modelList = bll.GetPageList(100, 1, "userId", true, "");
            foreach (Maticsoft.Model.Users model in modelList)
            {
                list.Add(model);
            }
            return list;
        }
        /// <summary>
        /// Page method called from client script and answered as JSON. The prefix is matched
        /// anywhere in khjc or khpy, for up to 500000 customers. Each option shows khjc and fills
        /// the box with "id,khjc"; for example, id 12 with khjc ABC gives "12,ABC".
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<AutoCompleteItem> GetCustomerSuggestions(string prefix)
        {
            List<AutoCompleteItem> suggestions = new List<AutoCompleteItem>();
            Maticsoft.BLL.CustomerService bll = new Maticsoft.BLL.CustomerService();
            string keyword = SqlSafe(prefix);
            List<Maticsoft.Model.Customer> customers = bll.GetPageList(500000, 1, "ID", false, "khjc like '%" + keyword + "%' or khpy like '%" + keyword + "%'");
            foreach (Maticsoft.Model.Customer customer in customers)
            {
                suggestions.Add(new AutoCompleteItem
                {
                    id = customer.id,
                    label = customer.khjc,//自动补全选项
                    value = customer.id + "," + customer.khjc//输入预选字符
                });
            }

            return suggestions;
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<AutoCompleteItem> GetContractSuggestions(int productId)
        {
            List<AutoCompleteItem> suggestions = new List<AutoCompleteItem>();
            Maticsoft.BLL.INJ_NewsInfo bll = new Maticsoft.BLL.INJ_NewsInfo();
            List<Maticsoft.Model.INJ_NewsInfo> contracts = bll.GetPageList(500000, 1, "NewsID", false, "khid = " + productId + "");
            foreach (Maticsoft.Model.INJ_NewsInfo contract in contracts)
            {
                suggestions.Add(new AutoCompleteItem
                {
                    id = contract.NewsID,
                    label = contract.htbh,//自动补全选项
                    value = contract.htbh//输入预选字符
                });
            }

            return suggestions;
        }
        /// <summary>
        /// Both branches read the same controls; they differ in where the model comes from and in
        /// whether it is updated or added.
        /// </summary>
        protected void btnSaveClass_Click(object sender, EventArgs e)
        {
            if (Request["edit"] == "edit")
            {
                try
                {
                    // Reloading the stored record first keeps fields that are not on the form,
                    // such as shsign, shr and isdel, unchanged by the update.
                    MC = BC.GetModel(int.Parse(Request["id"]));
                    MC.sklx = DropDownList1.SelectedValue;
                    // Text without a comma gives a one-element array, so parts[1] throws; the
                    // catch below reports this as a failure.
                    string[] parts = TextBox1.Text.Split(new char[] {','});
                    MC.thdw = parts[0];
                    MC.thdwmc = parts[1];
                    // Parsing uses the server's current culture; text that does not parse throws
                    // and lands in the catch.
                    MC.jine = double.Parse(TextBox3.Text);
                    MC.txje = double.Parse(TextBox4.Text);
                    MC.fkfs = DropDownList3.SelectedValue;
                    MC.rq = Convert.ToDateTime(TextBox5.Text);
                    MC.fkr = TextBox6.Text;
                    MC.skr = TextBox7.Text;
                    MC.fkzy = TextBox2.Text;
                    MC.pcode = TextBox8.Text;
                    MC.xsd = DropDownList4.SelectedValue;
                    MC.gsmc = TextBox9.Text;
                    MC.bs = DropDownList6.SelectedValue;
                    BC.Update(MC);
                    MessageBox.Show("保存成功！");
                }
                catch (Exception ex)
                {
                    // Returning here skips the redirect, so the user stays on the form with the
                    // entered values.
                    MessageBox.Show("操作失败！" + ex.Message + "");
                    return;
                }
            }
            else
            {
                try
                {
                    // Add path: MC is the fresh model from the field initializer.
                    MC.sklx = DropDownList1.SelectedValue;
                    string[] parts = TextBox1.Text.Split(new char[] { ',' });
                    MC.thdw = parts[0];
                    MC.thdwmc = parts[1];
                    MC.jine = double.Parse(TextBox3.Text);
                    MC.txje = double.Parse(TextBox4.Text);
                    MC.fkfs = DropDownList3.SelectedValue;
                    MC.rq = Convert.ToDateTime(TextBox5.Text);
                    MC.fkr = TextBox6.Text;
                    MC.skr = TextBox7.Text;
                    MC.fkzy = TextBox2.Text;
                    MC.pcode = TextBox8.Text;
                    MC.xsd = DropDownList4.SelectedValue;
                    MC.gsmc = TextBox9.Text;
                    MC.bs = DropDownList6.SelectedValue;
                    // New records start with shsign 0, so they remain editable here, and with
                    // isdel 0, so the list filters on isdel=0 include them.
                    MC.shsign = 0;
                    MC.shr = "";
                    MC.isdel = 0;
                    BC.Add(MC);
                    MessageBox.Show("保存成功！");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("操作失败！" + ex.Message + "");
                    return;
                }
            }
            // Reached only after a successful update or add; the script sends the browser to
            // jhfkblist.aspx.
            Response.Write("<script>window.location='jhfkblist.aspx';</script>");
        }
    }
}
