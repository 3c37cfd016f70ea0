/*
 * Builds a printable delivery note for one order, chosen by the id request value. On the first
 * request Page_Load loads the order, copies its header fields into public strings, resolves the
 * warehouse, settlement, sales-office and customer codes to names and images, and binds the
 * order's non-deleted items to the repeater. SumDetailsByType, getchandi and GetWeighingMode query
 * data on demand; the last two read the current repeater row through Eval, so they work only while
 * an item is being data-bound. ConvertToUppercase renders an amount in Chinese financial numerals
 * with the help of three private helpers, and SqlValue escapes values placed in the filter
 * strings.
 */
using System;
using System.Collections.Generic;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;//Please add references
using System.Text.RegularExpressions;
    namespace Maticsoft.NewProDev.Admin.DeliveryPrint
    {
	/// <summary>
	/// 发货单打印
	/// </summary>
	public class DeliveryPrintPage : System.Web.UI.Page
    {        
        /// <summary>
        /// Header values for the printed note, filled from the order in Page_Load; Warehouse,
        /// SettlementMethod, SalesArea and DeliveryMethod first hold a code and are then
        /// overwritten with the looked-up name or label.
        /// </summary>
        public string xmname;
        public string ddcode;
        public string Warehouse;
        public string htcode;
        public string yunssm;
        public string kpdate;
        public string CustomerCode;
        public string CustomerName;
        public string DeliveryMethod;
        public string SettlementMethod;
        public string Consignee;
        public string SalesArea;
        public string shadd;
        public string Remark;
        public string checode;
        public string CustomerImage;
        public string SalesAreaImage;
        public string Operator;
        public string Receiver;
        public string DriverLicense;

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Repeater repeater;

        private Model.Delivery MC = new Maticsoft.Model.Delivery();

        private Model.Order DDMC = new Maticsoft.Model.Order();
        private Model.OrderItem CKMC = new Maticsoft.Model.OrderItem();

        private Model.DeliveryDetail MXMC = new Maticsoft.Model.DeliveryDetail();
        private Model.DeliveryPiece PMC = new Maticsoft.Model.DeliveryPiece();
        private Model.DeliveryPieceDraft LSMC = new Maticsoft.Model.DeliveryPieceDraft();


        /// <summary>
        /// Service objects are created per page instance and used by Page_Load and SumDetailsByType
        /// to load orders, items and lookup records by id.
        /// </summary>
        private BLL.DeliveryManager BC = new Maticsoft.BLL.DeliveryManager();
        private BLL.Order DDBC = new Maticsoft.BLL.Order();
        private BLL.OrderItemService CKBC = new Maticsoft.BLL.OrderItemService();
        private BLL.DeliveryDetail MXBC = new Maticsoft.BLL.DeliveryDetail();
        private BLL.DeliveryPiece PBC = new Maticsoft.BLL.DeliveryPiece();
        private BLL.DeliveryPieceDraft LSBC = new Maticsoft.BLL.DeliveryPieceDraft();

        private Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();
        private Model.Customer KHMC = new Maticsoft.Model.Customer();
        private Model.SalesDept XSMC = new Maticsoft.Model.SalesDept();
        private Model.PaymentMethod FSMC = new Maticsoft.Model.PaymentMethod();

        private BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        private BLL.CustomerService KHBC = new Maticsoft.BLL.CustomerService();
        private BLL.SalesDeptService XSBC = new Maticsoft.BLL.SalesDeptService();
        private BLL.PaymentMethodService FSBC = new Maticsoft.BLL.PaymentMethodService();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading happens only when IsPostBack is false, so on a postback nothing is rebound
            // and the public fields keep their default values for that request.
            if (!IsPostBack)
            {
                string id = Request["id"];
                // The order is read by id only to get its ddcode; the header values come from the
                // first order the next query returns for that code.
                DDMC = DDBC.GetModel(int.Parse(id));

                List<Model.Order> plctl = new Maticsoft.BLL.Order().GetPageList(1, 1, "ID", false,"ddcode = '" + SqlValue(DDMC.ddcode) + "'");
                if (plctl.Count > 0)
                {
                    xmname = plctl[0].xmname;
                    ddcode = plctl[0].ddcode;

                    Warehouse = plctl[0].thd;
                    htcode = plctl[0].htcode;
                    CustomerCode = plctl[0].thdw;
                    SalesArea = plctl[0].xsd;
                    yunssm = plctl[0].yunscode;
                    kpdate = plctl[0].kpdate.ToString("yyyy-MM-dd HH:mm:ss");
                    CustomerName = plctl[0].thdwmc;
                    DeliveryMethod = plctl[0].tihfs;
                    SettlementMethod = plctl[0].fkfs;
                    Consignee = plctl[0].shouhr;
                    shadd = plctl[0].shadd;          
                    Operator = plctl[0].caozr;
                    // Receiver is always blank, and checode below repeats the same yunscode that
                    // yunssm holds.
                    Receiver = "";
                    DriverLicense = plctl[0].yunsjskh;                   
                    Remark = plctl[0].bz;
                    checode = plctl[0].yunscode;

                }
                
                // The warehouse, settlement and sales-office codes are parsed as integers and
                // replaced by names from their lookup records; if no order matched above they are
                // still null and int.Parse throws.
                KFMC = KFBC.GetModel(int.Parse(Warehouse)); Warehouse = KFMC.kfmc;
                // Getthfs turns the code into its label, so a code outside 1 to 10 prints blank.
                DeliveryMethod = Getthfs(DeliveryMethod);
                FSMC = FSBC.GetModel(int.Parse(SettlementMethod)); SettlementMethod = FSMC.fkfsm;

                XSMC = XSBC.GetModel(int.Parse(SalesArea));  SalesArea = XSMC.dyxsgs;  SalesAreaImage = XSMC.upimg;
                // CustomerCode keeps the raw code; only the customer image is taken from the
                // record.
                KHMC = KHBC.GetModel(int.Parse(CustomerCode)); CustomerImage = KHMC.upimg;
                // Only items whose isdel flag is 0 are listed, the same filter SumDetailsByType
                // uses for the totals.
                List <Model.OrderItem> listmx = CKBC.GetPageList(20, 1, "id", false,"ddcode ='"+SqlValue(DDMC.ddcode)+"' and isdel=0" );

                this.repeater.DataSource = listmx;
                this.repeater.DataBind();
            }
        }

        /// <summary>
        /// Totals the order's non-deleted items: "1" gives the summed shul with two decimals, "2"
        /// the summed xsdw with four, any other value the summed hjje with two. The order is
        /// reloaded from the id request value on every call, so each total costs two queries; with
        /// no items the result is zero, for example "0.00".
        /// </summary>
        public string SumDetailsByType(string str1)
        {
            string id = Request["id"];
            DDMC = DDBC.GetModel(int.Parse(id));
            double shul = 0, xsdwsl = 0,HJJE =0;
          
        
                List<Model.OrderItem> listmx1 = new Maticsoft.BLL.OrderItemService().GetPageList(1000, 1, "ID", false, "ddcode = '" + SqlValue(DDMC.ddcode) + "' and isdel=0");

            foreach (Model.OrderItem model in listmx1)
                {
                    shul += model.shul;
                    xsdwsl += model.xsdw;
                    HJJE += model.hjje;
                }
                string rval = "";
                if (str1 == "1")
                {
                    rval = shul.ToString("0.00");
                }
                else if (str1 == "2")
                {
                    rval = xsdwsl.ToString("0.0000");
                }
                else 
                {
                    rval = HJJE.ToString("0.00");
                }


            return rval;
        }
        /// <summary>
        /// Returns chandi of the product whose pmbm matches the current repeater row, or an empty
        /// string when none matches; each call issues one product query.
        /// </summary>
        public string getchandi()
        {
            string rval = "";
            string bm = this.Eval("pmbm").ToString();
            List<Maticsoft.Model.Product> products = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false,"pmbm = '"+SqlValue(bm)+"'");
            if (products.Count > 0)
            {
                rval = products[0].chandi;
            }
            return rval;
        }

        public string GetWeighingMode()
        {
            string rval = "";
            string bm = this.Eval("pmbm").ToString();
            List<Maticsoft.Model.Product> products = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SqlValue(bm) + "'");
            if (products.Count > 0)
            {
                rval = products[0].bucshux;
            }
            // Any value other than "0" counts as weighed (过磅), including the empty string left
            // when no product matches; "0" means theoretical weight (理论).
            if (rval == "0")
            {
                rval = "理论";
            }
            else
            {
                rval = "过磅";
            }
            return rval;
        }

        /// <summary>
        /// Maps the delivery-method code stored on the order to its printed label by exact string
        /// match; null or any code outside "1" to "10" yields an empty string.
        /// </summary>
        public string Getthfs(string thfs )
        {
          
            string rval = "";
            string yz = thfs;
            if (yz == "1")
            {
                rval = "GC自提";
            }
            else if (yz == "2")
            {
                rval = "KH自提";
            }
            else if (yz == "3")
            {
                rval = "直发";
            }
            else if (yz == "4")
            {
                rval = "直发工地";
            }
            else if (yz == "5")
            {
                rval = "自提工地";
            }
            else if (yz == "6")
            {
                rval = "划库销售";
            }
            else if (yz == "7")
            {
                rval = "布库";
            }
            else if (yz == "8")
            {
                rval = "回炉";
            }
            else if (yz == "9")
            {
                rval = "划库";
            }
            else if (yz == "10")
            {
                rval = "其他";
            }

            return rval;
        }

        /// <summary>
        /// Spells out an amount with 元, 角 and 分. For 100.05, ConvertIntegerToUppercase gives 壹佰;
        /// jiao is 0 with a nonzero integer part, so 零 goes before 伍分, giving 壹佰元零伍分.
        /// </summary>
        public string ConvertToUppercase(decimal amount)
        {

            //转大写金额
            if (amount > 9999999999999.99M || amount < -9999999999999.99M)
            {
                // The limit keeps the integer part within 13 digits, which the units up to 兆 in
                // ConvertIntegerToUppercase can name.
                throw new ArgumentOutOfRangeException("金额超出范围");
            }

            bool isNegative = amount < 0;
            if (isNegative)
            {
                amount = -amount;
            }

            // The amount is rounded to whole fen first, so a fraction such as .996 carries into the
            // yuan. For 12.345 this gives integerPart 12 and decimalPart 34 (rounded to even),
            // which prints 叁角肆分.
            amount = Math.Round(amount, 2);
            long integerPart = (long)Math.Floor(amount);
            int decimalPart = (int)Math.Round((amount - integerPart) * 100);

            string result = "";
            // A zero integer part gives 零 without 元, so 0.50 prints 零伍角 and 0 prints 零整.
            if (integerPart == 0)
            {
                result = "零";
            }
            else
            {
                result = ConvertIntegerToUppercase(integerPart);
                result += "元";
            }

            // decimalPart lies between 0 and 99 here and is split into tens (jiao) and units
            // (fen); for 7.08 jiao is 0 and fen is 8.
            int jiao = decimalPart / 10;
            int fen = decimalPart % 10;

            if (jiao == 0 && fen == 0)
            {
                result += "整";
            }
            else
            {
                if (jiao != 0)
                {
                    result += GetChineseNumber(jiao) + "角";
                }
                else if (integerPart != 0)
                {
                    result += "零";
                }

                if (fen != 0)
                {
                    result += GetChineseNumber(fen) + "分";
                }
            }

            // The sign is added last, so -3 prints 负叁元整.
            if (isNegative)
            {
                result = "负" + result;
            }

            return result;
        }

        /// <summary>
        /// Returns an empty string for zero; ConvertToUppercase calls it only with a positive
        /// value.
        /// </summary>
        private static string ConvertIntegerToUppercase(long number)
        {
            if (number == 0)
            {
                return "";
            }

            string[] units = { "", "万", "亿", "兆" };
            string result = "";
            int unitIndex = 0;

            // The number is cut into groups of four digits from the right. Each group takes the
            // next unit: none, then 万, then 亿, then 兆. An all-zero group adds nothing, so 20000
            // becomes 贰万. A group under 1000 with a higher group before it is led by 零, so
            // 20005 becomes 贰万零伍.
            while (number > 0)
            {
                long part = number % 10000;
                string partStr = ConvertPartToUppercase(part);
                if (partStr != "")
                {
                    result = partStr + units[unitIndex] + result;
                }
                if (part < 1000 && number >= 10000)
                {
                    result = "零" + result;
                }
                number /= 10000;
                unitIndex++;
            }

            // Zeros can pile up across empty groups: 100000005 yields 壹亿零零伍 from the loop and 壹亿零伍
            // after this line.
            result = System.Text.RegularExpressions.Regex.Replace(result, "零+", "零");
            // A 零 directly before a unit is dropped, and a 零 left after a final unit is removed.
            result = System.Text.RegularExpressions.Regex.Replace(result, "零([万亿兆])", "$1");
            result = System.Text.RegularExpressions.Regex.Replace(result, "([万亿兆])零$", "$1");

            return result;
        }

        /// <summary>
        /// Spells one group of 0 to 9999 from the lowest digit up. A zero adds 零 only when a
        /// nonzero digit is already placed to its right and the text does not already start with 零,
        /// so 1005 gives 壹仟零伍, 1050 gives 壹仟零伍拾 and 0 gives an empty string.
        /// </summary>
        private static string ConvertPartToUppercase(long number)
        {
            string[] digits = { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖" };
            string[] units = { "", "拾", "佰", "仟" };

            string result = "";
            int unitIndex = 0;

            while (number > 0)
            {
                int digit = (int)(number % 10);
                if (digit != 0)
                {
                    result = digits[digit] + units[unitIndex] + result;
                }
                else if (result.Length > 0 && !result.StartsWith("零"))
                {
                    result = "零" + result;
                }
                number /= 10;
                unitIndex++;
            }

            return result;
        }

        /// <summary>
        /// Expects 0 to 9; callers pass single jiao or fen digits.
        /// </summary>
        private static string GetChineseNumber(int number)
        {
            string[] digits = { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖" };
            return digits[number];
        }

        /// <summary>
        /// Doubles single quotes and turns null into an empty string, so the value can sit inside
        /// the quoted literals of the where strings built in this class.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

    }
}
