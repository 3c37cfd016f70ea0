/*
 * Handles the back-office page for one stock-take sheet (pypk) and saves it from client script. On
 * a first request, Page_Load fills the warehouse list and either loads an existing StockTake with
 * its active StockTakeLine rows (edit mode) or lists pypkls records. The static SaveProducts page
 * method takes a JSON list of rows. The first row is skipped, and the header is written from the
 * second row. Each later row becomes a StockTakeLine plus a matching PurchaseDetail or
 * CheckoutModel record. The Inventory row for that company, product and warehouse is then
 * recomputed. The instance fields serve only the page lifecycle; SaveProducts builds its own
 * services.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;
using System.Collections.Generic;
using Maticsoft.BLL;
using CNVP.Framework.Helper;
using System.Web.Services;
using System.Web.Script.Services;
namespace Maticsoft.NewProDev.Admin.pypk
{
    public class pypkedit : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DropDownList DropDownList1;
        protected TextBox TextBox1;
        protected TextBox pid;
        protected DropDownList DropDownList2;
        protected TextBox TextBox2;
        protected TextBox TextBox3;
        protected GridView GridView1;
        protected Label Label4;
        protected Label Label3;

        /// <summary>
        /// Instance models and services for Page_Load and the binding helpers; SaveProducts is
        /// static and cannot see them.
        /// </summary>
        Maticsoft.Model.pypkls PMMC = new Maticsoft.Model.pypkls();
        StockTake MC = new StockTake();
        StockTakeLine LSMC = new StockTakeLine();
        PurchaseDetail MXMC = new PurchaseDetail();
        Maticsoft.BLL.pypkls PMBC = new Maticsoft.BLL.pypkls();
        StockTakeService BC = new StockTakeService();
        StockTakeLineService LSBC = new StockTakeLineService();
        PurchaseDetailService MXBC = new PurchaseDetailService();
        /// <summary>
        /// Filter text passed as the where clause to PMBC.GetPageList in MyDataBind. It is kept in
        /// ViewState so it survives postbacks, and it yields an empty string (no filter) when
        /// nothing has been stored yet.
        /// </summary>
        public string TiaoJian
        {
            get { if (this.ViewState["UseThingsTiaoJian"] == null)
                { return ""; }
                return this.ViewState["UseThingsTiaoJian"].ToString(); }
            set { this.ViewState["UseThingsTiaoJian"] = value; }
        }
        /// <summary>
        /// Runs the setup only on the initial GET, so postbacks keep the user's edits instead of
        /// reloading from the database.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Defaults for a new sheet: the current time in the same format SaveProducts later
                // parses with Convert.ToDateTime, and a fixed company literal.
                TextBox2.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                TextBox3.Text = "示例公司";
                DropLoadSet2();
                // Edit mode comes from the query string (edit=edit&id=n). int.Parse throws on a
                // missing or non-numeric id, and the page has no handler for that.
                if (Request["edit"] == "edit")
                {
                    pid.Text = Request["id"];
                    // Writing "edit" into TextBox1 and the id into pid lets the client send them
                    // back as header fields [4] and [3] of PackedValues, which is how SaveProducts
                    // tells an update from a new sheet.
                    TextBox1.Text = "edit";
                    MC = BC.GetModel(int.Parse(Request["id"]));
                    DropDownList1.SelectedValue = MC.pypktype;
                    DropDownList2.SelectedValue = MC.kfmc;
                    TextBox2.Text = MC.rq.ToString("yyyy-MM-dd HH:mm:ss");
                    TextBox3.Text = "示例公司";
                    Label4.Text = MC.shul.ToString();
                    Label3.Text = MC.zhongl.ToString();
                    // Shows at most 200 lines, ordered by id, that share the sheet's pycode and
                    // are not soft-deleted (isdel=0). The pycode is quote-escaped because it is
                    // concatenated into the where clause.
                    List<StockTakeLine> GList = LSBC.GetPageList(200, 1, "id", true, "pycode='"+ SafeSql(MC.pycode) + "' and isdel=0");
                    GridView1.DataSource = GList;
                    GridView1.DataBind();
                } 
                else
                {
                    // Without edit mode the grid shows page 1 of the pypkls list, not stock-take
                    // lines.
                    MyDataBind(1);
                }
            }
        }

        /// <summary>
        /// Binds the warehouse dropdown with kfmc as the shown text and id as the value.
        /// </summary>
        public void DropLoadSet2()
        {
            this.DropDownList2.DataTextField = "kfmc";
            this.DropDownList2.DataValueField = "id";
            this.DropDownList2.DataSource = GetWarehouseList();
            this.DropDownList2.DataBind();
            // Preselects the last warehouse. With an empty list Count - 1 is -1, which leaves
            // nothing selected.
            this.DropDownList2.SelectedIndex = this.DropDownList2.Items.Count - 1;
        }

        /// <summary>
        /// Returns the first 100 warehouses ordered by ascending id with no filter, copied into a
        /// new list. Warehouses past the first 100 never appear in the dropdown.
        /// </summary>
        public static List<Warehouse> GetWarehouseList()
        {
            WarehouseService bll = new WarehouseService();
            List<Warehouse> list = new List<Warehouse>();
            List<Warehouse> warehouses = bll.GetPageList(100, 1, "id", true, "");
            foreach (Warehouse warehouse in warehouses)
            {
                list.Add(warehouse);
            }
            return list;
        }

        /// <summary>
        /// Binds one page of 20 pypkls records in descending id order, filtered by TiaoJian. pidx
        /// is the 1-based page number.
        /// </summary>
        public void MyDataBind(int pidx)
        {
            List<Maticsoft.Model.pypkls> GetList = PMBC.GetPageList(20, pidx, "id", false, TiaoJian);
            this.GridView1.DataSource = GetList;
            this.GridView1.DataBind();
        }
        /// <summary>
        /// JSON reply to the client script. It starts as a failure with SaveId "0" and is only
        /// switched to success after the whole loop completes.
        /// </summary>
        public class SaveResult
        {
            public bool Success { get; set; }
            public string Message { get; set; }
            public string SaveId { get; set; }
        }

        /// <summary>
        /// One row posted from the client, with every value as a string. Numeric fields are parsed
        /// with double.Parse or int.Parse in SaveProducts, so an empty or malformed value throws
        /// and ends up in the catch. PackedValues carries the '@'-separated sheet header repeated
        /// on each row.
        /// </summary>
        public class ProductData
        {
            public string PackedValues { get; set; }
            public string RecordId { get; set; }
            public string ProductCode { get; set; }
            public string chandi { get; set; }
            public string ProductName { get; set; }
            public string PinyinName { get; set; }
            public string zhijing { get; set; }
            public string guige { get; set; }
            public string caizhi { get; set; }
            public string pinji { get; set; }
            public string Unit { get; set; }
            public string Quantity { get; set; }
            public string yzhongl { get; set; }
            public string zhongl { get; set; }
            public string isdel { get; set; }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, and turns null
        /// into "". Example: O'Neil becomes O''Neil.
        /// </summary>
        private static string SafeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Page method reachable from client script by POST with a JSON body; the list binds to the
        /// products parameter and the SaveResult is serialized back as JSON.
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static pypkedit.SaveResult SaveProducts(List<ProductData> products)
        {
            // Models and services are created once, before the loop, and refilled field by field
            // on each row before Add or Update is called.
            pypkedit.SaveResult result = new pypkedit.SaveResult { Success = false, Message = "保存失败", SaveId = "0" };
            StockTake MCs = new StockTake();
            PurchaseDetail MXs = new PurchaseDetail();
            CheckoutModel MCKs = new CheckoutModel();
            Inventory MKs = new Inventory();
            StockTakeLine LSMCs = new StockTakeLine();
            StockTakeService BCs = new StockTakeService();
            PurchaseDetailService MXBCs = new PurchaseDetailService();
            CheckoutBll MCKBCs = new CheckoutBll();
            InventoryBll kcBCs = new InventoryBll();
            StockTakeLineService LSBCs = new StockTakeLineService();
            try
            {
                string mycode = "";
                // Two candidate sheet codes built from the same timestamp format down to
                // ten-thousandths of a second, e.g. HPY-202401011230450123. The type in the header
                // picks which one is used.
                string mycodeP = "HPY-" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
                string mycodeK = "HPK-" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
                // i counts rows. Row 0 is ignored entirely, row 1 also writes the header, and
                // every row from 1 on writes one line.
                int i = 0;
                foreach (var p in products)
                {

                    if (i > 0)
                    {
                        // Header layout, split on '@': [0] type, [1] warehouse kfmc, [2] date, [3]
                        // sheet id, [4] "edit" flag, [5] ssgs company, [6] total shul, [7] total
                        // zhongl. A header with fewer than eight parts throws an
                        // IndexOutOfRangeException, which the catch turns into a failed result.
                        string[] header = p.PackedValues.Split('@');
                        string ttype = header[0];
                        if (ttype == "盘盈")
                        {
                            mycode = mycodeP;
                        }
                        else
                        {
                            mycode = mycodeK;
                        }
                        // When editing, the generated code is discarded and the stored pycode is
                        // reused, so new lines attach to the existing sheet.
                        if (header[4] == "edit")
                        {
                            MCs = BCs.GetModel(int.Parse(header[3]));
                            mycode = MCs.pycode;
                        }
                        // The header is saved only while handling the first counted row, so the
                        // totals in [6] and [7] are written once per call.
                        if (i == 1)
                        {
                            if (header[4] == "edit")
                            {
                                MCs = BCs.GetModel(int.Parse(header[3]));
                                MCs.pypktype = header[0];
                                MCs.rq = Convert.ToDateTime(header[2]);
                                MCs.kfmc = header[1];

                                MCs.shul = double.Parse(header[6]);
                                MCs.zhongl = double.Parse(header[7]);
                                MCs.pycode = mycode;
                                BCs.Update(MCs);
                            }
                            else
                            {

                                // A new sheet starts with shsign 0, an empty shr and isdel 0.
                                MCs.pypktype = header[0];
                                MCs.rq = Convert.ToDateTime(header[2]);
                                MCs.kfmc = header[1];
                                MCs.pycode = mycode;
                                MCs.shsign = 0;
                                MCs.shul = double.Parse(header[6]);
                                MCs.zhongl = double.Parse(header[7]);
                                MCs.shr = "";
                                MCs.isdel = 0;
                                BCs.Add(MCs);

                            }

                        }
                        // Rows with a RecordId during an edit update the existing line in place.
                        // An edit row without a RecordId falls through to the else branch and is
                        // added as a new line. For example, an edited sheet with two old rows and
                        // one new row does two updates and one insert.
                        if (header[4] == "edit" && !string.IsNullOrEmpty(p.RecordId))
                        {
                            LSMCs = LSBCs.GetModel(int.Parse(p.RecordId));
                            LSMCs.isdel = int.Parse(p.isdel);
                            LSMCs.shul = double.Parse(p.Quantity);
                            LSMCs.zhongl = double.Parse(p.zhongl);
                            LSBCs.Update(LSMCs);
                            // The related PurchaseDetail is found by product code and jhcode equal
                            // to the line's pycode. Only the first match is updated, and if none
                            // exists nothing is written.
                            List<PurchaseDetail> jhList = new PurchaseDetailService().GetPageList(1, 1, "ID", false, "pmbm = '" + SafeSql(p.ProductCode) + "' and jhcode ='" + SafeSql(LSMCs.pycode) + "'");
                            if (jhList.Count > 0)
                            {
                                MXs = MXBCs.GetModel(jhList[0].id);
                                // Same column mapping as on insert: Quantity goes into zhongl and
                                // the row's zhongl into shishou.
                                MXs.zhongl = double.Parse(p.Quantity);
                                MXs.shishou = double.Parse(p.zhongl);
                                MXs.isdel = int.Parse(p.isdel);
                                MXBCs.Update(MXs);
                            }
                            // The same lookup runs for the CheckoutModel table by ckcode. Both
                            // lookups run regardless of type, so whichever of the two records
                            // exists gets the new values and isdel flag.
                            List<CheckoutModel> ckList = new CheckoutBll().GetPageList(1, 1, "ID", false, "pmbm = '" + SafeSql(p.ProductCode) + "' and ckcode ='" + SafeSql(LSMCs.pycode) + "'");
                            if (ckList.Count > 0)
                            {
                                MCKs = MCKBCs.GetModel(ckList[0].id);
                                MCKs.shul = double.Parse(p.Quantity);
                                MCKs.sjdw = double.Parse(p.zhongl);
                                MCKs.isdel = int.Parse(p.isdel);
                                MCKBCs.Update(MCKs);
                            }
                        }
                        else
                        {

                            // New line under the sheet code. isdel is forced to 0 here, while
                            // edited lines take isdel from the client, which is how the client
                            // removes a line.
                            LSMCs.pycode = mycode;
                            LSMCs.pmbm = p.ProductCode;
                            LSMCs.pmmc = p.ProductName;
                            LSMCs.guige = p.guige;
                            LSMCs.caizhi = p.caizhi;
                            LSMCs.chandi = p.chandi;
                            LSMCs.yzhongl = double.Parse(p.yzhongl);
                            LSMCs.shul = double.Parse(p.Quantity);
                            LSMCs.zhongl = double.Parse(p.zhongl);
                            LSMCs.isdel = 0;
                            LSBCs.Add(LSMCs);
                            // Rows whose type is the literal 盘盈 create a PurchaseDetail record;
                            // every other type creates a CheckoutModel record. Both use the sheet
                            // code as their document code and copy the type into bz or cktype.
                            if (ttype == "盘盈")
                            {
                                MXs.jhcode = mycode;
                                MXs.kfmc = header[1];
                                MXs.jhdw = "";
                                MXs.jhdwmc = "";
                                MXs.rkdate = Convert.ToDateTime(header[2]);
                                MXs.jhtype = "";
                                MXs.ssgs = header[5];
                                MXs.bs = "0";
                                MXs.jbr = "";
                                MXs.zffs = "";
                                MXs.ydcode = "";
                                MXs.hycode = "";
                                MXs.jhhsm = "";
                                MXs.xsd = "";
                                MXs.zt = "";
                                MXs.mdrq = Convert.ToDateTime(header[2]);
                                MXs.bz1 = "";
                                MXs.jcbz = "";
                                MXs.pmbm = p.ProductCode;
                                MXs.chandi = p.chandi;
                                MXs.pmmc = p.ProductName;
                                MXs.pymc = "";
                                MXs.guige = p.guige;
                                MXs.caizhi = p.caizhi;
                                MXs.pinji = "";
                                MXs.danw = "";
                                MXs.zhijing = 0;
                                MXs.meijshul = 0;
                                MXs.yzhongl = 0;
                                // Quantity goes into zhongl and the row's zhongl into shishou. The
                                // inventory recount below sums these same two columns.
                                MXs.zhongl = double.Parse(p.Quantity);
                                MXs.yuanfa = 0;
                                MXs.shishou = double.Parse(p.zhongl);
                                MXs.danjia = 0;
                                MXs.baobenjia = 0;
                                MXs.heji = 0;
                                MXs.bz = ttype;
                                MXs.ganghao = "";
                                MXs.heyuehao = "";
                                MXs.hetonghao = "";
                                MXs.yunshuhao = "";
                                MXs.bangcha = 0;
                                MXs.jinhuojia = 0;
                                MXs.yunfeidanjia = 0;
                                MXs.yunfei = 0;
                                MXs.luhao = "";
                                MXs.sunxh = "";
                                MXs.jysm = "";
                                MXs.isdel = 0;
                                MXBCs.Add(MXs);
                            }
                            else
                            {
                                // Warehouse goes into thd rather than kfmc, which matches the thd
                                // filter in the outflow sum further down.
                                MCKs.ckcode = mycode;
                                MCKs.ddid = 0;
                                MCKs.fkfs = "";
                                MCKs.thdw = "";
                                MCKs.thdwmc = "";
                                MCKs.ssgs = header[5];
                                MCKs.thd = header[1];
                                MCKs.htcode = "";
                                MCKs.xsd = "";
                                MCKs.tihfs = "";
                                MCKs.ckdate = Convert.ToDateTime(header[2]);
                                MCKs.jbr = "";
                                MCKs.ycode = "";
                                MCKs.qqbm = "";
                                MCKs.jgbcode = "";
                                MCKs.jiagsm = "";
                                MCKs.xmname = "";
                                MCKs.jhhsm = "";
                                MCKs.fhry = "";
                                MCKs.shouhr = "";
                                MCKs.shadd = "";
                                MCKs.caozr = "";
                                MCKs.pmbm = p.ProductCode;
                                MCKs.pmmc = p.ProductName;
                                MCKs.guige = p.guige;
                                MCKs.caizhi = p.caizhi;
                                MCKs.pinji = "";
                                MCKs.kpcd = "";
                                MCKs.chandi = p.chandi;
                                MCKs.jslx = "";
                                MCKs.danw = "";
                                MCKs.yzhongl = 0;
                                // Quantity goes into shul, and the row's zhongl into both sjdw and
                                // xsdw.
                                MCKs.shul = double.Parse(p.Quantity);
                                MCKs.sjdw = double.Parse(p.zhongl);
                                MCKs.xsdw = double.Parse(p.zhongl);
                                MCKs.tzjj = 0;
                                MCKs.yfjj = 0;
                                MCKs.dfjj = 0;
                                MCKs.yhtj = 0;
                                MCKs.qtjg = 0;
                                MCKs.dxsdj = 0;
                                MCKs.hjje = 0;
                                MCKs.checode = "";
                                MCKs.siji = "";
                                MCKs.cyr = "";
                                MCKs.tel = "";
                                MCKs.yfdj = 0;
                                MCKs.yfje = 0;
                                MCKs.cktype = ttype;
                                MCKs.thzt = 0;
                                MCKs.isdel = 0;
                                MCKBCs.Add(MCKs);
                            }
                        }
                        // If an Inventory row already exists for this company, product and
                        // warehouse, its totals are rebuilt from scratch rather than adjusted by
                        // this row.
                        if (kcBCs.GetCount("ssgs = '" + SafeSql(header[5]) + "' and pmbm = '" + SafeSql(p.ProductCode) + "' and kfmc = '" + SafeSql(header[1]) + "'") > 0)
                        {
                            List<Inventory> MList = new InventoryBll().GetPageList(1, 1, "ID", false, "ssgs = '" + SafeSql(header[5]) + "' and pmbm = '" + SafeSql(p.ProductCode) + "' and kfmc = '" + SafeSql(header[1]) + "'");
                            // Inflow totals: sums of zhongl and shishou over non-deleted jhbmx
                            // rows for this company, product and kfmc.
                            DataSet ds = DbHelper.ExecuteDataSet("select sum(zhongl) as shul,sum(shishou) as sjzl from jhbmx where ssgs = '" + SafeSql(header[5]) + "' and  pmbm = '" + SafeSql(p.ProductCode) + "' and kfmc = '" + SafeSql(header[1]) + "' and isdel=0");
                            // Outflow totals: sums of shul and sjdw over non-deleted ckbmx rows,
                            // matched on thd instead of kfmc.
                            DataSet dc = DbHelper.ExecuteDataSet("select sum(shul) as shul,sum(sjdw) as sjzl from ckbmx where ssgs = '" + SafeSql(header[5]) + "' and  pmbm = '" + SafeSql(p.ProductCode) + "' and thd = '" + SafeSql(header[1]) + "'  and isdel=0");
                            double shulin = 0;
                            double sjzlin = 0;
                            // SUM over no rows gives a database NULL. Its ToString is empty, so an
                            // empty value is treated as 0 instead of being parsed.
                            if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["shul"].ToString()))
                            {
                                shulin = double.Parse(ds.Tables[0].Rows[0]["shul"].ToString());
                            }
                            else
                            {
                                shulin = 0;
                            }
                            if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["sjzl"].ToString()))
                            {
                                sjzlin = double.Parse(ds.Tables[0].Rows[0]["sjzl"].ToString());
                            }
                            else
                            {
                                sjzlin = 0;
                            }
                            double shulout = 0;
                            double sjzlout = 0;
                            if (!string.IsNullOrEmpty(dc.Tables[0].Rows[0]["shul"].ToString()))
                            {
                                shulout = double.Parse(dc.Tables[0].Rows[0]["shul"].ToString());
                            }
                            else
                            {
                                shulout = 0;
                            }
                            if (!string.IsNullOrEmpty(dc.Tables[0].Rows[0]["sjzl"].ToString()))
                            {
                                sjzlout = double.Parse(dc.Tables[0].Rows[0]["sjzl"].ToString());
                            }
                            else
                            {
                                sjzlout = 0;
                            }
                            // Stock equals inflow minus outflow. Example: inflow sums 50 and 12.5,
                            // outflow sums 20 and 4 give shul 30 and sjzl 8.5.
                            double getshul = shulin - shulout;
                            double getsjzl = sjzlin - sjzlout;
                            // Only the first Inventory match, in descending ID order, receives the
                            // recomputed totals.
                            if (MList.Count > 0)
                            {
                                MKs = kcBCs.GetModel(MList[0].id);
                                MKs.shul = getshul;
                                MKs.sjzl = getsjzl;
                                kcBCs.Update(MKs);
                            }
                        }
                        else
                        {
                            // The product's pymc is looked up to fill the new inventory row's
                            // pinji; it stays empty if the product code is not found.
                            List<Product> pmList = new ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SafeSql(p.ProductCode) + "'");
                            string pymc = "";
                            if (pmList.Count > 0)
                            {
                                pymc = pmList[0].pymc;
                            }
                            MKs.ssgs = header[5];
                            MKs.pmbm = p.ProductCode;
                            MKs.pmmc = p.ProductName;
                            MKs.kfmc = header[1];
                            MKs.ganghao = "";
                            MKs.luhao = "";
                            MKs.guige = p.guige;
                            MKs.caizhi = p.caizhi;
                            MKs.pinji = pymc;
                            MKs.chandi = p.chandi;
                            MKs.danw = "";
                            MKs.meijshul = 0;
                            // A first inventory row takes this row's amounts as its opening
                            // balance. They are positive for 盘盈 and negated for any other type,
                            // e.g. Quantity 5 gives shul -5.
                            MKs.shul = (ttype == "盘盈" ? 1 : -1) * double.Parse(p.Quantity);
                            MKs.sjzl = (ttype == "盘盈" ? 1 : -1) * double.Parse(p.zhongl);
                            MKs.yzhongl = double.Parse(p.yzhongl);
                            kcBCs.Add(MKs);
                        }
                        // After each edited row, the sheet totals are recomputed from its active
                        // lines (up to 1000), replacing the totals written from header[6] and [7].
                        if (header[4] == "edit")
                        {
                            double shul = 0;
                            double zhongl = 0;
                            List<StockTakeLine> lines = new StockTakeLineService().GetPageList(1000, 1, "ID", false, "pycode = '" + SafeSql(mycode) + "' and isdel=0");
                            if (lines.Count > 0)
                            {
                                foreach (var line in lines)
                                {
                                    shul = shul + line.shul;
                                    zhongl = zhongl + line.zhongl;
                                }
                            }
                            MCs = BCs.GetModel(int.Parse(header[3]));
                            MCs.shul = shul;
                            MCs.zhongl = zhongl;
                            BCs.Update(MCs);
                            // If no active lines remain, the sheet itself is soft-deleted by
                            // setting isdel to 1.
                            if (LSBCs.GetCount("pycode = '" + SafeSql(mycode) + "' and isdel=0") == 0)
                            {
                                MCs = BCs.GetModel(int.Parse(header[3]));
                                MCs.isdel = 1;
                                BCs.Update(MCs);
                            }

                        }


                    }
                    // Counter advances for every row, including the skipped first one.
                    i = i + 1;
                }
                // mycode holds the code used for the last processed row and stays empty when fewer
                // than two rows arrive. The newest sheet with that code provides the id returned
                // to the client.
                List<StockTake> MList1 = new StockTakeService().GetPageList(1, 1, "ID", false, "pycode = '" + SafeSql(mycode) + "'");
                if (MList1.Count > 0)
                {
                    result.SaveId = MList1[0].id.ToString();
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

    }
}
