/*
 * Serves an ASP.NET Web Forms page for entering and editing zkb documents, each a header plus
 * lines that move items from the ckgs/ckkfmc side to the rkgs/rkkfmc side. On first load,
 * Page_Load fills the header controls and binds the user and warehouse lists. It then shows either
 * TransferItemDraft rows or, in edit mode, the stored header and its TransferItem lines. Static
 * JSON page methods serve line entry: GetProducts and GetProductDetails search and describe
 * inventory rows for the source side, GetProductszr and GetProductDetailszr search and describe
 * catalogue products for the target side. SaveProducts persists a whole posted batch. For each
 * line it writes a TransferItem, a PurchaseDetail on the rkgs side and a CheckoutModel on the ckgs
 * side, then rebuilds Inventory quantities for both sides from those detail tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data;
using System.Data.OleDb;
using System.Web.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web;
using NPOI.HSSF.Util;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using Maticsoft.Model;
using Pinyin4net.Format;
using Pinyin4net;
using Maticsoft.BLL;
using Maticsoft.Common;
using System.Reflection.Emit;
using System.Net.Mail;
using CNVP.Framework.Helper;
namespace Maticsoft.NewProDev.Admin.StockTransfer
{
    /// <summary>
    /// Page class. Instance fields live for one request only. The static WebMethods below read no
    /// page state and create their own service objects on every call, so each JSON request starts
    /// from fresh objects.
    /// </summary>
    public class zkbedit : System.Web.UI.Page
    {
        /// <summary>
        /// Reply sent back by SaveProducts. Success and Message report the outcome. Sid carries the
        /// header id found through the last processed line's code, and stays null when no header
        /// matches that code.
        /// </summary>
        public class SaveResult
        {
            public bool Success { get; set; }
            public string Message { get; set; }

            public string Sid { get; set; }
        }

        /// <summary>
        /// Reply shape of the two detail lookups. The plain fields describe the source item and the
        /// zr-prefixed fields describe the target item. Every value except ProductID is sent as
        /// text.
        /// </summary>
        public class ProductDetails
        {
            public int ProductID { get; set; }
            public string pmmc { get; set; }
            public string pmbm { get; set; }
            public string chandi { get; set; }
            public string guige { get; set; }
            public string caizhi { get; set; }
            public string yzhongl { get; set; }
            public string zrpmbm { get; set; }
            public string zrpmmc { get; set; }
            public string zrguige { get; set; }
            public string zrcaizhi { get; set; }
            /// <summary>
            /// syshul and syzhongl are filled only by GetProductDetails, from the inventory row's
            /// shul and sjzl. GetProductDetailszr leaves them null.
            /// </summary>
            public string syshul { get; set; }
            public string syzhongl { get; set; }
        }
        /// <summary>
        /// One posted grid line. SaveProducts reads only elements after the first. The header
        /// values arrive packed into each line's PackedRow rather than as separate properties.
        /// </summary>
        public class ProductData
        {
            /// <summary>
            /// Header values joined with '@'. SaveProducts reads index 0 date, 1 ywlx, 2 ckgs, 3
            /// ckkfmc, 4 rkgs, 5 rkkfmc, 6 ywjbr, 7 bs, 8 ysch, 9 zkcode, 10 ckfs, 11 caozr, 12 bz,
            /// 13 the mode text compared with "edit", 14 the header id, and 15 to 17 dunw, shul and
            /// heji.
            /// </summary>
            public string PackedRow { get; set; }
            /// <summary>
            /// Id of a stored TransferItem. In edit mode a non-empty id selects update-in-place,
            /// and an empty id makes the line a new insert under the existing header.
            /// </summary>
            public string id { get; set; }
            public string pmbm { get; set; }
            public string pmmc { get; set; }
            public string chandi { get; set; }
            public string guige { get; set; }
            public string caizhi { get; set; }
            public string zrpmbm { get; set; }
            public string zrpmmc { get; set; }
            public string zrguige { get; set; }
            public string zrcaizhi { get; set; }
            public string kpguige { get; set; }
            public string ganghao { get; set; }
            /// <summary>
            /// Numeric values travel as text and SaveProducts parses them with double.Parse. An
            /// empty or non-numeric value therefore throws, and the save ends in the catch block.
            /// </summary>
            public string shul { get; set; }
            public string yzhongl { get; set; }
            public string chukdunw { get; set; }
            public string danj { get; set; }
            public string heji { get; set; }
            public string OwnerName { get; set; }
            public string TotalAmount { get; set; }
            public string beiz { get; set; }
            /// <summary>
            /// Expected to be "0" or "1". SaveProducts compares the text directly in several places
            /// and parses it with int.Parse in others. Other text either skips the writes guarded
            /// by those comparisons or throws.
            /// </summary>
            public string isdel { get; set; }
        }
        /// <summary>
        /// Set to "none" by MyDataBind2 when the loaded header has shsign 1, and left null
        /// otherwise. It is a public field, so the page markup can read it.
        /// </summary>
        public string displaystr;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected TextBox TextBox1;
        /// <summary>
        /// Mode marker: "newss" for a fresh document and "edit" when the request asks for editing.
        /// SaveProducts makes the same distinction by comparing packed index 13 with "edit".
        /// </summary>
        protected TextBox TextBox16;
        /// <summary>
        /// Holds the header id in edit mode; it stays empty for a new document.
        /// </summary>
        protected TextBox pid;
        protected TextBox TextBox2;
        protected TextBox TextBox3;
        protected DropDownList DropDownList1;
        protected TextBox TextBox4;
        protected DropDownList DropDownList2;
        protected DropDownList DropDownList5;
        protected DropDownList DropDownList3;
        protected TextBox TextBox6;
        /// <summary>
        /// Document code: the generated one for a new document, or the stored zkcode when editing.
        /// Page_Load disables it so it cannot be typed over.
        /// </summary>
        protected TextBox TextBox7;
        protected DropDownList DropDownList4;
        protected TextBox TextBox8;
        protected TextBox TextBox9;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label3;
        protected GridView GridView1;
        protected System.Web.UI.WebControls.Label QuantityTotalLabel;
        protected System.Web.UI.WebControls.Label WeightTotalLabel;
        protected System.Web.UI.WebControls.Label AmountTotalLabel;
        private Model.Product PMMC = new Model.Product();
        private Model.zkb MC = new Model.zkb();
        private Model.TransferItemDraft LSMC = new Model.TransferItemDraft();
        private Model.TransferItem MXMC = new Model.TransferItem();
        private BLL.ProductService PMBC = new BLL.ProductService();
        private BLL.zkb BC = new BLL.zkb();
        /// <summary>
        /// LSBC is used twice: it turns the query-string filter into TiaoJian in Page_Load, and it
        /// lists the draft rows shown for a new document.
        /// </summary>
        private BLL.TransferItemDraftService LSBC = new BLL.TransferItemDraftService();
        /// <summary>
        /// MXBC lists the stored lines of the header being edited, filtered by the zkcode condition
        /// that MyDataBind2 builds.
        /// </summary>
        private BLL.TransferItemService MXBC = new BLL.TransferItemService();

        //列表当前条件
        public string TiaoJian
        {
            // The value is kept in ViewState under the key UseThingsTiaoJian, so it survives
            // postbacks. When nothing has been stored yet, the getter returns an empty string
            // rather than null.
            get
            {
                if (ViewState["UseThingsTiaoJian"] == null)
                {
                    return "";
                }
                else
                {
                    return ViewState["UseThingsTiaoJian"].ToString();
                }
            }
            set { ViewState["UseThingsTiaoJian"] = value; }
        }
        /// <summary>
        /// Copied from the request in edit mode. MyDataBind2 reads Request.QueryString itself
        /// rather than this field.
        /// </summary>
        public string id;
        /// <summary>
        /// All setup runs on the first request only. On postbacks the controls keep their values
        /// through ViewState and nothing is reloaded or rebound here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Starts from no filter, so without a TiaoJian query value the draft list is
                // unfiltered.
                TiaoJian = "";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    // The URL-decoded query value and the current filter are both handed to
                    // LSBC.SafeWhere, and whatever it returns becomes the list filter.
                    TiaoJian = LSBC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian);
                }
                // Proposed code: the prefix plus an 18-digit timestamp, 14 digits down to seconds
                // and four fractional digits. Two loads produce the same code only within the same
                // ten-thousandth of a second.
                TextBox7.Text = "HZ-" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
                TextBox2.Text = "转库";
                TextBox3.Text = "示例公司";
                TextBox4.Text = "示例公司";
                TextBox1.Text = DateTime.Now.ToString("yyyy-MM-dd");
                // Requires Session["username"]. If the session value is missing, ToString on null
                // throws before any list is bound.
                TextBox8.Text = Session["username"].ToString();
                TextBox16.Text = "newss";
                // The three lists are bound before MyDataBind2 runs, because setting SelectedValue
                // there needs the items already present.
                DropLoadSet1();
                DropLoadSet2();
                DropLoadSet3();

                // Request["..."] checks the query string, then the form, cookies and server
                // variables, so the edit flag and the id can arrive from any of those.
                // MyDataBind2, however, reads the id from the query string only.
                if (Request["edit"] == "edit")
                {
                    TextBox16.Text = "edit";
                    pid.Text = Request["id"];
                    id = Request["id"];
                    // Both warehouse lists are locked in edit mode, so the posted ckkfmc and
                    // rkkfmc remain the loaded values.
                    DropDownList1.Enabled = false;
                    DropDownList2.Enabled = false;
                    MyDataBind2(1); 
                }
                else
                {
                    MyDataBind(1);
                }
                // These fields are filled by code only and are shown read-only to the user.
                TextBox2.Enabled = false;
                TextBox3.Enabled = false;
                TextBox4.Enabled = false;
                TextBox7.Enabled = false;
            }
        }
        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal; for example
        /// A'B becomes A''B. Null passes through as null. Every quoted value in the filters and
        /// queries of this page passes through this method.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// Binds page pidx of 20 TransferItemDraft rows, sorted on id and filtered by TiaoJian.
        /// This is the grid shown for a new document.
        /// </summary>
        public void MyDataBind(int pidx)
        {          
            List<Model.TransferItemDraft> list = LSBC.GetPageList(20, pidx, "id", false, TiaoJian);
            GridView1.DataSource = list;
            GridView1.DataBind();         
        }
        /// <summary>
        /// Loads the header named by the query-string id into the form, then binds that header's
        /// lines into the same grid. int.Parse throws when the id is missing or not numeric.
        /// </summary>
        public void MyDataBind2(int pidx)
        {
            MC = BC.GetModel(int.Parse(Request.QueryString["id"].ToString()));
            TextBox1.Text = MC.zkdate.ToString("yyyy-MM-dd");
            TextBox2.Text = MC.ywlx;
            TextBox3.Text = MC.ckgs;
            // SelectedValue must match an item's value, or the list control throws. The warehouse
            // lists use id as their value, so the stored ckkfmc and rkkfmc are expected to hold
            // warehouse ids.
            DropDownList1.SelectedValue = MC.ckkfmc;
            TextBox4.Text = MC.rkgs;
            DropDownList2.SelectedValue = MC.rkkfmc;
            DropDownList5.SelectedValue = MC.ywjbr;
            DropDownList3.SelectedValue = MC.bs;
            TextBox6.Text = MC.ysch;
            TextBox7.Text = MC.zkcode;
            DropDownList4.SelectedValue = MC.ckfs;
            // The operator box shows the current user, not the caozr stored on the header.
            TextBox8.Text = Session["username"].ToString();
            TextBox9.Text = MC.bz;
            if (MC.shsign == 1)
            {
                displaystr = "none";
            }          
            // Totals come from the stored header fields. In edit mode SaveProducts rebuilds these
            // from the live lines.
            WeightTotalLabel.Text = MC.dunw.ToString();
            QuantityTotalLabel.Text = MC.shul.ToString();
            AmountTotalLabel.Text = MC.heji.ToString();
            // Replaces the draft filter in ViewState with one selecting this header's live lines.
            // For example, code A'B produces: zkcode = 'A''B' and isdel=0.
            TiaoJian = "zkcode = '" + SqlValue(MC.zkcode) + "' and isdel=0";

            // Asks for up to 1000 lines on a single page, so a header with fewer lines shows them
            // all at once.
            List<Model.TransferItem> list = MXBC.GetPageList(1000, pidx, "id", true, TiaoJian);
            GridView1.DataSource = list;
            GridView1.DataBind();
        }
        /// <summary>
        /// Binds the user list with userName as both text and value. It then appends a placeholder
        /// with an empty value and selects it, so no user is chosen until someone picks one or
        /// MyDataBind2 sets ywjbr.
        /// </summary>
        public void DropLoadSet1()
        {
            DropDownList5.DataTextField = "userName";
            DropDownList5.DataValueField = "userName";
            DropDownList5.DataSource = Getuser();
            DropDownList5.DataBind();
            ListItem li = new ListItem();
            li.Text = "请选择";
            li.Value = "";
            DropDownList5.Items.Add(li);
            DropDownList5.SelectedIndex = DropDownList5.Items.Count - 1;

        }
        /// <summary>
        /// Binds the ckkfmc warehouse list, showing kfmc but posting the warehouse id, and ends
        /// with a selected empty placeholder.
        /// </summary>
        public void DropLoadSet2()
        {
            DropDownList1.DataTextField = "kfmc";
            DropDownList1.DataValueField = "id";
            DropDownList1.DataSource = GetWarehouses();
            DropDownList1.DataBind();
            ListItem li = new ListItem();
            li.Text = "请选择";
            li.Value = "";
            DropDownList1.Items.Add(li);
            DropDownList1.SelectedIndex = DropDownList1.Items.Count - 1;

        }
        /// <summary>
        /// Binds the rkkfmc warehouse list the same way: kfmc as text, id as value, and a selected
        /// empty placeholder last.
        /// </summary>
        public void DropLoadSet3()
        {
            DropDownList2.DataTextField = "kfmc";
            DropDownList2.DataValueField = "id";
            DropDownList2.DataSource = GetWarehouses();
            DropDownList2.DataBind();
            ListItem li = new ListItem();
            li.Text = "请选择";
            li.Value = "";
            DropDownList2.Items.Add(li);
            DropDownList2.SelectedIndex = DropDownList2.Items.Count - 1;
        }
        /// <summary>
        /// Requests the first page of 100 sales departments sorted on id and copies the rows into a
        /// new list. The new list holds the same object references as the fetched one.
        /// </summary>
        public static List<Model.SalesDept> GetSalesUnits()
        {
            BLL.SalesDeptService bll = new BLL.SalesDeptService();
            List<Model.SalesDept> ds1 = new List<Model.SalesDept>();
            List<Model.SalesDept> ds = bll.GetPageList(100, 1, "id", true, "");
            foreach (Model.SalesDept dr1 in ds)
            {
                ds1.Add(dr1);
            }
            return ds1;
        }
        /// <summary>
        /// Requests the first page of 100 customers sorted on id and returns them as a new list
        /// holding the same objects.
        /// </summary>
        public static List<Model.Customer> GetCustomers()
        {
            BLL.CustomerService bll = new BLL.CustomerService();
            List<Model.Customer> ds1 = new List<Model.Customer>();
            List<Model.Customer> ds = bll.GetPageList(100, 1, "id", true, "");
            foreach (Model.Customer dr1 in ds)
            {
                ds1.Add(dr1);
            }
            return ds1;
        }
        /// <summary>
        /// Requests the first page of 100 warehouses sorted on id. Both warehouse drop-downs call
        /// this separately, so each binding issues its own query.
        /// </summary>
        public static List<Model.Warehouse> GetWarehouses()
        {
            BLL.WarehouseService bll = new BLL.WarehouseService();
            List<Model.Warehouse> ds1 = new List<Model.Warehouse>();
            List<Model.Warehouse> ds = bll.GetPageList(100, 1, "id", true, "");
            foreach (Model.Warehouse dr1 in ds)
            {
                ds1.Add(dr1);
            }
            return ds1;
        }
        /// <summary>
        /// Requests the first page of 100 payment methods sorted on id and copies the references
        /// into a new list.
        /// </summary>
        public static List<Model.PaymentMethod> GetPaymentMethods()
        {
            BLL.PaymentMethodService bll = new BLL.PaymentMethodService();
            List<Model.PaymentMethod> ds1 = new List<Model.PaymentMethod>();
            List<Model.PaymentMethod> ds = bll.GetPageList(100, 1, "id", true, "");
            foreach (Model.PaymentMethod dr1 in ds)
            {
                ds1.Add(dr1);
            }
            return ds1;
        }
        /// <summary>
        /// Requests the first page of 100 PriceBookCode rows sorted on id, passing false where the
        /// other loaders pass true, and copies them into a new list.
        /// </summary>
        public static List<Model.PriceBookCode> GetDepartments()
        {
            BLL.PriceBookCodeService bll = new BLL.PriceBookCodeService();
            List<Model.PriceBookCode> ds1 = new List<Model.PriceBookCode>();
            List<Model.PriceBookCode> ds = bll.GetPageList(100, 1, "id", false, "");
            foreach (Model.PriceBookCode dr1 in ds)
            {
                ds1.Add(dr1);
            }
            return ds1;
        }
        /// <summary>
        /// Requests the first page of 100 users sorted on userId. DropLoadSet1 binds the result by
        /// userName.
        /// </summary>
        public static List<Model.Users> Getuser()
        {
            BLL.Users bll = new BLL.Users();
            List<Model.Users> ds1 = new List<Model.Users>();
            List<Model.Users> ds = bll.GetPageList(100, 1, "userId", true, "");
            foreach (Model.Users dr1 in ds)
            {
                ds1.Add(dr1);
            }
            return ds1;
        }
        /// <summary>
        /// Only data rows get the hover script; header and footer rows pass through unchanged. The
        /// script keeps the previous background in the page-global variable c and restores it on
        /// mouseout.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    //鼠标悬停变背景色
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    //鼠标离开恢复原色  
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }


        /// <summary>
        /// JSON page method for the source-side search list. It builds one entry per inventory row,
        /// and each label shows stock figures next to the item's text fields.
        /// </summary>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<AutoCompleteItem> GetProducts(string prefix)
        {
            List<AutoCompleteItem> items = new List<AutoCompleteItem>();

            // Reads the first page of up to 500000 Inventory rows with an empty filter, ordered on
            // ID, so the reply can grow with the whole inventory table.
            List<Model.Inventory> list = new BLL.InventoryBll().GetPageList(500000, 1, "ID", false, "");

            foreach (var item in list)
            {
                // The label joins pmmc, caizhi, guige, shul and sjzl with the 丨 separator, while
                // value carries pmmc alone. ToString is called on each property, so a null text
                // field throws and the whole call fails.
                items.Add(new AutoCompleteItem
                {
                    id = item.id,
                    label = "名称：" + item.pmmc.ToString() + "丨材质：" + item.caizhi.ToString() + "丨规格：" + item.guige.ToString() + "丨数量：" + item.shul.ToString() + "丨重量：" + item.sjzl.ToString(),
                    value = item.pmmc.ToString()
                });
            }
            return items;
        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static ProductDetails GetProductDetails(int productId)
        {
            BLL.InventoryBll bll = new BLL.InventoryBll();
            Model.Inventory pro = bll.GetModel(productId);
            // The per-piece weight comes from the first catalogue row with the same pmbm, using
            // meijianzhongl. Without a match, yzhongl becomes "0".
            List<Maticsoft.Model.Product> list = new BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm='" + SqlValue(pro.pmbm) + "'");
            // The zr fields start as copies of the source item, so a line moves the same item
            // unless GetProductDetailszr later supplies a different target.
            return new ProductDetails
            {
                ProductID = pro.id,
                pmmc = pro.pmmc,
                pmbm = pro.pmbm,
                chandi = pro.chandi,
                guige = pro.guige,
                yzhongl = (list.Count > 0 ? list[0].meijianzhongl : 0).ToString(),
                caizhi = pro.caizhi,
                zrpmmc = pro.pmmc,
                zrpmbm = pro.pmbm,
                zrguige = pro.guige,
                zrcaizhi = pro.caizhi,
                syshul = pro.shul.ToString(),
                syzhongl = pro.sjzl.ToString(),
            };
        }
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static List<AutoCompleteItem> GetProductszr(string prefix)
        {
            List<AutoCompleteItem> items = new List<AutoCompleteItem>();

            List<Model.Product> list = new BLL.ProductService().GetPageList(500000, 1, "ID", false, "");

            foreach (var item in list)
            {
                items.Add(new AutoCompleteItem
                {
                    id = item.id,
                    label = "名称：" + item.pmmc.ToString() + "丨材质：" + item.caizhi.ToString() + "丨规格：" + item.guige.ToString(),
                    value = item.pmmc.ToString()
                });
            }
            return items;
        }
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static ProductDetails GetProductDetailszr(int productId)
        {
            BLL.ProductService bll = new BLL.ProductService();
            Model.Product pro = bll.GetModel(productId);
            return new ProductDetails
            {
                ProductID = pro.id,
                zrpmmc = pro.pmmc,
                zrpmbm = pro.pmbm,
                zrguige = pro.guige,
                zrcaizhi = pro.caizhi,
            };
        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static SaveResult SaveProducts(List<ProductData> products)
        {

            // Starts as a failure; only reaching the end of the try block sets Success to true.
            SaveResult result = new SaveResult { Success = false, Message = "保存失败" };
            // Shared across iterations. It is set from each line's packed index 9, replaced by the
            // stored header code in edit mode, and used after the loop to find Sid.
            string code = "";
            // These model objects are created once and reused for every line. Fields not assigned
            // before a later Add keep whatever an earlier line or a GetModel call left in them.
            Model.zkb zkcode = new Model.zkb();
            Model.PurchaseDetail jhbmx = new Model.PurchaseDetail();
            Model.CheckoutModel ckbmx = new Model.CheckoutModel();
            Model.TransferItem zkbmx = new Model.TransferItem();
            Model.Inventory kcb = new Model.Inventory();
            BLL.zkb zkcodebll = new BLL.zkb();
            BLL.PurchaseDetailService jhbmxbll = new BLL.PurchaseDetailService();
            BLL.CheckoutBll ckbmxbll = new BLL.CheckoutBll();
            BLL.TransferItemService zkbmxbll = new BLL.TransferItemService();
            BLL.InventoryBll kcbbll = new BLL.InventoryBll();

            try
            {
                // Counts positions in products, including the first element, which is skipped.
                int i = 0;

                foreach (var product in products)
                {

                    // The first element is never processed. The header is written while handling
                    // the second element, and line writes start there too.
                    if (i > 0)
                    {
                        // Every processed line needs at least 14 packed fields, 15 in edit mode,
                        // and 18 on the first processed line; fewer makes indexing throw inside
                        // the try block.
                        string[] strs = product.PackedRow.Split('@');
                        code = strs[9];
                        // In edit mode, code comes from the stored header with id strs[14]. It is
                        // read before the header update just below, so on the first line it is the
                        // value stored before this save.
                        if (strs[13] == "edit")
                        {
                            zkcode = zkcodebll.GetModel(int.Parse(strs[14]));
                            code = zkcode.zkcode;
                        }

                        // The header is written once, from the packed row of the first processed
                        // line.
                        if (i == 1)
                        {
                            // Edit: reloads the header and overwrites the posted fields, zkcode
                            // included. shr, shsign and isdel keep their stored values.
                            if (strs[13] == "edit") {
                                zkcode = zkcodebll.GetModel(int.Parse(strs[14]));
                                zkcode.zkdate = Convert.ToDateTime(strs[0]);
                                zkcode.ywlx = strs[1];
                                zkcode.xsd ="";
                                zkcode.ckgs = strs[2];
                                zkcode.ckkfmc = strs[3];
                                zkcode.rkgs = strs[4];
                                zkcode.rkkfmc = strs[5];
                                // These posted totals are overwritten later in the same call by
                                // the sums of the live lines.
                                zkcode.dunw = double.Parse(strs[15]);
                                zkcode.shul = double.Parse(strs[16]);
                                zkcode.heji = double.Parse(strs[17]);
                                zkcode.ywjbr = strs[6];
                                zkcode.bs = strs[7];
                                zkcode.ysch = strs[8];
                                zkcode.zkcode = strs[9];
                                zkcode.ckfs = strs[10];
                                zkcode.caozr = strs[11];
                                zkcode.bz = strs[12];
                                zkcodebll.Update(zkcode);
                            }
                            else
                            {
                                // New header: created with shsign 0, empty shr and isdel 0. Its
                                // totals are taken as posted and are not recomputed afterwards.
                                zkcode.zkdate = Convert.ToDateTime(strs[0]);
                                zkcode.ywlx = strs[1];
                                zkcode.xsd = "";
                                zkcode.ckgs = strs[2];
                                zkcode.ckkfmc = strs[3];
                                zkcode.rkgs = strs[4];
                                zkcode.rkkfmc = strs[5];
                                zkcode.ywjbr = strs[6];
                                zkcode.bs = strs[7];
                                zkcode.ysch = strs[8];
                                zkcode.dunw = double.Parse(strs[15]);
                                zkcode.shul = double.Parse(strs[16]);
                                zkcode.heji = double.Parse(strs[17]);
                                zkcode.zkcode = strs[9];
                                zkcode.ckfs = strs[10];
                                zkcode.caozr = strs[11];
                                zkcode.bz = strs[12];
                                zkcode.shr = "";
                                zkcode.shsign = 0;
                                zkcode.isdel = 0;
                                zkcodebll.Add(zkcode);
                            }
                        }

                        // Edit mode: lines with an id are updated in place and lines without one
                        // are inserted. After either case, the header totals are rebuilt.
                        if (strs[13] == "edit")
                        {
                            if (!string.IsNullOrEmpty(product.id)) {
                                // Only ganghao, the quantities, prices, beiz and isdel change; the
                                // product codes and names on the stored line stay as saved.
                                zkbmx = zkbmxbll.GetModel(int.Parse(product.id));
                                zkbmx.ganghao = product.ganghao;
                                zkbmx.shul = double.Parse(product.shul);
                                zkbmx.chukdunw = double.Parse(product.chukdunw);
                                zkbmx.danj = double.Parse(product.danj);
                                zkbmx.heji = double.Parse(product.heji);
                                zkbmx.suoyr = "";
                                zkbmx.beiz = product.beiz;
                                // A line posted with isdel 1 is marked deleted here. It then drops
                                // out of the header totals and out of the detail sums behind the
                                // stock figures.
                                zkbmx.isdel = int.Parse(product.isdel);
                                zkbmxbll.Update(zkbmx);
                                // Finds the PurchaseDetail by code index 9, ssgs rkgs, the target
                                // pmbm and kfmc rkkfmc, considering live rows only. Only the first
                                // match is touched.
                                List<Model.PurchaseDetail> jhbmxlist = new BLL.PurchaseDetailService().GetPageList(1,1,"ID",false, "jhcode = '" + SqlValue(strs[9]) + "' and  ssgs = '" + SqlValue(strs[4]) + "' and pmbm = '" + SqlValue(product.zrpmbm) + "' and kfmc = '" + SqlValue(strs[5]) + "' and isdel=0");
                                if (jhbmxlist.Count > 0)
                                {
                                    int jhid = jhbmxlist[0].id;
                                    jhbmx = jhbmxbll.GetModel(jhid);
                                    // A deleted line marks the PurchaseDetail deleted. Otherwise
                                    // zhongl takes the line's shul and both yuanfa and shishou
                                    // take chukdunw, the same mapping the insert path uses.
                                    if (product.isdel == "1")
                                    { 
                                        jhbmx.isdel = 1;
                                        jhbmxbll.Update(jhbmx);
                                    }
                                    else
                                    {
                                        jhbmx.zhongl = double.Parse(product.shul);
                                        jhbmx.yuanfa = double.Parse(product.chukdunw);
                                        jhbmx.shishou = double.Parse(product.chukdunw);
                                        jhbmx.danjia = double.Parse(product.danj);
                                        jhbmx.heji = double.Parse(product.heji);
                                        jhbmxbll.Update(jhbmx);
                                    }
                                    
                                }
                                // Finds the CheckoutModel by code, ssgs ckgs, the source pmbm and
                                // thd ckkfmc, again taking only the first live match.
                                List<Model.CheckoutModel> ckbmxlist = new BLL.CheckoutBll().GetPageList(1, 1, "ID", false, "ckcode = '" + SqlValue(strs[9]) + "' and  ssgs = '" + SqlValue(strs[2]) + "' and pmbm = '" + SqlValue(product.pmbm) + "' and thd = '" + SqlValue(strs[3]) + "' and isdel=0");
                                if (ckbmxlist.Count > 0)
                                {
                                    int ckid = ckbmxlist[0].id;
                                    ckbmx = ckbmxbll.GetModel(ckid);
                                    // A deleted line marks the CheckoutModel deleted. Otherwise
                                    // only shul, sjdw and xsdw are refreshed, and price fields on
                                    // the row stay as stored.
                                    if (product.isdel == "1")
                                    {
                                        ckbmx.isdel = 1;
                                        ckbmxbll.Update(ckbmx);
                                    }
                                    else {
                                        ckbmx.shul = double.Parse(product.shul);
                                        ckbmx.sjdw = double.Parse(product.chukdunw);
                                        ckbmx.xsdw = double.Parse(product.chukdunw);
                                        ckbmxbll.Update(ckbmx);
                                    }                                   
                                }


                                //判断是否有库存
                                if (kcbbll.GetCount("pmbm = '" + SqlValue(product.pmbm) + "' and kfmc = '" + SqlValue(strs[3]) + "' and ssgs='" + SqlValue(strs[2]) + "'") > 0)
                                {
                                    // Stock for the source item at ckgs and ckkfmc is rebuilt
                                    // rather than adjusted. Live jhbmx sums minus live ckbmx sums
                                    // absorb edits and deletions alike.
                                    List<Model.Inventory> list = new BLL.InventoryBll().GetPageList(1, 1, "ID", false, "ssgs = '" + SqlValue(strs[2]) + "' and pmbm = '" + SqlValue(product.pmbm) + "' and kfmc = '" + SqlValue(strs[3]) + "'");
                                    //取入库
                                    DataSet rkdt = DbHelper.ExecuteDataSet("select sum(zhongl) as shul,sum(shishou) as sjzl from jhbmx where ssgs = '" + SqlValue(strs[2]) + "' and pmbm = '" + SqlValue(product.pmbm) + "' and kfmc = '" + SqlValue(strs[3]) + "' and isdel=0");
                                    //取出库
                                    DataSet ckdt = DbHelper.ExecuteDataSet("select sum(shul) as shul,sum(xsdw) as sjzl from ckbmx where ssgs = '" + SqlValue(strs[2]) + "' and pmbm = '" + SqlValue(product.pmbm) + "' and thd = '" + SqlValue(strs[3]) + "'  and isdel=0");
                                    // SUM over no matching rows yields DBNull, whose ToString is
                                    // empty, hence the zero fallbacks below.
                                    double rkshul1 = 0;
                                    double rksjzl1 = 0;
                                    if (!string.IsNullOrEmpty(rkdt.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        rkshul1 = double.Parse(rkdt.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        rkshul1 = 0;
                                    }
                                    if (!string.IsNullOrEmpty(rkdt.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        rksjzl1 = double.Parse(rkdt.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        rksjzl1 = 0;
                                    }
                                    double cqshul1 = 0;
                                    double cqsjzl1 = 0;
                                    if (!string.IsNullOrEmpty(ckdt.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        cqshul1 = double.Parse(ckdt.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        cqshul1 = 0;
                                    }
                                    if (!string.IsNullOrEmpty(ckdt.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        cqsjzl1 = double.Parse(ckdt.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        cqsjzl1 = 0;
                                    }
                                    // Example: jhbmx sums of 50 and 12.5 and ckbmx sums of 20 and
                                    // 4 give shul 30 and sjzl 8.5.
                                    double t1shul = rkshul1 - cqshul1;
                                    double t1sjzl = rksjzl1 - cqsjzl1;
                                    // GetCount and this list use the same three conditions, so a
                                    // row is normally present here. Only the first one is updated.
                                    if (list.Count > 0)
                                    {
                                        kcb = kcbbll.GetModel(list[0].id);
                                        kcb.shul = t1shul;
                                        kcb.sjzl = t1sjzl;
                                        kcbbll.Update(kcb);
                                    }

                                }
                                else
                                {
                                    //添加

                                    List<Maticsoft.Model.Product> pmList = new BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SqlValue(product.pmbm) + "'");
                                    // No inventory row exists yet. A new one is created carrying
                                    // only this line's movement, negated for the source side.
                                    // pinji takes the catalogue pymc when the pmbm is found,
                                    // otherwise empty.
                                    string pmpymc = "";
                                    if (pmList.Count > 0)
                                    {
                                        pmpymc = pmList[0].pymc;

                                    }
                                    kcb.ssgs = strs[2];
                                    kcb.pmbm = product.pmbm;
                                    kcb.pmmc = product.pmmc;
                                    kcb.kfmc = strs[3];
                                    kcb.ganghao = "";
                                    kcb.luhao = "";
                                    kcb.guige = product.guige;
                                    kcb.caizhi = product.caizhi;
                                    kcb.pinji = pmpymc;
                                    kcb.chandi = product.chandi;
                                    kcb.danw = "";
                                    kcb.meijshul = 0;
                                    // Example: shul 3 and chukdunw 1.2 on an item with no row
                                    // leave shul -3 and sjzl -1.2.
                                    kcb.shul = -double.Parse(product.shul);
                                    kcb.sjzl = -double.Parse(product.chukdunw);
                                    kcb.yzhongl = 0;
                                    kcbbll.Add(kcb);

                                }
                                // Same rebuild for the target item zrpmbm at rkgs and rkkfmc,
                                // where the line's PurchaseDetail was written.
                                if (kcbbll.GetCount("pmbm = '" + SqlValue(product.zrpmbm) + "' and kfmc = '" + SqlValue(strs[5]) + "' and ssgs='" + SqlValue(strs[4]) + "'") > 0)
                                {
                                    List<Model.Inventory> list = new BLL.InventoryBll().GetPageList(1, 1, "ID", false, "ssgs = '" + SqlValue(strs[4]) + "' and pmbm = '" + SqlValue(product.zrpmbm) + "' and kfmc = '" + SqlValue(strs[5]) + "'");
                                    //取入库
                                    DataSet rkdt = DbHelper.ExecuteDataSet("select sum(zhongl) as shul,sum(shishou) as sjzl from jhbmx where ssgs = '" + SqlValue(strs[4]) + "' and pmbm = '" + SqlValue(product.zrpmbm) + "' and kfmc = '" + SqlValue(strs[5]) + "' and isdel=0");
                                    //取出库
                                    DataSet ckdt = DbHelper.ExecuteDataSet("select sum(shul) as shul,sum(xsdw) as sjzl from ckbmx where ssgs = '" + SqlValue(strs[4]) + "' and pmbm = '" + SqlValue(product.zrpmbm) + "' and thd = '" + SqlValue(strs[5]) + "'  and isdel=0");
                                    double rkshul1 = 0;
                                    double rksjzl1 = 0;
                                    if (!string.IsNullOrEmpty(rkdt.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        rkshul1 = double.Parse(rkdt.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        rkshul1 = 0;
                                    }
                                    if (!string.IsNullOrEmpty(rkdt.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        rksjzl1 = double.Parse(rkdt.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        rksjzl1 = 0;
                                    }
                                    double cqshul1 = 0;
                                    double cqsjzl1 = 0;
                                    if (!string.IsNullOrEmpty(ckdt.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        cqshul1 = double.Parse(ckdt.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        cqshul1 = 0;
                                    }
                                    if (!string.IsNullOrEmpty(ckdt.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        cqsjzl1 = double.Parse(ckdt.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        cqsjzl1 = 0;
                                    }
                                    // Example: jhbmx sums of 8 and 2.4 with no ckbmx rows give
                                    // shul 8 and sjzl 2.4, since the empty sums count as zero.
                                    double t1shul = rkshul1 - cqshul1;
                                    double t1sjzl = rksjzl1 - cqsjzl1;
                                    if (list.Count > 0)
                                    {
                                        kcb = kcbbll.GetModel(list[0].id);
                                        kcb.shul = t1shul;
                                        kcb.sjzl = t1sjzl;
                                        kcbbll.Update(kcb);
                                    }

                                }
                                else
                                {
                                    //添加

                                    List<Maticsoft.Model.Product> pmList = new BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SqlValue(product.zrpmbm) + "'");
                                    // A new target row starts positive, holding only this line's
                                    // shul and chukdunw.
                                    string pmpymc = "";
                                    if (pmList.Count > 0)
                                    {
                                        pmpymc = pmList[0].pymc;

                                    }
                                    kcb.ssgs = strs[4];
                                    kcb.pmbm = product.zrpmbm;
                                    kcb.pmmc = product.zrpmmc;
                                    kcb.kfmc = strs[5];
                                    kcb.ganghao = "";
                                    kcb.luhao = "";
                                    kcb.guige = product.zrguige;
                                    kcb.caizhi = product.zrcaizhi;
                                    kcb.pinji = pmpymc;
                                    // chandi comes from the source fields because ProductData has
                                    // no target origin field.
                                    kcb.chandi = product.chandi;
                                    kcb.danw = "";
                                    kcb.meijshul = 0;
                                    kcb.shul = double.Parse(product.shul);
                                    kcb.sjzl = double.Parse(product.chukdunw);
                                    kcb.yzhongl = 0;
                                    kcbbll.Add(kcb);

                                }
                            }
                            else
                            {
                                // A new line inside an existing header is always stored, with
                                // isdel parsed from the post. The PurchaseDetail and CheckoutModel
                                // below are stored only when isdel is "0".
                                zkbmx.zkcode = code;
                                zkbmx.ywlx = strs[1];
                                zkbmx.zkdate = Convert.ToDateTime(strs[0]);
                                zkbmx.pmbm = product.pmbm;
                                zkbmx.pmmc = product.pmmc;
                                zkbmx.guige = product.guige;
                                zkbmx.caizhi = product.caizhi;
                                zkbmx.chandi = product.chandi;
                                zkbmx.kpguige = "";
                                zkbmx.zrpmbm = product.zrpmbm;
                                zkbmx.zrpmmc = product.zrpmmc;
                                zkbmx.zrguige = product.zrguige;
                                zkbmx.zrcaizhi = product.zrcaizhi;
                                zkbmx.ganghao = "";
                                zkbmx.shul = double.Parse(product.shul);
                                zkbmx.chukdunw = double.Parse(product.chukdunw);
                                zkbmx.danj = double.Parse(product.danj);
                                zkbmx.heji = double.Parse(product.heji);
                                zkbmx.suoyr = "";
                                zkbmx.yzhongl =double.Parse(product.yzhongl);
                                zkbmx.beiz = product.beiz;
                                zkbmx.isdel = int.Parse(product.isdel);
                                zkbmxbll.Add(zkbmx);
                                // The PurchaseDetail uses the target product with rkgs and rkkfmc.
                                // zhongl and meijshul hold the line's shul, and yuanfa and shishou
                                // hold chukdunw; these are the columns the stock sums read.
                                jhbmx.jhcode = code;
                                jhbmx.kfmc = strs[5];
                                jhbmx.jhdw = "";
                                jhbmx.jhdwmc = "";
                                        
                                jhbmx.rkdate = Convert.ToDateTime(strs[0]);
                                jhbmx.jhtype ="";
                                jhbmx.ssgs = strs[4];
                                jhbmx.bs = strs[7];
                                jhbmx.jbr = strs[6];
                                jhbmx.zffs = "";
                                jhbmx.ydcode = "";
                                jhbmx.hycode = "";
                                jhbmx.jhhsm = "";
                                jhbmx.xsd = "";
                                jhbmx.zt = "";
                                jhbmx.mdrq = Convert.ToDateTime(strs[0]);
                                jhbmx.bz1 = "";
                                jhbmx.jcbz = "";
                                jhbmx.pmbm = product.zrpmbm;
                                jhbmx.chandi = product.chandi;
                                jhbmx.pmmc = product.zrpmmc;
                                jhbmx.pymc ="";
                                jhbmx.guige = product.zrguige;
                                jhbmx.caizhi = product.zrcaizhi;
                                jhbmx.pinji = "";
                                jhbmx.danw ="";
                                jhbmx.zhijing = 0;
                                jhbmx.meijshul = double.Parse(product.shul);
                                jhbmx.yzhongl = double.Parse(product.yzhongl);
                                jhbmx.zhongl = double.Parse(product.shul);
                                jhbmx.yuanfa = double.Parse(product.chukdunw);
                                jhbmx.shishou = double.Parse(product.chukdunw);
                                jhbmx.danjia = double.Parse(product.danj);
                                jhbmx.baobenjia = 0;
                                // Unlike the line itself, no amount is carried: heji and the other
                                // price fields apart from danjia are zero.
                                jhbmx.heji = 0;
                                jhbmx.bz = "转库";
                                jhbmx.ganghao = "";
                                jhbmx.heyuehao = "";
                                jhbmx.hetonghao = "";
                                jhbmx.yunshuhao = "";
                                jhbmx.bangcha = 0;
                                jhbmx.jinhuojia = 0;
                                jhbmx.yunfeidanjia = 0;
                                jhbmx.yunfei = 0;
                                jhbmx.luhao = "";
                                jhbmx.sunxh = "";
                                jhbmx.jysm = "";

                                // The CheckoutModel uses the source product with ssgs ckgs and thd
                                // ckkfmc, the same keys the stock query filters on. Its dates
                                // other than ckdate take the current time.
                                ckbmx.ckcode = code;
                                ckbmx.ddcode = "";
                                ckbmx.fhcode = "";
                                ckbmx.dddate = DateTime.Now;
                                ckbmx.fhdate = DateTime.Now;
                                ckbmx.fcdate = DateTime.Now;
                                ckbmx.zcdate = DateTime.Now;
                                ckbmx.thhdate = DateTime.Now;
                                ckbmx.bs = "0";
                                ckbmx.ddid = 0;
                                ckbmx.fkfs = "";
                                ckbmx.thdw = "";
                                ckbmx.thdwmc = "";
                                ckbmx.ssgs = strs[2];
                                ckbmx.thd = strs[3];
                                ckbmx.htcode = "";
                                ckbmx.xsd = "";
                                ckbmx.tihfs = "";
                                ckbmx.ckdate = Convert.ToDateTime(strs[0]);
                                ckbmx.jbr = strs[6];
                                ckbmx.ycode = "";
                                ckbmx.qqbm = "";
                                ckbmx.jgbcode = "";
                                ckbmx.jiagsm = "";
                                ckbmx.xmname = "";
                                ckbmx.jhhsm = "";
                                ckbmx.fhry = "";
                                ckbmx.shouhr = "";
                                ckbmx.shadd = "";
                                ckbmx.caozr = strs[11];
                                ckbmx.pmbm = product.pmbm;
                                ckbmx.pmmc = product.pmmc;
                                ckbmx.guige = product.guige;
                                ckbmx.caizhi = product.caizhi;
                                ckbmx.pinji = "";
                                ckbmx.kpcd = "";
                                ckbmx.chandi = product.chandi;
                                ckbmx.jslx = "";
                                ckbmx.danw ="";
                                ckbmx.yzhongl = double.Parse(product.yzhongl);
                                ckbmx.shul = double.Parse(product.shul);
                                ckbmx.sjdw = double.Parse(product.chukdunw);
                                ckbmx.xsdw = double.Parse(product.chukdunw);
                                ckbmx.tzjj = 0;
                                ckbmx.yfjj = 0;
                                ckbmx.dfjj = 0;
                                ckbmx.yhtj = 0;
                                ckbmx.qtjg = 0;
                                ckbmx.dxsdj = 0;
                                ckbmx.hjje = 0;
                                ckbmx.checode = "";
                                ckbmx.siji = "";
                                ckbmx.cyr = "";
                                ckbmx.tel = "";
                                ckbmx.yfdj = 0;
                                ckbmx.yfje = 0;
                                ckbmx.cktype = "转库";
                                ckbmx.thzt = 0;
                                ckbmx.luhao = "";
                                ckbmx.shunxh = "";

                                // Both detail rows are written before the stock rebuild, so the
                                // sums below already include this line.
                                if (product.isdel == "0")
                                {
                                    jhbmx.isdel = 0;
                                    jhbmxbll.Add(jhbmx);
                                    ckbmx.isdel = 0;
                                    ckbmxbll.Add(ckbmx);
                                    // Source-side rebuild for the new edit-mode line, summing the
                                    // same live detail rows as the update path.
                                    if (kcbbll.GetCount("pmbm = '" + SqlValue(product.pmbm) + "' and kfmc = '" + SqlValue(strs[3]) + "' and ssgs='" + SqlValue(strs[2]) + "'") > 0)
                                    {
                                        List<Model.Inventory> list = new BLL.InventoryBll().GetPageList(1, 1, "ID", false, "ssgs = '" + SqlValue(strs[2]) + "' and pmbm = '" + SqlValue(product.pmbm) + "' and kfmc = '" + SqlValue(strs[3]) + "'");
                                        //取入库
                                        DataSet rkdt = DbHelper.ExecuteDataSet("select sum(zhongl) as shul,sum(shishou) as sjzl from jhbmx where ssgs = '" + SqlValue(strs[2]) + "' and pmbm = '" + SqlValue(product.pmbm) + "' and kfmc = '" + SqlValue(strs[3]) + "' and isdel=0");
                                        //取出库
                                        DataSet ckdt = DbHelper.ExecuteDataSet("select sum(shul) as shul,sum(xsdw) as sjzl from ckbmx where ssgs = '" + SqlValue(strs[2]) + "' and pmbm = '" + SqlValue(product.pmbm) + "' and thd = '" + SqlValue(strs[3]) + "'  and isdel=0");
                                        double rkshul1 = 0;
                                        double rksjzl1 = 0;
                                        if (!string.IsNullOrEmpty(rkdt.Tables[0].Rows[0]["shul"].ToString()))
                                        {
                                            rkshul1 = double.Parse(rkdt.Tables[0].Rows[0]["shul"].ToString());
                                        }
                                        else
                                        {
                                            rkshul1 = 0;
                                        }
                                        if (!string.IsNullOrEmpty(rkdt.Tables[0].Rows[0]["sjzl"].ToString()))
                                        {
                                            rksjzl1 = double.Parse(rkdt.Tables[0].Rows[0]["sjzl"].ToString());
                                        }
                                        else
                                        {
                                            rksjzl1 = 0;
                                        }
                                        double cqshul1 = 0;
                                        double cqsjzl1 = 0;
                                        if (!string.IsNullOrEmpty(ckdt.Tables[0].Rows[0]["shul"].ToString()))
                                        {
                                            cqshul1 = double.Parse(ckdt.Tables[0].Rows[0]["shul"].ToString());
                                        }
                                        else
                                        {
                                            cqshul1 = 0;
                                        }
                                        if (!string.IsNullOrEmpty(ckdt.Tables[0].Rows[0]["sjzl"].ToString()))
                                        {
                                            cqsjzl1 = double.Parse(ckdt.Tables[0].Rows[0]["sjzl"].ToString());
                                        }
                                        else
                                        {
                                            cqsjzl1 = 0;
                                        }
                                        // Example: jhbmx sums of 10 and 3 against ckbmx sums of 12
                                        // and 3.6 give shul -2 and sjzl -0.6. Negative stock is
                                        // stored as computed.
                                        double t1shul = rkshul1 - cqshul1;
                                        double t1sjzl = rksjzl1 - cqsjzl1;
                                        if (list.Count > 0)
                                        {
                                            kcb = kcbbll.GetModel(list[0].id);
                                            kcb.shul = t1shul;
                                            kcb.sjzl = t1sjzl;
                                            kcbbll.Update(kcb);
                                        }

                                    }
                                    else
                                    {
                                        //添加

                                        List<Maticsoft.Model.Product> pmList = new BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SqlValue(product.pmbm) + "'");
                                        // With no source inventory row, one is created with this
                                        // line's movement negated.
                                        string pmpymc = "";
                                        if (pmList.Count > 0)
                                        {
                                            pmpymc = pmList[0].pymc;

                                        }
                                        kcb.ssgs = strs[2];
                                        kcb.pmbm = product.pmbm;
                                        kcb.pmmc = product.pmmc;
                                        kcb.kfmc = strs[3];
                                        kcb.ganghao = "";
                                        kcb.luhao = "";
                                        kcb.guige = product.guige;
                                        kcb.caizhi = product.caizhi;
                                        kcb.pinji = pmpymc;
                                        kcb.chandi = product.chandi;
                                        kcb.danw = "";
                                        kcb.meijshul = 0;
                                        kcb.shul = -double.Parse(product.shul);
                                        kcb.sjzl = -double.Parse(product.chukdunw);
                                        kcb.yzhongl = 0;
                                        kcbbll.Add(kcb);

                                    }
                                    // Target-side rebuild for the new edit-mode line, keyed on
                                    // zrpmbm, rkgs and rkkfmc.
                                    if (kcbbll.GetCount("pmbm = '" + SqlValue(product.zrpmbm) + "' and kfmc = '" + SqlValue(strs[5]) + "' and ssgs='" + SqlValue(strs[4]) + "'") > 0)
                                    {
                                        List<Model.Inventory> list = new BLL.InventoryBll().GetPageList(1, 1, "ID", false, "ssgs = '" + SqlValue(strs[4]) + "' and pmbm = '" + SqlValue(product.zrpmbm) + "' and kfmc = '" + SqlValue(strs[5]) + "'");
                                        //取入库
                                        DataSet rkdt = DbHelper.ExecuteDataSet("select sum(zhongl) as shul,sum(shishou) as sjzl from jhbmx where ssgs = '" + SqlValue(strs[4]) + "' and pmbm = '" + SqlValue(product.zrpmbm) + "' and kfmc = '" + SqlValue(strs[5]) + "' and isdel=0");
                                        //取出库
                                        DataSet ckdt = DbHelper.ExecuteDataSet("select sum(shul) as shul,sum(xsdw) as sjzl from ckbmx where ssgs = '" + SqlValue(strs[4]) + "' and pmbm = '" + SqlValue(product.zrpmbm) + "' and thd = '" + SqlValue(strs[5]) + "'  and isdel=0");
                                        double rkshul1 = 0;
                                        double rksjzl1 = 0;
                                        if (!string.IsNullOrEmpty(rkdt.Tables[0].Rows[0]["shul"].ToString()))
                                        {
                                            rkshul1 = double.Parse(rkdt.Tables[0].Rows[0]["shul"].ToString());
                                        }
                                        else
                                        {
                                            rkshul1 = 0;
                                        }
                                        if (!string.IsNullOrEmpty(rkdt.Tables[0].Rows[0]["sjzl"].ToString()))
                                        {
                                            rksjzl1 = double.Parse(rkdt.Tables[0].Rows[0]["sjzl"].ToString());
                                        }
                                        else
                                        {
                                            rksjzl1 = 0;
                                        }
                                        double cqshul1 = 0;
                                        double cqsjzl1 = 0;
                                        if (!string.IsNullOrEmpty(ckdt.Tables[0].Rows[0]["shul"].ToString()))
                                        {
                                            cqshul1 = double.Parse(ckdt.Tables[0].Rows[0]["shul"].ToString());
                                        }
                                        else
                                        {
                                            cqshul1 = 0;
                                        }
                                        if (!string.IsNullOrEmpty(ckdt.Tables[0].Rows[0]["sjzl"].ToString()))
                                        {
                                            cqsjzl1 = double.Parse(ckdt.Tables[0].Rows[0]["sjzl"].ToString());
                                        }
                                        else
                                        {
                                            cqsjzl1 = 0;
                                        }
                                        double t1shul = rkshul1 - cqshul1;
                                        double t1sjzl = rksjzl1 - cqsjzl1;
                                        if (list.Count > 0)
                                        {
                                            kcb = kcbbll.GetModel(list[0].id);
                                            kcb.shul = t1shul;
                                            kcb.sjzl = t1sjzl;
                                            kcbbll.Update(kcb);
                                        }

                                    }
                                    else
                                    {
                                        //添加

                                        List<Maticsoft.Model.Product> pmList = new BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SqlValue(product.zrpmbm) + "'");
                                        // With no target inventory row, one is created with this
                                        // line's movement as positive stock.
                                        string pmpymc = "";
                                        if (pmList.Count > 0)
                                        {
                                            pmpymc = pmList[0].pymc;

                                        }
                                        kcb.ssgs = strs[4];
                                        kcb.pmbm = product.zrpmbm;
                                        kcb.pmmc = product.zrpmmc;
                                        kcb.kfmc = strs[5];
                                        kcb.ganghao = "";
                                        kcb.luhao = "";
                                        kcb.guige = product.zrguige;
                                        kcb.caizhi = product.zrcaizhi;
                                        kcb.pinji = pmpymc;
                                        kcb.chandi = product.chandi;
                                        kcb.danw = "";
                                        kcb.meijshul = 0;
                                        kcb.shul = double.Parse(product.shul);
                                        kcb.sjzl = double.Parse(product.chukdunw);
                                        kcb.yzhongl = 0;
                                        kcbbll.Add(kcb);

                                    }
                                }
                            }
                            
                            // Edit-mode header totals: t2 sums shul, t1 sums chukdunw and t3 sums
                            // heji over up to 1000 live lines of the header. This runs after each
                            // line, so the last pass covers every line written. Example: live
                            // lines with shul 3 and 5 give header shul 8.
                            double t1 = 0;
                            double t2 = 0;
                            double t3 = 0;
                            List<Maticsoft.Model.TransferItem> zkbmxlist2 = new BLL.TransferItemService().GetPageList(1000, 1, "ID", false, "zkcode = '" + SqlValue(code) + "' and isdel=0");
                            if (zkbmxlist2.Count>0)
                            {
                                foreach (Model.TransferItem zp in zkbmxlist2)
                                {
                                    t2 += zp.shul;
                                    t1 += zp.chukdunw;
                                    t3 += zp.heji;
                                }
                            }
                            // The header is re-read by id strs[14] before the totals are set, so
                            // the fields written at the first line are kept.
                            zkcode = zkcodebll.GetModel(int.Parse(strs[14]));
                            zkcode.shul = t2;
                            zkcode.dunw = t1;
                            zkcode.heji = t3;
                            zkcodebll.Update(zkcode);
                            //判断如果没有明细则删除
                            if (zkbmxbll.GetCount("zkcode = '" + SqlValue(code) + "' and isdel=0")==0)
                            {
                                // Once no live lines remain, the header is marked deleted. Nothing
                                // in this method sets isdel back to 0.
                                zkcode = zkcodebll.GetModel(int.Parse(strs[14]));
                                zkcode.isdel = 1;
                                zkcodebll.Update(zkcode);
                            }
                        }
                        else
                        {
                            //保存进来家过滤删除
                            zkbmx.zkcode = code;
                            // New document: every line is built, but the TransferItem,
                            // PurchaseDetail and CheckoutModel are added only when isdel is "0",
                            // so lines removed before saving leave no rows.
                            zkbmx.ywlx = strs[1];
                            zkbmx.zkdate = Convert.ToDateTime(strs[0]);
                            zkbmx.pmbm = product.pmbm;
                            zkbmx.pmmc = product.pmmc;
                            zkbmx.guige = product.guige;
                            zkbmx.caizhi = product.caizhi;
                            zkbmx.chandi = product.chandi;
                            zkbmx.kpguige = "";
                            zkbmx.zrpmbm = product.zrpmbm;
                            zkbmx.zrpmmc = product.zrpmmc;
                            zkbmx.zrguige = product.zrguige;
                            zkbmx.zrcaizhi = product.zrcaizhi;
                            zkbmx.ganghao = "";
                            // yzhongl must be numeric here even for lines that end up not stored,
                            // because it is parsed before the isdel check.
                            zkbmx.yzhongl = double.Parse(product.yzhongl);
                            zkbmx.shul = double.Parse(product.shul);
                            zkbmx.chukdunw = double.Parse(product.chukdunw);
                            zkbmx.danj = double.Parse(product.danj);
                            zkbmx.heji = double.Parse(product.heji);
                            zkbmx.suoyr = "";
                            zkbmx.beiz = product.beiz;
                            // Because of this guard, the parsed isdel is always 0 when a line is
                            // added.
                            if (product.isdel == "0") {
                                zkbmx.isdel = int.Parse(product.isdel);
                                zkbmxbll.Add(zkbmx);
                            }
                            // The PurchaseDetail for a new document mirrors the edit-mode insert:
                            // target product, rkgs, rkkfmc, quantity into zhongl and weight into
                            // yuanfa and shishou.
                            jhbmx.jhcode = code;
                            jhbmx.kfmc = strs[5];
                            jhbmx.jhdw = "";
                            jhbmx.jhdwmc = "";

                            jhbmx.rkdate = Convert.ToDateTime(strs[0]);
                            jhbmx.jhtype = "";
                            jhbmx.ssgs = strs[4];
                            jhbmx.bs = strs[7];
                            jhbmx.jbr = strs[6];
                            jhbmx.zffs = "";
                            jhbmx.ydcode = "";
                            jhbmx.hycode = "";
                            jhbmx.jhhsm = "";
                            jhbmx.xsd = "";
                            jhbmx.zt = "";
                            jhbmx.mdrq = Convert.ToDateTime(strs[0]);
                            jhbmx.bz1 = "";
                            jhbmx.jcbz = "";
                            jhbmx.pmbm = product.zrpmbm;
                            jhbmx.chandi = product.chandi;
                            jhbmx.pmmc = product.zrpmmc;
                            jhbmx.pymc = "";
                            jhbmx.guige = product.zrguige;
                            jhbmx.caizhi = product.zrcaizhi;
                            jhbmx.pinji = "";
                            jhbmx.danw = "";
                            jhbmx.zhijing = 0;
                            jhbmx.meijshul = double.Parse(product.shul);
                            jhbmx.yzhongl = double.Parse(product.yzhongl);
                            jhbmx.zhongl = double.Parse(product.shul);
                            jhbmx.yuanfa = double.Parse(product.chukdunw);
                            jhbmx.shishou = double.Parse(product.chukdunw);
                            jhbmx.danjia = double.Parse(product.danj);
                            jhbmx.baobenjia = 0;
                            jhbmx.heji = 0;
                            jhbmx.bz = "转库";
                            jhbmx.ganghao = "";
                            jhbmx.heyuehao = "";
                            jhbmx.hetonghao = "";
                            jhbmx.yunshuhao = "";
                            jhbmx.bangcha = 0;
                            jhbmx.jinhuojia = 0;
                            jhbmx.yunfeidanjia = 0;
                            jhbmx.yunfei = 0;
                            jhbmx.luhao = "";
                            jhbmx.sunxh = "";
                            jhbmx.jysm = "";

                            // The CheckoutModel mirrors the edit-mode insert: source product, ssgs
                            // ckgs and thd ckkfmc, with quantity and weight in shul, sjdw and
                            // xsdw.
                            ckbmx.ckcode = code;
                            ckbmx.ddid = 0;
                            ckbmx.fkfs = "";
                            ckbmx.thdw = "";
                            ckbmx.thdwmc = "";
                            ckbmx.ssgs = strs[2];
                            ckbmx.thd = strs[3];
                            ckbmx.htcode = "";
                            ckbmx.xsd = "";
                            ckbmx.tihfs = "";
                            ckbmx.ckdate = Convert.ToDateTime(strs[0]);
                            ckbmx.ddcode = "";
                            ckbmx.fhcode = "";
                            ckbmx.dddate = DateTime.Now;
                            ckbmx.fhdate = DateTime.Now;
                            ckbmx.fcdate = DateTime.Now;
                            ckbmx.zcdate = DateTime.Now;
                            ckbmx.thhdate = DateTime.Now;
                            ckbmx.bs = "0";
                            ckbmx.jbr = strs[6];
                            ckbmx.ycode = "";
                            ckbmx.qqbm = "";
                            ckbmx.jgbcode = "";
                            ckbmx.jiagsm = "";
                            ckbmx.xmname = "";
                            ckbmx.jhhsm = "";
                            ckbmx.fhry = "";
                            ckbmx.shouhr = "";
                            ckbmx.shadd = "";
                            ckbmx.caozr = strs[11];
                            ckbmx.pmbm = product.pmbm;
                            ckbmx.pmmc = product.pmmc;
                            ckbmx.guige = product.guige;
                            ckbmx.caizhi = product.caizhi;
                            ckbmx.pinji = "";
                            ckbmx.kpcd = "";
                            ckbmx.chandi = product.chandi;
                            ckbmx.jslx = "";
                            ckbmx.danw = "";
                            ckbmx.yzhongl = double.Parse(product.yzhongl);
                            ckbmx.shul = double.Parse(product.shul);
                            ckbmx.sjdw = double.Parse(product.chukdunw);
                            ckbmx.xsdw = double.Parse(product.chukdunw);
                            ckbmx.tzjj = 0;
                            ckbmx.yfjj = 0;
                            ckbmx.dfjj = 0;
                            ckbmx.yhtj = 0;
                            ckbmx.qtjg = 0;
                            ckbmx.dxsdj = 0;
                            ckbmx.hjje = 0;
                            ckbmx.checode = "";
                            ckbmx.siji = "";
                            ckbmx.cyr = "";
                            ckbmx.tel = "";
                            ckbmx.yfdj = 0;
                            ckbmx.yfje = 0;
                            ckbmx.cktype = "转库";
                            ckbmx.thzt = 0;
                            ckbmx.isdel = 0;
                            ckbmx.luhao = "";
                            ckbmx.shunxh = "";
                            // Stock is recomputed only for stored lines, and each save re-sums
                            // both sides from their live detail rows.
                            if (product.isdel == "0")
                            {
                                jhbmx.isdel = 0;
                                jhbmxbll.Add(jhbmx);
                                ckbmx.isdel = 0;
                                ckbmxbll.Add(ckbmx);
                                // Source-side rebuild for a new document, filtered on the source
                                // pmbm, ckgs and ckkfmc.
                                if (kcbbll.GetCount("pmbm = '" + SqlValue(product.pmbm) + "' and kfmc = '" + SqlValue(strs[3]) + "' and ssgs='" + SqlValue(strs[2]) + "'") > 0)
                                {
                                    List<Model.Inventory> list = new BLL.InventoryBll().GetPageList(1, 1, "ID", false, "ssgs = '" + SqlValue(strs[2]) + "' and pmbm = '" + SqlValue(product.pmbm) + "' and kfmc = '" + SqlValue(strs[3]) + "'");
                                    //取入库
                                    DataSet rkdt = DbHelper.ExecuteDataSet("select sum(zhongl) as shul,sum(shishou) as sjzl from jhbmx where ssgs = '" + SqlValue(strs[2]) + "' and pmbm = '" + SqlValue(product.pmbm) + "' and kfmc = '" + SqlValue(strs[3]) + "' and isdel=0");
                                    //取出库
                                    DataSet ckdt = DbHelper.ExecuteDataSet("select sum(shul) as shul,sum(xsdw) as sjzl from ckbmx where ssgs = '" + SqlValue(strs[2]) + "' and pmbm = '" + SqlValue(product.pmbm) + "' and thd = '" + SqlValue(strs[3]) + "'  and isdel=0");
                                    double rkshul1 = 0;
                                    double rksjzl1 = 0;
                                    if (!string.IsNullOrEmpty(rkdt.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        rkshul1 = double.Parse(rkdt.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        rkshul1 = 0;
                                    }
                                    if (!string.IsNullOrEmpty(rkdt.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        rksjzl1 = double.Parse(rkdt.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        rksjzl1 = 0;
                                    }
                                    double cqshul1 = 0;
                                    double cqsjzl1 = 0;
                                    if (!string.IsNullOrEmpty(ckdt.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        cqshul1 = double.Parse(ckdt.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        cqshul1 = 0;
                                    }
                                    if (!string.IsNullOrEmpty(ckdt.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        cqsjzl1 = double.Parse(ckdt.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        cqsjzl1 = 0;
                                    }
                                    // Example: jhbmx sums of 40 and 9 against ckbmx sums of 15 and
                                    // 3 give shul 25 and sjzl 6.
                                    double t1shul = rkshul1 - cqshul1;
                                    double t1sjzl = rksjzl1 - cqsjzl1;
                                    if (list.Count > 0)
                                    {
                                        kcb = kcbbll.GetModel(list[0].id);
                                        kcb.shul = t1shul;
                                        kcb.sjzl = t1sjzl;
                                        kcbbll.Update(kcb);
                                    }

                                }
                                else
                                {
                                    //添加

                                    List<Maticsoft.Model.Product> pmList = new BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SqlValue(product.pmbm) + "'");
                                    // Creates the source inventory row when none exists, with
                                    // negated quantity and weight.
                                    string pmpymc = "";
                                    if (pmList.Count > 0)
                                    {
                                        pmpymc = pmList[0].pymc;

                                    }
                                    kcb.ssgs = strs[2];
                                    kcb.pmbm = product.pmbm;
                                    kcb.pmmc = product.pmmc;
                                    kcb.kfmc = strs[3];
                                    kcb.ganghao = "";
                                    kcb.luhao = "";
                                    kcb.guige = product.guige;
                                    kcb.caizhi = product.caizhi;
                                    kcb.pinji = pmpymc;
                                    kcb.chandi = product.chandi;
                                    kcb.danw = "";
                                    kcb.meijshul = 0;
                                    kcb.shul = -double.Parse(product.shul);
                                    kcb.sjzl = -double.Parse(product.chukdunw);
                                    kcb.yzhongl = 0;
                                    kcbbll.Add(kcb);

                                }
                                // Target-side rebuild for a new document, filtered on zrpmbm, rkgs
                                // and rkkfmc.
                                if (kcbbll.GetCount("pmbm = '" + SqlValue(product.zrpmbm) + "' and kfmc = '" + SqlValue(strs[5]) + "' and ssgs='" + SqlValue(strs[4]) + "'") > 0)
                                {
                                    List<Model.Inventory> list = new BLL.InventoryBll().GetPageList(1, 1, "ID", false, "ssgs = '" + SqlValue(strs[4]) + "' and pmbm = '" + SqlValue(product.zrpmbm) + "' and kfmc = '" + SqlValue(strs[5]) + "'");
                                    //取入库
                                    DataSet rkdt = DbHelper.ExecuteDataSet("select sum(zhongl) as shul,sum(shishou) as sjzl from jhbmx where ssgs = '" + SqlValue(strs[4]) + "' and pmbm = '" + SqlValue(product.zrpmbm) + "' and kfmc = '" + SqlValue(strs[5]) + "' and isdel=0");
                                    //取出库
                                    DataSet ckdt = DbHelper.ExecuteDataSet("select sum(shul) as shul,sum(xsdw) as sjzl from ckbmx where ssgs = '" + SqlValue(strs[4]) + "' and pmbm = '" + SqlValue(product.zrpmbm) + "' and thd = '" + SqlValue(strs[5]) + "'  and isdel=0");
                                    double rkshul1 = 0;
                                    double rksjzl1 = 0;
                                    if (!string.IsNullOrEmpty(rkdt.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        rkshul1 = double.Parse(rkdt.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        rkshul1 = 0;
                                    }
                                    if (!string.IsNullOrEmpty(rkdt.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        rksjzl1 = double.Parse(rkdt.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        rksjzl1 = 0;
                                    }
                                    double cqshul1 = 0;
                                    double cqsjzl1 = 0;
                                    if (!string.IsNullOrEmpty(ckdt.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        cqshul1 = double.Parse(ckdt.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        cqshul1 = 0;
                                    }
                                    if (!string.IsNullOrEmpty(ckdt.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        cqsjzl1 = double.Parse(ckdt.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        cqsjzl1 = 0;
                                    }
                                    // Stored stock is the difference of the two sums, not the
                                    // previous value plus this line.
                                    double t1shul = rkshul1 - cqshul1;
                                    double t1sjzl = rksjzl1 - cqsjzl1;
                                    if (list.Count > 0)
                                    {
                                        kcb = kcbbll.GetModel(list[0].id);
                                        kcb.shul = t1shul;
                                        kcb.sjzl = t1sjzl;
                                        kcbbll.Update(kcb);
                                    }

                                }
                                else
                                {
                                    //添加

                                    List<Maticsoft.Model.Product> pmList = new BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SqlValue(product.zrpmbm) + "'");
                                    string pmpymc = "";
                                    if (pmList.Count > 0)
                                    {
                                        pmpymc = pmList[0].pymc;

                                    }
                                    // Creates the target inventory row when none exists, holding
                                    // this line's quantity and weight.
                                    kcb.ssgs = strs[4];
                                    kcb.pmbm = product.zrpmbm;
                                    kcb.pmmc = product.zrpmmc;
                                    kcb.kfmc = strs[5];
                                    kcb.ganghao = "";
                                    kcb.luhao = "";
                                    kcb.guige = product.zrguige;
                                    kcb.caizhi = product.zrcaizhi;
                                    kcb.pinji = pmpymc;
                                    kcb.chandi = product.chandi;
                                    kcb.danw = "";
                                    kcb.meijshul = 0;
                                    kcb.shul = double.Parse(product.shul);
                                    kcb.sjzl = double.Parse(product.chukdunw);
                                    kcb.yzhongl = 0;
                                    kcbbll.Add(kcb);

                                }
                            }
                        }
                    }
                    // i advances for every element, including the skipped first one, so i == 1
                    // marks the first processed line.
                    i++;
                }
                // Looks up the header by the last processed line's code. In edit mode that code
                // came from the stored header.
                List<Model.zkb> headers = new BLL.zkb().GetPageList(1, 1, "ID", false, "zkcode = '" + SqlValue(code) + "'");
                if (headers.Count > 0)
                {
                    result.Sid = headers[0].id.ToString();
                }
                // Reached only when every processed line completed without an exception.
                result.Success = true;
                result.Message = "数据保存成功！";
            }
            catch (Exception ex)
            {
                // Any exception, such as a parse failure or a bad packed row, stops the loop and
                // reports ex.Message. Rows added or updated before that point remain, because
                // nothing here undoes them.
                result.Message = "保存过程中发生错误: " + ex.Message;
            }

            // The same object is returned on success and failure; callers check Success rather
            // than catching an exception.
            return result;

        }
    }

}
