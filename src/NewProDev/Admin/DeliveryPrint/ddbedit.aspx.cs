/*
 * Backs an order entry and edit page. On first load it fills the header drop-downs from lookup
 * services, then either shows draft lines for a new order or loads an existing order and its live
 * lines into the form. Static page methods return JSON for the browser: customer, contract and
 * product suggestions, a product's details with a resolved unit price, and the save call.
 * SaveProducts receives every grid row; each row past the first carries the '@'-joined header
 * values. On edit it updates the order and its lines, then recomputes the header totals from the
 * lines still marked isdel=0.
 */
using Maticsoft.BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Maticsoft.Model;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services;
using Newtonsoft.Json;
 
namespace Maticsoft.NewProDev.Admin.DeliveryPrint
{
    /// <summary>
    /// Code-behind for the order form; controls are declared below and state that must survive
    /// postbacks is kept in ViewState through TiaoJian.
    /// </summary>
    public class ddbedit : System.Web.UI.Page
    {

        Maticsoft.Model.Product PMMC = new Maticsoft.Model.Product();
        /// <summary>
        /// Replaced by the loaded order in MyDataBind2, so its header values are only meaningful
        /// after the edit branch of Page_Load has run.
        /// </summary>
        Maticsoft.Model.Order MC = new Maticsoft.Model.Order();
        Maticsoft.Model.OrderItemDraft LSMC= new Maticsoft.Model.OrderItemDraft();
        Maticsoft.Model.OrderItem MXMC = new Maticsoft.Model.OrderItem();
        Maticsoft.Model.INJ_NewsInfo HTMC = new Maticsoft.Model.INJ_NewsInfo();
        Maticsoft.BLL.ProductService PMBC = new Maticsoft.BLL.ProductService();
        Maticsoft.BLL.Order BC = new Maticsoft.BLL.Order();
        /// <summary>
        /// Used both to clean the incoming query-string filter (SafeWhere) and to page the draft
        /// line list in MyDataBind.
        /// </summary>
        Maticsoft.BLL.ddbmxls LSBC = new Maticsoft.BLL.ddbmxls();
        Maticsoft.BLL.OrderItemService MXBC = new Maticsoft.BLL.OrderItemService();
        Maticsoft.BLL.INJ_NewsInfo HTBC = new Maticsoft.BLL.INJ_NewsInfo();

        /// <summary>
        /// Set to "none" only when the loaded order has shsign equal to 1; otherwise it keeps its
        /// default null.
        /// </summary>
        public string displaystr;
        /// <summary>
        /// Filter text kept in ViewState so it survives postbacks; the getter returns an empty
        /// string until a value has been stored.
        /// </summary>
        public string TiaoJian
        {
            get
            {
                if (ViewState["UseThingsTiaoJian"] == null) return ("");
                else return (ViewState["UseThingsTiaoJian"].ToString());
            }
            set
            {
                ViewState["UseThingsTiaoJian"] = value;
            }
        }
        /// <summary>
        /// Set only in the edit branch of the first load; as an instance field it is not carried
        /// across postbacks, unlike pid.Text.
        /// </summary>
        public string id;

        /// <summary>
        /// The ASP.NET page parser binds these fields to the markup controls whose IDs match, so
        /// renaming one here requires renaming it in the markup as well.
        /// </summary>
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox TextBox1;
        protected TextBox TextBox16;
        protected TextBox pid;
        protected TextBox TextBox2;
        protected DropDownList DropDownList2;
        protected TextBox TextBox17;
        protected DropDownList DropDownList4;
        protected DropDownList DropDownList12;
        protected TextBox TextBox3;
        protected DropDownList DropDownList5;
        protected DropDownList DropDownList6;
        protected DropDownList DropDownList7;
        protected TextBox TextBox4;
        protected TextBox TextBox5;
        protected DropDownList DropDownList8;
        protected DropDownList DropDownList9;
        protected DropDownList DropDownList14;
        protected DropDownList DropDownList10;
        protected TextBox TextBox7;
        protected TextBox TextBox8;
        protected DropDownList DropDownList11;
        protected TextBox TextBox9;
        protected TextBox TextBox10;
        protected DropDownList DropDownList1;
        protected TextBox TextBox12;
        protected TextBox TextBox13;
        protected TextBox TextBox14;
        protected TextBox TextBox15;
        protected DropDownList DropDownList13;
        protected TextBox TextBox18;
        protected TextBox TextBox19;
        protected GridView GridView1;
        protected Label QuantityTotalLabel;
        protected Label WeightTotalLabel;
        protected Label AmountTotalLabel;

        /// <summary>
        /// All setup runs only on the first GET; on postback the controls keep their view state and
        /// nothing is reloaded.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                TiaoJian = "";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    // The decoded query value is passed through SafeWhere, together with the
                    // current (empty) filter, before it is stored as the draft-list filter.
                    TiaoJian = LSBC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);

                }
                // Document number is "HC-" followed by an 18-digit timestamp (year through
                // ten-thousandths of a second), so two loads in the same tenth of a millisecond
                // would share a number.
                TextBox14.Text = "HC-" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
                TextBox12.Text = "示例公司";
                TextBox1.Text = DateTime.Now.ToString();
                TextBox5.Text = DateTime.Now.ToString() ;
                // Requires a logged-in session; if Session["username"] is missing, ToString throws
                // a NullReferenceException and the page fails.
                TextBox13.Text = Session["username"].ToString();
                // Marks the form mode; it is switched to "edit" below when the request asks for
                // editing.
                TextBox16.Text = "newss";
                // The drop-downs must be filled before MyDataBind2 runs, because assigning
                // SelectedValue to a value missing from a populated DropDownList throws
                // ArgumentOutOfRangeException.
                DropLoadSet2();
                DropLoadSet3();
                DropLoadSet4();
                DropLoadSet5();
                DropLoadSet6();
                DropLoadSet7();
                DropLoadSet8();
                if (Request["edit"] == "edit")
                {
                    TextBox16.Text = "edit";
                    pid.Text = Request["id"];
                    id = Request["id"];
                    MyDataBind2(1);
                    // Sales unit and warehouse cannot be changed once an order exists.
                    DropDownList4.Enabled = false;
                    DropDownList2.Enabled = false;
                }
                else
                {
                    MyDataBind(1);
                }
                // These three fields are read-only in both modes; their values come from the
                // defaults above or from the loaded order.
                TextBox12.Enabled = false;
                TextBox14.Enabled = false;
                TextBox13.Enabled = false;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null passes through unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region  数据绑定集合
        /// <summary>
        /// Binds page pidx of draft lines, 20 per page, filtered by TiaoJian and sorted on id with
        /// the flag false.
        /// </summary>
        public void MyDataBind(int pidx)
        {


            List<Maticsoft.Model.OrderItemDraft> LS = LSBC.GetPageList(20, pidx, "id", false, TiaoJian);
            GridView1.DataSource = LS;
            GridView1.DataBind();

        }
        /// <summary>
        /// Reads the order id straight from the query string; int.Parse throws if id is missing or
        /// not numeric.
        /// </summary>
        public void MyDataBind2(int pidx)
        {
            MC = BC.GetModel(int.Parse(Request.QueryString["id"].ToString()));
            TextBox1.Text = MC.kpdate.ToString();
            // Rebuilds the "code,name" pair that the customer autocomplete produces and that
            // SaveProducts later splits on the comma.
            TextBox2.Text = MC.thdw + "," + MC.thdwmc;
            DropDownList2.SelectedValue = MC.thd;
            TextBox17.Text = MC.htcode;
            DropDownList4.SelectedValue = MC.xsd;
            DropDownList12.SelectedValue = MC.jbr;
            TextBox3.Text = MC.ycode;
            DropDownList5.SelectedValue =MC.bs;
            DropDownList6.SelectedValue =MC.kpzl;
            DropDownList7.SelectedValue =MC.fkfs;
            TextBox4.Text =MC.pcode;
            TextBox5.Text =MC.thcode.ToString();
            DropDownList8.SelectedValue =MC.qqbm;
           DropDownList9.SelectedValue =MC.jhhsm;
            DropDownList14.SelectedValue = MC.fhry;
            DropDownList10.SelectedValue =MC.jgbcode;
            TextBox7.Text =MC.yunscode;
            TextBox8.Text =MC.shouhr;
            DropDownList11.SelectedValue =MC.tihfs;
            TextBox9.Text =MC.shadd;
            TextBox10.Text =MC.xmname;
            DropDownList1.SelectedValue =MC.jiagsm;
            TextBox12.Text =MC.ssgs;
            TextBox13.Text =MC.caozr;
            TextBox14.Text = MC.ddcode;
            TextBox15.Text =MC.bz;
            DropDownList13.SelectedValue = MC.flbz;
            TextBox18.Text = MC.yunsjskh;
            TextBox19.Text = MC.zbsdy;
            // Only shsign equal to 1 changes displaystr; any other value leaves it unset.
            if (MC.shsign==1)
            {
                displaystr = "none";
            }
            QuantityTotalLabel.Text = MC.shul.ToString();
            AmountTotalLabel.Text = MC.jine.ToString();
            WeightTotalLabel.Text = MC.sjdw.ToString();

            // Replaces the stored filter with this order's undeleted lines; because TiaoJian lives
            // in ViewState, later binds on postback see the same filter.
            TiaoJian = "ddcode = '" + EscapeSql(MC.ddcode) + "' and isdel=0";
            // Up to 100 lines per page are shown for an existing order, against 20 draft lines in
            // MyDataBind.
            List<Maticsoft.Model.OrderItem> LS = MXBC.GetPageList(100, pidx, "id", false, TiaoJian);
            GridView1.DataSource = LS;
            GridView1.DataBind();

        }
        /// <summary>
        /// Binds warehouses with kfmc as text and id as value, then appends an empty-valued
        /// placeholder last and selects it; with 3 warehouses there are 4 items and index 3 is
        /// selected.
        /// </summary>
        public void DropLoadSet2()
        {
            DropDownList2.DataTextField = "kfmc";
            DropDownList2.DataValueField = "id";
            DropDownList2.DataSource = GetWarehouses();
            DropDownList2.DataBind();
            System.Web.UI.WebControls.ListItem dropItem = new System.Web.UI.WebControls.ListItem();
            dropItem.Text = "请选择";
            dropItem.Value = "";
            DropDownList2.Items.Add(dropItem);
            DropDownList2.SelectedIndex = DropDownList2.Items.Count - 1;
        }

        /// <summary>
        /// Same pattern as the warehouse list, using sales units (xsbm text, id value).
        /// </summary>
        public void DropLoadSet3()
        {
            DropDownList4.DataTextField = "xsbm";
            DropDownList4.DataValueField = "id";
            DropDownList4.DataSource = GetSalesUnits();
            DropDownList4.DataBind();
            System.Web.UI.WebControls.ListItem dropItem = new System.Web.UI.WebControls.ListItem();
            dropItem.Text = "请选择";
            dropItem.Value = "";
            DropDownList4.Items.Add(dropItem);
            DropDownList4.SelectedIndex = DropDownList4.Items.Count - 1;
        }
        /// <summary>
        /// Payment methods, text fkfsm and value id, with the placeholder selected.
        /// </summary>
        public void DropLoadSet4()
        {
            DropDownList7.DataTextField = "fkfsm";
            DropDownList7.DataValueField = "id";
            DropDownList7.DataSource = GetPaymentMethods();
            DropDownList7.DataBind();
            System.Web.UI.WebControls.ListItem dropItem = new System.Web.UI.WebControls.ListItem();
            dropItem.Text = "请选择";
            dropItem.Value = "";
            DropDownList7.Items.Add(dropItem);
            DropDownList7.SelectedIndex = DropDownList7.Items.Count - 1;
        }
        /// <summary>
        /// Fills a second list from the same sales-unit source as DropDownList4.
        /// </summary>
        public void DropLoadSet5()
        {
            DropDownList8.DataTextField = "xsbm";
            DropDownList8.DataValueField = "id";
            DropDownList8.DataSource = GetSalesUnits();
            DropDownList8.DataBind();
            System.Web.UI.WebControls.ListItem dropItem = new System.Web.UI.WebControls.ListItem();
            dropItem.Text = "请选择";
            dropItem.Value = "";
            DropDownList8.Items.Add(dropItem);
            DropDownList8.SelectedIndex = DropDownList8.Items.Count - 1;
        }
        /// <summary>
        /// Uses the rqbm code, not id, as the value, so the selection can be matched against
        /// Order.jgbcode and passed as jgbcode to GetProductDetails.
        /// </summary>
        public void DropLoadSet6()
        {
            DropDownList10.DataTextField = "rqbmc";
            DropDownList10.DataValueField = "rqbm";
            DropDownList10.DataSource = GetPriceBookItems();
            DropDownList10.DataBind();
            System.Web.UI.WebControls.ListItem dropItem = new ListItem();
            dropItem.Text = "请选择";
            dropItem.Value = "";
            DropDownList10.Items.Add(dropItem);
            DropDownList10.SelectedIndex = DropDownList10.Items.Count - 1;
        }
        /// <summary>
        /// Text and value are both userName, so the order's jbr must hold a user name for the
        /// selection in MyDataBind2 to match.
        /// </summary>
        public void DropLoadSet7()
        {
            DropDownList12.DataTextField = "userName";
            DropDownList12.DataValueField = "userName";
            DropDownList12.DataSource = Getuser();
            DropDownList12.DataBind();
            System.Web.UI.WebControls.ListItem dropItem = new System.Web.UI.WebControls.ListItem();
            dropItem.Text = "请选择";
            dropItem.Value = "";
            DropDownList12.Items.Add(dropItem);
            DropDownList12.SelectedIndex = DropDownList12.Items.Count - 1;
        }
        /// <summary>
        /// Same user list as DropDownList12; it is matched against the order's fhry.
        /// </summary>
        public void DropLoadSet8()
        {
            DropDownList14.DataTextField = "userName";
            DropDownList14.DataValueField = "userName";
            DropDownList14.DataSource = Getuser();
            DropDownList14.DataBind();
            System.Web.UI.WebControls.ListItem dropItem = new System.Web.UI.WebControls.ListItem();
            dropItem.Text = "请选择";
            dropItem.Value = "";
            DropDownList14.Items.Add(dropItem);
            DropDownList14.SelectedIndex = DropDownList14.Items.Count - 1;
        }
        /// <summary>
        /// Copies the first page of up to 100 sales units into a new list; later rows are not
        /// returned.
        /// </summary>
        public static List<SalesDept> GetSalesUnits()
        {
            Maticsoft.BLL.SalesDeptService B = new Maticsoft.BLL.SalesDeptService();
            List<SalesDept> persons = new List<SalesDept>();
            List<SalesDept> LS = B.GetPageList(100, 1, "id", true, "");
            foreach (var a in LS)
            {
                persons.Add(a);
            }
            return persons;
        }
        /// <summary>
        /// Returns up to 100 contract records whose khid equals the given value, with the value
        /// escaped into a quoted literal.
        /// </summary>
        public static List<Maticsoft.Model.INJ_NewsInfo> Gethtcode(string  khid)
        {
            Maticsoft.BLL.INJ_NewsInfo B = new Maticsoft.BLL.INJ_NewsInfo();
            List<Maticsoft.Model.INJ_NewsInfo> persons = new List<Maticsoft.Model.INJ_NewsInfo>();
            List<Maticsoft.Model.INJ_NewsInfo> LS = B.GetPageList(100, 1,"NewsID", true, "khid = '" + EscapeSql(khid) + "'");
            foreach (var a in LS)
            {
                persons.Add(a);
            }
            return persons;
        }
        /// <summary>
        /// First page of up to 100 customers, copied into a new list.
        /// </summary>
        public static List<Maticsoft.Model.Customer> GetCustomers()
        {
            Maticsoft.BLL.CustomerService B = new Maticsoft.BLL.CustomerService();
            List<Customer> persons = new List<Customer>();
            List<Customer> LS = B.GetPageList(100, 1, "id", true, "");
            foreach (var a in LS)
            {
                persons.Add(a);
            }
            return persons;
        }
        /// <summary>
        /// First page of up to 100 warehouses, used by DropLoadSet2.
        /// </summary>
        public static List<Warehouse> GetWarehouses()
        {
            Maticsoft.BLL.WarehouseService B = new Maticsoft.BLL.WarehouseService();
            List<Warehouse> persons = new List<Warehouse>();
            List<Warehouse> LS = B.GetPageList(100, 1, "id", true, "");
            foreach (var a in LS)
            {
                persons.Add(a);
            }
            return persons;
        }
        /// <summary>
        /// First page of up to 100 payment methods.
        /// </summary>
        public static List<PaymentMethod> GetPaymentMethods()
        {
            Maticsoft.BLL.PaymentMethodService B = new Maticsoft.BLL.PaymentMethodService();
            List<PaymentMethod> persons = new List<PaymentMethod>();
            List<PaymentMethod> LS = B.GetPageList(100, 1, "id", true, "");
            foreach (var a in LS)
            {
                persons.Add(a);
            }
            return persons;
        }
        /// <summary>
        /// First page of up to 100 price-book codes; unlike the other lookups, the sort flag passed
        /// here is false.
        /// </summary>
        public static List<PriceBookCode> GetPriceBookItems()
        {
            Maticsoft.BLL.PriceBookCodeService B = new Maticsoft.BLL.PriceBookCodeService();
            List<PriceBookCode> persons = new List<PriceBookCode>();
            List<PriceBookCode> LS = B.GetPageList(100, 1, "id", false, "");
            foreach (var a in LS)
            {
                persons.Add(a);
            }
            return persons;
        }
        /// <summary>
        /// First page of up to 100 users, sorted on userId.
        /// </summary>
        public static List<Maticsoft.Model.Users> Getuser()
        {
            Maticsoft.BLL.Users B = new Maticsoft.BLL.Users();
            List<Maticsoft.Model.Users> persons = new List<Maticsoft.Model.Users>();
            List<Maticsoft.Model.Users> LS = B.GetPageList(100, 1, "userId", true, "");
            foreach (var a in LS)
            {
                persons.Add(a);
            }
            return persons;
        }
        #endregion
        #region 数据，改变颜色——链接跳转；



        /// <summary>
        /// For data rows, adds client handlers that save the row's background color in the
        /// page-level script variable c on mouseover, apply a highlight, and restore the saved
        /// color on mouseout.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }

        #endregion
        /// <summary>
        /// Leaves for the list page without saving anything entered on the form.
        /// </summary>
        protected void btnSaveClass0_Click(object sender, EventArgs e)
        {
            Response.Redirect("ddblist.aspx");
        }

        #region  自动完成

        /// <summary>
        /// Customer autocomplete; a single page of up to 500000 rows is requested, matching the
        /// text anywhere in khjc or khpy.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<AutoCompleteItem> GetCustomerSuggestions(string prefix)
        {
            var result = new List<AutoCompleteItem>();
            var products = new Maticsoft.BLL.CustomerService().GetPageList(500000, 1, "ID", false, "khjc like '%" + EscapeSql(prefix) + "%' or khpy like '%" + EscapeSql(prefix) + "%'");

            foreach (var x in products)
                result.Add(new AutoCompleteItem { id = Convert.ToInt32(x.id), label = x.khjc.ToString() , value = x.id.ToString() + "," + x.khjc.ToString() });
            return result;


        }

        /// <summary>
        /// Contract autocomplete for a customer; the parameter is used as khid and, being an int,
        /// is added to the filter without quotes or escaping.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<AutoCompleteItem> GetContractSuggestions(int productId)
        {

            var result = new List<AutoCompleteItem>();
            var products = new Maticsoft.BLL.INJ_NewsInfo().GetPageList(500000, 1, "NewsID", false, "khid = " + productId+"");

            foreach (var x in products)
                result.Add(new AutoCompleteItem { id =  Convert.ToInt32(x.NewsID), label = x.htbh.ToString(), value = x.htbh.ToString() });
            return result;


        }

        /// <summary>
        /// Product autocomplete matching the escaped prefix anywhere in name, pinyin name, spec or
        /// material.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<AutoCompleteItem> GetProducts(string prefix)
        {
            var result = new List<AutoCompleteItem>();
            string safePrefix = EscapeSql(prefix);
            var products = new Maticsoft.BLL.ProductService().GetPageList(500000, 1, "ID", false, "pmmc like '%" + safePrefix + "%' or pymc like '%" + safePrefix + "%' or guige like '%" + safePrefix + "%' or caizhi like '%" + safePrefix + "%'");

            foreach (var x in products)
                result.Add(new AutoCompleteItem { id = Convert.ToInt32(x.id), label = "名称：" + x.pmmc.ToString()+"丨材质："+ x.caizhi.ToString()+"丨规格："+x.guige.ToString(),value = x.pmmc.ToString() });
            return result;


        }

        /// <summary>
        /// Resolves a product and its unit price. A price-book row matching jgbcode plus the
        /// product's name, spec and material sets the price: wj when jgsm equals "网价", otherwise
        /// jsj. A contract line under htcode with a non-empty, non-zero dj then overrides it.
        /// Example: wj 50, jsj 48, jgsm "网价", contract dj "45" gives 45; with dj "0" the price
        /// stays 50. With no match in either source the price is 0.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static ProductDetails GetProductDetails(int productId,string htcode,string jgbcode,string jgsm)
        {
       
            Maticsoft.Model.Product product = new Maticsoft.Model.Product();
            Maticsoft.BLL.ProductService PMBC = new Maticsoft.BLL.ProductService();
            Maticsoft.BLL.ContractAttachment htfjBC = new Maticsoft.BLL.ContractAttachment();

            Maticsoft.BLL.PriceBookService jgbbc = new Maticsoft.BLL.PriceBookService();


            product = PMBC.GetModel(productId);
            double danj = 0;
            // Only the first matching price-book row is fetched (page size 1).
            List<Maticsoft.Model.PriceBook> priceRows = jgbbc.GetPageList(1, 1, "ID", false, "rqbm='" + EscapeSql(jgbcode) + "' and  mc='" + EscapeSql(product.pmmc) + "' and guige='" + EscapeSql(product.guige) + "' and caizhi ='" + EscapeSql(product.caizhi) + "'");
            if (priceRows.Count>0)
            {
                if (jgsm== "网价")
                {
                    danj = priceRows[0].wj;
                }
                else
                {
                    danj = priceRows[0].jsj;
                }
                
            }

            List<Maticsoft.Model.ContractAttachment> contractRows = htfjBC.GetPageList(1, 1, "ID", false, "htbh='" + EscapeSql(htcode) + "' and  ggmc='" + EscapeSql(product.pmmc) + "' and ggxh='" + EscapeSql(product.guige) + "' and cz ='" + EscapeSql(product.caizhi) + "'");
            if (contractRows.Count > 0)
            {
                // The string is tested before parsing, so an empty dj is skipped; a non-numeric dj
                // makes double.Parse throw, and this method does not catch it.
                if (!string.IsNullOrEmpty(contractRows[0].dj) && double.Parse(contractRows[0].dj) != 0)
                {
                    danj = double.Parse(contractRows[0].dj);
                }

            }


            return new ProductDetails
            {
                ProductID = product.id,
                ProductName = product.pmmc,
                ProductCode = product.pmbm,
                chandi = product.chandi,
                guige = product.guige,
                caizhi = product.caizhi,
                pinjism = product.pinjism,
                Unit = product.danwei,
                meijshul = product.meijianshul,
                yzhongl = product.meijianzhongl,
                UnitPrice = danj,
                ActualWeight =decimal.Parse(product.meijianzhongl.ToString())
            };
        }
        /// <summary>
        /// JSON shape returned to the browser by GetProductDetails.
        /// </summary>
        public class ProductDetails
        {
            public int ProductID { get; set; }
            public string ProductName { get; set; }
            public string ProductCode { get; set; }
            public string chandi { get; set; }
            public string guige { get; set; }
            public string caizhi { get; set; }
            public string pinjism { get; set; }
            public string Unit { get; set; }
            public int meijshul { get; set; }
            public double yzhongl { get; set; }
            public double UnitPrice { get; set; }
            public decimal ActualWeight { get; set; }
    }


        /// <summary>
        /// One grid row posted by the browser. Numeric columns arrive as strings and are parsed in
        /// SaveProducts; RawRow carries the '@'-joined header fields, and isdel "0" marks a live
        /// row.
        /// </summary>
        public class ProductData
        {
            public string RawRow { get; set; }
        public string id  { get; set; }
        public string  ckdate  { get; set; }
        public string  ProductCode { get; set; }
            public string InvoiceCategory { get; set; }
        public string  chandi  { get; set; }
        public string  ProductName  { get; set; }
        public string  guige  { get; set; }
        public string  caizhi  { get; set; }

        public string  pinji  { get; set; }
        public string  SettlementType  { get; set; }
        public string  Unit  { get; set; }
        public string  Quantity  { get; set; }
        public string  SalesUnitPrice  { get; set; }
        public string  AdjustedPrice  { get; set; }
        public string  PayablePrice  { get; set; }
        public string  CreditPrice  { get; set; }
        public string  DiscountTerms  { get; set; }
        public string  OtherPrice  { get; set; }
        public string  LowerSalesPrice  { get; set; }
        public string  TotalAmount  { get; set; }
        public string  PaidQuantity  { get; set; }
        public string  syshul  { get; set; }
        public double yzhongl  { get; set; }
        public string  PaidWeight  { get; set; }
        public string  syzhongl  { get; set; }
        public string isdel { get; set; }
    }
        /// <summary>
        /// Saves an order from the posted rows. Row 0 is skipped. Row 1 also writes the header: an
        /// update when field 26 is "edit" (field 27 is the order id), otherwise a new order. Each
        /// row from 1 on is saved as a line: an update when it has an id, otherwise an insert if
        /// isdel is "0". In edit mode the header totals are recomputed after every line. Any
        /// exception becomes a failure message, and writes already made before it are left in place
        /// by this method.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static SaveResult SaveProducts(List<ProductData> products)
        {
            // Stays a failure unless the loop and the final lookup finish without throwing.
            SaveResult result = new SaveResult { Success = false, Message = "保存失败" };
           string ddcode = "";
            string jgbcode = "";
             Maticsoft.Model.Order tHead = new Maticsoft.Model.Order();
            Maticsoft.Model.OrderItem tChild= new Maticsoft.Model.OrderItem();

            Maticsoft.BLL.Order ddbbc = new Maticsoft.BLL.Order();
            Maticsoft.BLL.OrderItemService ddbmxbc = new Maticsoft.BLL.OrderItemService();
            try
            {

                int rowIndex = 0;
                foreach (var product in products)
                {
                    // Row 0 is never read, so with fewer than two rows nothing is written and the
                    // call still reports success.
                    if (rowIndex > 0)
                    {
                        // Header layout in RawRow: 0 date, 1 "code,name" customer, 2–25 header
                        // fields, 26 mode, 27 order id, 28 weight total, 29 amount total, 30
                        // quantity total, 31–33 further header fields.
                        string[] bb = product.RawRow.Split('@');
                        ddcode = bb[24];
                        jgbcode = bb[15];
                        if (bb[26] == "edit")
                        {
                            // In edit mode the order code comes from the stored order, not from
                            // field 24, so lines always attach to the existing order's ddcode.
                            tHead = ddbbc.GetModel(int.Parse(bb[27]));
                            ddcode = tHead.ddcode;
                        }
                        if (rowIndex == 1)
                        {
                            if (bb[26] == "edit")
                            {
                                string[] thd = bb[1].Split(',');
                                tHead = ddbbc.GetModel(int.Parse(bb[27]));
                                tHead.kpdate = DateTime.Parse(bb[0]);
                                tHead.thdw = thd[0];//客户编码
                                tHead.thdwmc = thd[1];
                                tHead.thd = bb[2];
                                tHead.htcode =bb[3];
                                tHead.xsd = bb[4];
                                tHead.jbr = bb[5];
                                tHead.ycode =bb[6];
                                tHead.bs = bb[7];
                                tHead.kpzl = bb[8];
                                tHead.fkfs = bb[9];

                                tHead.pcode = bb[10];
                                tHead.thcode = Convert.ToDateTime(bb[11]);

                                tHead.qqbm = bb[12];
                                tHead.shul =double.Parse( bb[30]);
                                tHead.sjdw =double.Parse( bb[28]);
                                tHead.jine = double.Parse(bb[29]);
                                // Remaining quantity is the new total minus what was already
                                // issued; e.g. total "10" with yfshul 3 gives syshul 7. Weight is
                                // handled the same way below.
                                tHead.syshul = double.Parse(bb[30]) - tHead.yfshul;
                                tHead.syzhongl = double.Parse(bb[28]) - tHead.yfzhongl;

                                tHead.jhhsm = bb[13];
                                tHead.fhry = bb[14];
                                tHead.jgbcode = bb[15];
                                tHead.yunscode = bb[16];
                                tHead.shouhr = bb[17];
                                tHead.tihfs = bb[18];
                                tHead.shadd = bb[19];
                                tHead.xmname = bb[20];
                                tHead.jiagsm = bb[21];
                                tHead.ssgs = bb[22];
                                tHead.caozr = bb[23];
                                tHead.ddcode = bb[24];
                                tHead.bz = bb[25];
                                tHead.flbz = bb[31];
                                tHead.yunsjskh = bb[32];
                                tHead.zbsdy = bb[33];
                                ddbbc.Update(tHead);
                            }
                            else
                            {
                                string[] thd = bb[1].Split(',');

                                tHead.kpdate = DateTime.Parse(bb[0]);
                                tHead.thdw = thd[0];//客户编码
                                tHead.thdwmc = thd[1];
                                tHead.thd = bb[2];
                                tHead.htcode = bb[3];
                                tHead.xsd = bb[4];
                                tHead.jbr = bb[5];
                                tHead.ycode = bb[6];
                                tHead.bs = bb[7];
                                tHead.kpzl = bb[8];
                                tHead.fkfs = bb[9];

                                tHead.pcode =bb[10];
                                tHead.thcode = Convert.ToDateTime(bb[11]);

                                tHead.qqbm = bb[12];
                                tHead.shul = double.Parse(bb[30]);
                                tHead.sjdw = double.Parse(bb[28]);
                                tHead.jine = double.Parse(bb[29]);
                                // A new order starts with nothing issued, so the remaining
                                // quantity and weight equal the posted totals.
                                tHead.yfshul =0;
                                tHead.yfzhongl= 0;
                                tHead.syshul = double.Parse(bb[30]);
                                tHead.syzhongl =double.Parse(bb[28]);
                                tHead.yzshul = 0;
                                tHead.yzzhongl = 0;
                                tHead.yzsyshul = 0;
                                tHead.yzsyzhongl = 0;

                                tHead.jhhsm =bb[13];
                                tHead.fhry = bb[14];
                                tHead.jgbcode = bb[15];
                                tHead.yunscode = bb[16];
                                tHead.shouhr = bb[17];
                                tHead.tihfs =bb[18];
                                tHead.shadd = bb[19];
                                tHead.xmname = bb[20];
                                tHead.jiagsm = bb[21];
                                tHead.ssgs = bb[22];
                                tHead.caozr =bb[23];
                                tHead.ddcode = bb[24];
                                tHead.bz = bb[25];
                                tHead.flbz = bb[31];
                                tHead.cktype = "订单";
                                tHead.shr = "";
                                tHead.yunsjskh = bb[32];
                                tHead.zbsdy = bb[33];
                                tHead.shsign = 0;
                                tHead.isdel = 0;
                                // The new order's id is not read back here; the OrderId is found
                                // by ddcode after the loop.
                                ddbbc.Add(tHead);
                            }

                        }
                        if (bb[26]== "edit")
                        {
                            // A non-empty id means the line already exists and is updated in
                            // place, which includes setting its isdel from the posted value.
                            if (!string.IsNullOrEmpty(product.id) )
                            {
                                tChild = ddbmxbc.GetModel(int.Parse(product.id));

                                tChild.danw = product.Unit;
                                tChild.shul =double.Parse( product.Quantity);
                                tChild.yfpshul = 0;
                                // The allocated counters are reset to zero on every edit of the
                                // line.
                                tChild.sjdw = double.Parse("0.00");
                                tChild.yfpdw = double.Parse("0.00");
                                tChild.xsdw =double.Parse( product.SalesUnitPrice);
                                tChild.tzjj = double.Parse(product.AdjustedPrice);
                                tChild.yfjj = double.Parse(product.PayablePrice);
                                tChild.dfjj = double.Parse(product.CreditPrice);
                                tChild.yhtj = double.Parse(product.DiscountTerms);
                                tChild.qtjg = double.Parse(product.OtherPrice);
                                tChild.dxsdj = double.Parse(product.LowerSalesPrice);
                                tChild.hjje = double.Parse(product.TotalAmount);
                                // Deleted lines are soft-deleted through isdel and keep their
                                // record.
                                tChild.isdel= int.Parse(product.isdel);
                                ddbmxbc.Update(tChild);
                            }
                            else
                            {
                                string[] thd = bb[1].Split(',');
                                // The single tChild instance is refilled for each new line, so
                                // every field the insert needs is set again here.
                                tChild.ddcode = ddcode;
                                tChild.fkfs = bb[9];
                                tChild.thdw = thd[0];
                                tChild.thdwmc = thd[1];
                                tChild.thd = bb[2];
                                tChild.htcode = bb[3];
                                tChild.xsd = bb[4];
                                tChild.tihfs = bb[18];
                                tChild.ckdate =Convert.ToDateTime( bb[0]);
                                tChild.jgbcode = jgbcode;
                                tChild.pmbm = product.ProductCode;
                                tChild.pmmc = product.ProductName;
                                tChild.guige = product.guige;
                                tChild.caizhi = product.caizhi;
                                tChild.pinji = product.pinji;
                                tChild.kpcd = product.InvoiceCategory;
                                tChild.chandi = product.chandi;
                                tChild.jslx = "";
                                tChild.danw = product.Unit;
                                tChild.yzhongl = product.yzhongl;
                                tChild.shul = double.Parse(product.Quantity);
                                tChild.yfpshul = 0;
                                tChild.sjdw = double.Parse("0.00");
                                tChild.yfpdw = double.Parse("0.00");
                                tChild.xsdw = double.Parse(product.SalesUnitPrice);
                                tChild.tzjj = double.Parse(product.AdjustedPrice);
                                tChild.yfjj = double.Parse(product.PayablePrice);
                                tChild.dfjj = double.Parse(product.CreditPrice);
                                tChild.yhtj = double.Parse(product.DiscountTerms);
                                tChild.qtjg = double.Parse(product.OtherPrice);
                                tChild.dxsdj = double.Parse(product.LowerSalesPrice);
                                tChild.hjje = double.Parse(product.TotalAmount);
                                tChild.yzshul = double.Parse("0.00");
                                tChild.syshul = double.Parse("0.00");
                                tChild.yzzhongl = double.Parse("0.00");
                                tChild.syzhongl = double.Parse("0.00");
                                tChild.cktype = "订单";
                                tChild.yzsyshul = 0;
                                tChild.yzsyzhongl =0;
                                // A new line posted with isdel other than "0" is never inserted.
                                if (product.isdel == "0")
                                {
                                    tChild.isdel = 0;
                                    ddbmxbc.Add(tChild);
                                }
                            }
                           
                        

                            double shul = 0;
                            double xsdw = 0;
                            double je = 0;

                            // Totals use the first page of up to 1000 undeleted lines for this
                            // order code.
                            List<Maticsoft.Model.OrderItem> orderItems = new Maticsoft.BLL.OrderItemService().GetPageList(1000, 1, "ID", false, "ddcode = '" + EscapeSql(ddcode) + "' and isdel=0");
                            if (orderItems.Count > 0)
                            {
                                foreach (var a in orderItems)

                                {
                                    shul = shul + a.shul;
                                    // The header's sjdw receives the sum of the lines' xsdw
                                    // values, not a weight column; e.g. lines with xsdw 2 and 3
                                    // and hjje 100 and 50 give sjdw 5 and jine 150.
                                    xsdw = xsdw + a.xsdw;
                                    je = je + a.hjje;

                                }
                            }

                            // The order is reloaded by id so this update does not overwrite the
                            // row-1 changes with stale values.
                            tHead = ddbbc.GetModel(int.Parse(bb[27]));
                            tHead.shul =shul;
                            tHead.sjdw = xsdw;
                            tHead.jine = je;
                            ddbbc.Update(tHead);

                            // When no undeleted lines remain, the order itself is marked deleted.
                            if (ddbmxbc.GetCount("ddcode = '" + EscapeSql(ddcode) + "' and isdel=0") == 0)
                            {
                                tHead = ddbbc.GetModel(int.Parse(bb[27]));
                                tHead.isdel = 1;
                                ddbbc.Update(tHead);
                            }

                        }
                        else
                        {

                            // Non-edit path: each row becomes a new line under the order code from
                            // field 24.
                            string[] thd = bb[1].Split(',');


                            tChild.ddcode = ddcode;
                            tChild.fkfs = bb[9];
                            tChild.thdw = thd[0];
                            tChild.thdwmc = thd[1];
                            tChild.thd = bb[2];
                            tChild.htcode = bb[3];
                            tChild.xsd = bb[4];
                            tChild.tihfs = bb[18];
                            tChild.ckdate = Convert.ToDateTime(bb[0]);
                            tChild.jgbcode = jgbcode;
                            tChild.pmbm = product.ProductCode;
                            tChild.pmmc = product.ProductName;
                            tChild.guige = product.guige;
                            tChild.caizhi = product.caizhi;
                            tChild.pinji = product.pinji;
                            tChild.kpcd = product.InvoiceCategory;
                            tChild.chandi = product.chandi;
                            tChild.jslx = "";

                            tChild.danw = product.Unit;
                            tChild.shul = double.Parse( product.Quantity);
                            tChild.yzhongl = product.yzhongl;
                            tChild.yfpshul = 0;
                            tChild.yfpdw = double.Parse("0.00");
                            tChild.sjdw = double.Parse("0.00");
                            tChild.xsdw = double.Parse(product.SalesUnitPrice);
                            tChild.tzjj = double.Parse(product.AdjustedPrice);
                            tChild.yfjj = double.Parse(product.PayablePrice);
                            tChild.dfjj = double.Parse(product.CreditPrice);
                            tChild.yhtj = double.Parse(product.DiscountTerms);
                            tChild.qtjg =double.Parse( product.OtherPrice);
                            tChild.dxsdj =double.Parse( product.LowerSalesPrice);
                            tChild.hjje = double.Parse(product.TotalAmount);
                            tChild.yzshul = double.Parse("0.00");
                            tChild.syshul = double.Parse("0.00");
                            tChild.yzzhongl = double.Parse("0.00");
                            tChild.syzhongl = double.Parse("0.00");
                            tChild.cktype = "订单";
                            tChild.yzsyshul = 0;
                            tChild.yzsyzhongl = 0;
                            if (product.isdel == "0")
                            {
                                tChild.isdel = 0;
                                ddbmxbc.Add(tChild);
                            }



                           

                        }

                    }
                    rowIndex = rowIndex + 1;
                }


                // Looks up an order by the final ddcode to return its id; OrderId stays null if
                // none is found.
                List<Maticsoft.Model.Order> htHead = new Maticsoft.BLL.Order().GetPageList(1, 1, "ID", false, "ddcode = '" + EscapeSql(ddcode) + "'");
                if (htHead.Count > 0)
                {
                    result.OrderId = htHead[0].id.ToString();
                }
                    result.Success = true;
                result.Message = "数据保存成功！";
            }
            catch (Exception ex)
            {
                result.Message = "保存过程中发生错误: " + ex.Message;
            }
            return result;
        }


        #endregion

        /// <summary>
        /// Same query as Gethtcode: up to 100 contract records for the escaped khid.
        /// </summary>
        public static List<Maticsoft.Model.INJ_NewsInfo> GetHt(string id)
        {
            Maticsoft.BLL.INJ_NewsInfo B = new Maticsoft.BLL.INJ_NewsInfo();
            List<Maticsoft.Model.INJ_NewsInfo> persons = new List<Maticsoft.Model.INJ_NewsInfo>();
            List<Maticsoft.Model.INJ_NewsInfo> LS = B.GetPageList(100, 1, "NewsID", true, "khid='" + EscapeSql(id) + "'");
            foreach (var a in LS)
            {
                persons.Add(a);
            }
            return persons;
        }
      
        /// <summary>
        /// Result returned as JSON by SaveProducts; OrderId is set only when the saved order was
        /// found by its code.
        /// </summary>
        public class SaveResult
        {
            /// <summary>
            /// 操作是否成功
            /// </summary>
            public bool Success { get; set; }

            /// <summary>
            /// 操作结果消息
            /// </summary>
            public string Message { get; set; }
            public string OrderId { get; set; }
        }
    }
}
