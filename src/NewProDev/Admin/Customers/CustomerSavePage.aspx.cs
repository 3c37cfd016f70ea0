/*
 * Creates or edits one customer record from a single Web Forms page. On the first request it puts
 * default numbers in three text boxes and fills four drop-down lists from the region, customer and
 * user lists. When the request carries edit=edit, it also loads the record named by the id query
 * value into the controls. The save button reads the same controls back into a Customer model,
 * then either updates the reloaded record or adds the page's new one. The lists must be filled
 * before edit values are set, because a selection can only land on an item already in a list.
 */
using Maticsoft.Model;
using System;
using Maticsoft.Common;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Maticsoft.NewProDev.Admin.Customers
{
    public class CustomerSavePage : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList DropDownList1;
        protected System.Web.UI.WebControls.DropDownList DropDownList2;
        protected System.Web.UI.WebControls.DropDownList DropDownList3;
        protected System.Web.UI.WebControls.DropDownList DropDownList6;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.TextBox TextBox14;
        protected System.Web.UI.WebControls.DropDownList DropDownList17;
        protected System.Web.UI.WebControls.DropDownList DropDownList16;
        protected System.Web.UI.WebControls.DropDownList DropDownList4;
        protected System.Web.UI.WebControls.TextBox TextBox5;
        protected System.Web.UI.WebControls.TextBox TextBox6;
        protected System.Web.UI.WebControls.TextBox TextBox7;
        protected System.Web.UI.WebControls.TextBox TextBox8;
        protected System.Web.UI.WebControls.TextBox TextBox9;
        protected System.Web.UI.WebControls.TextBox TextBox10;
        protected System.Web.UI.WebControls.TextBox TextBox11;
        protected System.Web.UI.WebControls.TextBox TextBox12;
        protected System.Web.UI.WebControls.TextBox TextBox13;
        protected System.Web.UI.WebControls.DropDownList DropDownList5;
        protected System.Web.UI.WebControls.DropDownList DropDownList7;
        protected System.Web.UI.WebControls.DropDownList DropDownList8;
        protected System.Web.UI.WebControls.DropDownList DropDownList9;
        protected System.Web.UI.WebControls.DropDownList DropDownList10;
        protected System.Web.UI.WebControls.DropDownList DropDownList11;
        protected System.Web.UI.WebControls.DropDownList DropDownList12;
        protected System.Web.UI.WebControls.DropDownList DropDownList13;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.DropDownList DropDownList14;
        protected System.Web.UI.WebControls.DropDownList DropDownList15;
        protected System.Web.UI.WebControls.TextBox TextBox15;
        protected System.Web.UI.WebControls.HiddenField upimg;
        protected System.Web.UI.WebControls.Button btnSaveClass;

        /// <summary>
        /// Model that the edit and insert paths fill. A page object is built for each request, so
        /// on insert this starts as a new, empty Customer.
        /// </summary>
        Maticsoft.Model.Customer MC = new Maticsoft.Model.Customer();
        /// <summary>
        /// Service this page uses to load, add and update customers.
        /// </summary>
        Maticsoft.BLL.CustomerService BC = new Maticsoft.BLL.CustomerService();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Defaults and list items are set only on the first request. Postbacks keep them
            // through view state, so the save handler reads what the user entered, not these
            // defaults.
            if (!IsPostBack)
            {
                TextBox1.Text = "0";
                TextBox5.Text = "0.00";
                TextBox15.Text = "0";
                // The amount box is disabled, so the user cannot change it. Its text on save stays
                // "0.00" for a new record, or the loaded amount when editing, and double.Parse
                // reads that text.
                TextBox5.Enabled = false;
                DropLoadSet1();
                DropLoadSet3();
                DropLoadSet4();
                DropLoadSet5();
                // Only the exact value "edit" switches to edit mode. Request[...] looks in the
                // query string, form, cookies and server variables in turn.
                if (Request["edit"] == "edit")
                {
                    EditBind();
                }
            }
        }

        /// <summary>
        /// 加载要修改的客户
        /// </summary>
        private void EditBind()
        {
            // int.Parse throws when the id query value is missing or not a number, and nothing
            // here catches it. Each stored value is then pushed into its control; for a list that
            // already has items, a value not among them makes the SelectedValue setter throw.
            MC = BC.GetModel(int.Parse(Request.QueryString["id"]));
            DropDownList1.SelectedValue = MC.ssqy;
            DropDownList2.SelectedValue = MC.zt;
            DropDownList3.SelectedValue = MC.jgbqy;
            DropDownList6.SelectedValue = MC.sm;
            TextBox2.Text = MC.khjc;
            DropDownList17.SelectedValue = MC.sjdw;
            DropDownList16.SelectedValue = MC.ssywy;
            DropDownList4.SelectedValue = MC.sxlx;
            // The amount is shown with two decimals, e.g. 1500 becomes "1500.00".
            TextBox5.Text = MC.sxje.ToString("0.00");
            TextBox6.Text = MC.khpy;
            TextBox7.Text = MC.lxdh;
            TextBox8.Text = MC.lxr;
            TextBox9.Text = MC.khh;
            TextBox10.Text = MC.hh;
            TextBox11.Text = MC.khqc;
            TextBox12.Text = MC.dz;
            TextBox13.Text = MC.yb;
            DropDownList5.SelectedValue = MC.khlx;
            DropDownList7.SelectedValue = MC.dwbs;
            DropDownList8.SelectedValue = MC.wlbs;
            DropDownList9.SelectedValue = MC.ysbs;
            DropDownList10.SelectedValue = MC.yfbs;
            DropDownList11.SelectedValue = MC.xxbs;
            DropDownList12.SelectedValue = MC.jxbs;
            DropDownList14.SelectedValue = MC.khxz;
            DropDownList15.SelectedValue = MC.glryfp;
            TextBox15.Text = MC.tcbl.ToString();
            DropDownList13.SelectedValue = MC.lb;
            TextBox1.Text = MC.ts.ToString();
        }

        /// <summary>
        /// 加载经办人
        /// </summary>
        public void DropLoadSet5()
        {
            // Each user's userName is both the shown text and the value, so the saved value is the
            // name.
            DropDownList16.DataTextField = "userName";
            DropDownList16.DataValueField = "userName";
            DropDownList16.DataSource = Getuser();
            DropDownList16.DataBind();
            // The placeholder has an empty value and is appended after DataBind, so it ends up
            // last. Selecting index Count-1 picks it: with 4 users there are 5 items and index 4
            // is selected. Leaving it selected saves an empty string.
            ListItem lit = new ListItem();
            lit.Text = "请选择";
            lit.Value = "";
            DropDownList16.Items.Add(lit);
            DropDownList16.SelectedIndex = (DropDownList16.Items.Count - 1);
        }

        public static List<Maticsoft.Model.Users> Getuser()
        {
            Maticsoft.BLL.Users bll = new Maticsoft.BLL.Users();
            List<Maticsoft.Model.Users> newlist = new List<Maticsoft.Model.Users>();
            // Asks the user service for page 1 with a size argument of 100, ordered by userId,
            // with an empty condition, and copies the result into a new list.
            List<Maticsoft.Model.Users> enlist = bll.GetPageList(100, 1, "userId", true, "");
            foreach (Maticsoft.Model.Users entity in enlist)
            {
                newlist.Add(entity);
            }
            return newlist;
        }

        /// <summary>
        /// 加载所属地区
        /// </summary>
        public void DropLoadSet1()
        {
            // Region names serve as both text and value.
            DropDownList1.DataTextField = "ssdq";
            DropDownList1.DataValueField = "ssdq";
            DropDownList1.DataSource = GetRegions();
            DropDownList1.DataBind();
            ListItem lit = new ListItem();
            lit.Text = "请选择";
            lit.Value = "";
            DropDownList1.Items.Add(lit);
            DropDownList1.SelectedIndex = (DropDownList1.Items.Count - 1);
        }
        /// <summary>
        /// 加载企业名称
        /// </summary>
        public void DropLoadSet3()
        {
            // Binds the same region list as DropDownList1, using each region's qymc property for
            // text and value.
            DropDownList3.DataTextField = "qymc";
            DropDownList3.DataValueField = "qymc";
            DropDownList3.DataSource = GetRegions();
            DropDownList3.DataBind();
            ListItem lit = new ListItem();
            lit.Text = "请选择";
            lit.Value = "";
            DropDownList3.Items.Add(lit);
            DropDownList3.SelectedIndex = (DropDownList3.Items.Count - 1);
        }
        /// <summary>
        /// 加载上级单位
        /// </summary>
        public void DropLoadSet4()
        {
            // Lists customers by their khjc value, so the chosen parent is stored as that text.
            DropDownList17.DataTextField = "khjc";
            DropDownList17.DataValueField = "khjc";
            DropDownList17.DataSource = GetCustomerNames();
            DropDownList17.DataBind();
            ListItem lit = new ListItem();
            lit.Text = "请选择";
            lit.Value = "";
            DropDownList17.Items.Add(lit);
            DropDownList17.SelectedIndex = (DropDownList17.Items.Count - 1);
        }

        public static List<Maticsoft.Model.Region> GetRegions()
        {
            Maticsoft.BLL.RegionService bll = new Maticsoft.BLL.RegionService();
            List<Maticsoft.Model.Region> newlist = new List<Maticsoft.Model.Region>();
            // Same paging call as Getuser, ordered by id.
            List<Maticsoft.Model.Region> enlist = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.Region entity in enlist)
            {
                newlist.Add(entity);
            }
            return newlist;
        }

        public static List<Maticsoft.Model.Customer> GetCustomerNames()
        {
            Maticsoft.BLL.CustomerService bll = new Maticsoft.BLL.CustomerService();
            List<Maticsoft.Model.Customer> newlist = new List<Maticsoft.Model.Customer>();
            // Customers come through a separate service instance rather than the page's BC, using
            // the same paging call.
            List<Maticsoft.Model.Customer> enlist = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.Customer entity in enlist)
            {
                newlist.Add(entity);
            }
            return newlist;
        }

        protected void btnSaveClass_Click(object sender, EventArgs e)
        {
            // Same edit switch as on load, so the save path follows the URL rather than any page
            // field.
            string edit = Request["edit"];
            if (edit == "edit")
            {
                try
                {
                    // The record is read again from storage, so properties the form does not set,
                    // such as upimg and sxtype, keep their stored values when Update writes it
                    // back.
                    MC = BC.GetModel(int.Parse(Request.QueryString["id"]));
                    MC.ssqy = DropDownList1.SelectedValue;
                    MC.zt = DropDownList2.SelectedValue;
                    MC.jgbqy = DropDownList3.SelectedValue;
                    MC.sm = DropDownList6.SelectedValue;
                    MC.khjc = TextBox2.Text;
                    MC.sjdw = DropDownList17.SelectedValue;
                    MC.ssywy = DropDownList16.SelectedValue;
                    MC.sxlx = DropDownList4.SelectedValue;
                    // double.Parse and the integer conversion below throw on empty or non-numeric
                    // text. The catch then passes the message to MessageBox.Show and nothing is
                    // saved.
                    MC.sxje = double.Parse(TextBox5.Text);
                    MC.khpy = TextBox6.Text;
                    MC.lxdh= TextBox7.Text;
                    MC.lxr = TextBox8.Text;
                    MC.khh = TextBox9.Text;
                    MC.hh = TextBox10.Text;
                    MC.khqc = TextBox11.Text;
                    MC.dz= TextBox12.Text;
                    MC.yb = TextBox13.Text;
                    MC.khlx = DropDownList5.SelectedValue;
                    MC.dwbs = DropDownList7.SelectedValue;
                    MC.wlbs = DropDownList8.SelectedValue;
                    MC.ysbs = DropDownList9.SelectedValue;
                    MC.yfbs = DropDownList10.SelectedValue;
                    MC.xxbs = DropDownList11.SelectedValue;
                    MC.jxbs = DropDownList12.SelectedValue;
                    MC.khxz = DropDownList14.SelectedValue;
                    MC.glryfp = DropDownList15.SelectedValue;
                    MC.tcbl= double.Parse(TextBox15.Text);

                    MC.lb = DropDownList13.SelectedValue;
                    MC.ts = Convert.ToInt32(TextBox1.Text);
                    // isdel is set back to 0 on every save.
                    MC.isdel = 0;
                    BC.Update(MC);
                    MessageBox.Show("修改成功！");
                    // The redirect to the list page is written into the response as a script,
                    // after the message call.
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
                    // MC here is the field's new Customer, so any property not set below keeps its
                    // model default.
                    MC.ssqy = DropDownList1.SelectedValue;
                    MC.zt = DropDownList2.SelectedValue;
                    MC.jgbqy = DropDownList3.SelectedValue;
                    MC.sm = DropDownList6.SelectedValue;
                    MC.khjc = TextBox2.Text;
                    MC.sjdw = DropDownList17.SelectedValue;
                    MC.ssywy = DropDownList16.SelectedValue;
                    MC.sxlx = DropDownList4.SelectedValue;
                    MC.sxje = double.Parse(TextBox5.Text);
                    MC.khpy = TextBox6.Text;
                    MC.lxdh = TextBox7.Text;
                    MC.lxr = TextBox8.Text;
                    MC.khh = TextBox9.Text;
                    MC.hh = TextBox10.Text;
                    MC.khqc = TextBox11.Text;
                    MC.dz = TextBox12.Text;
                    MC.yb = TextBox13.Text;
                    MC.khlx = DropDownList5.SelectedValue;
                    MC.dwbs = DropDownList7.SelectedValue;
                    MC.wlbs = DropDownList8.SelectedValue;
                    MC.ysbs = DropDownList9.SelectedValue;
                    MC.yfbs = DropDownList10.SelectedValue;
                    MC.xxbs = DropDownList11.SelectedValue;
                    MC.jxbs = DropDownList12.SelectedValue;
                    MC.khxz = DropDownList14.SelectedValue;
                    MC.glryfp = DropDownList15.SelectedValue;
                    MC.tcbl = double.Parse(TextBox15.Text);
                    MC.lb = DropDownList13.SelectedValue;
                    MC.ts = Convert.ToInt32(TextBox1.Text);
                    // Only the insert path takes the image value from the hidden field and sets
                    // sxtype to "0".
                    MC.upimg = upimg.Value;
                    MC.sxtype = "0";
                    MC.isdel = 0;
                    // No redirect follows an add, so the page returns with the entered values
                    // still in the controls.
                    BC.Add(MC);

                    MessageBox.Show("保存成功");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("操作失败！" + ex.Message);

                }
            }
        }
    }
}
