/*
 * Backs a purchase-receipt edit page: on first load it fills the header controls and dropdowns,
 * and in "edit" mode it loads an existing purchase and its detail lines into GridView1. In new
 * mode it shows draft lines instead. Static page methods serve JSON to the browser: customer,
 * contract and product search results, product details, and the batch save. SaveProducts receives
 * a list of rows and, inside one transaction, adds or updates the purchase header, adds or updates
 * detail lines, and recalculates the matching inventory rows. The filter in TiaoJian lives in
 * ViewState, so it persists across postbacks and is used by the draft-grid binds and
 * BuildActionHtml.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Web.Script.Services;
using Maticsoft.Model;
using Maticsoft.BLL;
using System.Data;
using Maticsoft.DBUtility;
using System.Data.SqlClient;
using CNVP.Framework.Helper;
using System.Text;

namespace Maticsoft.NewProDev.Admin.jhb
{
    public partial class jhbedit : System.Web.UI.Page
    {
        /// <summary>
        /// Filter text kept in ViewState under "UseThingsTiaoJian", so it survives postbacks; the
        /// getter returns "" rather than null when nothing has been stored yet.
        /// </summary>
        public string TiaoJian
        {
            get { if (ViewState["UseThingsTiaoJian"] == null)
                {
                    return "";
                }
            else
            { return ViewState["UseThingsTiaoJian"].ToString(); } }
            set { ViewState["UseThingsTiaoJian"] = value; }
        }
        /// <summary>
        /// Page-level models and services are created anew for each request; LSMC and LSBC (draft
        /// lines) are the ones used by the grid, BuildActionHtml and Button1_Click, while MC and BC
        /// carry the purchase loaded by MyDataBind2.
        /// </summary>
        Maticsoft.Model.Product PMMC = new Maticsoft.Model.Product();
        Maticsoft.Model.Purchase MC = new Maticsoft.Model.Purchase();
        Maticsoft.Model.PurchaseDetailDraft LSMC = new Maticsoft.Model.PurchaseDetailDraft();
        Maticsoft.Model.PurchaseDetail MXMC = new Maticsoft.Model.PurchaseDetail();

        Maticsoft.BLL.ProductService PMBC = new Maticsoft.BLL.ProductService();
        Maticsoft.BLL.Purchase BC = new Maticsoft.BLL.Purchase();
        Maticsoft.BLL.PurchaseDetailDraftService LSBC = new Maticsoft.BLL.PurchaseDetailDraftService();
        Maticsoft.BLL.PurchaseDetailService MXBC = new Maticsoft.BLL.PurchaseDetailService();


        // 保存结果模型类
        public class SaveResult
        {
            /// <summary>
            /// Result returned as JSON by SaveProducts; it starts as Success=false with a failure
            /// message, and PurchaseId stays null unless a header with the saved code is found
            /// after the loop.
            /// </summary>
            public bool Success { get; set; }
            public string Message { get; set; }
            public string PurchaseId { get; set; }
        }

        // 产品数据模型类
        public class ProductData
        {
            /// <summary>
            /// One grid row sent by the browser. RawRow is only read on non-first elements and must
            /// split on '@' into at least 22 fields (header values at 0-15, mode at 16, purchase id
            /// at 17, totals at 18-21). The numeric-looking properties are strings and go through
            /// double.Parse or int.Parse in SaveProducts, so an empty or badly formatted value
            /// throws and fails the whole save.
            /// </summary>
            public string RawRow { get; set; }
            /// <summary>
            /// Detail-line id; in edit mode an empty value means "add a new line", a non-empty one
            /// means "update line with this id".
            /// </summary>
            public string id { get; set; } 
            public string ProductCode { get; set; }
            public string chandi { get; set; }
            public string ProductName { get; set; }
            public string PinyinName { get; set; }
            public string zhijing { get; set; }
            public string guige { get; set; }
            public string caizhi { get; set; }
            public string pinji { get; set; }
            public string Unit { get; set; }
            public string meijshul { get; set; }
            public string yzhongl { get; set; }
            public string zhongl { get; set; }
            public string RawWeight { get; set; }
            public string shishou { get; set; }
            public string danjia { get; set; }
            public string CostPrice { get; set; }
            public string Subtotal { get; set; }
            public string Remark { get; set; }
            public string ganghao { get; set; }
            public string HeatNumber { get; set; }
            public string WasteRate { get; set; }

            public string ProcessingNote { get; set; }
            public string bangcha { get; set; }
            public string PurchasePrice { get; set; }
            public string FreightUnitPrice { get; set; }
            public string Freight { get; set; }
            /// <summary>
            /// Parsed with int.Parse and written to the detail line's isdel in edit mode; a line
            /// set to 1 drops out of the header totals and inventory sums, which all filter on
            /// isdel=0.
            /// </summary>
            public string isdel { get; set; }           
        }

        /// <summary>
        /// Plain public fields set during first load; they are not stored in ViewState, so on a
        /// postback they start again as null.
        /// </summary>
        public string editstr;
        public string displaystr;
        public string id;
        public string VisibilityStyle;

        #region 页面加载
        /// <summary>
        /// All setup runs only on the first GET; postbacks rely on ViewState to keep control values
        /// and TiaoJian.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The page-level id comes from the request; it is a field, so later requests do
                // not see it.
                id =  Request["id"];
                TiaoJian = "";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    // The decoded query-string filter and the current (empty) TiaoJian are passed
                    // to LSBC.SafeWhere, whose result becomes the stored filter for draft lines.
                    TiaoJian = LSBC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }

                TextBox1.Text = "示例公司";
                // Both date boxes default to the current time; in edit mode MyDataBind2 overwrites
                // them with the stored rkdate and mdrq.
                TextBox7.Text = System.DateTime.Now.ToString();
                TextBox4.Text = System.DateTime.Now.ToString();
                // Requires a username in Session; if the key is missing, ToString on null throws
                // before any control is filled.
                TextBox6.Text = Session["username"].ToString();
                // The dropdowns must be bound before any SelectedValue is set below or in
                // MyDataBind2, because a value can only be selected once it exists in the list.
                DropLoadSet1(); DropLoadSet2(); DropLoadSet3(); DropLoadSet4(); DropLoadSet5(); 
                VisibilityStyle = "hidden";
                // DropDownList9 uses userName as its value field (DropLoadSet5), so the logged-in
                // user's name is what gets selected.
                DropDownList9.SelectedValue = Session["username"].ToString();
                // TextBox2 carries the mode marker: "newss" by default and "edit" below, the same
                // literal that SaveProducts compares with RawRow field 16.
                TextBox2.Text = "newss";
                // Edit mode is chosen by the "edit" request value; the warehouse, sales-dept and
                // company inputs are then locked so the existing header keeps them.
                if (Request["edit"] == "edit")
                {
                    VisibilityStyle = "";
                    editstr = "edit";
                    DropDownList3.Enabled = false;
                    DropDownList6.Enabled = false;
                    TextBox1.Enabled = false;
                    TextBox2.Text = "edit";
                    // pid keeps the purchase id in a server TextBox so it survives postbacks;
                    // Button1_Click1 builds the print link from it.
                    pid.Text = Request["id"];
                    // Edit mode shows the purchase's saved detail lines; new mode shows draft
                    // lines filtered by TiaoJian.
                    MyDataBind2(1);
                    
                }
                else
                {
                    MyDataBind(1);
                }
            }

        }
        #endregion



        #region 数据绑定 1
        /// <summary>
        /// Binds page pidx of draft lines, 20 per page ordered on id, using the ViewState filter
        /// TiaoJian.
        /// </summary>
        public void MyDataBind(int pidx)
        {
            List<PurchaseDetailDraft> li = LSBC.GetPageList(20, pidx, "id",false, TiaoJian);
            GridView1.DataSource = li; GridView1.DataBind();
        }
        /// <summary>
        /// Runs once per row as the grid binds; data rows get inline hover handlers that save the
        /// current background colour in the client variable c and restore it on mouse-out.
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


        #region 数据绑定 1
        /// <summary>
        /// Reads the purchase id from the query string with int.Parse, so a missing or non-numeric
        /// id throws. Copies the header into the controls, then rebinds GridView1 to that
        /// purchase's detail lines instead of drafts.
        /// </summary>
        public void MyDataBind2(int pidx)
        {
            MC = BC.GetModel(int.Parse(Request.QueryString["id"]));
            // Written as "jhdw,jhdwmc", the same comma format SaveProducts splits from RawRow
            // field 0 and SearchCustomers returns as value.
            TextBox9.Text = MC.jhdw + "," + MC.jhdwmc;

            TextBox7.Text = MC.rkdate.ToString();
            DropDownList2.SelectedValue = MC.jhtype;
            TextBox1.Text = MC.ssgs;
            DropDownList3.SelectedValue = MC.kfmc;
            DropDownList4.SelectedValue = MC.jhhsm;
            DropDownList9.SelectedValue = MC.jbr;
            DropDownList5.SelectedValue = MC.zffs;
            TextBox3.Text = MC.ydcode;
            DropDownList6.SelectedValue = MC.xsd;
            DropDownList7.SelectedValue = MC.zt;
            DropDownList8.SelectedValue = MC.bs;
            TextBox4.Text = MC.mdrq.ToString();
            TextBox5.Text = MC.jcbz;
            TextBox8.Text = MC.bz;

            // An audited purchase (shsign == 1) sets displaystr to "none" for the markup to use.
            if (MC.shsign == 1)
            {
                displaystr = "none";
            }

            Label1.Text = MC.heji.ToString();
            Label2.Text = MC.shishou.ToString();
            Label3.Text = MC.zhongl.ToString();
            Label4.Text = MC.shul.ToString();
            // TiaoJian is replaced with a jhcode filter and saved in ViewState, so later code that
            // reads TiaoJian in this page life uses this filter rather than the draft filter.
            TiaoJian = "jhcode = '" + SqlStr(MC.jhcode) + "' and isdel=0";
            // Up to 100 non-deleted detail lines per page for this purchase code, ordered on id.
            List<Maticsoft.Model.PurchaseDetail> li = MXBC.GetPageList(100, pidx, "id", true, TiaoJian);
            GridView1.DataSource = li;
            GridView1.DataBind();
        }
        #endregion


        #region 下拉列表加载 1
        /// <summary>
        /// Left empty; Page_Load still calls it before the other loaders.
        /// </summary>
        public void DropLoadSet1()
        {
        }
        #endregion

        #region 下拉列表加载 2
        /// <summary>
        /// Binds warehouses (text kfmc, value id), appends a "请选择" item with an empty value at the
        /// end and selects it, so a new receipt starts with no warehouse chosen.
        /// </summary>
        public void DropLoadSet2()
        {
            DropDownList3.DataTextField = "kfmc";
            DropDownList3.DataValueField = "id";
            DropDownList3.DataSource = GetWarehouseList();
            DropDownList3.DataBind();
            System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem();
            li.Text = "请选择";
            li.Value = ""; DropDownList3.Items.Add(li);
            DropDownList3.SelectedIndex = DropDownList3.Items.Count - 1;
        }
        #endregion

        #region 下拉列表加载 3
        /// <summary>
        /// No placeholder is added here, so the last payment method in the list is selected by
        /// default; with an empty list SelectedIndex is set to -1.
        /// </summary>
        public void DropLoadSet3()
        {
            DropDownList5.DataTextField = "fkfsm";
            DropDownList5.DataValueField = "id";
            DropDownList5.DataSource = GetPaymentMethodList();
            DropDownList5.DataBind();
            DropDownList5.SelectedIndex = DropDownList5.Items.Count - 1;
        }
        #endregion

        #region 下拉列表加载 4
        /// <summary>
        /// Same pattern as DropLoadSet2 for sales departments: bind, append an empty-valued "请选择"
        /// item last, select it.
        /// </summary>
        public void DropLoadSet4()
        {
            DropDownList6.DataTextField = "xsbm";
            DropDownList6.DataValueField = "id";
            DropDownList6.DataSource = GetSalesDeptList();
            DropDownList6.DataBind();
            System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem();
            li.Text = "请选择";
            li.Value = ""; DropDownList6.Items.Add(li);
            DropDownList6.SelectedIndex = DropDownList6.Items.Count - 1;
        }
        #endregion

        #region 下拉列表加载 5
        /// <summary>
        /// Text and value are both userName so Page_Load and MyDataBind2 can select by name; the
        /// last user is selected until Page_Load overrides it.
        /// </summary>
        public void DropLoadSet5()
        {
            DropDownList9.DataTextField = "userName";
            DropDownList9.DataValueField = "userName";
            DropDownList9.DataSource = Getuser();
            DropDownList9.DataBind();
            DropDownList9.SelectedIndex = DropDownList9.Items.Count - 1;
        }
        #endregion

        /// <summary>
        /// Each Get* helper reads only the first page of 100 records ordered on id and copies them
        /// into a new list, so entries beyond the hundredth never reach the dropdowns.
        /// </summary>
        public static List<Customer> GetCustomers()
        {
            Maticsoft.BLL.CustomerService bll = new Maticsoft.BLL.CustomerService();
            List<Customer> ls = new List<Customer>();
            List<Customer> list = bll.GetPageList(100, 1, "id",  true, "");
            foreach (Customer us in list)
            {
                ls.Add(us);
            }
            return ls;
        }

        public static List<Warehouse> GetWarehouseList()
        {
            Maticsoft.BLL.WarehouseService bll = new Maticsoft.BLL.WarehouseService();
            List<Warehouse> ls = new List<Warehouse>();
            List<Warehouse> list = bll.GetPageList(100, 1, "id",  true, "");
            foreach (Warehouse us in list)
            {
                ls.Add(us);
            }
            return ls;
        }

        public static List<PaymentMethod> GetPaymentMethodList()
        {
            Maticsoft.BLL.PaymentMethodService bll = new Maticsoft.BLL.PaymentMethodService();
            List<PaymentMethod> ls = new List<PaymentMethod>();
            List<PaymentMethod> list = bll.GetPageList(100, 1, "id",  true, "");
            foreach (PaymentMethod us in list)
            {
                ls.Add(us);
            }
            return ls;
        }

        public static List<SalesDept> GetSalesDeptList()
        {
            Maticsoft.BLL.SalesDeptService bll = new Maticsoft.BLL.SalesDeptService();
            List<SalesDept> ls = new List<SalesDept>();
            List<SalesDept> list = bll.GetPageList(100, 1, "id",  true, "");
            foreach (SalesDept us in list)
            {
                ls.Add(us);
            }
            return ls;
        }

        public static List<Maticsoft.Model.Users> Getuser()
        {
            Maticsoft.BLL.Users bll = new Maticsoft.BLL.Users();
            List<Maticsoft.Model.Users> ls = new List<Maticsoft.Model.Users>();
            List<Maticsoft.Model.Users> list = bll.GetPageList(100, 1, "userId",  true, "");
            foreach (Maticsoft.Model.Users us in list)
            {
                ls.Add(us);
            }
            return ls;
        }

        // SQL 字符串转义
        private static string SqlStr(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


        #region 下拉项搜索
        /// <summary>
        /// Autocomplete source for customers: matches the prefix anywhere in khjc or khpy (an empty
        /// prefix builds '%%' and matches every non-null value). The page size of 500000 returns
        /// effectively all matches, and each value is "id,khjc", the pair later split on the comma
        /// into jhdw and jhdwmc.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<AutoCompleteItem> SearchCustomers(string prefix)
        {
            List<AutoCompleteItem> customers = new List<AutoCompleteItem>();
            Maticsoft.BLL.CustomerService bll = new Maticsoft.BLL.CustomerService();
            List<Customer> ls = bll.GetPageList(500000, 1,  "ID",false, "khjc like '%" + SqlStr(prefix) + "%' or khpy like '%" + SqlStr(prefix) + "%'");
            foreach (Customer item in ls)
            {
                customers.Add(new AutoCompleteItem
                {
                    id = item.id,
                    label = item.khjc.ToString(),
                    value = item.id.ToString() + "," + item.khjc.ToString()
                });
            }
            return customers;
        }


        /// <summary>
        /// The productId argument is compared with the khid column of INJ_NewsInfo records; both
        /// label and value are the htbh text, and id is NewsID.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<AutoCompleteItem> GetContractNumbers(int productId)
        {
            List<AutoCompleteItem> contracts = new List<AutoCompleteItem>();
            Maticsoft.BLL.INJ_NewsInfo bll = new Maticsoft.BLL.INJ_NewsInfo();
            List<Maticsoft.Model.INJ_NewsInfo> ls = bll.GetPageList(500000, 1, "NewsID", false, "khid = " + productId + "");
            foreach (Maticsoft.Model.INJ_NewsInfo item in ls)
            {
                contracts.Add(new AutoCompleteItem
                {
                    id = item.NewsID,
                    label = item.htbh.ToString(),
                    value = item.htbh.ToString()
                });
            }
            return contracts;
        }
        #endregion


        #region 下拉项搜索
        /// <summary>
        /// Product autocomplete: the prefix is matched against pmmc, pymc, guige and caizhi. The
        /// label joins name, material and spec with "丨" separators, but value holds only pmmc, so
        /// the label tells apart products that share a name.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<AutoCompleteItem> GetProducts(string prefix)
        {
            List<AutoCompleteItem> products = new List<AutoCompleteItem>();
            Maticsoft.BLL.ProductService bll = new Maticsoft.BLL.ProductService();
            List<Product> ls = bll.GetPageList(500000, 1, "ID",false, "pmmc like '%" + SqlStr(prefix) + "%' or pymc like '%" + SqlStr(prefix) + "%' or guige like '%" + SqlStr(prefix) + "%' or caizhi like '%" + SqlStr(prefix) + "%'");
            foreach (Product item in ls)
            {
                products.Add(new AutoCompleteItem
                {
                    id = item.id,
                    label = "名称：" + item.pmmc.ToString() + "丨材质：" + item.caizhi.ToString() + "丨规格：" + item.guige.ToString() + "丨",
                    value = item.pmmc.ToString()
                });
            }
            return products;
        }
        #endregion


        #region 产品参数获取
        /// <summary>
        /// Loads one product by id and maps it onto a ProductDetails JSON object. meijianzhongl is
        /// converted through its string form with decimal.Parse, so a value whose text is not a
        /// valid decimal throws.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ProductDetails GetProductDetails(int productId)
        {
            Maticsoft.Model.Product pmm = new Maticsoft.Model.Product();
            Maticsoft.BLL.ProductService pmb = new Maticsoft.BLL.ProductService();
            // 1. 获取产品信息（序号、产地、材质、规格、件支、计量单位...）
            // 2. 返回JSON格式数据
            pmm = pmb.GetModel(productId);
            return new ProductDetails
            {
                ProductID = pmm.id,
                ProductName = pmm.pmmc,
                ProductCode = pmm.pmbm,
                chandi = pmm.chandi,
                guige = pmm.guige,
                caizhi = pmm.caizhi,
                pinjism = pmm.pinjism,
                Unit = pmm.danwei,
                meijianshul = pmm.meijianshul,
                meijianzhongl = decimal.Parse(pmm.meijianzhongl.ToString()),
                PinyinName = pmm.pymc,
                zhijing = pmm.zhijing.ToString(),
            };

        }
        #endregion


        #region 批量保存数据
        /// <summary>
        /// Batch save. products[0] is skipped entirely, so element 0 never produces a record. Each
        /// later element's RawRow gives the header values; the element at index 1 also creates or
        /// updates the purchase header. Every row adds or updates a detail line and then updates or
        /// creates the inventory row for its company, product code and warehouse.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static SaveResult SaveProducts(List<ProductData> products)
        {
            // Stays a failure unless the loop and the PurchaseId lookup finish without an
            // exception.
            SaveResult result = new SaveResult
            {
                Success = false,
                Message = "保存失败"
            };
            
            // New purchase code: "HR-" plus 18 digits of local time down to ten-thousandths of a
            // second. Edit rows replace it with the existing purchase's jhcode.
            string dcode = "HR-" + System.DateTime.Now.ToString("yyyyMMddHHmmssffff");

            Maticsoft.Model.Purchase jhm = new Maticsoft.Model.Purchase();
            Inventory kcm = new Inventory();
            PurchaseDetail jhmx = new PurchaseDetail();

            Maticsoft.BLL.Purchase jhbll = new Maticsoft.BLL.Purchase();
            Maticsoft.BLL.InventoryBll kcbll = new Maticsoft.BLL.InventoryBll();
            Maticsoft.BLL.PurchaseDetailService jhmxbll = new Maticsoft.BLL.PurchaseDetailService();

            try
            {
                using (var scope = new System.Transactions.TransactionScope())  //表头、明细、库存一起保存，一行失败全部回滚
                {
                // icount counts processed elements; 0 marks the skipped first element and 1 the
                // element that writes the header.
                int icount = 0;
                foreach (var product in products)
                {
                    if (icount > 0)
                    {
                        // The fields used are: 0 "jhdw,jhdwmc", 1 rkdate, 2 jhtype, 3 ssgs, 4
                        // kfmc, 5 jhhsm, 6 jbr, 7 zffs, 8 ydcode, 9 xsd, 10 zt, 11 bs, 12 mdrq, 13
                        // jcbz, 14 caozr, 15 bz, 16 mode, 17 purchase id, 18-21 weight, total,
                        // actual and quantity. A shorter row throws IndexOutOfRangeException and
                        // the whole batch rolls back.
                        string[] st = product.RawRow.Split(new char[] { '@' });

                        // In edit mode every row reloads the header by the id in field 17 so its
                        // detail lines and totals use the stored jhcode, not the newly generated
                        // one.
                        if (st[16] == "edit")
                        {
                            jhm = jhbll.GetModel(int.Parse(st[17]));
                            dcode = jhm.jhcode;
                        }

                        // Only the first real row writes the header; later rows reuse its fields
                        // only for their detail lines.
                        if (icount == 1)
                        {
                            if (st[16] == "edit")
                            {
                                // Field 0 must contain a comma, otherwise jhdw[1] throws; e.g.
                                // "12,示例" gives jhdw "12" and jhdwmc "示例".
                                string[] jhdw = st[0].Split(new char[] { ',' });
                                jhm = jhbll.GetModel(int.Parse(st[17]));
                                jhm.jhdw = jhdw[0];
                                jhm.jhdwmc = jhdw[1];
                                jhm.rkdate = Convert.ToDateTime(st[1]);
                                jhm.jhtype = st[2];
                                jhm.ssgs = st[3];
                                jhm.kfmc =  st[4];
                                jhm.jhhsm = st[5];
                                jhm.jbr = st[6];
                                jhm.zffs = st[7];
                                jhm.ydcode = st[8];
                                jhm.hycode = "";
                                // These header totals come from the browser here, but in edit mode
                                // each detail row later recalculates them from the stored lines.
                                jhm.zhongl = double.Parse(st[18]);
                                jhm.heji = double.Parse(st[19]);
                                jhm.shishou = double.Parse(st[20]);
                                jhm.shul = double.Parse(st[21]);
                                jhm.xsd = st[9];
                                jhm.zt = st[10];
                                // jhtype "6" forces bs to "1" whatever field 11 holds; the same
                                // rule is applied to every detail line below.
                                if (st[2] == "6")
                                {
                                    jhm.bs = "1";
                                }
                                else
                                {
                                    jhm.bs = st[11];
                                }
                                jhm.mdrq = Convert.ToDateTime(st[12]);
                                jhm.jcbz = st[13];
                                jhm.caozr = st[14];
                                jhm.bz = st[15];
                                jhbll.Update(jhm);
                            }
                            else
                            {
                                // New header: gets the generated dcode, an empty reviewer, shsign
                                // 0 (not audited) and isdel 0, then Add inserts it inside the
                                // transaction.
                                string[] jhdw = st[0].Split(new char[] { ',' }); 
                                jhm.jhcode = dcode;
                                jhm.jhdw = jhdw[0];
                                jhm.jhdwmc = jhdw[1];
                                jhm.rkdate = Convert.ToDateTime(st[1]);
                                jhm.jhtype = st[2];
                                jhm.ssgs = st[3];
                                jhm.kfmc = st[4];
                                jhm.jhhsm = st[5];
                                jhm.jbr = st[6];
                                jhm.zffs = st[7];
                                jhm.zhongl = double.Parse(st[18]);
                                jhm.heji = double.Parse(st[19]);
                                jhm.shishou = double.Parse(st[20]);
                                jhm.shul = double.Parse(st[21]);
                                jhm.ydcode = st[8];
                                jhm.hycode = "";
                                jhm.xsd = st[9];
                                jhm.zt = st[10];
                                if (st[2] == "6")
                                {
                                    jhm.bs = "1";
                                }
                                else
                                {
                                    jhm.bs = st[11];
                                }
                                jhm.mdrq = Convert.ToDateTime(st[12]);
                                jhm.jcbz = st[13];
                                jhm.caozr = st[14];
                                jhm.bz = st[15];
                                jhm.shr = "";
                                jhm.shsign = 0;
                                jhm.isdel = 0;
                                jhbll.Add(jhm);
                            }
                        }
                        //新增商品产品
                        if (st[16] == "edit")
                        {
                            // In edit mode a row with a detail id updates that line; a row without
                            // one falls through to insert a new line under the existing jhcode.
                            if (!string.IsNullOrEmpty(product.id))
                            {
                                //修改相关参数 暂时不更新供应商
                                jhmx = jhmxbll.GetModel(int.Parse(product.id));
                                // Only unit, quantities, prices, remarks, grade numbers and isdel
                                // are changed; the product identity and header-copied fields on
                                // the line keep their stored values.
                                jhmx.danw = product.Unit;
                                jhmx.meijshul = double.Parse(product.meijshul);
                                jhmx.yzhongl = double.Parse(product.yzhongl);
                                jhmx.zhongl = double.Parse(product.zhongl);
                                jhmx.yuanfa = double.Parse(product.RawWeight);
                                jhmx.shishou = double.Parse(product.shishou);
                                jhmx.danjia = double.Parse(product.danjia);

                                // Unit cost baobenjia = danjia × RawWeight ÷ shishou, e.g. 4000 ×
                                // 2.0 ÷ 1.9 ≈ 4210.53. With shishou 0 the double division gives
                                // Infinity, or NaN when the numerator is also 0, rather than
                                // throwing.
                                double djj = double.Parse(product.danjia);               
                                double yf = double.Parse(product.RawWeight);
                                double jc = double.Parse(product.shishou);
                                double bbj = (djj * yf) / jc;

                                jhmx.baobenjia = bbj;
                                jhmx.heji = double.Parse(product.Subtotal);
                                jhmx.bz = product.Remark;
                                jhmx.ganghao = product.ganghao;
                                jhmx.luhao = product.HeatNumber;
                                jhmx.sunxh = product.WasteRate;
                                jhmx.jysm = product.ProcessingNote;
                                jhmx.isdel = int.Parse(product.isdel);
                                // The line is written before the inventory sums below are run, so
                                // those sums already include the edited quantities.
                                jhmxbll.Update(jhmx);
                                //先更新库存内数据
                                if (kcbll.GetCount("ssgs = '" + SqlStr(jhmx.ssgs) + "' and pmbm = '" + SqlStr(product.ProductCode) + "' and kfmc = '" + SqlStr(st[4]) + "'") > 0)
                                {
                                    // An inventory row exists for this company, product code and
                                    // warehouse; its first match by ID is the one overwritten.
                                    List<Inventory> lk = kcbll.GetPageList(1, 1,"ID", false, "ssgs = '" + SqlStr(jhmx.ssgs) + "' and pmbm = '" + SqlStr(product.ProductCode) + "' and kfmc = '" + SqlStr(st[4]) + "'");
                                    // Incoming total is the sum of non-deleted purchase lines
                                    // (zhongl as quantity, shishou as actual weight) for the same
                                    // company, product and warehouse. Outgoing uses the ckbmx
                                    // lines whose thd equals the warehouse.
                                    DataSet djh = DbHelper.ExecuteDataSet("select sum(zhongl) as shul,sum(shishou) as sjzl from jhbmx where ssgs = '" + SqlStr(jhmx.ssgs) + "' and  pmbm = '" + SqlStr(product.ProductCode) + "' and kfmc = '" + SqlStr(st[4]) + "' and isdel=0");
                                    DataSet dck = DbHelper.ExecuteDataSet("select sum(shul) as shul,sum(xsdw) as sjzl from ckbmx where ssgs = '" + SqlStr(jhmx.ssgs) + "' and  pmbm = '" + SqlStr(product.ProductCode) + "' and thd = '" + SqlStr(st[4]) + "'  and isdel=0");
                                    double sccjh = 0d; double sccjhsj = 0d;
                                    // SUM over no rows returns DBNull, whose ToString is empty, so
                                    // an empty string is treated as 0.
                                    if (!string.IsNullOrEmpty(djh.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        sccjh = double.Parse(djh.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        sccjh = 0;
                                    }
                                    if (!string.IsNullOrEmpty(djh.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        sccjhsj = double.Parse(djh.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        sccjhsj = 0;
                                    }
                                    double sccck = 0d; double sccsjck = 0d;
                                    if (!string.IsNullOrEmpty(dck.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        sccck = double.Parse(dck.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        sccck = 0;
                                    }
                                    if (!string.IsNullOrEmpty(dck.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        sccsjck = double.Parse(dck.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        sccsjck = 0;
                                    }
                                    // Stock is recomputed from scratch, not adjusted by a delta:
                                    // e.g. purchases summing 10 minus shipments summing 3 gives
                                    // shul 7, whatever the inventory row held before.
                                    double ncsl = sccjh - sccck;
                                    double ncsjzl = sccjhsj - sccsjck;
                                    if (lk.Count > 0)
                                    {
                                        kcm = kcbll.GetModel(lk[0].id);
                                        kcm.shul = ncsl;
                                        kcm.sjzl = ncsjzl;
                                        kcbll.Update(kcm);
                                    }
                                }
                                else
                                {
                                    // No inventory row yet: one is created from this line, with
                                    // pinji taken from the product master's pymc when a product
                                    // with this code exists, otherwise "".
                                    List<Product> lp = new Maticsoft.BLL.ProductService().GetPageList(1, 1,"ID",false, "pmbm = '" + SqlStr(product.ProductCode) + "'");
                                    string pymc = "";
                                    if (lp.Count > 0)
                                    {
                                        pymc = lp[0].pymc;
                                    }
                                    kcm.ssgs = st[3];
                                    kcm.pmbm = product.ProductCode;
                                    kcm.pmmc = product.ProductName;
                                    kcm.kfmc = st[4];
                                    kcm.ganghao = product.ganghao;
                                    kcm.luhao = "";
                                    kcm.guige = product.guige;
                                    kcm.caizhi = product.caizhi;
                                    kcm.pinji = pymc;
                                    kcm.chandi = product.chandi;
                                    kcm.danw = product.Unit;
                                    // A new inventory row starts with this single line's
                                    // quantities rather than with the summed totals used on
                                    // update.
                                    kcm.meijshul = 0;
                                    kcm.shul = double.Parse(product.zhongl);
                                    kcm.sjzl = double.Parse(product.shishou);
                                    kcm.yzhongl = double.Parse(product.yzhongl);
                                    kcbll.Add(kcm);

                                }

                            }
                            else
                            {
                                // Insert path inside edit mode: the line copies the header fields
                                // from RawRow and is filed under dcode, which now holds the
                                // existing purchase's jhcode.
                                string[] jhdw = st[0].Split(new char[] { ',' });
                                jhmx.jhcode = dcode;
                                jhmx.kfmc = st[4];
                                jhmx.jhdw = jhdw[0];
                                jhmx.jhdwmc = jhdw[1];
                                jhmx.rkdate = Convert.ToDateTime(st[1]);
                                jhmx.jhtype = st[2];
                                jhmx.ssgs = st[3];
                                if (st[2] == "6")
                                {
                                    jhmx.bs = "1";
                                }
                                else
                                {
                                    jhmx.bs = st[11];
                                }
                                jhmx.jbr = st[6];
                                jhmx.zffs = st[7];
                                jhmx.ydcode = st[8];
                                jhmx.hycode = "";
                                jhmx.jhhsm = st[5];
                                jhmx.xsd = st[9];
                                jhmx.zt = st[10];
                                jhmx.mdrq = Convert.ToDateTime(st[12]);
                                jhmx.bz1 = st[15];
                                jhmx.jcbz = st[13];


                                jhmx.pmbm = product.ProductCode;
                                jhmx.chandi = product.chandi;
                                jhmx.pmmc = product.ProductName;
                                jhmx.pymc = product.PinyinName;
                                // zhijing, contract, transport and freight fields are stored as
                                // zero or empty; the matching ProductData properties are not read.
                                jhmx.zhijing = 0;
                                jhmx.guige = product.guige;
                                jhmx.caizhi = product.caizhi;
                                jhmx.pinji = product.pinji;
                                jhmx.danw = product.Unit;
                                jhmx.meijshul = double.Parse(product.meijshul);
                                jhmx.yzhongl = double.Parse(product.yzhongl);
                                jhmx.zhongl = double.Parse(product.zhongl);
                                jhmx.yuanfa = double.Parse(product.RawWeight);
                                jhmx.shishou = double.Parse(product.shishou);
                                jhmx.danjia = double.Parse(product.danjia);

                                double djj = double.Parse(product.danjia);
                                double yf = double.Parse(product.RawWeight);
                                double jc = double.Parse(product.shishou);
                                double bbj = (djj * yf) / jc;

                                jhmx.baobenjia = bbj;
                                jhmx.heji = double.Parse(product.Subtotal);
                                jhmx.bz = product.Remark;
                                jhmx.ganghao = product.ganghao;
                                jhmx.heyuehao = "";
                                jhmx.hetonghao = "";
                                jhmx.yunshuhao = "";
                                jhmx.bangcha = 0;
                                jhmx.jinhuojia = 0;
                                jhmx.yunfeidanjia = 0;
                                jhmx.yunfei = 0;
                                jhmx.luhao = product.HeatNumber;
                                jhmx.sunxh = product.WasteRate;
                                jhmx.jysm = product.ProcessingNote;
                                jhmx.isdel = 0;
                                // The new line is inserted before the inventory sums so they
                                // include it.
                                jhmxbll.Add(jhmx);


                                //先更新库存内数据
                                if (kcbll.GetCount("ssgs = '" + SqlStr(st[3]) + "' and pmbm = '" + SqlStr(product.ProductCode) + "' and kfmc = '" + SqlStr(st[4]) + "'") > 0)
                                {
                                    // Same inventory recalculation as the update path, keyed on
                                    // the company from field 3 instead of the line's stored ssgs.
                                    List<Inventory> lk = kcbll.GetPageList(1, 1, "ID", false, "ssgs = '" + SqlStr(st[3]) + "' and pmbm = '" + SqlStr(product.ProductCode) + "' and kfmc = '" + SqlStr(st[4]) + "'");
                                    DataSet djh = DbHelper.ExecuteDataSet("select sum(zhongl) as shul,sum(shishou) as sjzl from jhbmx where ssgs = '" + SqlStr(st[3]) + "' and pmbm = '" + SqlStr(product.ProductCode) + "' and kfmc = '" + SqlStr(st[4]) + "' and isdel=0");
                                    DataSet dck = DbHelper.ExecuteDataSet("select sum(shul) as shul,sum(xsdw) as sjzl from ckbmx where ssgs = '" + SqlStr(st[3]) + "' and pmbm = '" + SqlStr(product.ProductCode) + "' and thd = '" + SqlStr(st[4]) + "'  and isdel=0");
                                    double sccjh = 0d; double sccjhsj = 0d;
                                    if (!string.IsNullOrEmpty(djh.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        sccjh = double.Parse(djh.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        sccjh = 0;
                                    }
                                    if (!string.IsNullOrEmpty(djh.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        sccjhsj = double.Parse(djh.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        sccjhsj = 0;
                                    }
                                    double sccck = 0d; double sccsjck = 0d;
                                    if (!string.IsNullOrEmpty(dck.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        sccck = double.Parse(dck.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        sccck = 0;
                                    }
                                    if (!string.IsNullOrEmpty(dck.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        sccsjck = double.Parse(dck.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        sccsjck = 0;
                                    }
                                    double ncsl = sccjh - sccck;
                                    double ncsjzl = sccjhsj - sccsjck;
                                    if (lk.Count > 0)
                                    {
                                        kcm = kcbll.GetModel(lk[0].id);
                                        kcm.shul = ncsl;
                                        kcm.sjzl = ncsjzl;
                                        kcbll.Update(kcm);
                                    }

                                }
                                else
                                {
                                    List<Product> lp = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SqlStr(product.ProductCode) + "'");
                                    string pymc = "";
                                    if (lp.Count > 0)
                                    {
                                        pymc = lp[0].pymc;
                                    }
                                    kcm.ssgs = st[3];
                                    kcm.pmbm = product.ProductCode;
                                    kcm.pmmc = product.ProductName;
                                    kcm.kfmc = st[4];
                                    kcm.ganghao = product.ganghao;
                                    kcm.luhao = "";
                                    kcm.guige = product.guige;
                                    kcm.caizhi = product.caizhi;
                                    kcm.pinji = pymc;
                                    kcm.chandi = product.chandi;
                                    kcm.danw = product.Unit;
                                    kcm.meijshul = 0;
                                    kcm.shul = double.Parse(product.zhongl);
                                    kcm.sjzl = double.Parse(product.shishou);
                                    kcm.yzhongl = double.Parse(product.yzhongl);
                                    kcbll.Add(kcm);
                                }

                            }
                            //更新重量内容
                            double shl = 0d; double yzl = 0d; double jcl = 0d; double hj = 0d;
                            // After each edit-mode row the header totals are rebuilt from up to
                            // 1000 non-deleted lines of this purchase, read inside the same
                            // transaction so they include the rows just written.
                            List<PurchaseDetail> lx = new Maticsoft.BLL.PurchaseDetailService().GetPageList(1000, 1, "ID", false, "jhcode = '" + SqlStr(dcode) + "' and isdel=0");
                            if (lx.Count > 0)
                            {
                                foreach (PurchaseDetail item in lx)
                                {
                                    // The mapping crosses names: line zhongl is summed into header
                                    // shul, line yuanfa into header zhongl, line shishou into
                                    // header shishou and line heji into header heji.
                                    shl += item.zhongl;
                                    jcl += item.shishou;
                                    yzl += item.yuanfa;
                                    hj += item.heji;
                                }
                            }
                            // Reloaded by the field 17 id so the fresh totals overwrite the values
                            // the first row took from fields 18-21.
                            jhm = jhbll.GetModel(int.Parse(st[17]));
                            jhm.shul = shl;
                            jhm.zhongl = yzl;
                            jhm.shishou = jcl;
                            jhm.heji = hj;
                            jhbll.Update(jhm);

                            //自动删除主表数据
                            if (jhmxbll.GetCount("jhcode = '" + SqlStr(dcode) + "' and isdel=0") == 0)
                            {
                                // When every line of the purchase has isdel set, the header itself
                                // is marked deleted.
                                jhm = jhbll.GetModel(int.Parse(st[17]));
                                jhm.isdel = 1;
                                jhbll.Update(jhm);
                            }
                        }
                        else
                        {
                            // New-receipt mode: each row becomes a detail line under the generated
                            // dcode. No header totals are recomputed on this path, so the header
                            // keeps the totals from fields 18-21.
                            string[] jhdw = st[0].Split(new char[] { ',' });
                            jhmx.jhcode =dcode;
                            jhmx.kfmc = st[4];
                            jhmx.jhdw = jhdw[0];
                            jhmx.jhdwmc = jhdw[1];
                            jhmx.rkdate = Convert.ToDateTime(st[1]);
                            jhmx.jhtype = st[2];
                            jhmx.ssgs = st[3];
                            if (st[2] == "6")
                            {
                                jhmx.bs = "1";
                            }
                            else
                            {
                                jhmx.bs = st[11];
                            }
                            jhmx.jbr = st[6];
                            jhmx.zffs = st[7];
                            jhmx.ydcode = st[8];
                            jhmx.hycode = "";
                            jhmx.jhhsm = st[5];
                            jhmx.xsd = st[9];
                            jhmx.zt = st[10];
                            jhmx.mdrq = Convert.ToDateTime(st[12]);
                            jhmx.bz1 = st[15];
                            jhmx.jcbz = st[13];


                            jhmx.pmbm = product.ProductCode;
                            jhmx.pymc = product.PinyinName;
                            jhmx.zhijing = 0;
                            jhmx.chandi = product.chandi;
                            jhmx.pmmc = product.ProductName;
                            jhmx.guige = product.guige;
                            jhmx.caizhi = product.caizhi;
                            jhmx.pinji = product.pinji;
                            jhmx.danw = product.Unit;
                            jhmx.meijshul = double.Parse(product.meijshul);
                            jhmx.yzhongl = double.Parse(product.yzhongl);
                            jhmx.zhongl = double.Parse(product.zhongl);
                            jhmx.yuanfa = double.Parse(product.RawWeight);
                            jhmx.shishou = double.Parse(product.shishou);
                            jhmx.danjia = double.Parse(product.danjia);

                            double djj = double.Parse(product.danjia);
                            double yf = double.Parse(product.RawWeight);
                            double jc = double.Parse(product.shishou);
                            // Same unit-cost formula as the edit path; shishou 0 gives Infinity or
                            // NaN.
                            double bbj = (djj * yf) / jc;

                            jhmx.baobenjia = bbj;
                            jhmx.heji = double.Parse(product.Subtotal);
                            jhmx.bz = product.Remark;
                            jhmx.ganghao = product.ganghao;
                            jhmx.heyuehao = "";
                            jhmx.hetonghao = "";
                            jhmx.yunshuhao = "";
                            jhmx.bangcha = 0;
                            jhmx.jinhuojia = 0;
                            jhmx.yunfeidanjia = 0;
                            jhmx.yunfei = 0;
                            jhmx.luhao = product.HeatNumber;
                            jhmx.sunxh = product.WasteRate;
                            jhmx.jysm = product.ProcessingNote;
                            jhmx.isdel = 0;
                            // Inserted before the inventory step so the purchase-side sum includes
                            // this line.
                            jhmxbll.Add(jhmx);


                            //先更新库存内数据
                            if (kcbll.GetCount("ssgs = '" + SqlStr(st[3]) + "' and pmbm = '" + SqlStr(product.ProductCode) + "' and kfmc = '" + SqlStr(st[4]) + "'") > 0)
                            {
                                // Recalculates the stock of this company, product and warehouse as
                                // all non-deleted purchase lines minus all non-deleted outgoing
                                // lines, then overwrites the first inventory row found.
                                List<Inventory> lk = kcbll.GetPageList(1, 1, "ID", false, "ssgs = '" + SqlStr(st[3]) + "' and pmbm = '" + SqlStr(product.ProductCode) + "' and kfmc = '" + SqlStr(st[4]) + "'");
                                DataSet djh = DbHelper.ExecuteDataSet("select sum(zhongl) as shul,sum(shishou) as sjzl from jhbmx where ssgs = '" + SqlStr(st[3]) + "' and pmbm = '" + SqlStr(product.ProductCode) + "' and kfmc = '" + SqlStr(st[4]) + "' and isdel=0");
                                DataSet dck = DbHelper.ExecuteDataSet("select sum(shul) as shul,sum(xsdw) as sjzl from ckbmx where ssgs = '" + SqlStr(st[3]) + "' and pmbm = '" + SqlStr(product.ProductCode) + "' and thd = '" + SqlStr(st[4]) + "'  and isdel=0");
                                double sccjh = 0d; double sccjhsj = 0d;
                                if (!string.IsNullOrEmpty(djh.Tables[0].Rows[0]["shul"].ToString()))
                                {
                                    sccjh = double.Parse(djh.Tables[0].Rows[0]["shul"].ToString());
                                }
                                else
                                {
                                    sccjh = 0;
                                }
                                if (!string.IsNullOrEmpty(djh.Tables[0].Rows[0]["sjzl"].ToString()))
                                {
                                    sccjhsj = double.Parse(djh.Tables[0].Rows[0]["sjzl"].ToString());
                                }
                                else
                                {
                                    sccjhsj = 0;
                                }
                                double sccck = 0d; double sccsjck = 0d;
                                if (!string.IsNullOrEmpty(dck.Tables[0].Rows[0]["shul"].ToString()))
                                {
                                    sccck = double.Parse(dck.Tables[0].Rows[0]["shul"].ToString());
                                }
                                else
                                {
                                    sccck = 0;
                                }
                                if (!string.IsNullOrEmpty(dck.Tables[0].Rows[0]["sjzl"].ToString()))
                                {
                                    sccsjck = double.Parse(dck.Tables[0].Rows[0]["sjzl"].ToString());
                                }
                                else
                                {
                                    sccsjck = 0;
                                }
                                double ncsl = sccjh - sccck;
                                double ncsjzl = sccjhsj - sccsjck;
                                if (lk.Count > 0)
                                {
                                    kcm = kcbll.GetModel(lk[0].id);
                                    kcm.shul = ncsl;
                                    kcm.sjzl = ncsjzl;
                                    kcbll.Update(kcm);
                                }  
                            }
                            else
                            {
                                // First receipt of this product into this warehouse: a new
                                // inventory row is seeded from this line's zhongl, shishou and
                                // yzhongl.
                                List<Product> lp = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SqlStr(product.ProductCode) + "'");
                                string pymc = "";
                                if (lp.Count > 0)
                                {
                                    pymc = lp[0].pymc;
                                }
                                kcm.ssgs = st[3];
                                kcm.pmbm = product.ProductCode;
                                kcm.pmmc = product.ProductName;
                                kcm.kfmc = st[4];
                                kcm.ganghao = product.ganghao;
                                kcm.luhao = "";
                                kcm.guige = product.guige;
                                kcm.caizhi = product.caizhi;
                                kcm.pinji = pymc;
                                kcm.chandi = product.chandi;
                                kcm.danw = product.Unit;
                                kcm.meijshul = 0;
                                kcm.shul = double.Parse(product.zhongl);
                                kcm.sjzl = double.Parse(product.shishou);
                                kcm.yzhongl = double.Parse(product.yzhongl);
                                kcbll.Add(kcm);
                            }
                        }
                    }

                    // Counted at the end so the skipped first element still advances the counter
                    // to 1 for the header row.
                    icount++;
                }

                // The purchase id is found by its jhcode, which also finds the header added
                // earlier in this transaction in new mode.
                List<Maticsoft.Model.Purchase> ls = jhbll.GetPageList(1, 1,"ID",false, "jhcode = '" + SqlStr(dcode) + "'");
                if (ls.Count > 0)
                {
                    result.PurchaseId = ls[0].id.ToString();
                }
                result.Success = true;
                result.Message = "数据保存成功！";
                // Complete is the last call in the scope; any exception before it leaves the scope
                // uncompleted, so disposing it rolls back the header, detail and inventory writes
                // together.
                scope.Complete();
                }
            }
            catch (Exception ex)
            {
                // Success stays false and the exception text is appended to the message, so the
                // browser learns why, while the database changes are rolled back.
                result.Message = "保存过程中发生错误: " + ex.Message;
            }

            return result;
        }
        #endregion


        #region 操作
        //操作
        public string BuildActionHtml()
        {
            string id = this.Eval("id").ToString();
            string CaoZuo = "";
            if (LSBC.GetCount(TiaoJian) > 0)
            {
                // Each checkbox is named ppdelid and carries the row id as value; clicking it
                // calls the client checkItem function with 'blogall'.
                CaoZuo = CaoZuo + "<input type='checkbox' name='ppdelid' value=" + id + " onClick=\"checkItem(this, 'blogall')\">";
            }
            else
            {
                CaoZuo = "还没有信息！";
            }
            return CaoZuo;
        }
        #endregion

        #region 按钮点击
        /// <summary>
        /// Adds one blank draft line, with empty text and zero numbers, then rebinds the first 100
        /// drafts for the current filter so the new row appears in the grid.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            LSMC.jhcode = "";
            LSMC.pmbm = "";
            LSMC.chandi = "";
            LSMC.pmmc = "";
            LSMC.guige = "";
            LSMC.caizhi = "";
            LSMC.pinji = "";
            LSMC.danw = "";
            LSMC.meijshul = 0;
            LSMC.yzhongl = 0;
            LSMC.zhongl = 0;
            LSMC.yuanfa = 0;
            LSMC.shishou = 0;
            LSMC.danjia = 0;
            LSMC.baobenjia = 0;
            LSMC.heji = 0;
            LSMC.bz = "";
            LSMC.ganghao = "";
            LSMC.heyuehao = "";
            LSMC.hetonghao = "";
            LSMC.yunshuhao = "";
            LSMC.bangcha = 0;
            LSMC.jinhuojia = 0;
            LSMC.yunfeidanjia = 0;
            LSMC.yunfei = 0;
            // isdel 0 keeps the new draft line visible to lists that filter on deleted lines.
            LSMC.isdel = 0;
            LSBC.Add(LSMC);
            List<PurchaseDetailDraft> li = LSBC.GetPageList(100, 1,"id",false, TiaoJian);
            GridView1.DataSource = li;
            GridView1.DataBind();
        }

        #endregion

        #region 按钮点击
        /// <summary>
        /// Opens the print page for the purchase id held in pid, which is filled only in edit mode;
        /// in new mode the id in the link is empty.
        /// </summary>
        protected void Button1_Click1(object sender, EventArgs e)
        {
           
            Response.Redirect("StockInPrintPage.aspx?id=" + pid.Text);
        }
        #endregion
    }
}
namespace Maticsoft.NewProDev.Admin
{
        // 自动完成项模型类
        public class AutoCompleteItem
        {
            /// <summary>
            /// Item shape returned by the search methods: id is the record key, label is the
            /// display text, and value is the text handed back to the browser, e.g. "12,名称" for
            /// customers or the contract number for contracts.
            /// </summary>
            public int id { get; set; }
            public string label { get; set; }
            public string value { get; set; }
        }
}
