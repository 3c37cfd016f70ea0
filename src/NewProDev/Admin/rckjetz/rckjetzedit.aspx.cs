/*
 * Creates or edits one record through a form. When opened with edit=edit and an id, it loads that
 * record into the controls; otherwise the controls get defaults. The save button copies the
 * controls back into the model, calls Update or Add, and on success writes a script that returns
 * the browser to rckjetzlist.aspx. Static page methods return JSON for autocompletion: customers
 * matching a typed prefix, and the contracts of a customer id. Static helpers read the first 100
 * rows of lookup tables.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Maticsoft.Common;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Collections.Generic;
using System.Net.Mail;
using System.Security.Cryptography;

using System.Web.Services;
using System.Web.Script.Services;

namespace Maticsoft.NewProDev.Admin.rckjetz
{
    public class rckjetzedit : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox TextBox1;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected TextBox TextBox2;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox TextBox6;
        protected TextBox TextBox3;
        protected TextBox TextBox4;
        protected RequiredFieldValidator RequiredFieldValidator10;
        protected DropDownList DropDownList8;
        protected DropDownList DropDownList4;
        protected RequiredFieldValidator RequiredFieldValidator6;
        protected TextBox TextBox5;
        protected DropDownList DropDownList6;
        protected DropDownList DropDownList7;
        protected RequiredFieldValidator RequiredFieldValidator8;
        protected Button btnSaveClass;

        /// <summary>
        /// Shared model: the edit path replaces it with the stored record, while the add path fills
        /// in this fresh instance.
        /// </summary>
        Maticsoft.Model.rckjetz MC = new Maticsoft.Model.rckjetz();
        Maticsoft.Model.TransferItemDraft LSMC = new Maticsoft.Model.TransferItemDraft();
        Maticsoft.Model.TransferItem MXMC = new Maticsoft.Model.TransferItem();
        Maticsoft.BLL.rckjetz BC = new Maticsoft.BLL.rckjetz();
        Maticsoft.BLL.TransferItemDraftService LSBC = new Maticsoft.BLL.TransferItemDraftService();
        Maticsoft.BLL.TransferItemService MXBC = new Maticsoft.BLL.TransferItemService();

        /// <summary>
        /// Defaults apply only on the first request. DropLoadSet3 must run before MyDataBind2, so
        /// the stored xsd can be selected among existing department items.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                TextBox4.Text = "0.00";
                TextBox1.Text = DateTime.Now.ToString("yyyy-MM-dd");
                TextBox5.Text = "示例公司";
                DropLoadSet3();
                if (Request["edit"] == "edit")
                {
                    MyDataBind2(1);
                }


            }
        }

        /// <summary>
        /// Reads the id from the request and copies the stored record into the controls. TextBox2
        /// gets the "thdw,thdwmc" form, the same form the customer autocomplete produces and the
        /// save splits. In ASP.NET, setting a SelectedValue that no list item has throws, so the
        /// stored fx, xsd, bs and lb values must exist in their lists.
        /// </summary>
        public void MyDataBind2(int pidx)
        {
            MC = BC.GetModel(int.Parse(Request["id"]));
            TextBox1.Text = MC.rq.ToString("yyyy-MM-dd");
            TextBox2.Text = MC.thdw + "," + MC.thdwmc;
            TextBox1.Text = MC.rq.ToString("yyyy-MM-dd");
            TextBox3.Text = MC.dcode;
            DropDownList8.SelectedValue = MC.fx;
            TextBox6.Text = MC.htcode;
            TextBox4.Text = MC.jine.ToString("0.00");
            DropDownList4.SelectedValue = MC.xsd;
            TextBox5.Text = MC.gsmc;
            DropDownList6.SelectedValue = MC.bs;
            DropDownList7.SelectedValue = MC.lb;
            // Hides the save button once the record has an audit mark, so the form cannot save it
            // again.
            if (MC.shsign > 0)
            {
                btnSaveClass.Visible = false;
            }


        }
        /// <summary>
        /// Returns up to 100 contracts whose khid equals the given customer id, ordered by NewsID.
        /// A null id is treated as empty, and quotes are doubled inside the literal.
        /// </summary>
        public static List<Maticsoft.Model.INJ_NewsInfo> Gethtcode(string khid)
        {
            Maticsoft.BLL.INJ_NewsInfo bll = new Maticsoft.BLL.INJ_NewsInfo();
            List<Maticsoft.Model.INJ_NewsInfo> list = new List<Maticsoft.Model.INJ_NewsInfo>();
            List<Maticsoft.Model.INJ_NewsInfo> modelList = bll.GetPageList(100, 1, "NewsID", true, "khid = '" + (khid ?? "").Replace("'", "''") + "'");
            foreach (Maticsoft.Model.INJ_NewsInfo model in modelList)
            {
                list.Add(model);
            }
            return list;
        }
        /// <summary>
        /// Same binding as on the list page: departments plus a trailing "请选择" item with an empty
        /// value, which is selected.
        /// </summary>
        public void DropLoadSet3()
        {
            DropDownList4.DataTextField = "xsbm";
            DropDownList4.DataValueField = "id";
            DropDownList4.DataSource = GetSalesDeptList();
            DropDownList4.DataBind();
            System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem();
            item.Text = "请选择";
            item.Value = "";
            DropDownList4.Items.Add(item);
            DropDownList4.SelectedIndex = DropDownList4.Items.Count - 1;
        }
        
        /// <summary>
        /// Runs the same query as GetSalesDeptList, the one DropLoadSet3 binds: the first 100
        /// departments ordered by id.
        /// </summary>
        public static List<SalesDept> GetSalesUnitList()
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

        public static List<Customer> GetCustomers()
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

        public static List<SalesDept> GetSalesDeptList()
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
        public static List<PaymentMethod> GetPaymentMethodList()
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
        /// Unlike the other lookup helpers, this one passes false as the ordering flag.
        /// </summary>
        public static List<PriceBookCode> GetOrgList()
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
        /// Page method called by script that returns JSON. It matches customers whose khjc or khpy
        /// contains the prefix; a null prefix becomes empty and so matches every row. The value is
        /// "id,khjc", for example "7,ABC" for customer 7, and is what TextBox2 must hold for the
        /// save to split.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)] //返回json类型对象
        public static List<AutoCompleteItem> GetHzkh(string prefix)
        {
            List<AutoCompleteItem> items = new List<AutoCompleteItem>();

            string safePrefix = (prefix ?? "").Replace("'", "''");
            List<Customer> modelList = new Maticsoft.BLL.CustomerService().GetPageList(500000, 1, "ID", false, "khjc like '%" + safePrefix + "%' or khpy like '%" + safePrefix + "%'");
            foreach (Customer customer in modelList)
            {
                AutoCompleteItem item = new AutoCompleteItem()
                {
                    id = customer.id,
                    label = customer.khjc,
                    value = customer.id + "," + customer.khjc
                };
                items.Add(item);
            }
            return items;
        }

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)] //返回json类型对象
        public static List<AutoCompleteItem> GetKhHt(int productId)
        {
            List<AutoCompleteItem> items = new List<AutoCompleteItem>();


            // productId is an int, so it is concatenated into the condition directly. Each
            // contract's htbh serves as both label and value.
            List<Maticsoft.Model.INJ_NewsInfo> modelList = new Maticsoft.BLL.INJ_NewsInfo().GetPageList(999999999, 1, "NewsID", false, "khid = " + productId + "");
            foreach (Maticsoft.Model.INJ_NewsInfo contract in modelList)
            {
                AutoCompleteItem item = new AutoCompleteItem()
                {
                    id = contract.NewsID,
                    label = contract.htbh,
                    value = contract.htbh
                };
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Both branches parse the same controls. TextBox2 must contain a comma, or reading
        /// thdwxx[1] throws. Only the text between the first and second comma becomes thdwmc, so
        /// "7,A,B" stores "A". Bad date or amount text also throws. Each exception is caught and
        /// shown with its message, and the return skips the redirect, leaving the user on the form.
        /// </summary>
        protected void btnSaveClass_Click(object sender, EventArgs e)
        {
            if (Request["edit"] == "edit")
            {
                try
                {
                    // Reloads the stored record first, so fields that the form does not show keep
                    // their stored values through Update.
                    MC = BC.GetModel(int.Parse(Request["id"]));
                    string[] thdwxx = TextBox2.Text.Split(',');
                    MC.thdw = thdwxx[0];
                    MC.thdwmc = thdwxx[1];
                    MC.rq = Convert.ToDateTime(TextBox1.Text);
                    MC.dcode = TextBox3.Text;
                    MC.fx = DropDownList8.SelectedValue;
                    MC.htcode = TextBox6.Text;
                    MC.jine = double.Parse(TextBox4.Text);
                    MC.xsd = DropDownList4.SelectedValue;
                    MC.gsmc = TextBox5.Text;
                    MC.bs = DropDownList6.SelectedValue;
                    MC.lb = DropDownList7.SelectedValue;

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
                    string[] thdwxx = TextBox2.Text.Split(',');
                    MC.thdw = thdwxx[0];
                    MC.thdwmc = thdwxx[1];
                    MC.rq = Convert.ToDateTime(TextBox1.Text);
                    MC.dcode = TextBox3.Text;
                    MC.fx = DropDownList8.SelectedValue;
                    MC.htcode = TextBox6.Text;
                    MC.jine = double.Parse(TextBox4.Text);
                    MC.xsd = DropDownList4.SelectedValue;
                    MC.gsmc = TextBox5.Text;
                    MC.bs = DropDownList6.SelectedValue;
                    MC.lb = DropDownList7.SelectedValue;
                    // New records start with no audit mark, an empty auditor and isdel=0. The list
                    // page's isdel=0 filter then shows them, and its delete button accepts them.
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
            // Reached only after a successful save, because both catch blocks return.
            Response.Write("<script>window.location='rckjetzlist.aspx';</script>");
        }
    }
}
