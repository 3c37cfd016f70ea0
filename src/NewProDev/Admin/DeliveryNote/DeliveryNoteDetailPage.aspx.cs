/*
 * Renders a read-only delivery note. On first load it fetches the delivery record named by the id
 * query value and copies header fields from the order that shares its ddcode. It then swaps the
 * stored warehouse, payment, sales and customer ids for display names and images through their
 * services, and binds the repeater to the delivery's detail rows. The public string fields are
 * filled in Page_Load and read by the markup. SumQuantityAndWeight, getchandi and GetWeighingMode
 * are called from the markup; the last two use Eval, so they only work while the repeater binds a
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MySqlConnector;
namespace Maticsoft.NewProDev.Admin.DeliveryNote
{
    public class DeliveryNoteDetailPage : System.Web.UI.Page
    {
        Model.Delivery MC = new Maticsoft.Model.Delivery();
        Model.Order DDMC = new Maticsoft.Model.Order();
        Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();
        Model.DeliveryDetail MXMC = new Maticsoft.Model.DeliveryDetail();

        Model.DeliveryPiece PMC = new Maticsoft.Model.DeliveryPiece();
        Model.DeliveryPieceDraft LSMC = new Maticsoft.Model.DeliveryPieceDraft();

        BLL.DeliveryManager BC = new Maticsoft.BLL.DeliveryManager();
        BLL.Order DDBC = new Maticsoft.BLL.Order();
        BLL.CheckoutBll CKBC = new Maticsoft.BLL.CheckoutBll();
        BLL.DeliveryDetail MXBC = new Maticsoft.BLL.DeliveryDetail();
        BLL.DeliveryPiece PBC = new Maticsoft.BLL.DeliveryPiece();
        BLL.DeliveryPieceDraft LSBC = new Maticsoft.BLL.DeliveryPieceDraft();
        Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();
        Model.Customer KHMC = new Maticsoft.Model.Customer();
        Model.SalesDept XSMC = new Maticsoft.Model.SalesDept();
        Model.PaymentMethod FSMC = new Maticsoft.Model.PaymentMethod();
        BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        BLL.CustomerService KHBC = new Maticsoft.BLL.CustomerService();
        BLL.SalesDeptService XSBC = new Maticsoft.BLL.SalesDeptService();
        BLL.PaymentMethodService FSBC = new Maticsoft.BLL.PaymentMethodService();
        /// <summary>
        /// Filled in Page_Load and read by the markup. WarehouseName, CustomerCode, SalesCompany,
        /// SettlementMethod and DeliveryMethod first hold codes copied from the order and are then
        /// replaced by display text.
        /// </summary>
        public string xmname;
        public string ddcode;
        public string WarehouseName;
        public string htcode;
        public string yunssm;
        public string kpdate;
        public string CustomerCode;
        public string CustomerName;
        public string DeliveryMethod;
        public string SettlementMethod;
        public string Signer;
        public string SalesCompany;
        public string shadd;
        public string Remark;
        public string checode;
        public string CustomerImage;
        public string SalesCompanyImage;
        public string OperatorName;
        public string Consignee;
        protected HtmlForm form1;
        protected Repeater repeater;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Work is done on the first request only; on a postback none of these fields are
            // refilled.
            if (!IsPostBack)
            {

                // The id query value must parse as an integer; int.Parse throws on a missing or
                // non-numeric id.
                string id = Request["id"];
                MC = BC.GetModel(int.Parse(id));
                // The order is matched by the delivery's ddcode with single quotes doubled for the
                // quoted filter. Only the first row is used, and when none matches every header
                // field stays null.
                List<Model.Order> IT = new BLL.Order().GetPageList(1, 1, "ID", false, "ddcode = '" + (MC.ddcode ?? "").Replace("'", "''") + "'");
                if (IT.Count > 0)
                {
                    xmname = IT[0].xmname;
                    ddcode = IT[0].ddcode;
                    WarehouseName = IT[0].thd;
                    htcode = IT[0].htcode;
                    CustomerCode = IT[0].thdw;
                    SalesCompany = IT[0].xsd;
                    yunssm = IT[0].yunscode;
                    kpdate = IT[0].kpdate.ToString("yyyy-MM-dd HH:mm:ss");
                    CustomerName = IT[0].thdwmc;
                    DeliveryMethod = IT[0].tihfs;
                    SettlementMethod = IT[0].fkfs;
                    Signer = IT[0].shr;
                    shadd = IT[0].shadd;
                    OperatorName = IT[0].caozr;
                    Consignee = IT[0].shouhr;
                    Remark = IT[0].bz;
                    checode = MC.checode;
                }

                // These lookups need the order to have been found, because each field must hold an
                // integer string for int.Parse. Each service call turns an id into a name, and the
                // sales and customer lookups also supply the image paths.
                KFMC = KFBC.GetModel(int.Parse(WarehouseName));
                WarehouseName = KFMC.kfmc;
                // Delivery method is stored as a code from "1" to "10" and is turned into text by
                // Getthfs.
                DeliveryMethod = Getthfs(DeliveryMethod);
                FSMC = FSBC.GetModel(int.Parse(SettlementMethod));
                SettlementMethod = FSMC.fkfsm;
                XSMC = XSBC.GetModel(int.Parse(SalesCompany));
                SalesCompany = XSMC.dyxsgs;
                SalesCompanyImage = XSMC.upimg;
                KHMC = KHBC.GetModel(int.Parse(CustomerCode));
                CustomerImage = KHMC.upimg;


                // The repeater shows at most the first 20 non-deleted detail rows of this
                // delivery, selected by fhcode.
                List<Model.DeliveryDetail> details = MXBC.GetPageList(20, 1, "id", false, "fhcode ='" + (MC.fhcode ?? "").Replace("'", "''") + "' and isdel=0");
                repeater.DataSource = details;
                repeater.DataBind();
            }
        }

        /// <summary>
        /// Called from the markup with "1" for the total quantity formatted to two decimals; any
        /// other argument gives the total weight to four decimals. It reloads the delivery from the
        /// id query value on each call and sums up to 1000 non-deleted details, so shul 3 and 2.5
        /// give "5.50".
        /// </summary>
        public string SumQuantityAndWeight(string str1)
        {
            string id = Request["id"];
            MC = BC.GetModel(int.Parse(id));
            double shul = 0;
            double zhongl = 0;
            List<Model.DeliveryDetail> details = new BLL.DeliveryDetail().GetPageList(1000, 1, "ID", false, "fhcode = '" + (MC.fhcode ?? "").Replace("'", "''") + "' and isdel=0");
            foreach (var item in details)
            {
                shul += item.shul;
                zhongl += item.zhongl;
            }
            string shulstr = "";
            if (str1 == "1")
            {
                shulstr = shul.ToString("0.00");
            }
            else
            {
                shulstr = zhongl.ToString("0.0000");
            }
            return shulstr;
        }

        /// <summary>
        /// Called while the repeater binds a row: Eval reads that row's pmbm, which is passed as a
        /// query parameter. Returns the chandi of the first matching product, or an empty string
        /// when none matches.
        /// </summary>
        public string getchandi()
        {
            string chandi = "";
            string pmbm = this.Eval("pmbm").ToString();
            List<Model.Product> products = new BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = @pmbm", new MySqlParameter("@pmbm", pmbm));
            if (products.Count > 0)
            {
                chandi = products[0].chandi;
            }
            return chandi;
        }

        public string GetWeighingMode()
        {
            string bz = "";
            string pmbm = this.Eval("pmbm").ToString();
            List<Model.Product> products = new BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = @pmbm", new MySqlParameter("@pmbm", pmbm));
            if (products.Count > 0)
            {
                bz = products[0].bucshux;
            }
            // Only bucshux "0" gives the first label. Any other value, including the empty string
            // left when no product matches, gives the second.
            if (bz == "0")
            {
                bz = "理论";
            }
            else
            {
                bz = "过磅";
            }
            return bz;
        }
        /// <summary>
        /// Maps the codes "1" to "10" to fixed labels. Each test is independent and at most one
        /// matches; any other value, including null, returns an empty string.
        /// </summary>
        public string Getthfs(string thfs)
        {
            string thfswz = "";
            string str0 = thfs;
            if (str0 == "1")
            {
                thfswz = "GC自提";
            }
            if (str0 == "2")
            {
                thfswz = "KH自提";
            }
            if (str0 == "3")
            {
                thfswz = "直发";
            }
            if (str0 == "4")
            {
                thfswz = "直发工地";
            }
            if (str0 == "5")
            {
                thfswz = "自提工地";
            }
            if (str0 == "6")
            {
                thfswz = "划库销售";
            }
            if (str0 == "7")
            {
                thfswz = "布库";
            }
            if (str0 == "8")
            {
                thfswz = "回炉";
            }
            if (str0 == "9")
            {
                thfswz = "划库";
            }
            if (str0 == "10")
            {
                thfswz = "其他";
            }
            return thfswz;
        }
    }
}
