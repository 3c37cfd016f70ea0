/*
 * Lets a user review and edit the lines of one shipment, then recalculates the shipped and
 * remaining totals that depend on those lines. On the first load, Page_Load reads the shipment
 * header named by the query id. It lists the remaining quantity and weight of every live item on
 * the order, and it binds the shipment's detail rows, joined with those items, to the grid.
 * SaveProducts is a static JSON web method that writes the posted rows first. It then rebuilds the
 * totals from the live detail rows in three passes: the order header, each order item, and each
 * matching shipment header. The later passes read what the earlier writes left in the database, so
 * the order of the passes matters.
 */
using Maticsoft.BLL;
using Maticsoft.Common;
using Maticsoft.DBUtility;
using Maticsoft.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using Wuqi.Webdiyer;
using MySqlConnector;

namespace Maticsoft.NewProDev.Admin.DeliveryNote
{
    public class ShippingDetailEdit : System.Web.UI.Page
    {
        #region Private Fields
        OrderItem DDMC = new OrderItem();
        Maticsoft.Model.DeliveryDetail LSMC = new Maticsoft.Model.DeliveryDetail();
        Maticsoft.Model.Delivery MC = new Maticsoft.Model.Delivery();
        OrderItemService DDBC = new OrderItemService();
        Maticsoft.BLL.DeliveryDetail LSBC = new Maticsoft.BLL.DeliveryDetail();
        DeliveryManager BC = new DeliveryManager();
        #endregion

        #region Public Fields
        /// <summary>
        /// Filled from the query string only on the first load. A page instance is new for each
        /// request, so on a postback this field is null.
        /// </summary>
        public string ShipmentId;
        #endregion

        #region Protected Controls
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        #endregion

        #region Properties

        /// <summary>
        /// 获取或设置搜索条件
        /// </summary>
        public string TiaoJian
        {
            get
            {
                // The value lives in ViewState, so it survives postbacks. An empty string means no
                // condition has been set.
                if (this.ViewState["UseThingsTiaoJian"] == null)
                {
                    return "";
                }
                else
                {
                    return this.ViewState["UseThingsTiaoJian"].ToString();
                }
            }
            set
            {
                this.ViewState["UseThingsTiaoJian"] = value;
            }
        }

        #endregion

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ShipmentId = Request["id"];
                // int.Parse throws if id is missing (ArgumentNullException) or not numeric
                // (FormatException). Nothing catches either exception on this page.
                MC = BC.GetModel(int.Parse(ShipmentId));
                string fhcode = MC.fhcode;
                string ddcode = MC.ddcode;
                // Asks for one page of up to 500000 rows, which is in practice every live item of
                // the order.
                List<Maticsoft.Model.OrderItem> dlist = DDBC.GetPageList(500000, 1, "ID", false, "ddcode='" + ddcode + "' and isdel=0");
                string remainingText = "";
                foreach (Maticsoft.Model.OrderItem dx in dlist)
                {
                    // Builds one HTML line per item, in the form name-spec:剩余数量：qty   剩余重量weight,
                    // separated by <br>. The label's text must therefore be rendered as HTML.
                    remainingText += dx.pmmc + "-" + dx.guige + ":剩余数量：" + dx.syshul + "   剩余重量" + dx.syzhongl + " <br>";
                }
                Label1.Text = remainingText;
                // Keeps the shipment-code condition in ViewState so later postbacks can reuse it.
                TiaoJian = "fhcode ='" + fhcode + "'";
                // Joins the shipment detail rows (ddfhbmx) to the order items (ddbmx) on order
                // code and product code, skipping deleted rows on both sides. Each detail row then
                // carries the item's ordered quantity as zshul, plus its unit and its remaining
                // quantity and weight. If two live items share a pmbm, each detail row appears
                // once per match.
                GridView1.DataSource = ((CNVP.Framework.Helper.IDataBaseQuery)CNVP.Framework.Helper.DataFactory.Instance).ExecuteTable("SELECT  a.id, a.ddcode, a.fhcode, a.htcode, a.jgbcode, a.fhdate, a.pmbm, a.pmmc, a.guige, a.caizhi, a.shul, a.zhongl, a.yzshul, a.yzzhongl, a.zhjl,b.shul as zshul,b.xsdw, b.syshul,b.syzhongl from  ddfhbmx AS a INNER JOIN ddbmx AS b ON a.ddcode = b.ddcode AND a.pmbm = b.pmbm AND b.isdel = 0 where (a.ddcode = '" + ddcode + "') AND(a.fhcode = '" + fhcode + "') and (a.isdel=0) order by a.id asc");
                GridView1.DataBind();
            }
        }
        #endregion

        /// <summary>
        /// Grid template helper. Eval reads pmbm from the row being bound, and a parameterised
        /// lookup fetches that product. It returns the product's meijianzhongl as text, or an empty
        /// string if no product matches. This costs one query per grid row.
        /// </summary>
        public string getpmyzhongl()
        {
            string pmbm = this.Eval("pmbm").ToString();
            string weight = "";
            List<Maticsoft.Model.Product> plist = new ProductService().GetPageList(1, 1, "ID", false, "pmbm = @pmbm", new MySqlParameter("@pmbm", pmbm));
            if (plist.Count > 0)
            {
                weight = plist[0].meijianzhongl.ToString();
            }
            return weight;
        }

        /// <summary>
        /// 保存产品列表
        /// </summary>
        /// <param name="products">产品列表</param>
        /// <returns>保存结果</returns>
        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static SaveResult SaveProducts(List<ProductData> products)
        {
            // The result starts as a failure and becomes a success only after every step below
            // finishes. Any exception is turned into a message, so the client always gets a
            // SaveResult back.
            SaveResult result = new SaveResult { Success = false, Message = "保存失败" };

            Maticsoft.Model.Order MC = new Maticsoft.Model.Order();
            Maticsoft.BLL.Order BC = new Maticsoft.BLL.Order();
            Maticsoft.Model.OrderItem DDMC = new Maticsoft.Model.OrderItem();
            Maticsoft.Model.Delivery LSMC = new Maticsoft.Model.Delivery();
            Maticsoft.Model.DeliveryDetail LSMXMC = new Maticsoft.Model.DeliveryDetail();

            Maticsoft.BLL.OrderItemService DDBC = new Maticsoft.BLL.OrderItemService();
            Maticsoft.BLL.DeliveryManager LSBC = new Maticsoft.BLL.DeliveryManager();
            Maticsoft.BLL.DeliveryDetail LSMXBC = new Maticsoft.BLL.DeliveryDetail();
            try
            {
                int i = 0;
                string ddcode = "";
                string fhcode = "";
                string htcode = "";
                string jgbcode = "";
                string pmbm = "";
                List<Maticsoft.Model.Order> dlist;
                List<Maticsoft.Model.OrderItem> mlist;
                List<Maticsoft.Model.Delivery> flist;
                foreach (var product in products)
                {
                    // Element 0 is never processed. Only elements from index 1 onwards are saved,
                    // so the client must send a leading placeholder.
                    if (i > 0)
                    {
                        // A non-empty Id means an existing detail row. Its quantity, weight and
                        // delete flag are overwritten with the parsed strings. An empty or
                        // non-numeric string throws, and the catch block below reports the error.
                        if (!string.IsNullOrEmpty(product.Id))
                        {
                            LSMXMC = LSMXBC.GetModel(int.Parse(product.Id));
                            LSMXMC.shul = double.Parse(product.Quantity);
                            LSMXMC.zhongl = double.Parse(product.zhongl);
                            LSMXMC.isdel = int.Parse(product.isdel);
                            LSMXBC.Update(LSMXMC);
                            ddcode = LSMXMC.ddcode;
                            fhcode = LSMXMC.fhcode;
                            htcode = LSMXMC.htcode;
                            pmbm = LSMXMC.pmbm;
                            jgbcode = LSMXMC.jgbcode;
                            // When no live detail rows remain for this shipment code, the shipment
                            // header is marked deleted. The header's id comes from product.Unit,
                            // not from the detail row.
                            if (LSMXBC.GetCount("fhcode = '" + LSMXMC.fhcode + "' and isdel=0") == 0)
                            {
                                LSMC = LSBC.GetModel(int.Parse(product.Unit));
                                LSMC.isdel = 1;
                                LSBC.Update(LSMC);
                            }
                        }
                        else
                        {
                            // Without an Id the row is new. Its header is found through
                            // product.Unit, and the order, contract and shipment codes are copied
                            // from that header.
                            LSMC = LSBC.GetModel(int.Parse(product.Unit));
                            ddcode = LSMC.ddcode;
                            fhcode = LSMC.fhcode;
                            htcode = LSMC.htcode;
                            pmbm = product.ProductCode;
                            jgbcode = LSMC.jgbcode;
                            // LSMXMC is the same object across iterations. Any field not assigned
                            // below keeps whatever an earlier iteration or update left in it.
                            LSMXMC.ddcode = LSMC.ddcode;
                            LSMXMC.htcode = LSMC.htcode;
                            LSMXMC.fhcode = LSMC.fhcode;
                            LSMXMC.jgbcode = LSMC.jgbcode;
                            LSMXMC.fhdate = DateTime.Now;
                            LSMXMC.pmbm = product.ProductCode;
                            LSMXMC.pmmc = product.ProductName;
                            LSMXMC.guige = product.guige;
                            LSMXMC.caizhi = product.caizhi;
                            LSMXMC.shul = double.Parse(product.Quantity);
                            LSMXMC.zhongl = double.Parse(product.zhongl);
                            // The yz* quantities and weights start at zero, and the ship date is
                            // the time of saving.
                            LSMXMC.yzshul = 0;
                            LSMXMC.yzzhongl = 0;
                            LSMXMC.yzsyshul = 0;
                            LSMXMC.yzsyzhongl = 0;
                            LSMXMC.zhjl = "";
                            LSMXMC.isdel = 0;
                            LSMXBC.Add(LSMXMC);
                        }
                    }
                    i = i + 1;
                }
                //更新订单表数量
                dlist = new Maticsoft.BLL.Order().GetPageList(1, 1, "ID", false, "ddcode = '" + ddcode + "'");
                if (dlist.Count > 0)
                {
                    // Adds up every live detail row of the order, up to 1000 rows. Remaining =
                    // ordered − shipped. For example, shul 100 with detail rows of 30 and 20 gives
                    // yfshul 50 and syshul 50. The weight side uses sjdw as the ordered weight.
                    MC = BC.GetModel(dlist[0].id);
                    double shul = 0;
                    double zhongl = 0;
                    List<Maticsoft.Model.DeliveryDetail> flmlist = new Maticsoft.BLL.DeliveryDetail().GetPageList(1000, 1, "ID", false, "ddcode = '" + ddcode + "' and isdel=0");
                    foreach (Maticsoft.Model.DeliveryDetail fllmx in flmlist)
                    {
                        shul = shul + fllmx.shul;
                        zhongl = zhongl + fllmx.zhongl;
                    }
                    MC.yfshul = shul;
                    MC.yfzhongl = zhongl;
                    MC.syshul = MC.shul - MC.yfshul;
                    MC.syzhongl = MC.sjdw - MC.yfzhongl;
                    BC.Update(MC);
                }
                //更新订单明细表数据
                mlist = new OrderItemService().GetPageList(100, 1, "ID", false, "ddcode = '" + ddcode + "' and isdel=0");
                if (mlist.Count > 0)
                {
                    foreach (Maticsoft.Model.OrderItem dlmx in mlist)
                    {
                        DDMC = DDBC.GetModel(dlmx.id);
                        double shul = 0;
                        double zhongl = 0;
                        List<Maticsoft.Model.DeliveryDetail> flmlist = new Maticsoft.BLL.DeliveryDetail().GetPageList(1000, 1, "ID", false, "ddcode = @ddcode and  pmbm=@pmbm and isdel=0", new MySqlParameter("@ddcode", ddcode), new MySqlParameter("@pmbm", DDMC.pmbm));
                        foreach (Maticsoft.Model.DeliveryDetail fllmx in flmlist)
                        {
                            shul = shul + fllmx.shul;
                            zhongl = zhongl + fllmx.zhongl;
                        }
                        DDMC.yfpshul = shul;
                        DDMC.yfpdw = zhongl;
                        DDMC.syshul = DDMC.shul - shul;
                        DDMC.syzhongl = DDMC.xsdw - zhongl;
                        DDBC.Update(DDMC);
                    }
                }
                //更新分货表明细数据
                flist = new Maticsoft.BLL.DeliveryManager().GetPageList(100, 1, "ID", false, "ddcode = '" + ddcode + "' and fhcode='" + fhcode + "'");
                if (flist.Count > 0)
                {
                    foreach (Maticsoft.Model.Delivery flt in flist)
                    {
                        LSMC = LSBC.GetModel(flt.id);
                        double shul = 0;
                        double zhongl = 0;
                        string productNames = "";
                        List<Maticsoft.Model.DeliveryDetail> flmlist = new Maticsoft.BLL.DeliveryDetail().GetPageList(1000, 1, "ID", false, "ddcode = '" + ddcode + "' and fhcode='" + fhcode + "' and isdel=0");
                        foreach (Maticsoft.Model.DeliveryDetail fllmx in flmlist)
                        {
                            shul = shul + fllmx.shul;
                            zhongl = zhongl + fllmx.zhongl;
                            // Builds a list in which every entry ends with a comma, for example
                            // two rows A/10 and B/20 give "A-10,B-20,".
                            productNames = productNames + fllmx.pmmc + "-" + fllmx.guige + ",";
                        }
                        LSMC.pmmc = productNames;
                        LSMC.yfshul = shul;
                        LSMC.yfdw = zhongl;
                        LSBC.Update(LSMC);
                    }
                }
                result.Success = true;
                result.Message = "数据保存成功！";
            }
            catch (Exception ex)
            {
                // The exception's own message is sent back to the client, after the fixed prefix.
                result.Message = "保存过程中发生错误: " + ex.Message;
            }

            return result;
        }

        /// <summary>
        /// 产品数据模型
        /// </summary>
        public class ProductData
        {
            /// <summary>
            /// Every field arrives as a string from the posted JSON. An empty Id marks a new detail
            /// row, and a non-empty Id is the numeric id of an existing one.
            /// </summary>
            public string Id { get; set; }
            public string ProductCode { get; set; }
            public string chandi { get; set; }
            public string ProductName { get; set; }
            public string ProductAbbreviation { get; set; }
            public string guige { get; set; }
            public string caizhi { get; set; }
            /// <summary>
            /// Holds the numeric id of the shipment header, not a unit.
            /// </summary>
            public string Unit { get; set; }
            /// <summary>
            /// Quantity, zhongl and isdel are parsed with double.Parse or int.Parse, so they must
            /// be numeric strings.
            /// </summary>
            public string Quantity { get; set; }
            public string zhongl { get; set; }

            public string syzhongl { get; set; }
            public string syshul { get; set; }
            public string isdel { get; set; }
        }

    }
}
