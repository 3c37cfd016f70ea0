/*
 * Serves the page that creates or edits one xsskb record. On first load, Page_Load fills the three
 * bound drop-down lists and the default field values. When the query string carries edit=edit,
 * MyDataBind2 then overwrites those defaults with the stored record. Two JSON page methods answer
 * the browser's lookups for customers and for a customer's contracts. The customer lookup's
 * "id,name" value is the format btnSaveClass_Click later splits into khdw and khdwmc. Saving
 * either updates the record named by the id query value or adds a new one, then sends the browser
 * back to xsskblist.aspx.
 */
using Maticsoft.BLL;
using Maticsoft.Common;
using Maticsoft.Model;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Maticsoft.NewProDev.Admin.xsskb
{
    public partial class xsskbedit : System.Web.UI.Page
    {
        /// <summary>
        /// Working record for the current request; a new page instance is built per request, so the
        /// add branch of the save handler starts from a fresh model each time.
        /// </summary>
        private Maticsoft.Model.xsskb MC = new Maticsoft.Model.xsskb();
        private Maticsoft.Model.TransferItemDraft LSMC = new Maticsoft.Model.TransferItemDraft();
        private Maticsoft.Model.TransferItem MXMC = new Maticsoft.Model.TransferItem();
        private Maticsoft.BLL.xsskb BC = new Maticsoft.BLL.xsskb();
        private Maticsoft.BLL.TransferItemDraftService LSBC = new Maticsoft.BLL.TransferItemDraftService();
        private Maticsoft.BLL.TransferItemService MXBC = new Maticsoft.BLL.TransferItemService();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Defaults and list contents are set only on the first GET; on postback the controls
            // keep their values through view state, so the user's edits reach the save handler.
            if (!IsPostBack)
            {
                TextBox3.Text = "0.00";
                TextBox4.Text = "0.00";
                TextBox5.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                TextBox10.Text = System.DateTime.Now.ToString();
                TextBox9.Text = "示例公司";
                // The lists are bound before MyDataBind2 runs so the stored values it assigns to
                // SelectedValue can be matched against real items.
                DropLoadSet1();
                DropLoadSet2();
                DropLoadSet3();

                if (Request["edit"] == "edit")
                {
                    MyDataBind2();
                }

                // Disabled after any edit load, so the company name shown, whether the default or
                // the stored gsmc, cannot be changed in the browser; the save handler still writes
                // TextBox9.Text back into gsmc.
                TextBox9.Enabled = false;
            }
        }

        /// <summary>
        /// Loads the record whose id is in the query string and copies each field into its control.
        /// A missing or non-numeric id makes int.Parse throw. Assigning a SelectedValue that is not
        /// among a list's items makes ASP.NET throw as well.
        /// </summary>
        public void MyDataBind2()
        {

            this.MC = this.BC.GetModel(int.Parse(Request.QueryString["id"]));
            DropDownList1.SelectedValue = MC.sklx;
            // Rebuilds the "id,name" text that the customer lookup produces, so an unchanged
            // record saves back the same khdw and khdwmc.
            TextBox1.Text = MC.khdw + "," + MC.khdwmc;
            TextBox3.Text = MC.shishoujine.ToString("0.00");
            TextBox4.Text = MC.youhuijine.ToString("0.00");
            DropDownList3.SelectedValue = MC.fkfs;
            TextBox5.Text = MC.rq.ToString("yyyy-MM-dd");
            TextBox6.Text = MC.fkr;
            TextBox7.Text = MC.skr;
            TextBox2.Text = MC.zy;
            TextBox11.Text = MC.htcode;
            TextBox8.Text = MC.pcode;
            DropDownList4.SelectedValue = MC.xsd;
            DropDownList5.SelectedValue = MC.hkry;
            TextBox9.Text = MC.gsmc;
            DropDownList6.SelectedValue = MC.bs;
            DropDownList7.SelectedValue = MC.lb;
            TextBox10.Text = MC.jsrq.ToString();
            DropDownList8.SelectedValue = MC.sksm;
            // A record with shsign above zero has been audited; hiding the button keeps it from
            // being saved again from this page, matching the list page's refusal to delete such
            // records.
            if (MC.shsign > 0)
            {
                btnSaveClass.Visible = false;
            }
        }

        /// <summary>
        /// Returns the INJ_NewsInfo rows whose khid equals the given text. Single quotes are
        /// doubled so the value stays inside the SQL string literal, and a null argument becomes an
        /// empty string.
        /// </summary>
        public static List<Maticsoft.Model.INJ_NewsInfo> Gethtcode(string khid)
        {
            Maticsoft.BLL.INJ_NewsInfo bll = new Maticsoft.BLL.INJ_NewsInfo();
            List<Maticsoft.Model.INJ_NewsInfo> list = new List<Maticsoft.Model.INJ_NewsInfo>();
            List<Maticsoft.Model.INJ_NewsInfo> modelList = bll.GetPageList(100, 1, "NewsID", true, "khid = '" + (khid ?? "").Replace("'", "''") + "'");
            foreach (var item in modelList)
            {
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 加载操作人员
        /// </summary>
        public void DropLoadSet1()
        {
            this.DropDownList5.DataTextField = "userName";
            this.DropDownList5.DataValueField = "userName";
            this.DropDownList5.DataSource = Getuser();
            this.DropDownList5.DataBind();

            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            DropDownList5.Items.Add(item);
            DropDownList5.SelectedIndex = DropDownList5.Items.Count - 1;
        }


        /// <summary>
        /// 加载付款方式
        /// </summary>
        public void DropLoadSet2()
        {
            this.DropDownList3.DataTextField = "fkfsm";
            this.DropDownList3.DataValueField = "id";
            this.DropDownList3.DataSource = GetPaymentMethods();
            this.DropDownList3.DataBind();

            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            DropDownList3.Items.Add(item);
            DropDownList3.SelectedIndex = DropDownList3.Items.Count - 1;
        }

        /// <summary>
        /// 加载销售单位
        /// </summary>
        public void DropLoadSet3()
        {
            this.DropDownList4.DataTextField = "xsbm";
            this.DropDownList4.DataValueField = "id";
            this.DropDownList4.DataSource = GetSalesDepts();
            this.DropDownList4.DataBind();

            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            DropDownList4.Items.Add(item);
            DropDownList4.SelectedIndex = DropDownList4.Items.Count - 1;
        }

        public static List<Maticsoft.Model.SalesDept> GetSalesUnits()
        {
            Maticsoft.BLL.SalesDeptService bll = new SalesDeptService();
            List<Maticsoft.Model.SalesDept> list = new List<SalesDept>();
            List<Maticsoft.Model.SalesDept> modelList = bll.GetPageList(100, 1, "id", true, "");
            foreach (var item in modelList)
            {
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Each of these helpers copies the BLL result into a new list, so a caller can change the
        /// returned list without touching the one the BLL returned.
        /// </summary>
        public static List<Maticsoft.Model.Customer> GetCustomers()
        {
            Maticsoft.BLL.CustomerService bll = new CustomerService();
            List<Maticsoft.Model.Customer> list = new List<Customer>();
            List<Maticsoft.Model.Customer> modelList = bll.GetPageList(100, 1, "id", true, "");
            foreach (var item in modelList)
            {
                list.Add(item);
            }
            return list;
        }

        public static List<Maticsoft.Model.SalesDept> GetSalesDepts()
        {
            Maticsoft.BLL.SalesDeptService bll = new SalesDeptService();
            List<Maticsoft.Model.SalesDept> list = new List<SalesDept>();
            List<Maticsoft.Model.SalesDept> modelList = bll.GetPageList(100, 1, "id", true, "");
            foreach (var item in modelList)
            {
                list.Add(item);
            }
            return list;
        }

        public static List<Maticsoft.Model.PaymentMethod> GetPaymentMethods()
        {
            Maticsoft.BLL.PaymentMethodService bll = new PaymentMethodService();
            List<Maticsoft.Model.PaymentMethod> list = new List<PaymentMethod>();
            List<Maticsoft.Model.PaymentMethod> modelList = bll.GetPageList(100, 1, "id", true, "");
            foreach (var item in modelList)
            {
                list.Add(item);
            }
            return list;
        }

        public static List<Maticsoft.Model.PriceBookCode> GetDepartments()
        {
            Maticsoft.BLL.PriceBookCodeService bll = new PriceBookCodeService();
            List<Maticsoft.Model.PriceBookCode> list = new List<PriceBookCode>();
            List<Maticsoft.Model.PriceBookCode> modelList = bll.GetPageList(100, 1, "id", false, "");
            foreach (var item in modelList)
            {
                list.Add(item);
            }
            return list;
        }

        public static List<Maticsoft.Model.Users> Getuser()
        {
            Maticsoft.BLL.Users bll = new Maticsoft.BLL.Users();
            List<Maticsoft.Model.Users> list = new List<Maticsoft.Model.Users>();
            List<Maticsoft.Model.Users> modelList = bll.GetPageList(100, 1, "userId", true, "");
            foreach (var item in modelList)
            {
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Page method called from the browser as JSON for the customer autocomplete. The match is
        /// a substring match on khjc or khpy: prefix "ab" matches a khjc of "xaby". Each
        /// suggestion's value is "id,khjc", for example "15,Alpha", which is the text the save
        /// handler splits on the comma.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<AutoCompleteItem> GetHzkh(string prefix)
        {
            List<AutoCompleteItem> suggestions = new List<AutoCompleteItem>();
            string safePrefix = (prefix ?? "").Replace("'", "''");
            List<Maticsoft.Model.Customer> customers = new Maticsoft.BLL.CustomerService().GetPageList(500000, 1, "ID", false, "khjc like '%" + safePrefix + "%' or khpy like '%" + safePrefix + "%'");

            foreach (Maticsoft.Model.Customer customer in customers)
            {
                suggestions.Add(new AutoCompleteItem
                {
                    id = customer.id,
                    label = customer.khjc,
                    value = customer.id + "," + customer.khjc
                });
            }
            return suggestions;
        }

        /// <summary>
        /// Page method that lists the contracts of one customer by khid. Because productId is an
        /// int, it is appended to the condition without quotes. Label and value are both the
        /// contract number htbh.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<AutoCompleteItem> GetKhHt(int productId)
        {
            List<AutoCompleteItem> suggestions = new List<AutoCompleteItem>();
            List<Maticsoft.Model.INJ_NewsInfo> contracts = new Maticsoft.BLL.INJ_NewsInfo().GetPageList(500000, 1, "NewsID", false, "khid = " + productId);

            foreach (Maticsoft.Model.INJ_NewsInfo contract in contracts)
            {
                suggestions.Add(new AutoCompleteItem
                {
                    id = contract.NewsID,
                    label = contract.htbh,
                    value = contract.htbh
                });
            }
            return suggestions;
        }

        /// <summary>
        /// Both branches copy every form field into the model; any parse failure, or a customer
        /// text without a comma, raises an exception that shows the failure message and returns
        /// before the redirect.
        /// </summary>
        protected void btnSaveClass_Click(object sender, EventArgs e)
        {
            if (Request["edit"] == "edit")
            {
                try
                {
                    // Edit reloads the stored record first, so fields the form does not show, such
                    // as shsign, shr and isdel, keep their saved values through Update.
                    MC = BC.GetModel(int.Parse(Request["id"]));
                    MC.sklx = DropDownList1.SelectedValue;

                    // Only the first two comma-separated pieces are used: "7,A,B" gives khdw "7"
                    // and khdwmc "A", and text with no comma makes parts[1] throw.
                    string[] parts = TextBox1.Text.Split(',');
                    MC.khdw = parts[0];
                    MC.khdwmc = parts[1];
                    MC.shishoujine = double.Parse(TextBox3.Text);
                    MC.youhuijine = double.Parse(TextBox4.Text);
                    MC.fkfs = DropDownList3.SelectedValue;
                    MC.rq = System.Convert.ToDateTime(TextBox5.Text);
                    MC.fkr = TextBox6.Text;
                    MC.skr = TextBox7.Text;
                    MC.zy = TextBox2.Text;
                    MC.htcode = TextBox11.Text;
                    MC.pcode = TextBox8.Text;


                    MC.xsd = DropDownList4.SelectedValue;
                    MC.hkry = DropDownList5.SelectedValue;
                    MC.gsmc = TextBox9.Text;
                    MC.bs = DropDownList6.SelectedValue;
                    MC.lb = DropDownList7.SelectedValue;
                    // TextBox10 was filled from DateTime.Now.ToString() in the same culture, so
                    // Convert.ToDateTime can read it back.
                    MC.jsrq = System.Convert.ToDateTime(TextBox10.Text);
                    MC.sksm = DropDownList8.SelectedValue;
                    BC.Update(MC);

                    MessageBox.Show("保存成功！");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("操作失败！" + ex.Message);
                    return;
                }

            }
            else
            {
                try
                {
                    MC.sklx = DropDownList1.SelectedValue;

                    string[] parts = TextBox1.Text.Split(',');
                    MC.khdw = parts[0];
                    MC.khdwmc = parts[1];
                    MC.shishoujine = double.Parse(TextBox3.Text);
                    MC.youhuijine = double.Parse(TextBox4.Text);
                    MC.fkfs = DropDownList3.SelectedValue;
                    MC.rq = System.Convert.ToDateTime(TextBox5.Text);
                    MC.fkr = TextBox6.Text;
                    MC.skr = TextBox7.Text;
                    MC.zy = TextBox2.Text;
                    MC.htcode = TextBox11.Text;
                    MC.pcode = TextBox8.Text;


                    MC.xsd = DropDownList4.SelectedValue;
                    MC.hkry = DropDownList5.SelectedValue;
                    MC.gsmc = TextBox9.Text;
                    MC.bs = DropDownList6.SelectedValue;
                    MC.lb = DropDownList7.SelectedValue;
                    MC.jsrq = System.Convert.ToDateTime(TextBox10.Text);
                    MC.sksm = DropDownList8.SelectedValue;
                    // A new record starts unaudited, with no auditor and not deleted, so it
                    // appears in the list's isdel=0 filter and can still be edited or deleted.
                    MC.shsign = 0;
                    MC.shr = "";
                    MC.isdel = 0;
                    BC.Add(MC);

                    MessageBox.Show("保存成功！");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("操作失败！" + ex.Message);
                    return;
                }
            }
            // Reached only when the save succeeded; the script tag makes the browser navigate back
            // to the list after the success message.
            Response.Write("<script>window.location='xsskblist.aspx';</script>");
        }


    }
}
