/*
 * Backs the order allocation page. On first load it fills the customer, warehouse, sales and user
 * dropdowns and, in edit mode, the order header and its totals, while the client fetches order
 * lines and allocation history through static page methods. AllocateInventory is the write path:
 * it checks every requested line against its remaining quantity and weight, then writes one
 * delivery detail per line plus one delivery header under a single new fhcode. Afterwards it
 * recomputes allocated and remaining totals on the order, its lines and the new delivery from the
 * stored detail rows. The nested classes are the JSON shapes exchanged with the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using System.Web.Script.Services;
using System.Web.Script.Serialization;
using Maticsoft.Model;
using Maticsoft.BLL;
using System.Data.SqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
namespace Maticsoft.NewProDev.Admin.DeliveryNote
{
    public class fhbedit : System.Web.UI.Page
    {
        Model.Product PMMC = new Maticsoft.Model.Product();
        Model.Order MC = new Maticsoft.Model.Order();
        Model.OrderItemDraft LSMC = new Maticsoft.Model.OrderItemDraft();
        Model.OrderItem MXMC = new Maticsoft.Model.OrderItem();
        Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();
        BLL.ProductService PMBC = new Maticsoft.BLL.ProductService();
        BLL.Order BC = new Maticsoft.BLL.Order();
        BLL.ddbmxls LSBC = new Maticsoft.BLL.ddbmxls();
        BLL.OrderItemService MXBC = new Maticsoft.BLL.OrderItemService();
        BLL.CheckoutBll CKBC = new Maticsoft.BLL.CheckoutBll();
        public string ddcode = "";
        public string OperatorName = "";
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox TextBox1;
        protected TextBox TextBox16;
        protected TextBox pid;
        protected TextBox TextBox2;
        protected DropDownList DropDownList1;
        protected DropDownList DropDownList2;
        protected TextBox TextBox14;
        protected DropDownList DropDownList4;
        protected DropDownList DropDownList12;
        protected TextBox TextBox8;
        protected TextBox TextBox9;
        protected TextBox TextBox15;
        protected Label TotalQuantityLabel;
        protected Label ddzzhongl;
        protected Label AllocatedQuantityLabel;
        protected Label AllocatedWeightLabel;
        protected Label syshul;
        protected Label syzhongl;
        protected Label Label1;
        protected Label Label2;
        protected Button btnSaveClass0;
        /// <summary>
        /// Filter string kept in ViewState so it survives postbacks; it reads as empty when never
        /// set. Page_Load takes it from the URL-decoded TiaoJian query value, and MyDataBind2
        /// overwrites it with the order's ddcode filter.
        /// </summary>
        public string TiaoJian
        {
            get
            {
                if (ViewState["UseThingsTiaoJian"] == null)
                {
                    return "";
                }
                return ViewState["UseThingsTiaoJian"].ToString();
            }
            set
            {
                this.ViewState["UseThingsTiaoJian"] = value;
            }
        }
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.IsPostBack)
            {
                TiaoJian = "";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    TiaoJian = Server.UrlDecode(Request.QueryString["TiaoJian"]);//取得带进来的条件
                }
                TextBox1.Text = DateTime.Now.ToString();
                // Requires a username in session; calling ToString on a missing entry throws
                // before any control is filled.
                OperatorName = Session["username"].ToString();
                // TextBox16 carries the page mode: "newss" for a new entry, replaced by "edit"
                // below.
                TextBox16.Text = "newss";
                // The dropdowns are bound before MyDataBind2 because assigning SelectedValue on a
                // ListControl throws when no item has that value, and before binding there are no
                // items.
                DropLoadSet1();
                DropLoadSet2();
                DropLoadSet3();
                DropLoadSet7();
                if (Request["edit"] == "edit")
                {
                    TextBox16.Text = "edit";
                    pid.Text = Request["id"];
                    // In edit mode the warehouse and sales dropdowns are locked after the order's
                    // values are selected, so those two fields stay as stored on an existing
                    // order.
                    MyDataBind2(1);
                    DropDownList4.Enabled = false;
                    DropDownList2.Enabled = false;

                }
                // The ddcode box is read-only in both modes.
                TextBox14.Enabled = false;


            }
        }
        /// <summary>
        /// Loads the order named by the id query value, not pid.Text, and copies its header fields,
        /// allocated totals and remaining totals into the controls. Each dropdown value must match
        /// an item already bound by the DropLoadSet methods. It also points TiaoJian at this
        /// order's non-deleted rows, doubling single quotes in ddcode so the quoted filter stays
        /// intact.
        /// </summary>
        public void MyDataBind2(int pidx)
        {
            MC = BC.GetModel(int.Parse(Request.QueryString["id"].ToString()));
            ddcode = MC.ddcode;
            TextBox2.Text = MC.ddcode.ToString();
            TextBox1.Text = MC.kpdate.ToString();
            DropDownList1.SelectedValue = MC.thdw;
            DropDownList2.SelectedValue = MC.thd;
            DropDownList4.SelectedValue = MC.xsd;
            DropDownList12.SelectedValue = MC.jbr;
            TextBox8.Text = MC.shouhr;
            TextBox9.Text = MC.shadd;
            TextBox14.Text = MC.ddcode;
            TextBox15.Text = MC.bz;
            TotalQuantityLabel.Text = MC.shul.ToString();
            // ddzzhongl shows sjdw, the order weight from which PerformInventoryAllocation
            // subtracts the allocated weight to get syzhongl.
            ddzzhongl.Text = MC.sjdw.ToString();
            AllocatedQuantityLabel.Text = MC.yfshul.ToString();
            AllocatedWeightLabel.Text = MC.yfzhongl.ToString();
            syshul.Text = MC.syshul.ToString();
            syzhongl.Text = MC.syzhongl.ToString();
            TiaoJian = "ddcode = '" + (MC.ddcode ?? "").Replace("'", "''") + "' and isdel=0";
        }
        #region 联动下拉=============================
        /// <summary>
        /// Each DropLoadSet method binds a list, then appends a placeholder item with an empty
        /// value and selects it. The default selection is therefore the last item, and it carries
        /// no value.
        /// </summary>
        public void DropLoadSet1()
        {
            DropDownList1.DataTextField = "khjc";
            DropDownList1.DataValueField = "id";
            DropDownList1.DataSource = GetCustomers();
            DropDownList1.DataBind();
            ListItem IT = new ListItem();
            IT.Text = "请选择";
            IT.Value = "";
            DropDownList1.Items.Add(IT);
            DropDownList1.SelectedIndex = DropDownList1.Items.Count - 1;
        }
        public void DropLoadSet2()
        {
            DropDownList2.DataTextField = "kfmc";
            DropDownList2.DataValueField = "id";
            DropDownList2.DataSource = GetWarehouses();
            DropDownList2.DataBind();
            ListItem IT = new ListItem();
            IT.Text = "请选择";
            IT.Value = "";
            DropDownList2.Items.Add(IT);
            DropDownList2.SelectedIndex = DropDownList2.Items.Count - 1;
        }
        public void DropLoadSet3()
        {
            DropDownList4.DataTextField = "xsbm";
            DropDownList4.DataValueField = "id";
            DropDownList4.DataSource = GetSalesCompanies();
            DropDownList4.DataBind();
            ListItem IT = new ListItem();
            IT.Text = "请选择";
            IT.Value = "";
            DropDownList4.Items.Add(IT);
            DropDownList4.SelectedIndex = DropDownList4.Items.Count - 1;
        }
        public void DropLoadSet7()
        {
            // Text and value are both userName, so jbr is stored and matched by name rather than
            // by id.
            DropDownList12.DataTextField = "userName";
            DropDownList12.DataValueField = "userName";
            DropDownList12.DataSource = Getuser();
            DropDownList12.DataBind();
            ListItem IT = new ListItem();
            IT.Text = "请选择";
            IT.Value = "";
            DropDownList12.Items.Add(IT);
            DropDownList12.SelectedIndex = DropDownList12.Items.Count - 1;
        }
        #endregion
        #region 下拉数据源================
        /// <summary>
        /// Each source copies page 1 of at most 100 rows from its service into a new list; rows
        /// beyond the first 100 never reach the dropdown.
        /// </summary>
        public static List<Model.SalesDept> GetSalesCompanies()
        {
            Maticsoft.BLL.SalesDeptService bll = new Maticsoft.BLL.SalesDeptService();
            List<Model.SalesDept> ModelList = new List<Maticsoft.Model.SalesDept>();
            List<Model.SalesDept> dt = bll.GetPageList(100, 1, "id", true, "");
            foreach (Model.SalesDept itemo in dt)
            {
                ModelList.Add(itemo);
            }
            return ModelList;
        }
        public static List<Model.Customer> GetCustomers()
        {
            Maticsoft.BLL.CustomerService bll = new Maticsoft.BLL.CustomerService();
            List<Model.Customer> ModelList = new List<Maticsoft.Model.Customer>();
            List<Model.Customer> dt = bll.GetPageList(100, 1, "id", true, "");
            foreach (Model.Customer itemo in dt)
            {
                ModelList.Add(itemo);
            }
            return ModelList;
        }
        public static List<Model.Warehouse> GetWarehouses()
        {
            Maticsoft.BLL.WarehouseService bll = new Maticsoft.BLL.WarehouseService();
            List<Model.Warehouse> ModelList = new List<Maticsoft.Model.Warehouse>();
            List<Model.Warehouse> dt = bll.GetPageList(100, 1, "id", true, "");
            foreach (Model.Warehouse itemo in dt)
            {
                ModelList.Add(itemo);
            }
            return ModelList;
        }
        public static List<Model.PaymentMethod> GetPaymentMethods()
        {
            Maticsoft.BLL.PaymentMethodService bll = new Maticsoft.BLL.PaymentMethodService();
            List<Model.PaymentMethod> ModelList = new List<Maticsoft.Model.PaymentMethod>();
            List<Model.PaymentMethod> dt = bll.GetPageList(100, 1, "id", true, "");
            foreach (Model.PaymentMethod itemo in dt)
            {
                ModelList.Add(itemo);
            }
            return ModelList;
        }

        /// <summary>
        /// Unlike the other sources, this one passes false for the sort flag.
        /// </summary>
        public static List<Model.PriceBookCode> GetOrganizations()
        {
            Maticsoft.BLL.PriceBookCodeService bll = new Maticsoft.BLL.PriceBookCodeService();
            List<Model.PriceBookCode> ModelList = new List<Maticsoft.Model.PriceBookCode>();
            List<Model.PriceBookCode> dt = bll.GetPageList(100, 1, "id", false, "");
            foreach (Model.PriceBookCode itemo in dt)
            {
                ModelList.Add(itemo);
            }
            return ModelList;
        }
        public static List<Model.Users> Getuser()
        {
            Maticsoft.BLL.Users bll = new Maticsoft.BLL.Users();
            List<Model.Users> ModelList = new List<Maticsoft.Model.Users>();
            List<Model.Users> dt = bll.GetPageList(100, 1, "userId", true, "");
            foreach (Model.Users itemo in dt)
            {
                ModelList.Add(itemo);
            }
            return ModelList;
        }


        #endregion
        #region 关闭页面保存====================================
        /// <summary>
        /// Only moves to the list page; allocations are saved through AllocateInventory, not here.
        /// </summary>
        protected void btnSaveClass0_Click(object sender, EventArgs e)
        {
            Response.Redirect("fhblist.aspx");
        }

        #endregion


        /// <summary>
        /// Page method reached from client script; returns every non-deleted line of the order with
        /// its remaining amounts.
        /// </summary>
        [WebMethod]
        public static List<fhbedit.ProductInventory> GetProductList(string ddcode)
        {
            return GetProductInventoryList(ddcode);
        }

        public static List<fhbedit.ProductInventory> GetProductInventoryList(string ddcode)
        {
            // Single quotes are doubled because the value is placed inside a quoted filter; a null
            // code becomes an empty filter value.
            string escapedDdcode = (ddcode ?? "").Replace("'", "''");
            List<fhbedit.ProductInventory> products = new List<fhbedit.ProductInventory>();

            // A page size of 500000 in practice makes this one page hold all matching lines.
            List<Maticsoft.Model.OrderItem> orderItems = new Maticsoft.BLL.OrderItemService().GetPageList(500000, 1, "ID", false, "ddcode = '" + escapedDdcode + "' and isdel=0");
            foreach (var item in orderItems)
            {
                // 转换为ProductInventory对象并添加到列表
                var inventory = new fhbedit.ProductInventory
                {
                    ProductID = item.id,
                    ckdate = item.ckdate.ToString(),
                    ProductName2 = item.pmmc,
                    guige = item.guige,
                    caizhi = item.caizhi,
                    pinji = item.pinji,
                    InvoiceOrigin = item.kpcd,
                    chandi = item.chandi,
                    SettlementType = item.jslx,
                    Unit = item.danw,
                    Quantity = item.shul,
                    AllocatedQuantity = item.yfpshul,
                    SalesUnit = item.xsdw,
                    AllocatedWeight = item.yfpdw,
                    AdjustmentFee = item.tzjj,
                    PrepaidFee = item.yfjj,
                    PayableFee = item.dfjj,
                    DiscountTerms = item.yhtj,
                    OtherPrice = item.qtjg,
                    SalesUnitPrice = item.dxsdj,
                    TotalAmount = item.hjje
                };
                // Remaining amounts are derived here, not read from storage: shul 10 with yfpshul
                // 4 gives Available 6, and xsdw 2.5 with yfpdw 1.0 gives Availabledw 1.5.
                inventory.Available = inventory.Quantity - inventory.AllocatedQuantity;
                inventory.Availabledw = inventory.SalesUnit - inventory.AllocatedWeight;
                products.Add(inventory);
            }

            return products;
        }

        #region Inventory Management Methods
        /// <summary>
        /// Builds rows for the lines the user picked, in the order of productIds. A repeated id
        /// yields a repeated row, and an id with no line is skipped.
        /// </summary>
        [WebMethod]
        public static List<fhbedit.ProductInventory> GetSelectedProducts(List<int> productIds)
        {
            Maticsoft.Model.OrderItem PMMC = new Maticsoft.Model.OrderItem();
            Maticsoft.BLL.OrderItemService PMBC = new Maticsoft.BLL.OrderItemService();
            List<fhbedit.ProductInventory> products = new List<fhbedit.ProductInventory>();

            foreach (int id in productIds)
            {
                PMMC = PMBC.GetModel(id);
                double pieceWeight = 0;
                // The product lookup runs before the null check, with an empty code when the line
                // is missing. Only the first match's meijianzhongl is used, and 0 stays when none
                // matches.
                List<Maticsoft.Model.Product> productRows = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + (PMMC?.pmbm ?? "").Replace("'", "''") + "'");
                if (productRows.Count > 0)
                {
                    pieceWeight = productRows[0].meijianzhongl;
                }
                if (PMMC != null)
                {
                    // Here syshul carries the product's per-piece weight (meijianzhongl), not a
                    // remaining quantity.
                    products.Add(new fhbedit.ProductInventory
                    {
                        ProductID = PMMC.id,
                        ProductCode = PMMC.pmbm,
                        ProductName2 = PMMC.pmmc,
                        guige = PMMC.guige,
                        caizhi = PMMC.caizhi,
                        chandi = PMMC.chandi,
                        Quantity = PMMC.shul,
                        AllocatedQuantity = PMMC.yfpshul,
                        Available = PMMC.shul - PMMC.yfpshul,
                        Availabledw = PMMC.xsdw - PMMC.yfpdw,
                        syshul = pieceWeight
                    });
                }
            }
            return products;
        }
        #endregion



        #region Inventory Allocation Methods
        /// <summary>
        /// Page method the client posts the chosen lines to; all of the work is done in
        /// PerformInventoryAllocation.
        /// </summary>
        [WebMethod]
        public static AllocationResult AllocateInventory(List<AllocationItem> items)
        {
            return PerformInventoryAllocation(items);
        }
        /// <summary>
        /// Returns Success false with a message on empty input, on any line short of weight or
        /// quantity, or on any exception. Success true is set only after every write and recount
        /// below has run.
        /// </summary>
        [ScriptMethod(UseHttpGet = false, ResponseFormat = ResponseFormat.Json)]
        public static AllocationResult PerformInventoryAllocation(List<AllocationItem> items)
        {
            Maticsoft.Model.Order MC = new Maticsoft.Model.Order();
            Maticsoft.BLL.Order BC = new Maticsoft.BLL.Order();
            Maticsoft.Model.OrderItem PMC = new Maticsoft.Model.OrderItem();
            Maticsoft.Model.Delivery FMC = new Maticsoft.Model.Delivery();
            Maticsoft.Model.DeliveryDetail PF = new Maticsoft.Model.DeliveryDetail();

            Maticsoft.BLL.OrderItemService PBC = new Maticsoft.BLL.OrderItemService();
            Maticsoft.BLL.DeliveryManager FB = new Maticsoft.BLL.DeliveryManager();
            Maticsoft.BLL.DeliveryDetail MXB = new Maticsoft.BLL.DeliveryDetail();


            // One fhcode serves the whole call and is shared by the header and every detail row.
            // It is built from the time to a ten-thousandth of a second, and the final recount
            // finds the new delivery by it.
            string code = "HF-" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
            string orderCode = "";
            AllocationResult result = new AllocationResult();
            result.Success = false;
            try
            {
                // Validate input
                if (items == null || items.Count == 0)
                {
                    result.Message = "没有提供分配项";
                    return result;
                }
                double shul = 0;
                double zhongl = 0;
                // The validation pass runs over all items before anything is written, so one short
                // line rejects the whole request with nothing stored. Weight is checked before
                // quantity: xsdw 5.0 with yfpdw 4.2 leaves 0.8, so a weight request of 1.0 fails
                // with the weight message.
                foreach (AllocationItem allocation in items)
                {
                    PMC = PBC.GetModel(allocation.ProductID);
                    double available = PMC.shul - PMC.yfpshul;
                    double availablezl = PMC.xsdw - PMC.yfpdw;
                    if (availablezl < allocation.allocation_yfdj)
                    {
                        result.Message = $"商品 '{PMC.pmmc}' 的吨数不足，无法分配 {allocation.allocation_yfdj} 个单位（可用: {availablezl}）";
                        return result;
                    }
                    if (available < allocation.AllocationQuantity)
                    {
                        result.Message = $"商品 '{PMC.pmmc}' 的库存不足，无法分配 {allocation.AllocationQuantity} 个单位（可用: {available}）";
                        return result;
                    }
                }
                // Write pass: reloads each line and accumulates into a single header object, while
                // one detail object is refilled for every line.
                foreach (AllocationItem allocation in items)
                {
                    PMC = PBC.GetModel(allocation.ProductID);
                    shul += PMC.shul;
                    zhongl += PMC.xsdw;
                    double available = PMC.shul - PMC.yfpshul;
                    double availablezl = PMC.xsdw - PMC.yfpdw;
                    // The order code is taken from the last line processed, so all items are
                    // expected to belong to one order; every recount below uses that code.
                    orderCode = PMC.ddcode;
                    FMC.ddcode = PMC.ddcode;
                    FMC.fhcode = code;
                    FMC.htcode = PMC.htcode;
                    FMC.jgbcode = PMC.jgbcode;
                    FMC.fhdate = DateTime.Now;
                    FMC.fcdate = DateTime.Now;
                    // The header's pmmc grows into a comma-terminated list of each line's name
                    // followed by its guige.
                    FMC.pmmc = FMC.pmmc + PMC.pmmc + PMC.guige + ",";
                    FMC.yfshul = FMC.yfshul + allocation.AllocationQuantity;
                    FMC.yfdw = FMC.yfdw + allocation.allocation_yfdj;
                    // syshul and sydw total what was available on each line before this
                    // allocation, not after it.
                    FMC.syshul = FMC.syshul + available;
                    FMC.sydw = FMC.sydw + availablezl;

                    // The operator from the last item is the one stored on the header.
                    FMC.caozr = allocation.OperatorName;
                    PF.ddcode = PMC.ddcode;
                    PF.htcode = PMC.htcode;
                    PF.fhcode = code;
                    PF.jgbcode = PMC.jgbcode;
                    PF.fhdate = DateTime.Now;
                    PF.fcdate = DateTime.Now;
                    PF.pmbm = PMC.pmbm;
                    PF.pmmc = PMC.pmmc;
                    PF.guige = PMC.guige;
                    PF.caizhi = PMC.caizhi;
                    PF.shul = allocation.AllocationQuantity;
                    PF.zhongl = allocation.allocation_yfdj;
                    PF.yzshul = 0;
                    PF.yzzhongl = 0;
                    PF.yzsyshul = 0;
                    PF.yzsyzhongl = 0;
                    PF.zhjl = "";
                    PF.isdel = 0;
                    // The single PF object is refilled on each pass and handed to Add once per
                    // item, giving one detail row per requested line.
                    MXB.Add(PF);
                }
                // Vehicle, driver and freight fields on the header start empty or zero; this call
                // records only quantities and weights.
                FMC.checode = "";
                FMC.siji = "";
                FMC.chengyr = "";
                FMC.tel = "";
                FMC.sfz = "";
                FMC.jspt = "";
                FMC.yfjsdw = 0;
                FMC.yfdj = 0;
                FMC.yunf = 0;
                FMC.yzshul = 0;
                FMC.yzsyshul = 0;
                FMC.yzsyzhongl = 0;
                FMC.yzdw = 0;
                FMC.issign = 0;
                FMC.isdel = 0;
                // The header is added only after all of its detail rows.
                FB.Add(FMC);
                string orderCodeFilter = (orderCode ?? "").Replace("'", "''");
                // Order totals are recounted from the order's non-deleted delivery details (first
                // 1000), not incremented. For example, details of 3 and 2 against shul 10 give
                // yfshul 5 and syshul 5, and remaining weight is taken from sjdw. Nothing changes
                // when no order has this code.
                List<Maticsoft.Model.Order> orders = new Maticsoft.BLL.Order().GetPageList(1, 1, "ID", false, "ddcode = '" + orderCodeFilter + "'");
                if (orders.Count > 0)
                {
                    MC = BC.GetModel(orders[0].id);
                    double yfshul = 0;
                    double yfzhongl = 0;
                    List<Maticsoft.Model.DeliveryDetail> details = new Maticsoft.BLL.DeliveryDetail().GetPageList(1000, 1, "ID", false, "ddcode = '" + orderCodeFilter + "' and isdel=0");
                    foreach (var itemo in details)
                    {
                        yfshul += itemo.shul;
                        yfzhongl += itemo.zhongl;
                    }
                    MC.yfshul = yfshul;
                    MC.yfzhongl = yfzhongl;
                    MC.syshul = MC.shul - MC.yfshul;
                    MC.syzhongl = MC.sjdw - MC.yfzhongl;
                    BC.Update(MC);
                }
                // Each order line (first 100) is recounted the same way from the details matching
                // both ddcode and pmbm. Lines that share a pmbm within one order therefore get the
                // same allocated totals.
                List<Maticsoft.Model.OrderItem> orderItems = new Maticsoft.BLL.OrderItemService().GetPageList(100, 1, "ID", false, "ddcode = '" + orderCodeFilter + "' and isdel=0");
                if (orderItems.Count > 0)
                {
                    foreach (var itemo in orderItems)
                    {
                        PMC = PBC.GetModel(itemo.id);
                        double yfpshul = 0;
                        double yfpdw = 0;
                        List<Maticsoft.Model.DeliveryDetail> details = new Maticsoft.BLL.DeliveryDetail().GetPageList(1000, 1, "ID", false, "ddcode = '" + orderCodeFilter + "' and  pmbm='" + (PMC.pmbm ?? "").Replace("'", "''") + "' and isdel=0");
                        foreach (var itemo2 in details)
                        {
                            yfpshul += itemo2.shul;
                            yfpdw += itemo2.zhongl;
                        }
                        PMC.yfpshul = yfpshul;
                        PMC.yfpdw = yfpdw;
                        PMC.syshul = PMC.shul - yfpshul;
                        PMC.syzhongl = PMC.xsdw - yfpdw;
                        PBC.Update(PMC);
                    }
                }
                // Finally the new delivery header is reloaded by ddcode and this call's fhcode.
                // Its yfshul and yfdw are reset to the sum of its own details, replacing the
                // running totals built in the write pass.
                List<Maticsoft.Model.Delivery> deliveries = new Maticsoft.BLL.DeliveryManager().GetPageList(100, 1, "ID", false, "ddcode = '" + orderCodeFilter + "' and fhcode='" + code + "'");
                if (deliveries.Count > 0)
                {
                    foreach (var itemo in deliveries)
                    {
                        FMC = FB.GetModel(itemo.id);
                        double yfpshul = 0;
                        double yfpdw = 0;
                        List<Maticsoft.Model.DeliveryDetail> details = new Maticsoft.BLL.DeliveryDetail().GetPageList(1000, 1, "ID", false, "ddcode = '" + orderCodeFilter + "' and fhcode='" + code + "' and isdel=0");
                        foreach (var itemo2 in details)
                        {
                            yfpshul += itemo2.shul;
                            yfpdw += itemo2.zhongl;
                        }
                        FMC.yfshul = yfpshul;
                        FMC.yfdw = yfpdw;
                        FB.Update(FMC);
                    }
                }
                
                result.Success = true;
                result.Message = "库存分配成功";
            }
            catch (Exception ex)
            {
                // Any exception becomes the message; writes made before it are not undone in this
                // method.
                result.Message = "库存分配失败: " + ex.Message;
            }
            return result;
        }
        #endregion


        /// <summary>
        /// Row shape returned by GetAllocationHistory, which fills only some of its fields.
        /// </summary>
        public class AllocationRecordViewModel
        {
            public int AllocationID { get; set; }
            public int ProductID { get; set; }
            public string ProductName { get; set; }
            public string fhcode { get; set; }
            public double AllocatedQuantity { get; set; }
            public double AllocatedWeight { get; set; }
            public string fhdate { get; set; }
            public string checode { get; set; }
            public string OperatorName { get; set; }
            public string DriverName { get; set; }
            public string chengyr { get; set; }
            public string Phone { get; set; }
            public string IdNumber { get; set; }
        }

        /// <summary>
        /// Lists every non-deleted delivery of the order. ProductID carries the delivery's own id,
        /// and ProductName carries its comma-joined list of line names and guige.
        /// </summary>
        [WebMethod]
        public static List<AllocationRecordViewModel> GetAllocationHistory(string ddcode)
        {
            List<AllocationRecordViewModel> fhbList = new List<AllocationRecordViewModel>();
            List<Maticsoft.Model.Delivery> deliveries = new Maticsoft.BLL.DeliveryManager().GetPageList(500000, 1, "ID", false, "ddcode = '" + (ddcode ?? "").Replace("'", "''") + "' and isdel=0");
            foreach (var item in deliveries)
            {
                fhbList.Add(new fhbedit.AllocationRecordViewModel
                {
                    fhcode = item.fhcode,
                    fhdate = item.fhdate.ToString(),
                    ProductName = item.pmmc,
                    AllocatedQuantity = item.yfshul,
                    AllocatedWeight = item.yfdw,
                    ProductID = item.id,
                    OperatorName = item.caozr
                });
            }

            return fhbList;
        }

        #region Helper Classes
        public class AllocationRecord
        {
            public int AllocationID { get; set; }
            public int ProductID { get; set; }
            public int AllocationQuantity { get; set; }
            public DateTime AllocationDate { get; set; }
            public string AllocatedBy { get; set; }
        }
        /// <summary>
        /// JSON payload for one requested line. ProductID is an order line id, AllocationQuantity
        /// is the count and allocation_yfdj is the weight to allocate; PerformInventoryAllocation
        /// reads only these fields and OperatorName.
        /// </summary>
        public class AllocationItem
        {
            public int ProductID { get; set; }

            public double AllocationQuantity { get; set; }
            public string checode { get; set; }
            public string DriverName { get; set; }
            public string CarrierName { get; set; }
            public string allocation_tel { get; set; }
            public double allocation_yfdj { get; set; }
            public double allocation_yfje { get; set; }
            public string OperatorName { get; set; }
        }
        /// <summary>
        /// Outcome returned to the client; on failure, Message holds the reason.
        /// </summary>
        public class AllocationResult
        {
            public bool Success { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Row shape for the line pickers. Available and Availabledw are computed by the page
        /// methods, and syshul is filled only by GetSelectedProducts, with the per-piece weight.
        /// </summary>
        public class ProductInventory
        {
            public int ProductID { get; set; }
            public string ckdate { get; set; }
            public string ProductCode { get; set; }
            public string ProductName2 { get; set; }
            public string guige { get; set; }
            public string caizhi { get; set; }
            public string pinji { get; set; }
            public string InvoiceOrigin { get; set; }
            public string chandi { get; set; }
            public string SettlementType { get; set; }
            public string Unit { get; set; }
            public double Quantity { get; set; }
            public double AllocatedQuantity { get; set; }
            public double Available { get; set; } //可分配数量
            public double Availabledw { get; set; }
            public double AllocatedWeight { get; set; }
            public double SalesUnit { get; set; }
            public double AdjustmentFee { get; set; }
            public double PrepaidFee { get; set; }
            public double PayableFee { get; set; }
            public double DiscountTerms { get; set; }
            public double OtherPrice { get; set; }
            public double SalesUnitPrice { get; set; }
            public double TotalAmount { get; set; }

            public string checode { get; set; }
            public string DriverName { get; set; }
            public string CarrierName { get; set; }
            public string Phone { get; set; }
            public double PrepaidQuantity { get; set; }
            public double PrepaidUnitPrice { get; set; }
            public double PrepaidAmount { get; set; }
            public double syshul { get; set; }
        }
        #endregion

    }
}
