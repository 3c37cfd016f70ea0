/*
 * Loads one transfer record named by the request id, exposes its date, zkcode, company and both
 * warehouse names as public fields, and binds its non-deleted items to the repeater. Getshul and
 * Getzhongl each reload the same record and sum one numeric column over its items. They therefore
 * depend only on the request id, not on EditAction having run.
 */
using Maticsoft.BLL;
using Maticsoft.Common;
using Maticsoft.Model;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Maticsoft.NewProDev.Admin.StockTransfer
{
    public class TransferPrintPage : System.Web.UI.Page
    {
        public string TransferDate;
        public string zkcode;
        public string FromUnitName;
        public string ToUnitName;
        public string CustomerType;
        public string ycode;
        public string Remark;
        public string Company;
        protected HtmlForm form1;
        protected Repeater repeater;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Without an id nothing is loaded and the public fields stay null.
                if (!string.IsNullOrEmpty(Request["id"]))//修改
                {
                    EditAction();
                }
            }
        }

        public void EditAction()
        {
            // int.Parse throws FormatException when id is not an integer.
            MC = BC.GetModel(int.Parse(Request["id"]));            
            TransferDate = MC.zkdate.ToString("yyyy-MM-dd HH:mm:ss");
            zkcode = MC.zkcode;
            Company  = MC.ckgs;
            string zcid = MC.ckkfmc;
            string zrid = MC.rkkfmc;
            // ckkfmc and rkkfmc hold warehouse ids as text. KFMC is reused for both lookups, so
            // the source name must be copied before the second GetModel overwrites it.
            KFMC = KFBC.GetModel(int.Parse(zcid));
            FromUnitName = KFMC.kfmc;
            KFMC = KFBC.GetModel(int.Parse(zrid));
            ToUnitName = KFMC.kfmc;
          
            // Items are matched by zkcode, and only rows with isdel=0 are bound, passing 10000 and
            // page 1.
            List<TransferItem> ML = MXBC.GetPageList(10000, 1, "id", false, "zkcode = '" + MC.zkcode + "' and isdel=0");
            repeater.DataSource = ML;
            repeater.DataBind();

        }

        public string Getshul()
        {
            string total = "";
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                string id = Request.QueryString["id"];
                MC = BC.GetModel(int.Parse(id));
                zkcode = MC.zkcode;

                // Sums shul over the items, so quantities 2.5 and 3 give "5.50". An empty item
                // list gives "0.00", and no id gives "".
                double shl = 0.00;
                List<TransferItem> ML = MXBC.GetPageList(10000, 1, "id", true, "zkcode = '" + MC.zkcode + "' and isdel=0");
                if (ML.Count > 0)
                {

                    foreach (TransferItem m in ML)
                    {
                        shl += m.shul;
                    }
                }
                total = shl.ToString("0.00");
            }
            return total;
        }

        public string Getzhongl()
        {
            string total = "";
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                string id = Request.QueryString["id"];
                MC = BC.GetModel(int.Parse(id));
                zkcode = MC.zkcode;

                // Sums chukdunw to four decimals, so 1.2 and 0.35 give "1.5500".
                double zhonglsh = 0.00;
                List<TransferItem> ML = MXBC.GetPageList(10000, 1, "id", true, "zkcode = '" + MC.zkcode + "' and isdel=0");
                if (ML.Count > 0)
                {

                    foreach (TransferItem m in ML)
                    {
                        zhonglsh += m.chukdunw;
                    }
                }
                total = zhonglsh.ToString("0.0000");
            }
            return total;
        }

        Customer LSMC = new Customer();
        Maticsoft.Model.zkb MC = new Maticsoft.Model.zkb();
        CheckoutModel MXMC = new CheckoutModel();
        Warehouse KFMC = new Warehouse();

        Maticsoft.BLL.zkb BC = new Maticsoft.BLL.zkb();
        CustomerService LSBC = new CustomerService();
        TransferItemService MXBC = new TransferItemService();
        WarehouseService KFBC = new WarehouseService();
    }
}
