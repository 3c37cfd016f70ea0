/*
 * Shows one Delivery record and its piece and detail rows in a mostly read-only form, and exposes
 * a static JSON page method that saves a batch of loading pieces. Page_Load calls EditBind on the
 * first request when edit=edit. EditBind loads the Delivery named by the id query value into the
 * text boxes, binds GridView2 to saved pieces (or to draft pieces when none exist) and binds
 * GridView1 to non-deleted details. SaveProducts works apart from the page instance: for each
 * submitted row after the first it updates or inserts a piece and its checkout record, rebuilds
 * loaded and remaining totals on the order, order items, delivery and delivery details from the
 * non-deleted pieces, then sets or creates an inventory row. All of that runs inside one
 * TransactionScope that is completed only after every row has been processed.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.BLL;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.Services;
using System.Linq;
using System.Security.Cryptography;
using CNVP.Framework;
using CNVP.Framework.Helper;
using System.Data.SqlClient;
using System.Web.Configuration;
namespace Maticsoft.NewProDev.Admin.wlfh
{
    public class wlzcedit : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox TextBox1;
        protected TextBox pid;
        protected TextBox TextBox2;
        protected TextBox TextBox3;
        protected TextBox TextBox4;
        protected TextBox TextBox5;
        protected TextBox TextBox6;
        protected TextBox TextBox7;
        protected TextBox TextBox8;
        protected TextBox TextBox9;
        protected TextBox TextBox10;
        protected TextBox TextBox11;
        protected TextBox TextBox12;
        protected TextBox TextBox13;
        protected TextBox TextBox14;
        protected TextBox TextBox15;
        protected TextBox TextBox22;
        protected TextBox TextBox18;
        protected TextBox TextBox19;
        protected TextBox TextBox20;
        protected TextBox TextBox21;
        protected GridView GridView1;
        protected GridView GridView2;
        protected Label Label3;
        protected Label Label2;
        protected Label Label1;

        /// <summary>
        /// Of these instance fields, EditBind uses MC, BC, PBC, LSBC and MXBC, and MC is replaced
        /// by the Delivery it loads; the static SaveProducts cannot reach them and declares its own
        /// locals with some of the same names.
        /// </summary>
        Maticsoft.Model.Delivery MC = new Maticsoft.Model.Delivery();
        Maticsoft.Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();
        Maticsoft.Model.DeliveryDetail MXMC = new Maticsoft.Model.DeliveryDetail();
        Maticsoft.Model.DeliveryPiece PMC = new Maticsoft.Model.DeliveryPiece();
        Maticsoft.Model.DeliveryPieceDraft LSMC = new Maticsoft.Model.DeliveryPieceDraft();
        Maticsoft.BLL.DeliveryManager BC = new Maticsoft.BLL.DeliveryManager();
        Maticsoft.BLL.CheckoutBll CKBC = new Maticsoft.BLL.CheckoutBll();
        Maticsoft.BLL.DeliveryDetail MXBC = new Maticsoft.BLL.DeliveryDetail();
        Maticsoft.BLL.DeliveryPiece PBC = new Maticsoft.BLL.DeliveryPiece();
        Maticsoft.BLL.DeliveryPieceDraft LSBC = new Maticsoft.BLL.DeliveryPieceDraft();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request, so postbacks leave the bound values and the disabled
            // states as they were.
            if (!IsPostBack)
            {
                // Default shown when the page opens without edit=edit; EditBind overwrites it with
                // the delivery's fhcode.
                TextBox2.Text = "0";
                // Edit mode needs an id query value that int.Parse accepts; a missing or
                // non-numeric id throws before anything is bound.
                if (Request.Params["edit"] == "edit")
                {
                    EditBind();

                }

                // Disabling happens after binding so the loaded values stay visible; only pid,
                // TextBox9 to TextBox15 and TextBox22 remain editable, and browsers do not submit
                // disabled inputs on postback.
                TextBox1.Enabled = false;
                TextBox2.Enabled = false;
                TextBox3.Enabled = false;
                TextBox4.Enabled = false;
                TextBox5.Enabled = false;
                TextBox6.Enabled = false;
                TextBox7.Enabled = false;
                TextBox8.Enabled = false;
                TextBox18.Enabled = false;
                TextBox19.Enabled = false;
                TextBox20.Enabled = false;
                TextBox21.Enabled = false;
            }
        }
        private void EditBind()
        {
            // The delivery's fhcode becomes the key for both grid queries below.
            MC = BC.GetModel(int.Parse(Request.QueryString["id"]));
            pid.Text = Request["id"];
            TextBox1.Text = MC.ddcode;
            TextBox2.Text = MC.fhcode;
            TextBox3.Text = MC.htcode;
            TextBox4.Text = MC.jgbcode;
            TextBox5.Text = MC.fhdate.ToString("yyyy-MM-dd");
            TextBox6.Text = MC.pmmc;
            // yfshul and yfdw show two decimals (12.5 becomes "12.50"), while TextBox19 and
            // TextBox21 use four.
            TextBox7.Text = MC.yfshul.ToString("0.00");
            TextBox8.Text = MC.yfdw.ToString("0.00");
            TextBox9.Text = MC.checode;
            TextBox10.Text = MC.siji;
            TextBox11.Text = MC.chengyr;
            TextBox12.Text = MC.tel;
            TextBox13.Text = MC.sfz;
            TextBox22.Text = "示例公司";
            TextBox14.Text = MC.jspt;
            // yfjsdw gets five decimals here but four in Label1, so 3.123456 shows as "3.12346" in
            // TextBox15 and "3.1235" in Label1.
            TextBox15.Text = MC.yfjsdw.ToString("0.00000");
            TextBox18.Text = MC.yzshul.ToString("0.00");
            TextBox19.Text = MC.yzdw.ToString("0.0000");
            TextBox20.Text = MC.yzsyshul.ToString("0.00");
            TextBox21.Text = MC.yzsyzhongl.ToString("0.0000");
            // Label3 and Label2 repeat yzshul and yzdw with the same precision as TextBox18 and
            // TextBox19.
            Label3.Text = MC.yzshul.ToString("0.00");
            Label2.Text = MC.yzdw.ToString("0.0000");
            Label1.Text = MC.yfjsdw.ToString("0.0000");
            List<Maticsoft.Model.DeliveryDetail> mx;
            // Saved pieces take precedence: GridView2 shows DeliveryPiece rows for this fhcode
            // when at least one exists, otherwise DeliveryPieceDraft rows, and either way only
            // page 1 of size 20 is requested.
            if (PBC.GetCount("fhcode ='" + SqlText(MC.fhcode) + "'") > 0)
            {
                List<Maticsoft.Model.DeliveryPiece> ppmc = PBC.GetPageList(20, 1, "id", false, "fhcode ='" + SqlText(MC.fhcode) + "'");
                GridView2.DataSource = ppmc;
                GridView2.DataBind();
            }
            else
            {
                List<Maticsoft.Model.DeliveryPieceDraft> ppmc = LSBC.GetPageList(20, 1, "id", false, "fhcode ='" + SqlText(MC.fhcode) + "'");
                GridView2.DataSource = ppmc;
                GridView2.DataBind();
            }
            // Details are limited to rows with isdel=0 and a first page of 1000.
            mx = MXBC.GetPageList(1000, 1, "id", false, "fhcode ='" + SqlText(MC.fhcode) + "' and isdel=0");
            GridView1.DataSource = mx;
            GridView1.DataBind();
        }
        /// <summary>
        /// Adds client-side hover highlighting to data rows: onmouseover saves the row's background
        /// in a script variable c and sets a light blue, and onmouseout restores c; header and
        /// footer rows get nothing.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Each pass adds the same two attributes under the same keys, and Add replaces an
            // existing key, so the loop only decides whether they are set, not what they hold.
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit between quotes in the WHERE fragments
        /// built in this file, e.g. a'b becomes a''b; null stays null, and concatenating null into
        /// a fragment yields the empty literal ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Page method callable from client script: the JSON request body is bound to products and
        /// the returned SaveResult is serialized back as JSON. Being static, it reads no form
        /// controls and shares no state with a page instance.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static SaveResult SaveProducts(List<ProductData> products)
        {
            // Starts as a failure so the catch only has to replace Message; Success turns true
            // only after the whole loop finishes.
            SaveResult result = new SaveResult { Success = false, Message = "保存失败" };
            // These objects are created once per call; PMC, CKMC and PMC4 are filled property by
            // property on the insert paths and the same objects are reused for every row.
            Maticsoft.Model.DeliveryPiece PMC = new Model.DeliveryPiece();
            Maticsoft.Model.Order PMC2 = new Model.Order();
            Maticsoft.Model.Delivery PMC3 = new Model.Delivery();
            Maticsoft.Model.Inventory PMC4 = new Model.Inventory();
            Maticsoft.Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();
            Maticsoft.Model.OrderItem PMC5 = new Model.OrderItem();
            Maticsoft.Model.DeliveryDetail PMC6 = new Model.DeliveryDetail();
            Maticsoft.BLL.DeliveryPiece PBC = new Maticsoft.BLL.DeliveryPiece();
            Maticsoft.BLL.Order PBC2 = new Maticsoft.BLL.Order();
            Maticsoft.BLL.DeliveryManager PBC3 = new Maticsoft.BLL.DeliveryManager();
            Maticsoft.BLL.InventoryBll PBC4 = new Maticsoft.BLL.InventoryBll();
            Maticsoft.BLL.CheckoutBll PBC5 = new Maticsoft.BLL.CheckoutBll();
            Maticsoft.BLL.OrderItemService PBC6 = new Maticsoft.BLL.OrderItemService();
            Maticsoft.BLL.DeliveryDetail PBC7 = new Maticsoft.BLL.DeliveryDetail();
            try
            {
                // Every query, update and insert below runs inside this scope; because Complete
                // comes after the loop, an exception anywhere leaves the scope uncompleted when
                // using disposes it, and work enlisted in the ambient transaction is not
                // committed.
                using (var scope = new System.Transactions.TransactionScope())
                {
                // i is the position within products and index 0 is skipped entirely, so an empty
                // or one-element list saves nothing yet reports success; a null list throws and is
                // reported through the catch.
                int i = 0;
                foreach (var product in products)
                {
                    if (i > 0)
                    {
                        // mc[0] is matched as ddcode, mc[1] as fhcode and mc[2] as ssgs for
                        // inventory on every row, while mc[3] is parsed as a Delivery id and mc[4]
                        // as its yfjsdw only on the paths that read them; a RawRow with fewer than
                        // three '@'-separated fields always throws and fails the batch.
                        string[] mc = product.RawRow.Split(new[] { '@' });
                        #region 逻辑修改扣件编码
                        // Only the first saved row (i == 1) writes mc[4] into yfjsdw of the
                        // delivery named by mc[3]; the delivery-totals step below can overwrite
                        // yfjsdw again in the same call when it finds matching pieces.
                        if(i==1)
                        {
                            PMC3 = PBC3.GetModel(int.Parse(mc[3]));

                            PMC3.yfjsdw = Double.Parse(mc[4]);
                            //扣件编码 只更新  不更新其采购信息
                            PBC3.Update(PMC3);
                        }
                        #endregion
                        // Filled later twice, once for the order totals and once to find the
                        // warehouse for inventory.
                        List<Maticsoft.Model.Order> modelList = null;

                        #region 装车确认订单逻辑修改
                        #region 装车信息表
                        // A non-empty id other than "0" edits an existing piece; anything else
                        // inserts a new piece together with a new checkout record.
                        if (!string.IsNullOrEmpty(product.id) && product.id != "0")
                        {
                            PMC = PBC.GetModel(int.Parse(product.id));
                            // Double.Parse and int.Parse use the server's current culture and
                            // throw on empty or non-numeric text, which aborts the whole batch
                            // through the catch.
                            PMC.shul = Double.Parse(product.Quantity);
                            PMC.zhongl = Double.Parse(product.zhongl);
                            PMC.yzhongl = Double.Parse(product.yzhongl);
                            PMC.jszhongl = Double.Parse(product.jszhongl);
                            PMC.luhao = product.FurnaceNumber;
                            PMC.shunxh = product.SequenceNumber;
                            // A nonzero isdel removes this piece from every isdel=0 sum below, so
                            // marking a piece deleted lowers the loaded totals and raises the
                            // remaining ones.
                            PMC.isdel = int.Parse(product.isdel);
                            //修改
                            PBC.Update(PMC);
                            // Finds the checkout record tied to this piece: inserts store the
                            // piece id in CKMC.ddid, and this query matches that with fhcode from
                            // mc[1]; only the first match is updated, and with no match no
                            // checkout record changes.
                            List<Maticsoft.Model.CheckoutModel> CKMClist = new Maticsoft.BLL.CheckoutBll().GetPageList(1, 1, "ID", false, "fhcode = '" + SqlText(mc[1]) + "' and ddid =" + int.Parse(product.id));
                            if (CKMClist.Count > 0)
                            {
                                CKMC = PBC5.GetModel(CKMClist[0].id);
                                CKMC.shul = Double.Parse(product.Quantity);
                                CKMC.xsdw = Double.Parse(product.zhongl);
                                CKMC.isdel = int.Parse(product.isdel);
                                PBC5.Update(CKMC);
                            }
                        }
                        else
                        {
                            // The yyyyMMddHHmmssffff timestamp runs down to ten-thousandths of a
                            // second; it is stored as lsh so the new piece can be found again by
                            // lsh right after Add to learn its id, which relies on lsh being
                            // distinct per insert.
                            string lsh = "HZC-" + System.DateTime.Now.ToString("yyyyMMddHHmmssffff");


                            PMC.ddcode = mc[0];
                            PMC.fhcode = mc[1];
                            PMC.pmbm = product.ProductCode;
                            PMC.pmmc = product.ProductName;
                            PMC.guige = product.guige;
                            PMC.caizhi = product.caizhi;
                            PMC.chandi = product.chandi;
                            PMC.shul = Double.Parse(product.Quantity);
                            PMC.zhongl = Double.Parse(product.zhongl);
                            PMC.yzhongl = Double.Parse(product.yzhongl);
                            PMC.jszhongl = Double.Parse(product.jszhongl);
                            PMC.zcdate = System.DateTime.Now;
                            PMC.luhao = product.FurnaceNumber;
                            PMC.shunxh = product.SequenceNumber;
                            PMC.lsh = lsh;
                            PMC.caozr = "";
                            PMC.isdel = int.Parse(product.isdel);
                            PBC.Add(PMC);
                            // pieceId stays 0 when the lookup finds nothing, and that 0 is then
                            // stored as the checkout record's ddid.
                            List<Maticsoft.Model.DeliveryPiece> savedPieces = new Maticsoft.BLL.DeliveryPiece().GetPageList(1, 1, "ID", false, "lsh = '" + lsh + "'");
                            int pieceId = 0;
                            if (savedPieces.Count > 0)
                            {
                                pieceId = savedPieces[0].id;
                            }
                            PMC3 = PBC3.GetModel(int.Parse(mc[3]));
                            int ddid = 0;
                            DateTime thzq = System.DateTime.Now;
                            DateTime kpdate = System.DateTime.Now;
                            string bs = "0";
                            // Order fields that feed the checkout record; without a matching order
                            // ddid stays 0, bs stays "0" and both dates default to now.
                            List<Maticsoft.Model.Order> orders = new Maticsoft.BLL.Order().GetPageList(1, 1, "ID", false, "ddcode = '" + SqlText(mc[0]) + "'");
                            if (orders.Count > 0)
                            {
                                ddid = orders[0].id;
                                thzq = orders[0].thcode;
                                bs = orders[0].bs;
                                kpdate = orders[0].kpdate;
                            }
                            //获取计划ID
                            int jhid = 0;
                            // jhid is the first order item with this order code and product code,
                            // 0 if none; its price fields are copied into the checkout record
                            // below.
                            List<Maticsoft.Model.OrderItem> orderItems = new Maticsoft.BLL.OrderItemService().GetPageList(1, 1, "ID", false, "ddcode = '" + SqlText(mc[0]) + "' and pmbm='" + SqlText(product.ProductCode) + "'");
                            if (orderItems.Count > 0)
                            {
                                jhid = orderItems[0].id;
                            } 
                            DateTime fhdate = System.DateTime.Now;
                            DateTime fcdate = System.DateTime.Now;
                            string checode = "";
                            string siji = "";
                            string chengyr = "";
                            string tel = "";
                            double yfdj = 0;
                            // The delivery matching both codes supplies fhdate, fcdate, checode,
                            // siji, chengyr, tel and yfdj; with no match the strings stay empty,
                            // the dates stay now and yfdj stays 0.
                            List<Maticsoft.Model.Delivery> deliveries = new Maticsoft.BLL.DeliveryManager().GetPageList(1, 1, "ID", false, "ddcode = '" + SqlText(mc[0]) + "' and fhcode='" + SqlText(mc[1]) + "'");
                            if (deliveries.Count > 0)
                            {
                                fhdate = deliveries[0].fhdate;
                                fcdate = deliveries[0].fcdate;
                                checode = deliveries[0].checode;
                                siji = deliveries[0].siji;
                                chengyr = deliveries[0].chengyr;
                                tel = deliveries[0].tel;
                                yfdj = deliveries[0].yfdj;
                            }
                            #region 订单
                            PMC5 = PBC6.GetModel(jhid);
                            PMC2 = PBC2.GetModel(ddid);
                            // ckcode uses the same timestamp pattern with an "HC-" prefix.
                            CKMC.ckcode = "HC-" + System.DateTime.Now.ToString("yyyyMMddHHmmssffff");
                            CKMC.ddcode = mc[0];
                            CKMC.dddate = kpdate;
                            CKMC.fhcode = mc[1];
                            CKMC.thhdate = thzq;
                            CKMC.fhdate = fhdate;
                            CKMC.fcdate = fcdate;
                            CKMC.zcdate = System.DateTime.Now;
                            // Links the checkout record to the new piece; the update branch finds
                            // it again through this ddid.
                            CKMC.ddid = pieceId;
                            CKMC.fkfs = PMC2.fkfs;
                            CKMC.thdw = PMC2.thdw;
                            CKMC.thdwmc = PMC2.thdwmc;
                            CKMC.ssgs = PMC2.ssgs;
                            CKMC.thd = PMC2.thd;
                            CKMC.htcode = PMC2.htcode;
                            CKMC.xsd = PMC2.xsd;
                            CKMC.tihfs = PMC2.tihfs;
                            CKMC.ckdate = System.DateTime.Now;
                            CKMC.jbr = PMC2.jbr;
                            CKMC.ycode = PMC2.ycode;
                            CKMC.qqbm = PMC2.qqbm;
                            CKMC.jgbcode = PMC2.jgbcode;
                            CKMC.jiagsm = PMC2.jiagsm;
                            CKMC.xmname = PMC2.xmname;
                            CKMC.jhhsm = PMC2.jhhsm;
                            CKMC.fhry = PMC2.fhry;
                            CKMC.shouhr = PMC2.shouhr;
                            CKMC.shadd = PMC2.shadd;
                            CKMC.caozr = PMC2.caozr;
                            CKMC.pmbm = product.ProductCode;
                            CKMC.pmmc = product.ProductName;
                            CKMC.guige = product.guige;
                            CKMC.caizhi = product.caizhi;
                            CKMC.pinji = "";
                            CKMC.kpcd = product.chandi;
                            CKMC.chandi = product.chandi;
                            CKMC.jslx = "";
                            CKMC.danw = "";
                            CKMC.yzhongl = Double.Parse(product.yzhongl);
                            CKMC.shul = Double.Parse(product.Quantity);
                            //销售单位
                            CKMC.sjdw = 0;
                            //重量 销售单位
                            CKMC.xsdw = Double.Parse(product.zhongl);
                            CKMC.jszhongl = Double.Parse(product.jszhongl);
                            CKMC.tzjj = PMC5.tzjj;
                            CKMC.yfjj = PMC5.yfjj;
                            CKMC.dfjj = PMC5.dfjj;
                            CKMC.yhtj = PMC5.yhtj;
                            CKMC.qtjg = PMC5.qtjg;
                            CKMC.dxsdj = PMC5.dxsdj;
                            CKMC.hjje = PMC5.hjje;
                            //装车信息
                            CKMC.checode = checode;
                            CKMC.siji = siji;
                            CKMC.cyr = chengyr;
                            CKMC.tel = tel;
                            CKMC.yfdj = yfdj;
                            // yfje is jszhongl times yfdj, e.g. "12.5" and 80 give 1000; with no
                            // matching delivery yfdj is 0 and so is yfje.
                            CKMC.yfje = Double.Parse(product.jszhongl) * yfdj;
                            CKMC.cktype = "装车";
                            CKMC.bs = bs;
                            CKMC.thzt = 0;
                            CKMC.isdel = 0;
                            #endregion
                            PBC5.Add(CKMC);
                           
                        }
                        #endregion

                        #region 计划
                        // Order totals are rebuilt from the stored non-deleted pieces of this
                        // order code rather than adjusted by this row's figures, e.g. an order
                        // with shul 50 and pieces of 10 and 15 gets yzshul 25 and yzsyshul 25;
                        // only the first 1000 pieces are summed.
                        modelList = new Maticsoft.BLL.Order().GetPageList(1, 1, "ID", false, "ddcode = '" + SqlText(mc[0]) + "'");
                        if (modelList.Count > 0)
                        {
                            double zchj = 0, zchl = 0;
                            int id = modelList[0].id;
                            List<Maticsoft.Model.DeliveryPiece> jhPMClist = new Maticsoft.BLL.DeliveryPiece().GetPageList(1000, 1, "ID", false, "ddcode = '" + SqlText(mc[0]) + "' and isdel=0");
                            if (jhPMClist.Count > 0)
                            {
                                foreach (Maticsoft.Model.DeliveryPiece pmclist in jhPMClist)
                                {
                                    zchj += pmclist.shul;
                                    zchl += pmclist.zhongl;
                                }
                            }
                            // The order is updated even when no pieces match, which sets its
                            // loaded totals to 0 and its remaining totals to shul and sjdw.
                            PMC2 = PBC2.GetModel(id);
                            PMC2.yzsyshul = PMC2.shul - zchj;
                            PMC2.yzsyzhongl = PMC2.sjdw - zchl;
                            PMC2.yzshul = zchj;
                            PMC2.yzzhongl = zchl;
                            //计划计算
                            PBC2.Update(PMC2);
                        }
                        #endregion
                        #region 计划明细

                        // Each non-deleted order item gets the same rebuild over the pieces with
                        // its pmbm, with remaining weight measured against the item's xsdw.
                        List<Maticsoft.Model.OrderItem> itemList = new Maticsoft.BLL.OrderItemService().GetPageList(1000, 1, "ID", false, "ddcode = '" + SqlText(mc[0]) + "' and isdel=0");
                        if (itemList.Count > 0)
                        {
                            foreach (var jhbllist in itemList)
                            {
                                double zchj = 0, zchl = 0;
                                int id = jhbllist.id;
                                List<Maticsoft.Model.DeliveryPiece> jhPMClist = new Maticsoft.BLL.DeliveryPiece().GetPageList(1000, 1, "ID", false, "ddcode = '" + SqlText(mc[0]) + "' and pmbm='" + SqlText(jhbllist.pmbm) + "' and isdel=0");
                                // Items with no matching pieces are skipped, so their loaded and
                                // remaining values stay as they were.
                                if (jhPMClist.Count > 0)
                                {
                                    foreach (Maticsoft.Model.DeliveryPiece pmclist in jhPMClist)
                                    {
                                        zchj += pmclist.shul;
                                        zchl += pmclist.zhongl;
                                    }
                                    PMC5 = PBC6.GetModel(id);
                                    PMC5.yzsyshul = PMC5.shul - zchj;
                                    PMC5.yzsyzhongl = PMC5.xsdw - zchl;
                                    PMC5.yzshul = zchj;
                                    PMC5.yzzhongl = zchl;
                                    PBC6.Update(PMC5);
                                }
                            }
                        }
                        #endregion
                        #region 发货单
                        // Every non-deleted delivery for this order code and delivery code, up to
                        // 100, is rebuilt, with remaining quantity and weight measured against
                        // yfshul and yfdw.
                        List<Maticsoft.Model.Delivery> deliveryList = new Maticsoft.BLL.DeliveryManager().GetPageList(100, 1, "ID", false, "ddcode = '" + SqlText(mc[0]) + "' and fhcode ='"+SqlText(mc[1])+"' and isdel=0");
                        if (deliveryList.Count > 0)
                        {
                            foreach (var jhbllist in deliveryList)
                            {
                                double zchj = 0, zchl = 0,jszhl=0;
                                int id = jhbllist.id;
                                // The piece query depends only on mc[0] and mc[1], not on the
                                // delivery in hand, so every delivery in the list receives the
                                // same sums.
                                List<Maticsoft.Model.DeliveryPiece> jhPMClist = new Maticsoft.BLL.DeliveryPiece().GetPageList(1000, 1, "ID", false, "ddcode = '" + SqlText(mc[0]) + "'  and fhcode ='"+SqlText(mc[1])+"' and isdel=0");
                                if (jhPMClist.Count > 0)
                                {
                                    foreach (Maticsoft.Model.DeliveryPiece pmclist in jhPMClist)
                                    {
                                        zchj += pmclist.shul;
                                        zchl += pmclist.zhongl;
                                        jszhl += pmclist.jszhongl;
                                    }
                                    PMC3 = PBC3.GetModel(id);
                                    PMC3.yzsyshul = PMC3.yfshul - zchj;
                                    PMC3.yzsyzhongl = PMC3.yfdw - zchl;
                                    PMC3.yzshul = zchj;
                                    PMC3.yzdw = zchl;
                                    // yfjsdw becomes the sum of the pieces' jszhongl, replacing
                                    // the value the i == 1 step wrote whenever pieces exist.
                                    PMC3.yfjsdw = jszhl;
                                    PBC3.Update(PMC3);
                                }
                            }
                        }
                        #endregion

                        #region 发货单明细
                        // Delivery details get the same rebuild per pmbm, measured against each
                        // detail's shul and zhongl, plus a jszhongl sum; details without pieces
                        // are left unchanged.
                        List<Maticsoft.Model.DeliveryDetail> detailList = new Maticsoft.BLL.DeliveryDetail().GetPageList(100, 1, "ID", false, "ddcode = '" + SqlText(mc[0]) + "' and fhcode ='"+ SqlText(mc[1]) + "' and isdel=0");
                        if (detailList.Count > 0)
                        {
                            foreach (var jhbllist in detailList)
                            {
                                double zchj = 0, zchl = 0, jszhl=0;
                                int id = jhbllist.id;
                                List<Maticsoft.Model.DeliveryPiece> jhPMClist = new Maticsoft.BLL.DeliveryPiece().GetPageList(1000, 1, "ID", false, "ddcode = '" + SqlText(mc[0]) + "'  and fhcode ='"+ SqlText(mc[1]) + "' and pmbm ='" + SqlText(jhbllist.pmbm) + "' and isdel=0");
                                if (jhPMClist.Count > 0)
                                {
                                    foreach (Maticsoft.Model.DeliveryPiece pmclist in jhPMClist)
                                    {
                                        zchj += pmclist.shul;
                                        zchl += pmclist.zhongl;
                                        jszhl += pmclist.jszhongl;
                                    }
                                    PMC6 = PBC7.GetModel(id);
                                    PMC6.yzsyshul = PMC6.shul - zchj;
                                    PMC6.yzsyzhongl = PMC6.zhongl - zchl;
                                    PMC6.yzshul = zchj;
                                    PMC6.yzzhongl = zchl;
                                    PMC6.jszhongl = jszhl;
                                    PBC7.Update(PMC6);
                                }
                            }
                        }
                        #endregion
                        #region 扣减库存
                        // The warehouse key kfmc is the order's thd; with no matching order it
                        // stays empty and the inventory lookups use kfmc = ''.
                        modelList = new Maticsoft.BLL.Order().GetPageList(1, 1, "ID", false, "ddcode = '" + SqlText(mc[0]) + "'");
                        string kfmc="";
                        if (modelList.Count > 0)
                        {
                            kfmc= modelList[0].thd;
                        }
                        // When an inventory row exists for this company, product and warehouse,
                        // stock is recomputed from the jhbmx and ckbmx tables; otherwise a new row
                        // is created from this row's figures.
                        if (PBC4.GetCount("ssgs = '" + SqlText(mc[2]) + "' and pmbm = '" + SqlText(product.ProductCode) + "' and kfmc = '" + SqlText(kfmc) + "'") > 0)
                        {
                            #region 存在扣减

                            List<Maticsoft.Model.Inventory> kclist = new Maticsoft.BLL.InventoryBll().GetPageList(1, 1, "ID", false, "ssgs = '" + SqlText(mc[2]) + "' and pmbm = '" + SqlText(product.ProductCode) + "' and kfmc = '" + SqlText(kfmc) + "'");


                            // SUM over no matching rows returns NULL, and DBNull turns into an
                            // empty string, so the IsNullOrEmpty checks below treat it as 0; ckbmx
                            // is filtered on thd where jhbmx uses kfmc.
                            DataSet ds = DbHelper.ExecuteDataSet("select sum(zhongl) as shul,sum(shishou) as sjzl from jhbmx where ssgs = '" + SqlText(mc[2]) + "' and  pmbm = '" + SqlText(product.ProductCode) + "' and kfmc = '" + SqlText(kfmc) + "' and isdel=0");
                            DataSet ds1 = DbHelper.ExecuteDataSet("select sum(shul) as shul,sum(xsdw) as sjzl from ckbmx where ssgs = '" + SqlText(mc[2]) + "' and  pmbm = '" + SqlText(product.ProductCode) + "' and thd = '" + SqlText(kfmc) + "'  and isdel=0");
                            double d1 = 0, d2 = 0;
                            if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["shul"].ToString()))
                            {
                                d1 = double.Parse(ds.Tables[0].Rows[0]["shul"].ToString());
                            }
                            else
                            {
                                d1 = 0;
                            }

                            if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["sjzl"].ToString()))
                            {
                                d2 = double.Parse(ds.Tables[0].Rows[0]["sjzl"].ToString());
                            }
                            else
                            {
                                d2 = 0;
                            }
                            // Stock is inbound minus outbound: the jhbmx sums of zhongl and
                            // shishou minus the ckbmx sums of shul and xsdw, e.g. 100 in and 30
                            // out give shul 70.
                            double d3 = 0, d4 = 0;
                            if (!string.IsNullOrEmpty(ds1.Tables[0].Rows[0]["shul"].ToString()))
                            {
                                d3 = double.Parse(ds1.Tables[0].Rows[0]["shul"].ToString());
                            }
                            else
                            {
                                d3 = 0;
                            }

                            if (!string.IsNullOrEmpty(ds1.Tables[0].Rows[0]["sjzl"].ToString()))
                            {
                                d4= double.Parse(ds1.Tables[0].Rows[0]["sjzl"].ToString());
                            }
                            else
                            {
                                d4 = 0;
                            }
                            //数量
                            double shul = d1 - d3;
                            //重量
                            double zhongl = d2 - d4;
                            // Only the first matching inventory row is overwritten; other rows
                            // with the same key keep their values.
                            if (kclist.Count > 0)
                            {
                                PMC4 = PBC4.GetModel(kclist[0].id);
                                PMC4.shul = shul;
                                PMC4.sjzl = zhongl;
                                PBC4.Update(PMC4);
                            }
                            #endregion
                        }
                        else
                        {
                            // With no inventory row, a new one starts at minus this row's quantity
                            // and weight, e.g. Quantity "3" and zhongl "7.2" give shul -3 and sjzl
                            // -7.2; pinji comes from the first Product with this code, or is empty
                            // if none.
                            List<Maticsoft.Model.Product> productRows = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SqlText(product.ProductCode) + "'"); 
                            string pymc = "";
                            if (productRows.Count > 0)
                            {
                                pymc = productRows[0].pymc;
                            }
                            PMC4.ssgs = mc[2];
                            PMC4.pmbm = product.ProductCode;
                            PMC4.pmmc = product.ProductName;
                            //库房
                            PMC4.kfmc = kfmc;
                            PMC4.ganghao = "";
                            PMC4.luhao = "";
                            PMC4.guige = product.guige;
                            PMC4.caizhi = product.caizhi;
                            PMC4.pinji = pymc;
                            PMC4.chandi = product.chandi;
                            PMC4.danw = "";
                            PMC4.meijshul = 0;
                            PMC4.shul = -Double.Parse(product.Quantity);
                            PMC4.sjzl = -Double.Parse(product.zhongl);
                            PMC4.yzhongl = Double.Parse(product.yzhongl);
                            PBC4.Add(PMC4);
                        }
                        #endregion


                        #endregion
                    }
                    // Incremented after the row is processed, so the index-0 skip and the i == 1
                    // check see the row's own position.
                    i++;
                }
                result.Success = true;
                result.Message = "数据保存成功！";
                // Completing here lets the scope's disposal at the end of the using block commit
                // the work.
                scope.Complete();
                }
            }
            catch (Exception ex)
            {
                // Runs after using has disposed the uncompleted scope; Success stays false and the
                // exception message is appended to the prefix.
                result.Message = "保存过程中发生错误: " + ex.Message;
            }
            return result;
        }


        /// <summary>
        /// Shape of each element the client posts; the JSON serializer fills properties by matching
        /// key names, and every value arrives as a string for SaveProducts to parse.
        /// </summary>
        public class ProductData
        {
            /// <summary>
            /// The '@'-separated values split at the start of each row's processing.
            /// </summary>
            public string RawRow { get; set; }
            /// <summary>
            /// Existing piece id as text; empty or "0" selects the insert path.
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
            public string jszhongl { get; set; }
            public string Quantity { get; set; }
            public string yzhongl { get; set; }
            public string zhongl { get; set; }
            public string FurnaceNumber { get; set; }
            public string SequenceNumber { get; set; }
            public string isdel { get; set; }
        }

    }
}
