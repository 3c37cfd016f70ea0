/*
 * Builds a printable view of one order. When the query string carries id, EditAction loads the
 * order and its customer into public fields that the markup shows, and binds the order's live
 * items to the repeater. Getshul, Getzhongl and Getheji are called from the markup. Each one
 * reloads the order and up to 10000 of its items on its own and returns one formatted total, so a
 * render runs several extra queries.
 */
namespace Maticsoft.NewProDev.Admin.DeliveryPrint
{
    using Maticsoft.BLL;
    using Maticsoft.Model;
    using System;
    using System.Collections.Generic;
    using System.Web.UI;

    public class OrderPrint : Page
    {
        #region Private Fields
        Maticsoft.Model.Order MC = new Maticsoft.Model.Order();
        Customer LSMC = new Customer();

        OrderItem MXMC = new OrderItem();

        Warehouse KFMC = new Warehouse();

        Maticsoft.BLL.Order BC = new Maticsoft.BLL.Order();
        CustomerService LSBC = new CustomerService();

        OrderItemService MXBC = new OrderItemService();

        WarehouseService KFBC = new WarehouseService();
        #endregion

        #region Public Fields
        /// <summary>
        /// These values are filled only by EditAction. Without an id they stay null.
        /// </summary>
        public string OrderDate;
        public string ckcode;
        public string CustomerName;
        public string CustomerType;

        public string ycode;

        public string Remark;

        #endregion

        #region Protected Controls
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater repeater;
        #endregion



        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["id"]))
                {
                    EditAction();
                }
            }
        }
        #endregion



        #region EditAction
        /// <summary>
        /// 编辑操作
        /// </summary>
        public void EditAction()
        {
            MC = BC.GetModel(int.Parse(Request["id"]));
            // The order's thdw holds the customer id as text. int.Parse throws if it is empty or
            // not numeric.
            LSMC = LSBC.GetModel(int.Parse(MC.thdw));
            CustomerType = LSMC.sxlx;
            CustomerName = MC.thdwmc;
            ycode = MC.ycode;
            Remark = MC.bz;
            // Formats the billing date as yyyy-MM-dd for printing.
            OrderDate = MC.kpdate.ToString("yyyy-MM-dd");
            ckcode = MC.ddcode;
            // The repeater shows at most 100 items. The totals below read up to 10000, so with
            // more than 100 items the totals include rows that are not printed.
            List<Maticsoft.Model.OrderItem> mlist = MXBC.GetPageList(100, 1, "id", false, "ddcode = '" + MC.ddcode + "' and isdel=0");
            repeater.DataSource = mlist;
            repeater.DataBind();

        }
        #endregion
        #region Getshul
        /// <summary>
        /// 获取数量
        /// </summary>
        /// <returns>返回数量</returns>
        public string Getshul()
        {
            // Returns the total item quantity with two decimals, for example 1.5 + 2.25 gives
            // "3.75". It returns an empty string when there is no id, and "0.00" when the order
            // has no live items.
            string shul = "";
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                MC = BC.GetModel(int.Parse(Request.QueryString["id"]));
                ckcode = MC.ddcode;
                double jshul = 0;
                List<Maticsoft.Model.OrderItem> jlist = MXBC.GetPageList(10000, 1, "id", true, "ddcode = '" + MC.ddcode + "' and isdel=0");
                if (jlist.Count > 0)
                {
                    foreach (Maticsoft.Model.OrderItem jmx in jlist)
                    {
                        jshul += jmx.shul;
                    }
                }
                shul = jshul.ToString("0.00");
            }
            return shul;
        }
        #endregion

        #region Getzhongl
        /// <summary>
        /// 获取重量
        /// </summary>
        /// <returns>返回重量</returns>
        public string Getzhongl()
        {
            // The weight total adds up each item's xsdw and is formatted with four decimals, for
            // example 0.125 + 1 gives "1.1250".
            string zhongl = "";
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                MC = BC.GetModel(int.Parse(Request.QueryString["id"]));
                ckcode = MC.ddcode;
                double jzhongl = 0;
                List<Maticsoft.Model.OrderItem> jlist = MXBC.GetPageList(10000, 1, "id", true, "ddcode = '" + MC.ddcode + "' and isdel=0");
                if (jlist.Count > 0)
                {
                    foreach (Maticsoft.Model.OrderItem jmx in jlist)
                    {
                        jzhongl += jmx.xsdw;
                    }
                }
                zhongl = jzhongl.ToString("0.0000");
            }
            return zhongl;
        }
        #endregion

        #region Getheji
        /// <summary>
        /// 获取合计
        /// </summary>
        /// <returns>返回合计</returns>
        public string Getheji()
        {
            // The amount total adds up hjje and is formatted with two decimals.
            string heji = "";
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                MC = BC.GetModel(int.Parse(Request.QueryString["id"]));
                ckcode = MC.ddcode;
                double jheji = 0;
                List<Maticsoft.Model.OrderItem> jlist = MXBC.GetPageList(10000, 1, "id", true, "ddcode = '" + MC.ddcode + "' and isdel=0");
                if (jlist.Count > 0)
                {
                    foreach (Maticsoft.Model.OrderItem jmx in jlist)
                    {
                        jheji += jmx.hjje;
                    }
                }
                heji = jheji.ToString("0.00");
            }
            return heji;
        }
        #endregion
    }
}
