/*
 * Creates or edits one customer. Page_Load fills the region and user dropdowns, then, when
 * edit=edit and an id are present, copies the stored record into the form and keeps the original
 * khjc in TextBox14. Saving updates the record or adds a new one, and refuses any khjc that
 * another record already uses. When an edit changes khjc, the new name is written to related
 * records through their UpdateByThdw or UpdateByKhdw methods, keyed by the customer id. Two static
 * web methods return autocomplete suggestions and a pinyin-initials abbreviation to the page's
 * script.
 */
using System;
using Maticsoft.Common;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Web.Script.Services;
using Pinyin4net;
using Pinyin4net.Format;

namespace Maticsoft.NewProDev.Admin.Customers
{
    public class khgledit : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected DropDownList DropDownList1;
        protected DropDownList DropDownList2;
        protected DropDownList DropDownList3;
        protected DropDownList DropDownList6;
        protected TextBox TextBox2;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox TextBox14;
        protected TextBox TextBox16;
        protected DropDownList DropDownList16;
        protected DropDownList DropDownList4;
        protected TextBox TextBox5;
        protected TextBox TextBox6;
        protected TextBox TextBox7;
        protected TextBox TextBox8;
        protected TextBox TextBox9;
        protected TextBox TextBox10;
        protected TextBox TextBox11;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox TextBox12;
        protected TextBox TextBox13;
        protected DropDownList DropDownList5;
        protected DropDownList DropDownList7;
        protected DropDownList DropDownList8;
        protected DropDownList DropDownList9;
        protected DropDownList DropDownList10;
        protected DropDownList DropDownList11;
        protected DropDownList DropDownList12;
        protected DropDownList DropDownList13;
        protected TextBox TextBox1;
        protected DropDownList DropDownList14;
        protected DropDownList DropDownList15;
        protected TextBox TextBox15;
        protected HiddenField upimg;
        protected Button btnSaveClass;

        Maticsoft.Model.Customer MC = new Maticsoft.Model.Customer();
        /// <summary>
        /// These model and BLL pairs serve only the rename cascade in btnSaveClass_Click. Each
        /// model carries just an id value and a new name for one related update.
        /// </summary>
        Maticsoft.Model.ckb CKBMC = new Maticsoft.Model.ckb();
        Maticsoft.Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();
        Maticsoft.Model.Purchase JHBMC = new Maticsoft.Model.Purchase();
        Maticsoft.Model.PurchaseDetail JHMC = new Maticsoft.Model.PurchaseDetail();
        Maticsoft.Model.Order DDBMC = new Maticsoft.Model.Order();
        Maticsoft.Model.OrderItem DDMC = new Maticsoft.Model.OrderItem();
        Maticsoft.Model.DeliveryDetail DDFHMC = new Maticsoft.Model.DeliveryDetail();
        Maticsoft.Model.TransferItem ZKMC = new Maticsoft.Model.TransferItem();
        Maticsoft.Model.xsskb XSSKMC = new Maticsoft.Model.xsskb();
        Maticsoft.Model.rckjetz RCMC = new Maticsoft.Model.rckjetz();
        Maticsoft.Model.Payment JHFKMC = new Maticsoft.Model.Payment();
        Maticsoft.BLL.CustomerService BC = new Maticsoft.BLL.CustomerService();
        Maticsoft.BLL.ckb CKBBC = new Maticsoft.BLL.ckb();
        Maticsoft.BLL.CheckoutBll CKBC = new Maticsoft.BLL.CheckoutBll();
        Maticsoft.BLL.Purchase JHBBC = new Maticsoft.BLL.Purchase();
        Maticsoft.BLL.PurchaseDetailService JHBC = new Maticsoft.BLL.PurchaseDetailService();
        Maticsoft.BLL.Order DDBBC = new Maticsoft.BLL.Order();
        Maticsoft.BLL.OrderItemService DDBC = new Maticsoft.BLL.OrderItemService();
        Maticsoft.BLL.DeliveryDetail DDFHBC = new Maticsoft.BLL.DeliveryDetail();
        Maticsoft.BLL.TransferItemService ZKBC = new Maticsoft.BLL.TransferItemService();
        Maticsoft.BLL.xsskb XSSKBC = new Maticsoft.BLL.xsskb();
        Maticsoft.BLL.rckjetz RCBC = new Maticsoft.BLL.rckjetz();
        Maticsoft.BLL.PaymentService JHFKBC = new Maticsoft.BLL.PaymentService();
        /// <summary>
        /// Public so the page markup can output it. It holds the stored upimg only after EditBind
        /// runs, and is empty otherwise.
        /// </summary>
        public string imgstr = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                // Defaults for a new customer: ts is 0, sxje is 0.00 and tcbl is 0.
                TextBox1.Text = "0";
                TextBox5.Text = "0.00";
                TextBox15.Text = "0";
                // sxje is shown read-only on this page, yet save still parses it back from this
                // box.
                TextBox5.Enabled = false;
                // The dropdowns are bound before EditBind so that SelectedValue can match items
                // that exist.
                DropLoadSet1();
                DropLoadSet3();
                DropLoadSet5();
                if (Request.Params["edit"] == "edit")
                {
                    EditBind();
                }
            }

        }

        private void EditBind()
        {
            // int.Parse throws when id is missing or not a number, and Page_Load has no catch
            // around this call.
            MC = BC.GetModel(int.Parse(Request.QueryString["id"]));

            this.DropDownList1.SelectedValue = MC.ssqy;
            this.DropDownList2.SelectedValue = MC.zt;
            this.DropDownList3.SelectedValue = MC.jgbqy;
            this.DropDownList6.SelectedValue = MC.sm;
            this.TextBox2.Text = MC.khjc;
            // TextBox14 keeps the khjc as loaded, so save can tell whether the user changed it.
            this.TextBox14.Text = MC.khjc;
            this.TextBox16.Text = MC.sjdw;
            this.DropDownList16.SelectedValue = MC.ssywy;
            this.DropDownList4.SelectedValue = MC.sxlx;
            this.TextBox5.Text = MC.sxje.ToString("0.00");
            this.TextBox6.Text = MC.khpy;
            this.TextBox7.Text = MC.lxdh;
            this.TextBox8.Text = MC.lxr;
            this.TextBox9.Text = MC.khh;
            this.TextBox10.Text = MC.hh;
            this.TextBox11.Text = MC.khqc;
            this.TextBox12.Text = MC.dz;
            this.TextBox13.Text = MC.yb;
            imgstr = MC.upimg;
            this.DropDownList5.SelectedValue = MC.khlx;
            this.DropDownList7.SelectedValue = MC.dwbs;
            this.DropDownList8.SelectedValue = MC.wlbs;
            this.DropDownList9.SelectedValue = MC.ysbs;
            this.DropDownList10.SelectedValue = MC.yfbs;
            this.DropDownList11.SelectedValue = MC.xxbs;
            this.DropDownList12.SelectedValue = MC.jxbs;
            this.DropDownList13.SelectedValue = MC.lb;
            this.TextBox1.Text = MC.ts.ToString();
            this.DropDownList14.SelectedValue = MC.khxz;
            this.DropDownList15.SelectedValue = MC.glryfp;
            this.TextBox15.Text = MC.tcbl.ToString();
        }

        /// <summary>
        /// Binds up to 100 users with userName as both text and value. It then appends a
        /// blank-valued item and selects it, so a new customer's ssywy stays empty unless the user
        /// picks someone.
        /// </summary>
        public void DropLoadSet5()
        {
            this.DropDownList16.DataTextField = "userName";
            this.DropDownList16.DataValueField = "userName";
            this.DropDownList16.DataSource = Getuser();
            this.DropDownList16.DataBind();
            ListItem lit1 = new ListItem();
            lit1.Text = "请选择";
            lit1.Value = "";
            this.DropDownList16.Items.Add(lit1);
            this.DropDownList16.SelectedIndex = this.DropDownList16.Items.Count - 1;
        }

        /// <summary>
        /// Copies the first page of up to 100 users, ordered by userId, into a new list.
        /// </summary>
        public static List<Maticsoft.Model.Users> Getuser()
        {
            Maticsoft.BLL.Users mybll = new Maticsoft.BLL.Users();
            List<Maticsoft.Model.Users> list = new List<Maticsoft.Model.Users>();
            List<Maticsoft.Model.Users> modelList = mybll.GetPageList(100, 1, "userId", true, "");
            foreach (Maticsoft.Model.Users model in modelList)
            {
                list.Add(model);
            }
            return list;
        }
        /// <summary>
        /// DropDownList1 and DropDownList3 share the same region list but bind different columns:
        /// ssdq here and qymc below.
        /// </summary>
        public void DropLoadSet1()
        {
            this.DropDownList1.DataTextField = "ssdq";
            this.DropDownList1.DataValueField = "ssdq";
            this.DropDownList1.DataSource = GetRegions();
            this.DropDownList1.DataBind();
            ListItem lit1 = new ListItem();
            lit1.Text = "请选择";
            lit1.Value = "";
            this.DropDownList1.Items.Add(lit1);
            this.DropDownList1.SelectedIndex = this.DropDownList1.Items.Count - 1;
        }

        public void DropLoadSet3()
        {
            this.DropDownList3.DataTextField = "qymc";
            this.DropDownList3.DataValueField = "qymc";
            this.DropDownList3.DataSource = GetRegions();
            this.DropDownList3.DataBind();
            ListItem lit1 = new ListItem();
            lit1.Text = "请选择";
            lit1.Value = "";
            this.DropDownList3.Items.Add(lit1);
            this.DropDownList3.SelectedIndex = this.DropDownList3.Items.Count - 1;
        }

        /// <summary>
        /// With edit=edit, updates the record named by id. Otherwise it adds a new record. Both
        /// paths reject a khjc already in use and show an error message instead of throwing when
        /// parsing or saving fails.
        /// </summary>
        protected void btnSaveClass_Click(object sender, EventArgs e)
        {
            string edit = Request["edit"];
            if (edit == "edit")
            {
                try
                {
                    // Fetching the stored record first keeps fields the form does not set, such as
                    // sxtype, at their current values.
                    MC = BC.GetModel(int.Parse(Request.QueryString["id"]));
                    
                    MC.ssqy = this.DropDownList1.SelectedValue;
                    MC.zt = this.DropDownList2.SelectedValue;
                    MC.jgbqy = this.DropDownList3.SelectedValue;
                    MC.sm = this.DropDownList6.SelectedValue;
                    MC.khjc = this.TextBox2.Text;
                    MC.sjdw = this.TextBox16.Text;
                    MC.ssywy = this.DropDownList16.SelectedValue;
                    MC.sxlx = this.DropDownList4.SelectedValue;
                    MC.sxje = double.Parse(this.TextBox5.Text);
                    MC.khpy = this.TextBox6.Text;
                    MC.lxdh = this.TextBox7.Text;
                    MC.lxr = this.TextBox8.Text;
                    MC.khh = this.TextBox9.Text;
                    MC.hh = this.TextBox10.Text;
                    MC.khqc = this.TextBox11.Text;
                    MC.dz = this.TextBox12.Text;
                    MC.yb = this.TextBox13.Text;
                    MC.khlx = this.DropDownList5.SelectedValue;
                    MC.dwbs = this.DropDownList7.SelectedValue;
                    MC.wlbs = this.DropDownList8.SelectedValue;
                    MC.ysbs = this.DropDownList9.SelectedValue;
                    MC.yfbs = this.DropDownList10.SelectedValue;
                    MC.xxbs = this.DropDownList11.SelectedValue;
                    MC.jxbs = this.DropDownList12.SelectedValue;
                    MC.khxz = this.DropDownList14.SelectedValue;
                    MC.glryfp = this.DropDownList15.SelectedValue;
                    MC.tcbl = double.Parse(this.TextBox15.Text);
                    MC.lb = this.DropDownList13.SelectedValue;
                    // Non-numeric text in TextBox5, TextBox15 or TextBox1 throws here, before
                    // anything is saved.
                    MC.ts = Convert.ToInt32(this.TextBox1.Text);

                    MC.isdel = 0;
                    // An empty hidden field keeps the stored image. Otherwise commas are removed,
                    // so "a.jpg," becomes "a.jpg".
                    if (!string.IsNullOrEmpty(upimg.Value))
                    {
                        MC.upimg = upimg.Value.Replace(",", "");
                    }
                    // Only the new text is trimmed. For example, "ABC " against a stored "ABC"
                    // counts as unchanged, skips the uniqueness check and the cascade, and saves
                    // "ABC " as khjc.
                    if(this.TextBox2.Text.Trim().Equals(this.TextBox14.Text))
                    {
                        BC.Update(MC);
                        MessageBox.Show("修改成功！");
                    }
                    else
                    {
                        // A changed khjc must not match any existing record. Because the check
                        // uses the new text, an exact match can only be another customer's.
                        if (BC.GetCount("khjc='" + this.TextBox2.Text.Replace("'", "''")  + "'") > 0)
                        {
                            MessageBox.Show("客户简称已存在！");
                            return;
                        }
                        else
                        {
                            // The customer is saved first, then each related update writes the new
                            // name under this customer's id string. If one of them throws, the
                            // updates already made stay saved and the catch shows the error.
                            BC.Update(MC);
                            CKBMC.thdw = Request["id"];
                            CKBMC.thdwmc = this.TextBox2.Text;
                            CKBBC.UpdateByThdw(CKBMC);

                            CKMC.thdw = Request["id"];
                            CKMC.thdwmc = this.TextBox2.Text;
                            CKBC.UpdateByThdw(CKMC);

                            //进货
                            JHBMC.jhdw = Request["id"];
                            JHBMC.jhdwmc = this.TextBox2.Text;
                            JHBBC.UpdateByThdw(JHBMC);

                            JHMC.jhdw = Request["id"];
                            JHMC.jhdwmc = this.TextBox2.Text;
                            JHBC.UpdateByThdw(JHMC);

                            //销售
                            DDBMC.thdw = Request["id"];
                            DDBMC.thdwmc = this.TextBox2.Text;
                            DDBBC.UpdateByThdw(DDBMC);

                            DDMC.thdw = Request["id"];
                            DDMC.thdwmc = this.TextBox2.Text;
                            DDBC.UpdateByThdw(DDMC);

                            //销售收款
                            XSSKMC.khdw = Request["id"];
                            XSSKMC.khdwmc = this.TextBox2.Text;
                            XSSKBC.UpdateByKhdw(XSSKMC);

                            //应收让差
                            RCMC.thdw = Request["id"];
                            RCMC.thdwmc = this.TextBox2.Text;
                            RCBC.UpdateByThdw(RCMC);

                            //进货付款
                            JHFKMC.thdw = Request["id"];
                            JHFKMC.thdwmc = this.TextBox2.Text;
                            JHFKBC.UpdateByThdw(JHFKMC);

                            MessageBox.Show("修改成功！");
                        }
                    }
                    // Reached after either successful update path. The duplicate-name path returns
                    // before this, so the user stays on the form.
                    Response.Write("<script>window.location='khgllist.aspx';</script>");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("操作失败！" + ex.Message);
                }
            }
            else
            {
                try
                {
                    // New record: the same form-to-field mapping as the edit path, applied to the
                    // empty model created with the page.
                    MC.ssqy = this.DropDownList1.SelectedValue;
                    MC.zt = this.DropDownList2.SelectedValue;
                    MC.jgbqy = this.DropDownList3.SelectedValue;
                    MC.sm = this.DropDownList6.SelectedValue;
                    MC.khjc = this.TextBox2.Text;
                    MC.sjdw = this.TextBox16.Text;
                    MC.ssywy = this.DropDownList16.SelectedValue;
                    MC.sxlx = this.DropDownList4.SelectedValue;
                    MC.sxje = double.Parse(this.TextBox5.Text);
                    MC.khpy = this.TextBox6.Text;
                    MC.lxdh = this.TextBox7.Text;
                    MC.lxr = this.TextBox8.Text;
                    MC.khh = this.TextBox9.Text;
                    MC.hh = this.TextBox10.Text;
                    MC.khqc = this.TextBox11.Text;
                    MC.dz = this.TextBox12.Text;
                    MC.yb = this.TextBox13.Text;
                    MC.khlx = this.DropDownList5.SelectedValue;
                    MC.dwbs = this.DropDownList7.SelectedValue;
                    MC.wlbs = this.DropDownList8.SelectedValue;
                    MC.ysbs = this.DropDownList9.SelectedValue;
                    MC.yfbs = this.DropDownList10.SelectedValue;
                    MC.xxbs = this.DropDownList11.SelectedValue;
                    MC.jxbs = this.DropDownList12.SelectedValue;
                    MC.khxz = this.DropDownList14.SelectedValue;
                    MC.glryfp = this.DropDownList15.SelectedValue;
                    MC.tcbl = double.Parse(this.TextBox15.Text);
                    MC.lb = this.DropDownList13.SelectedValue;
                    MC.ts = Convert.ToInt32(this.TextBox1.Text);


                    // Unlike the edit path, upimg is always assigned here, with commas removed.
                    MC.upimg = upimg.Value.Replace(",", "");
                    // New customers start with sxtype "0", which CustomerCreditEditPage can later
                    // change.
                    MC.sxtype = "0";
                    MC.isdel = 0;
                    // The duplicate check uses the untrimmed text. Any existing record with the
                    // same khjc, deleted or not, blocks the add.
                    if (BC.GetCount("khjc='" + this.TextBox2.Text.Replace("'", "''")  + "'") > 0)
                    {
                        MessageBox.Show("客户简称已经存在！");
                        return;
                    }
                    else
                    {
                        BC.Add(MC);

                        MessageBox.Show("保存成功！");
                        
                        
                    }
                    Response.Write("<script>window.location='khgllist.aspx';</script>");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("操作失败！" + ex.Message);
                }

            }
        }

        /// <summary>
        /// Page method called from script with a JSON response. It returns customers whose khjc or
        /// khpy contains prefix, up to 500000 rows ordered by ID, with khjc as both label and
        /// value.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<AutoCompleteItem> GetCustomerSuggestions(string prefix)
        {
            List<AutoCompleteItem> list = new List<AutoCompleteItem>();
            Maticsoft.BLL.CustomerService bll = new Maticsoft.BLL.CustomerService();
            // A null prefix becomes "", which turns both conditions into like '%%' and so matches
            // every record with non-null khjc or khpy.
            string keyword = (prefix ?? "").Replace("'", "''");
            List<Maticsoft.Model.Customer> customers = bll.GetPageList(500000, 1, "ID", false, "khjc like '%" + keyword + "%' or khpy like '%" + keyword + "%'");
            foreach (Maticsoft.Model.Customer customer in customers)
            {
                list.Add(new AutoCompleteItem
                {
                    id = customer.id,
                    label = customer.khjc,
                    value = customer.khjc
                });
            }
            return list;
        }


        /// <summary>
        /// Builds an abbreviation, one character per letter. Each non-ASCII character contributes
        /// the first letter of its first uppercase pinyin reading. ASCII letters are uppercased,
        /// and ASCII digits, spaces and punctuation are dropped. For example, "ab-1" gives "AB".
        /// Any exception comes back as a string starting with "Error: " rather than being thrown.
        /// </summary>
        [WebMethod]
        public static string GetAbbreviation(string productName)
        {
            if (string.IsNullOrEmpty(productName))
                return "";

            try
            {
                string result = "";
                foreach (char c in productName)
                {
                    // Codes above 127 are outside ASCII and may be Han characters.
                    if (c > 127)
                    {
                        string[] pinyins = GetPinyin(c);
                        if (pinyins != null && pinyins.Length > 0)
                        {
                            // For characters with several readings, only the first returned
                            // reading is used.
                            result += pinyins[0][0].ToString();
                        }
                        else
                        {
                            // Non-ASCII characters without a pinyin reading, such as accented
                            // Latin letters, are kept unchanged.
                            result += c.ToString();
                        }
                    }
                    else
                    {
                        if (char.IsLetter(c))
                            result += char.ToUpper(c).ToString();
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }
        }

        /// <summary>
        /// Asks for uppercase readings without tone marks, so each reading starts with a capital
        /// letter. A library exception is turned into null, which the caller treats the same as an
        /// empty result.
        /// </summary>
        private static string[] GetPinyin(char c)
        {
            HanyuPinyinOutputFormat format = new HanyuPinyinOutputFormat();
            format.CaseType = HanyuPinyinCaseType.UPPERCASE;
            format.ToneType = HanyuPinyinToneType.WITHOUT_TONE;

            try
            {
                return PinyinHelper.ToHanyuPinyinStringArray(c, format);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Only the first 100 regions, ordered by id ascending, are returned, so any regions beyond
        /// that never reach the two region dropdowns.
        /// </summary>
        public static List<Maticsoft.Model.Region> GetRegions()
        {
            Maticsoft.BLL.RegionService mybll = new Maticsoft.BLL.RegionService();
            List<Maticsoft.Model.Region> list = new List<Maticsoft.Model.Region>();
            List<Maticsoft.Model.Region> modelList = mybll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.Region model in modelList)
            {
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// Same pattern as GetRegions: the first 100 customers, ordered by id ascending.
        /// </summary>
        public static List<Maticsoft.Model.Customer> GetCustomers()
        {
            Maticsoft.BLL.CustomerService mybll = new Maticsoft.BLL.CustomerService();
            List<Maticsoft.Model.Customer> list = new List<Maticsoft.Model.Customer>();
            List<Maticsoft.Model.Customer> modelList = mybll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.Customer model in modelList)
            {
                list.Add(model);
            }
            return list;
        }
    }
}
