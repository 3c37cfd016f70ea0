/*
 * Builds a printable shipment sheet for one ckb record, chosen by the id request value. On the
 * first request Page_Load loads that record and copies header values from the first row with the
 * same ckcode into public string fields. It then replaces the warehouse, delivery-mode, payment
 * and sales-department values with display values and binds up to 20 detail lines to the repeater.
 * GetTotalsText reloads the record and sums its detail lines on every call, while getchandi and
 * GetWeighingModeText read the current bound row through Eval. ConvertToUppercase turns an amount
 * into Chinese uppercase currency text with the help of three private helpers.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

namespace Maticsoft.NewProDev.Admin.ckb
{
    public partial class ShipmentReceiptPage : System.Web.UI.Page
    {
        #region 初始化定义
        Maticsoft.Model.Delivery MC = new Maticsoft.Model.Delivery();
        Maticsoft.Model.ckb DDMC = new Maticsoft.Model.ckb();
        Maticsoft.Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();
        Maticsoft.Model.DeliveryDetail MXMC = new Maticsoft.Model.DeliveryDetail();
        Maticsoft.Model.DeliveryPiece PMC = new Maticsoft.Model.DeliveryPiece();
        Maticsoft.Model.DeliveryPieceDraft LSMC = new Maticsoft.Model.DeliveryPieceDraft();
        Maticsoft.BLL.DeliveryManager BC = new Maticsoft.BLL.DeliveryManager();
        Maticsoft.BLL.ckb DDBC = new Maticsoft.BLL.ckb();
        Maticsoft.BLL.CheckoutBll CKBC = new Maticsoft.BLL.CheckoutBll();
        Maticsoft.BLL.DeliveryDetail MXBC = new Maticsoft.BLL.DeliveryDetail();
        Maticsoft.BLL.DeliveryPiece PBC = new Maticsoft.BLL.DeliveryPiece();
        Maticsoft.BLL.DeliveryPieceDraft LSBC = new Maticsoft.BLL.DeliveryPieceDraft();
        Maticsoft.Model.Warehouse KFMC = new Maticsoft.Model.Warehouse();
        Maticsoft.Model.Customer KHMC = new Maticsoft.Model.Customer();
        Maticsoft.Model.SalesDept XSMC = new Maticsoft.Model.SalesDept();
        Maticsoft.Model.PaymentMethod FSMC = new Maticsoft.Model.PaymentMethod();
        Maticsoft.BLL.WarehouseService KFBC = new Maticsoft.BLL.WarehouseService();
        Maticsoft.BLL.CustomerService KHBC = new Maticsoft.BLL.CustomerService();
        Maticsoft.BLL.SalesDeptService XSBC = new Maticsoft.BLL.SalesDeptService();
        Maticsoft.BLL.PaymentMethodService FSBC = new Maticsoft.BLL.PaymentMethodService();
        /// <summary>
        /// These fields are filled by Page_Load on the first request only and stay null on a
        /// postback; several hold an id first and a display value later.
        /// </summary>
        public string xmname;
        public string ddcode;
        public string WarehouseName;
        public string htcode;
        public string yunssm;
        public string kpdate;
        public string CustomerId;
        public string CustomerName;
        public string DeliveryMode;
        public string SettlementMode;
        public string Receiver;
        public string SalesOrgId;
        public string shadd;
        public string Remark;
        public string checode;
        public string CustomerImage;
        public string SalesOrgImage;
        public string Creator;
        public string Deliverer;
        public string TransportCardNo;
        #endregion
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                string id = Request["id"];
              // id must be present and numeric, because int.Parse throws otherwise.
              DDMC=  DDBC.GetModel(int.Parse(id));
               
               
                //绑定表头
                List<Maticsoft.Model.ckb> ddmc = DDBC.GetPageList(1, 1, "ID", false, "ckcode = '" + DDMC.ckcode + "'");
                // When no row with the ckcode is found, every header field stays null and the
                // int.Parse calls below throw on the null ids.
                if (ddmc.Count > 0)
                {
                    xmname = ddmc[0].xmname;
                    ddcode = ddmc[0].ckcode;
                    WarehouseName = ddmc[0].thd;
                    htcode = ddmc[0].htcode;
                    CustomerId = ddmc[0].thdw;
                    SalesOrgId = ddmc[0].xsd;
                    yunssm = ddmc[0].yunscode;
                    // Formatted down to seconds on a 24-hour clock.
                    kpdate = ddmc[0].kpdate.ToString("yyyy-MM-dd HH:mm:ss");
                   CustomerName=ddmc[0].thdwmc;
                    DeliveryMode= ddmc[0].tihfs;
                    SettlementMode=ddmc[0].fkfs;
                    Receiver=ddmc[0].shouhr;
                    shadd=ddmc[0].shadd;
                    Creator=ddmc[0].caozr;
                    // Deliverer is always blank here.
                    Deliverer = "";
                    TransportCardNo=ddmc[0].yunsjskh;
                    Remark=ddmc[0].bz;
                    // checode and yunssm both take yunscode.
                    checode = ddmc[0].yunscode;
                }
                // WarehouseName holds the thd id up to this line and the warehouse's kfmc name
                // from here on.
                KFMC=KFBC.GetModel(int.Parse(WarehouseName));
                WarehouseName=KFMC.kfmc;
                // The delivery code is replaced by its label through Getthfs.
                DeliveryMode=Getthfs(DeliveryMode);
                // SettlementMode likewise switches from the fkfs id to the fkfsm name.
                FSMC=FSBC.GetModel(int.Parse(SettlementMode));
                SettlementMode = FSMC.fkfsm;
                // An empty sales id gives a new SalesDept without calling GetModel, so the two
                // reads below get that object's default values.
                XSMC = string.IsNullOrEmpty(SalesOrgId) ? new Maticsoft.Model.SalesDept() : XSBC.GetModel(int.Parse(SalesOrgId));  //销售对可不选
                // After this line SalesOrgId holds dyxsgs instead of the id.
                SalesOrgId=XSMC.dyxsgs;
                SalesOrgImage = XSMC.upimg;
                // CustomerId keeps the id; only the image path is taken from the customer.
                KHMC=KHBC.GetModel(int.Parse(CustomerId));
                CustomerImage = KHMC.upimg;

                // Only the first page of 20 non-deleted lines with this ckcode is bound, while
                // GetTotalsText sums up to 1000 such lines.
                List<Maticsoft.Model.CheckoutModel> mxlist = CKBC.GetPageList(20, 1, "id", false, "ckcode ='" + DDMC.ckcode + "' and isdel=0");
                this.repeater.DataSource = mxlist;
                this.repeater.DataBind();

            }
        }
        /// <summary>
        /// 绑定合计属性
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public string GetTotalsText(string column)
        {
            string id = Request["id"];
            // Each call reloads the record from id and reads the lines again, so the totals
            // reflect the database at the time of the call rather than the bound rows.
            DDMC = DDBC.GetModel(int.Parse(id));
            double shulhj = 0;
            double zhonglhj = 0;
            double jinehj=0;
         
                List<Maticsoft.Model.CheckoutModel> mxlist = new Maticsoft.BLL.CheckoutBll().GetPageList(1000, 1, "ID", false, "ckcode = '" + DDMC.ckcode + "' and isdel=0 ");
                foreach (var v in mxlist)
                {
                    shulhj += v.shul;
                    // The weight total is the sum of xsdw.
                    zhonglhj += v.xsdw;
                    jinehj += v.hjje;
                }
            
            string hj = "";
            // "1" gives the quantity sum with two decimals, "2" gives the weight sum with four,
            // and any other value gives the amount sum with two. For example, lines with shul 1.5
            // and 2 give "3.50" for "1".
            if(column=="1")
            {
                hj = shulhj.ToString("0.00");
            }
            else if(column=="2")
            {
                hj =zhonglhj.ToString("0.0000");
            }
            else
            {
                hj =jinehj.ToString("0.00");
            }

            return hj;

        }
        /// <summary>
        /// 返回厂地信息
        /// </summary>
        /// <returns></returns>
        public string getchandi()
        {
            string hj = "";
            // Reads pmbm from the current bound row and returns chandi of the first product with
            // that code, or "" when none matches.
            string pmbm = this.Eval("pmbm").ToString();
            List<Maticsoft.Model.Product> pmlist = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + pmbm + "'");
            if (pmlist.Count > 0)
            {
                hj = pmlist[0].chandi;
            }
            return hj;

        }
        /// <summary>
        /// 返回备注信息
        /// </summary>
        /// <returns></returns>
        public string GetWeighingModeText()
        {
            string hj = "";
            string pmbm = this.Eval("pmbm").ToString();
            List<Maticsoft.Model.Product> pmlist = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + pmbm + "'");
            if (pmlist.Count > 0)
            {
                hj = pmlist[0].bucshux;
            }
            // A bucshux of "0" gives 理论; any other value, including the empty string left when no
            // product matches, gives 过磅.
            if(hj=="0")
            {
                hj = "理论";
            }
            else
            {
                hj = "过磅";
            }
           

            return hj;

        }
        /// <summary>
        /// 提货方式
        /// </summary>
        /// <returns></returns>
        public string Getthfs(string thfs)
        {
            string thfsmc = "";
            // Same code-to-label table as the grid's Getthfs, but the code comes in as a
            // parameter; unknown codes give "".
            if (thfs == "1")
            {
                thfsmc = "GC自提";
            }
            else if (thfs == "2")
            {
                thfsmc = "KH自提";
            }
            else if (thfs == "3")
            {
                thfsmc = "直发";
            }
            else if (thfs == "4")
            {
                thfsmc = "直发工地";
            }
            else if (thfs == "5")
            {
                thfsmc = "自提工地";
            }
            else if (thfs == "6")
            {
                thfsmc = "划库销售";
            }
            else if (thfs == "7")
            {
                thfsmc = "布库";
            }
            else if (thfs == "8")
            {
                thfsmc = "回炉";
            }
            else if (thfs == "9")
            {
                thfsmc = "划库";
            }
            else if (thfs == "10")
            {
                thfsmc = "其他";
            }
            return thfsmc;
        }
        /// <summary>
        /// 人民币大写
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        public string ConvertToUppercase(decimal amount)
        {
            // This bound keeps the integer part under 10^13, so at most four 4-digit sections
            // occur and the unit index in ConvertIntegerToUppercase stays within its four entries.
            if (amount > 9999999999999.99m || amount < -9999999999999.99m)
            {
                throw new ArgumentOutOfRangeException("金额超出范围");
            }

            // The sign is handled apart from the digits, so -12.5 becomes 负 in front of the text
            // for 12.5: 负壹拾贰元伍角.
            bool isNegative = amount < 0;
            if (isNegative)
            {
                amount = -amount;
            }

            // Math.Round on a decimal rounds a midpoint to even by default, so 2.345 becomes 2.34
            // and 2.355 becomes 2.36.
            amount = Math.Round(amount, 2); // fen is the smallest unit: .995 carries into the whole part
            long integerPart = (long)Math.Floor(amount); // Use long to accommodate larger numbers
            // After rounding, the remainder is a whole number of fen from 0 to 99; for 1005.30,
            // integerPart is 1005 and decimalPart is 30.
            int decimalPart = (int)Math.Round((amount - integerPart) * 100); // Only consider up to two decimal places

            string result = "";

            // A zero whole part gives 零 with no 元, so 0.30 gives 零叁角 and 0 gives 零整.
            if (integerPart == 0)
            {
                result = "零";
            }
            else
            {
                result = ConvertIntegerToUppercase(integerPart);
                result += "元";
            }

            int jiaoDigit = decimalPart / 10;
            int fenDigit = decimalPart % 10;

            // Whole amounts end in 整; otherwise jiao and fen are added, so 1005.30 gives 壹仟零伍元叁角.
            if (jiaoDigit == 0 && fenDigit == 0)
            {
                result += "整";
            }
            else
            {
                if (jiaoDigit != 0)
                {
                    result += GetChineseNumber(jiaoDigit) + "角";
                }
                else if (integerPart != 0)
                {
                    // A zero jiao with a non-zero fen puts 零 after 元, so 12.05 gives 壹拾贰元零伍分. With
                    // no whole part the leading 零 is already there, so 0.05 gives 零伍分.
                    result += "零";
                }

                if (fenDigit != 0)
                {
                    result += GetChineseNumber(fenDigit) + "分";
                }
            }

            if (isNegative)
            {
                result = "负" + result;
            }

            return result;
        }

        private static string ConvertIntegerToUppercase(long number)
        {
            // ConvertToUppercase never passes zero here, because it handles that case itself.
            if (number == 0)
            {
                return "";
            }
            string[] units = { "", "万", "亿", "兆" };
            string result = "";
            int unitIndex = 0;

            while (number > 0)
            {
                // Sections are taken lowest first and put in front with their unit, so 10005 gives
                // section 5 on the first pass and section 1 with 万 on the second.
                long section = number % 10000; // Process numbers in 10,000 (wan) chunks
                string sectionUppercase = ConvertPartToUppercase(section);
                if (sectionUppercase != "")
                {
                    // For 10005, section 5 is under 1000 while number is still 10005, so it
                    // becomes 零伍, and the result is 壹万零伍. A section of all zeros gives "" and is
                    // skipped along with its unit, so 100000000 gives 壹亿.
                    result = (section < 1000 && number >= 10000 ? "零" : "") + sectionUppercase + units[unitIndex] + result; // a higher section needs 零 before a lower one under a thousand
                }
                number /= 10000;
                unitIndex++;
            }

            // Cleanup consecutive "零" and handle "零" followed by units
            result = System.Text.RegularExpressions.Regex.Replace(result, "零+", "零");
            // Removes a 零 directly before a section unit, and the next line removes a 零 left at
            // the very end after a unit.
            result = System.Text.RegularExpressions.Regex.Replace(result, "零([万亿兆])", "$1");
            result = System.Text.RegularExpressions.Regex.Replace(result, "([万亿兆])零$", "$1");

            return result;
        }

        private static string ConvertPartToUppercase(long number)
        {
            string[] digits = { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖" };
            string[] units = { "", "拾", "佰", "仟" };
            string result = "";
            int unitIndex = 0;

            while (number > 0)
            {
                // Digits are read lowest first, and units[unitIndex] gives the place within the
                // four-digit section.
                int digit = (int)(number % 10);
                if (digit != 0)
                {
                    result = digits[digit] + units[unitIndex] + result;
                }
                else
                {
                    // Zeros are dropped while nothing has been built yet, and a run of inner zeros
                    // gives one 零. So 1000 gives 壹仟, 1010 gives 壹仟零壹拾 and 1001 gives 壹仟零壹.
                    if (result.Length > 0 && !result.StartsWith("零"))
                    {
                        result = "零" + result;
                    }
                }
                number /= 10;
                unitIndex++;
            }

            return result;
        }


        private static string GetChineseNumber(int number)
        {
            string[] digits = { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖" };
            // The index must be 0 to 9; ConvertToUppercase passes only single jiao or fen digits.
            return digits[number];
        }
    }
   
}
