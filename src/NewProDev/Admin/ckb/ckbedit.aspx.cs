/*
 * Backs a web page for creating and editing outbound stock documents, each made of one header
 * record plus detail rows, with inventory balances recomputed as rows are saved. On the first
 * request Page_Load fills fixed fields and binds the lookup drop-downs. It then either loads the
 * stored document named by the query-string id (edit mode) or lists temporary detail rows filtered
 * by the condition held in ViewState through TiaoJian. Static web methods return JSON to browser
 * script: customer, contract and product autocomplete, and GetProductDetails for one picked
 * product's price and weights. SaveProducts writes the header, the detail rows and the inventory
 * changes inside one TransactionScope.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.DBUtility;
using Maticsoft.Model;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.Script.Services;

namespace Maticsoft.NewProDev.Admin.ckb
{
    /// <summary>
    /// Instance members serve the page's own rendering. The static web methods cannot reach these
    /// fields, so each of them creates its own business-layer objects.
    /// </summary>
    public class ckbedit : System.Web.UI.Page
    {
        #region 声明
        Maticsoft.Model.Product PMMC = new Maticsoft.Model.Product();
        /// <summary>
        /// MC receives the stored header in MyDataBind2; its values are copied into the form
        /// controls there.
        /// </summary>
        Maticsoft.Model.ckb MC = new Maticsoft.Model.ckb();
        Maticsoft.Model.ckbmxls LSMC = new Maticsoft.Model.ckbmxls();
        Maticsoft.Model.CheckoutModel MXMC = new Maticsoft.Model.CheckoutModel();

        Maticsoft.BLL.ProductService PMBC = new Maticsoft.BLL.ProductService();
        /// <summary>
        /// BC loads the header by id, MXBC loads that header's detail rows, and LSBC supplies the
        /// temporary rows and the condition check used on first load.
        /// </summary>
        Maticsoft.BLL.ckb BC = new Maticsoft.BLL.ckb();
        Maticsoft.BLL.ckbmxls LSBC = new Maticsoft.BLL.ckbmxls();
        Maticsoft.BLL.CheckoutBll MXBC = new Maticsoft.BLL.CheckoutBll();

        /// <summary>
        /// Public so the page markup can read it. It stays null unless MyDataBind2 finds a header
        /// whose shsign is above zero, in which case it becomes "none".
        /// </summary>
        public string displaystr;
        /// <summary>
        /// Set only on the edit path of Page_Load, from the same request id that MyDataBind2
        /// parses.
        /// </summary>
        public string id;

        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox TextBox1;
        protected TextBox TextBox16;
        protected TextBox pid;
        protected TextBox TextBox2;
        protected DropDownList DropDownList2;
        protected TextBox TextBox17;
        protected DropDownList DropDownList4;
        protected DropDownList DropDownList12;
        protected TextBox TextBox3;
        protected DropDownList DropDownList5;
        protected DropDownList DropDownList6;
        protected DropDownList DropDownList7;
        protected TextBox TextBox4;
        protected TextBox TextBox5;
        protected DropDownList DropDownList8;
        protected DropDownList DropDownList9;
        protected DropDownList DropDownList14;
        protected DropDownList DropDownList10;
        protected TextBox TextBox7;
        protected TextBox TextBox8;
        protected DropDownList DropDownList11;
        protected TextBox TextBox9;
        protected TextBox TextBox10;
        protected DropDownList DropDownList1;
        protected TextBox TextBox12;
        protected TextBox TextBox13;
        protected TextBox TextBox14;
        protected TextBox TextBox15;
        protected DropDownList DropDownList13;
        protected TextBox TextBox18;
        protected TextBox TextBox19;
        protected Label Label1;
        protected Label Label2;
        protected Label Label3;
        protected GridView GridView1;
        protected Label QuantityTotalLabel;
        protected Label UnitTotalLabel;
        protected Label AmountTotalLabel;

        #endregion
        #region 方法属性
        /// <summary>
        /// Filter text kept in ViewState so it survives postbacks. When nothing has been stored it
        /// reads as an empty string, never null.
        /// </summary>
        public string TiaoJian
        {
            //动态条件属性
            get
            {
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

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for example
        /// a'b becomes a''b. Other characters pass through unchanged, and null is returned as null.
        /// </summary>
        private static string SqlText(string value)  //转义单引号，防止SQL注入
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
        #region 事件
        /// <summary>
        /// Runs the setup only on the first request. Postbacks keep the values the controls restore
        /// from view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                // Resets the stored condition first, so a stale value cannot carry over when no
                // TiaoJian parameter arrives.
                TiaoJian = "";
                if (Request.QueryString["TiaoJian"] != null)
                {
                    // The URL-decoded parameter goes through SafeWhere together with the current,
                    // empty, condition. Its result becomes the filter that MyDataBind applies.
                    TiaoJian = LSBC.SafeWhere(Server.UrlDecode(Request.QueryString["TiaoJian"]), TiaoJian); //条件
                }
                // The code is "HC-" followed by 18 digits: date, time and ten-thousandths of a
                // second.
                TextBox14.Text = "HC-" + System.DateTime.Now.ToString("yyyyMMddHHmmssffff"); //出库编码
                TextBox12.Text = "示例公司";
                TextBox1.Text = System.DateTime.Now.ToString(); //日期
                TextBox5.Text = System.DateTime.Now.ToString(); //提货日期
                // ToString on a missing session entry throws NullReferenceException, so the page
                // needs a logged-in session with "username" set.
                TextBox13.Text = Session["username"].ToString();//操作员
                // Holds "newss" for a new document and "edit" when editing. SaveProducts branches
                // on the same "edit" text in field 26 of each row.
                TextBox16.Text = "newss";
                // The drop-downs are bound before MyDataBind2 runs because it assigns
                // SelectedValue, which must match an item that already exists in each list.
                DropLoadSet2();  //绑定库房
                DropLoadSet3();  //绑定销售部
                DropLoadSet4();  //绑定付款方式
                DropLoadSet5();  //绑定单位
                DropLoadSet6();  //绑定价格信息
                DropLoadSet7();  //绑定经办人
                DropLoadSet8();  //绑定返回人员
                // Request["edit"] checks the query string, then form, cookies and server
                // variables, so the mode can come from any of them.
                if (Request["edit"] == "edit")
                {
                    TextBox16.Text = "edit";
                    pid.Text = Request["id"];
                    id = Request["id"];
                    // Loads the first page of stored detail rows. It also replaces TiaoJian with a
                    // filter on the document's code.
                    MyDataBind2(1);  //绑定数据
                    // Warehouse and department are locked in edit mode, so they stay at the values
                    // stored in the header.
                    DropDownList4.Enabled = false;  //禁用项目部
                    DropDownList2.Enabled = false;  //禁用库房
                }
                else
                {
                    // New documents show page one of the temporary rows, filtered by whatever
                    // condition SafeWhere returned.
                    MyDataBind(1);  //绑定明细
                }
                TextBox12.Enabled = false;  //不可编辑子公司
                TextBox14.Enabled = false; //出库单号不可编辑
                TextBox13.Enabled = false; //操作员不可编辑

            }
        }

        /// <summary>
        /// Shows up to 20 temporary rows ordered by id for page pidx, using the condition held in
        /// TiaoJian.
        /// </summary>
        public void MyDataBind(int pidx)   //绑定出库明细临时数据
        {
            List<Maticsoft.Model.ckbmxls> alllist = LSBC.GetPageList(20, pidx, "id", false, TiaoJian);
            GridView1.DataSource = alllist;
            GridView1.DataBind();
        }
        /// <summary>
        /// Copies every header field into the form and then shows up to 100 active detail rows for
        /// page pidx.
        /// </summary>
        public void MyDataBind2(int pidx)   //绑定出库明细数据
        {
            // int.Parse throws if the id parameter is missing or not numeric. The returned model
            // is used directly, without a null check.
            MC = BC.GetModel(int.Parse(Request.QueryString["id"]));
            TextBox1.Text = MC.kpdate.ToString();
            // Joined as "id,name", the same shape that GetCustomerAutoComplete puts in its value
            // and that SaveProducts splits on the comma.
            TextBox2.Text = MC.thdw + "," + MC.thdwmc;
            DropDownList2.SelectedValue = MC.thd;  //库房
            TextBox17.Text = MC.htcode;
            DropDownList4.SelectedValue = MC.xsd;  //销售对
            DropDownList12.SelectedValue = MC.jbr;  //经办人
            TextBox3.Text = MC.ycode;
            DropDownList5.SelectedValue = MC.bs;  //标识
            DropDownList6.SelectedValue = MC.kpzl;  //报价合同类型
            DropDownList7.SelectedValue = MC.fkfs;  //付款方式

            TextBox4.Text = MC.pcode;
            TextBox5.Text = MC.thcode.ToString();
            DropDownList8.SelectedValue = MC.qqbm;  //欠款部门
            DropDownList9.SelectedValue = MC.jhhsm;  //交货要求
            DropDownList14.SelectedValue = MC.fhry;//返回人员
            DropDownList10.SelectedValue = MC.jgbcode;  //单据
            TextBox7.Text = MC.yunscode;
            TextBox8.Text = MC.shouhr;
            DropDownList11.SelectedValue = MC.tihfs;  //运输方式
            TextBox9.Text = MC.shadd;
            TextBox10.Text = MC.xmname;  //工程名称
            DropDownList1.SelectedValue = MC.jiagsm;  //价格
            TextBox12.Text = MC.ssgs;
            TextBox13.Text = MC.caozr;
            TextBox14.Text = MC.ckcode;
            TextBox15.Text = MC.bz;  //备注
            TextBox18.Text = MC.yunsjskh;
            TextBox19.Text = MC.zbsdy;
            DropDownList13.SelectedValue = MC.cktype;  //出库类型

            // A header with shsign above zero sets displaystr to "none"; otherwise it is left as
            // it was.
            if (MC.shsign > 0)
            {
                displaystr = "none";
            }
            // The total labels show the totals stored on the header, not sums computed here.
            QuantityTotalLabel.Text = MC.shul.ToString();
            AmountTotalLabel.Text = MC.jine.ToString() ;
            UnitTotalLabel.Text = MC.sjdw.ToString();
            // The code goes through SqlText before it is quoted. Only rows with isdel=0 are
            // listed. Storing the filter in TiaoJian keeps it in ViewState for later postbacks.
            TiaoJian = "ckcode = '" + SqlText(MC.ckcode) + "' and isdel=0";
            List<Maticsoft.Model.CheckoutModel> alllist = MXBC.GetPageList(100, pidx, "id", true, TiaoJian);
            GridView1.DataSource = alllist;
            GridView1.DataBind();
        }
        /// <summary>
        /// Returns up to 100 records whose khid equals the given text, copied into a new list.
        /// </summary>
        public static List<Maticsoft.Model.INJ_NewsInfo> Gethtcode(string khid)  //绑定合同编码数据集
        {
            Maticsoft.BLL.INJ_NewsInfo bll = new Maticsoft.BLL.INJ_NewsInfo();
            List<Maticsoft.Model.INJ_NewsInfo> newalllist = new List<Maticsoft.Model.INJ_NewsInfo>();
            List<Maticsoft.Model.INJ_NewsInfo> alllist = bll.GetPageList(100, 1, "NewsID", true, "khid = '" + SqlText(khid) + "'");
            foreach (Maticsoft.Model.INJ_NewsInfo item in alllist)
            {
                newalllist.Add(item);
            }
            return newalllist;
        }
        /// <summary>
        /// The placeholder item is appended after DataBind, so it is always the last item.
        /// Selecting Count-1 shows it until MyDataBind2 picks a stored value.
        /// </summary>
        public void DropLoadSet2()  //绑定库房数据集
        {
            DropDownList2.DataTextField = "kfmc";
            DropDownList2.DataValueField = "id";
            DropDownList2.DataSource = GetKfList();//通过调用GetKfList方法绑定数据集
            DropDownList2.DataBind();
            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            DropDownList2.Items.Add(item);
            // With an empty data source the placeholder is still the only item, at index 0.
            DropDownList2.SelectedIndex = DropDownList2.Items.Count - 1;//显示的项始终为最后一项
        }
        /// <summary>
        /// Uses the same sales-department source as DropDownList8; both read the first 100 rows.
        /// </summary>
        public void DropLoadSet3()  //绑定销售部数据集
        {
            DropDownList4.DataTextField = "xsbm";
            DropDownList4.DataValueField = "id";
            DropDownList4.DataSource = GetSalesmanList();//通过调用GetSalesmanList方法绑定数据集
            DropDownList4.DataBind();
            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            DropDownList4.Items.Add(item);
            DropDownList4.SelectedIndex = DropDownList4.Items.Count - 1;//显示的项始终为最后一项
        }
        /// <summary>
        /// Adds no placeholder, so the last real payment method starts selected. With no data
        /// Count-1 is -1, which clears the selection.
        /// </summary>
        public void DropLoadSet4()  //绑定付款方式数据集
        {
            DropDownList7.DataTextField = "fkfsm";
            DropDownList7.DataValueField = "id";
            DropDownList7.DataSource = GetPaymentMethodList();//通过调用GetPaymentMethodList方法绑定数据集
            DropDownList7.DataBind();
            DropDownList7.SelectedIndex = DropDownList7.Items.Count - 1;//显示的项始终为最后一项
        }
        public void DropLoadSet5()  //绑定欠款单位数据集
        {
            DropDownList8.DataTextField = "xsbm";
            DropDownList8.DataValueField = "id";
            DropDownList8.DataSource = GetSalesmanList();//通过调用GetSalesmanList方法绑定数据集
            DropDownList8.DataBind();
            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            DropDownList8.Items.Add(item);
            DropDownList8.SelectedIndex = DropDownList8.Items.Count - 1;//显示的项始终为最后一项
        }
        /// <summary>
        /// Item values are rqbm codes, the same column that GetProductDetails matches its jgbcode
        /// argument against when it looks up prices.
        /// </summary>
        public void DropLoadSet6()  //绑定单据名称数据集
        {
            DropDownList10.DataTextField = "rqbmc";
            DropDownList10.DataValueField = "rqbm";
            DropDownList10.DataSource = GetPriceGroupList();//通过调用GetPriceGroupList方法绑定数据集
            DropDownList10.DataBind();
            ListItem item = new ListItem();
            item.Text = "请选择";
            item.Value = "";
            DropDownList10.Items.Add(item);
            DropDownList10.SelectedIndex = DropDownList10.Items.Count - 1;//显示的项始终为最后一项
        }
        /// <summary>
        /// userName is both the text and the value, so MyDataBind2 matches the stored jbr by name.
        /// </summary>
        public void DropLoadSet7()  //绑定经办人数据集
        {
            DropDownList12.DataTextField = "userName";
            DropDownList12.DataValueField = "userName";
            DropDownList12.DataSource = Getuser();//通过调用Getuser方法绑定数据集
            DropDownList12.DataBind();
            DropDownList12.SelectedIndex = DropDownList12.Items.Count - 1;//显示的项始终为最后一项
        }
        /// <summary>
        /// Same binding as DropLoadSet7 for a second list; MyDataBind2 later selects the stored
        /// fhry name in it.
        /// </summary>
        public void DropLoadSet8()  //绑定返回人员数据集
        {
            DropDownList14.DataTextField = "userName";
            DropDownList14.DataValueField = "userName";
            DropDownList14.DataSource = Getuser();//通过调用Getuser方法绑定数据集
            DropDownList14.DataBind();
            DropDownList14.SelectedIndex = DropDownList14.Items.Count - 1;//显示的项始终为最后一项
        }

        /// <summary>
        /// Each Get helper reads only page 1 of size 100 from its service and copies it into a new
        /// list. Anything past the first 100 rows is never shown.
        /// </summary>
        public static List<Maticsoft.Model.SalesDept> GetSalesmanList()     //绑定销售对数据集
        {
            Maticsoft.BLL.SalesDeptService bll = new Maticsoft.BLL.SalesDeptService();
            List<Maticsoft.Model.SalesDept> newalllist = new List<Maticsoft.Model.SalesDept>();
            List<Maticsoft.Model.SalesDept> alllist = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.SalesDept item in alllist)
            {
                newalllist.Add(item);
            }
            return newalllist;
        }

        public static List<Maticsoft.Model.Customer> GetCustomers()     //绑定客户数据集
        {
            Maticsoft.BLL.CustomerService bll = new Maticsoft.BLL.CustomerService();
            List<Maticsoft.Model.Customer> newalllist = new List<Maticsoft.Model.Customer>();
            List<Maticsoft.Model.Customer> alllist = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.Customer item in alllist)
            {
                newalllist.Add(item);
            }
            return newalllist;
        }

        /// <summary>
        /// Warehouse rows for DropDownList2, where kfmc is the text and id the value.
        /// </summary>
        public static List<Maticsoft.Model.Warehouse> GetKfList()     //绑定库房数据集
        {
            Maticsoft.BLL.WarehouseService bll = new Maticsoft.BLL.WarehouseService();
            List<Maticsoft.Model.Warehouse> newalllist = new List<Maticsoft.Model.Warehouse>();
            List<Maticsoft.Model.Warehouse> alllist = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.Warehouse item in alllist)
            {
                newalllist.Add(item);
            }
            return newalllist;
        }

        public static List<Maticsoft.Model.PaymentMethod> GetPaymentMethodList()     //绑定付款方式数据集
        {
            Maticsoft.BLL.PaymentMethodService bll = new Maticsoft.BLL.PaymentMethodService();
            List<Maticsoft.Model.PaymentMethod> newalllist = new List<Maticsoft.Model.PaymentMethod>();
            List<Maticsoft.Model.PaymentMethod> alllist = bll.GetPageList(100, 1, "id", true, "");
            foreach (Maticsoft.Model.PaymentMethod item in alllist)
            {
                newalllist.Add(item);
            }
            return newalllist;
        }
        public static List<Maticsoft.Model.PriceBookCode> GetPriceGroupList()     //绑定价格表数据集
        {
            Maticsoft.BLL.PriceBookCodeService bll = new Maticsoft.BLL.PriceBookCodeService();
            List<Maticsoft.Model.PriceBookCode> newalllist = new List<Maticsoft.Model.PriceBookCode>();
            List<Maticsoft.Model.PriceBookCode> alllist = bll.GetPageList(100, 1, "id", false, "");
            foreach (Maticsoft.Model.PriceBookCode item in alllist)
            {
                newalllist.Add(item);
            }
            return newalllist;
        }
        /// <summary>
        /// User rows ordered by userId, feeding both the handler and return-person lists.
        /// </summary>
        public static List<Maticsoft.Model.Users> Getuser()     //绑定用户数据集
        {
            Maticsoft.BLL.Users bll = new Maticsoft.BLL.Users();
            List<Maticsoft.Model.Users> newalllist = new List<Maticsoft.Model.Users>();
            List<Maticsoft.Model.Users> alllist = bll.GetPageList(100, 1, "userId", true, "");
            foreach (Maticsoft.Model.Users item in alllist)
            {
                newalllist.Add(item);
            }
            return newalllist;
        }
        /// <summary>
        /// Adds row highlighting on hover, but only to data rows; header and footer rows get no
        /// handlers.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                //如果当前数据行为数据行，添加两个onmouse事件，达到鼠标移动到行变色与移开变色效果
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // Saves the row's current background in a page-level script variable c before
                    // highlighting. onmouseout restores it from c, which holds whatever the most
                    // recently hovered row had.
                    e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#D0EEFF'");
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                }
            }
        }

        #endregion
        #region 智能搜索
        /// <summary>
        /// 客户智能搜索
        /// </summary>
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<AutoCompleteItem> GetCustomerAutoComplete(string prefix)
        {
            // Only single quotes are escaped, so % and _ typed by the user still act as LIKE
            // wildcards.
            prefix = SqlText(prefix);
            List<AutoCompleteItem> customers = new List<AutoCompleteItem>();
            // Matches the prefix anywhere inside khjc or khpy. The very large page size returns
            // every match in one page.
            List<Maticsoft.Model.Customer> alllist = new Maticsoft.BLL.CustomerService().GetPageList(500000, 1, "ID", false, "khjc like '%" + prefix + "%' or khpy like '%" + prefix + "%'");
            foreach (Maticsoft.Model.Customer item in alllist)
            {
                // value carries "id,name"; for example id 12 with short name ABC gives "12,ABC".
                // This is the text later split into thdw and thdwmc.
                customers.Add(new AutoCompleteItem
                {
                    id = item.id,
                    label = item.khjc.ToString(),
                    value = item.id.ToString()+","+item.khjc.ToString()
                });
            }
            return customers;
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<AutoCompleteItem> GetContractAutoComplete(int productId)
        {
            List<AutoCompleteItem> contracts = new List<AutoCompleteItem>();
            // The integer argument is compared with khid, and only records with issh = 3 are
            // offered. Being an int, it adds nothing but digits to the condition.
            List<Maticsoft.Model.INJ_NewsInfo> alllist = new Maticsoft.BLL.INJ_NewsInfo().GetPageList(500000, 1, "NewsID", false, "issh = 3 and khid = " + productId + "");
            foreach (Maticsoft.Model.INJ_NewsInfo item in alllist)
            {
                // The contract number serves as both the shown label and the inserted value.
                contracts.Add(new AutoCompleteItem
                {
                    id = item.NewsID,
                    label = item.htbh.ToString(),
                    value = item.htbh.ToString()
                });
            }
            return contracts;
        }
        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static List<AutoCompleteItem> GetProducts(string prefix, string cklx) //产品实现智能搜索
        {
            prefix = SqlText(prefix);
            List<AutoCompleteItem> products = new List<AutoCompleteItem>();
            // cklx "0" or "2" searches inventory rows, which carry remaining stock. Any other
            // value searches the product master. The returned id therefore means a different table
            // per branch, so GetProductDetails must receive the same cklx.
            if (cklx == "0" || cklx == "2")
            {
                List<Maticsoft.Model.Inventory> kcblist = new Maticsoft.BLL.InventoryBll().GetPageList(500000, 1, "ID", false, "pmmc like '%" + prefix + "%' or pinji like '%" + prefix + "%' or guige like '%" + prefix + "%' or caizhi like '%" + prefix + "%'");
                foreach (Maticsoft.Model.Inventory item in kcblist)
                {
                    // The label shows name, material, size and the remaining quantity and weight,
                    // while value is just the product name.
                    products.Add(new AutoCompleteItem
                    {
                        id = item.id,
                        label = "名称：" + item.pmmc.ToString() + "丨材质：" + item.caizhi.ToString() + "丨规格：" + item.guige.ToString() + "丨剩余数量" + item.shul.ToString() + "丨剩余吨位" + item.sjzl.ToString()
                    ,
                        value = item.pmmc.ToString()
                    });
                }
            }
            else
            {
                // The product master is searched by name, pymc, size or material. Its label has no
                // stock figures because these rows carry none.
                List<Maticsoft.Model.Product> pmlist = new Maticsoft.BLL.ProductService().GetPageList(500000, 1, "ID", false, "pmmc like '%" + prefix + "%' or pymc like '%" + prefix + "%' or guige like '%" + prefix + "%' or caizhi like '%" + prefix + "%'");
                foreach (Maticsoft.Model.Product item in pmlist)
                {
                    products.Add(new AutoCompleteItem
                    {
                        id = item.id,
                        label = "名称：" + item.pmmc.ToString() + "丨材质：" + item.caizhi.ToString() + "丨规格：" + item.guige.ToString()
                    ,
                        value = item.pmmc.ToString()
                    });
                }
            }

            return products;
        }
        #endregion

        #region 添加产品到datagrid
        /// <summary>

        /// 添加某个产品到DataGrid的ProductList表中

        /// </summary>

        /// <param name="productId">产品ID</param>

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public static ProductDetails GetProductDetails(int productId, string htcode, string jgbcode, string jgsm, string cklx) //根据产品ID绑定选择的产品
        {
            // Both codes are escaped once here and then quoted directly into the lookup conditions
            // below.
            htcode = SqlText(htcode);
            jgbcode = SqlText(jgbcode);
            Maticsoft.Model.Inventory kcb = new Maticsoft.Model.Inventory();
            Maticsoft.BLL.InventoryBll bll = new Maticsoft.BLL.InventoryBll();

            Maticsoft.Model.ContractAttachment htfj = new Maticsoft.Model.ContractAttachment();
            Maticsoft.BLL.ContractAttachment bllhtfj = new Maticsoft.BLL.ContractAttachment();

            Maticsoft.Model.PriceBook jgb = new Maticsoft.Model.PriceBook();
            Maticsoft.BLL.PriceBookService jgbbll = new Maticsoft.BLL.PriceBookService();

            Maticsoft.Model.Product pm = new Maticsoft.Model.Product();
            Maticsoft.BLL.ProductService pmbll = new Maticsoft.BLL.ProductService();

            // The price stays 0 when neither the price book nor the contract attachment has a
            // matching row.
            double danj = 0;
            if (cklx == "0" || cklx == "2")  //GetProducts 对 0 和 2 都返回库存 id
            {
                // productId is read as an inventory id here, matching the ids GetProducts returns
                // for these cklx values.
                kcb = bll.GetModel(productId);
                // Takes one price-book row matching the rqbm code plus the item's name, size and
                // material.
                List<Maticsoft.Model.PriceBook> jgblist = new Maticsoft.BLL.PriceBookService().GetPageList(1, 1, "ID", false, "rqbm='" + jgbcode + "'" + " and  mc='" + SqlText(kcb.pmmc) + "' and guige='" + SqlText(kcb.guige) + "' and caizhi ='" + SqlText(kcb.caizhi) + "'");
                if (jgblist.Count > 0)
                {
                    // The exact text "网价" picks wj; any other jgsm text picks jsj. For example, wj
                    // 4200 and jsj 4100 give 4200 for "网价" and 4100 otherwise.
                    if (jgsm == "网价")
                    {
                        danj = jgblist[0].wj;
                    }
                    else
                    {
                        danj = jgblist[0].jsj;
                    }
                }
                // A contract attachment row matching the contract number and the same three
                // attributes can override the price-book figure.
                List<Maticsoft.Model.ContractAttachment> htjlist = new Maticsoft.BLL.ContractAttachment().GetPageList(1, 1, "ID", false, "htbh='" + htcode + "'" + " and  ggmc='" + SqlText(kcb.pmmc) + "' and ggxh='" + SqlText(kcb.guige) + "' and cz ='" + SqlText(kcb.caizhi) + "'");
                if (htjlist.Count > 0)
                {
                    // The contract price wins only when it is non-zero. With dj "3980" the price
                    // becomes 3980; with "0" it keeps the price-book value, such as 4200.
                    if (Convert.ToDouble(htjlist[0].dj) != 0)
                    {
                        danj = double.Parse(htjlist[0].dj);
                    }
                }
                // The remaining quantity and weight come from the inventory row. ActualWeight
                // starts equal to the remaining weight.
                return new ProductDetails
                {
                    ProductID = kcb.id
                    ,
                    ProductName = kcb.pmmc
                    ,
                    ProductCode = kcb.pmbm
                    ,
                    chandi = kcb.chandi
                    ,
                    guige = kcb.guige
                    ,
                    caizhi = kcb.caizhi
                    ,
                    pinjism = kcb.pinji
                    ,
                    Unit = kcb.danw
                    ,
                    meijshul = kcb.meijshul
                    ,
                    yzhongl = Convert.ToDouble(DbHelperMySQL.GetSingle("select meijianzhongl from pmwh where pmbm=@pmbm limit 1", new MySqlConnector.MySqlParameter("@pmbm", kcb.pmbm)) ?? 0)  //库存行对应品名的每件重量
                    ,
                    syshul = kcb.shul
                    ,
                    syzhongl = kcb.sjzl
                    ,
                    UnitPrice = danj
                    ,
                    ActualWeight = double.Parse(kcb.sjzl.ToString())
                };
            }
            else
            {
                // Here productId is a product-master id. The price lookup repeats the same
                // two-step rule as the inventory branch.
                pm = pmbll.GetModel(productId);
                List<Maticsoft.Model.PriceBook> jgblist2 = new Maticsoft.BLL.PriceBookService().GetPageList(1, 1, "ID", false, "rqbm='" + jgbcode + "'" + " and  mc='" + SqlText(pm.pmmc) + "' and guige='" + SqlText(pm.guige) + "' and caizhi ='" + SqlText(pm.caizhi) + "'");
                if (jgblist2.Count > 0)
                {
                    if (jgsm == "网价")
                    {
                        danj = jgblist2[0].wj;
                    }
                    else
                    {
                        danj = jgblist2[0].jsj;
                    }
                }
                List<Maticsoft.Model.ContractAttachment> htjlist2 = new Maticsoft.BLL.ContractAttachment().GetPageList(1, 1, "ID", false, "htbh='" + htcode + "'" + " and  ggmc='" + SqlText(pm.pmmc) + "' and ggxh='" + SqlText(pm.guige) + "' and cz ='" + SqlText(pm.caizhi) + "'");
                if (htjlist2.Count > 0)
                {
                    if (Convert.ToDouble(htjlist2[0].dj) != 0)
                    {
                        danj = double.Parse(htjlist2[0].dj);
                    }
                }
                // The product master has no stock, so the remaining quantity, remaining weight and
                // ActualWeight are all returned as 0.
                return new ProductDetails
                {
                    ProductID = pm.id
                    ,
                    ProductName = pm.pmmc
                    ,
                    ProductCode = pm.pmbm
                    ,
                    chandi = pm.chandi
                    ,
                    guige = pm.guige
                    ,
                    caizhi = pm.caizhi
                    ,
                    pinjism = pm.pinjism
                    ,
                    Unit = pm.danwei
                    ,
                    meijshul = pm.meijianshul
                    ,
                    yzhongl = pm.meijianzhongl
                    ,
                    syshul = 0
                    ,
                    syzhongl = 0
                    ,
                    UnitPrice = danj
                    ,
                    ActualWeight = 0
                };
            }

        }

        [WebMethod]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]

        public static SaveResult SaveProducts(List<ProductData> products)   //保存数据
        {
            // The result starts as a failure and is switched to success only after the loop and
            // the final lookup finish.
            SaveResult result = new SaveResult { Success = false, Message = "保存失败" };
            string ckcode = "";
            // These locals share names with the instance fields but are separate objects. One
            // instance of each is reused for every row in the loop.
            Maticsoft.Model.ckb MC = new Maticsoft.Model.ckb();
            Maticsoft.Model.CheckoutModel MXMC = new Maticsoft.Model.CheckoutModel();
            Maticsoft.Model.Inventory kcbMC = new Maticsoft.Model.Inventory();

            Maticsoft.BLL.ckb BC = new Maticsoft.BLL.ckb();
            Maticsoft.BLL.CheckoutBll MXBC = new Maticsoft.BLL.CheckoutBll();
            Maticsoft.BLL.InventoryBll kcbBC = new Maticsoft.BLL.InventoryBll();
            try
            {
                // Complete is called only at the end. Any exception, such as a parse error or a
                // missing RawRow field, skips it and is caught below, and the scope is disposed
                // without completing.
                using (var scope = new System.Transactions.TransactionScope())  //表头、明细、库存一起保存，一行失败全部回滚
                {
                // ii is the position in the list. Element 0 is skipped, and element 1 also writes
                // the header.
                int ii = 0;
                foreach (ProductData item in products)
                {
                    // The first element of products is never processed, so a list with fewer than
                    // two elements writes nothing yet still reports success.
                    if (ii > 0)
                    {
                        // RawRow is an '@'-separated row of at least 34 fields. 0 is the document
                        // date, 1 is "id,name", 2 the warehouse, 22 the company, 24 the document
                        // code, 26 the mode, 27 the header id, 28 the outbound type, and 29, 30
                        // and 31 the weight, amount and quantity totals.
                        string[] str = item.RawRow.Split('@');
                        ckcode = str[24];


                        // In edit mode the code is taken from the stored header, so detail rows
                        // attach to the saved document even if field 24 differs.
                        if (str[26] == "edit")
                        {
                            MC = BC.GetModel(int.Parse(str[27]));
                            ckcode = MC.ckcode;
                        }
                        // The header is written once, while handling the first processed element.
                        if (ii == 1)
                        {
                            // Edit mode reloads the header and overwrites every field. The totals
                            // taken from fields 31, 29 and 30 are replaced later by sums
                            // recomputed from the detail rows.
                            if (str[26] == "edit")
                            {
                                // Field 1 must contain a comma. Without one, thdw[1] throws and
                                // the whole save fails; a name containing commas keeps only its
                                // first part.
                                string[] thdw = str[1].Split(',');
                                MC = BC.GetModel(int.Parse(str[27]));
                                MC.kpdate = Convert.ToDateTime(str[0]);  //开票日期
                                MC.thdw = thdw[0];  //提货单位
                                MC.thdwmc = thdw[1];  //提货单位
                                MC.thd = str[2];  //库房
                                MC.htcode = str[3];  //合同编码
                                MC.xsd = str[4];  //销售对  
                                MC.jbr = str[5];  //经办人
                                MC.ycode = str[6];  //项目经理编码
                                MC.bs = str[7];   //标识
                                MC.kpzl = str[8];  //报价合同类型
                                MC.fkfs = str[9];  //付款方式
                                MC.pcode = str[10];  //过磅单号
                                MC.thcode = Convert.ToDateTime(str[11]);  //提货日期
                                MC.qqbm = str[12];  //欠款部门
                                MC.jhhsm = str[13];  //交货要求
                                MC.shul = double.Parse(str[31]);  //总数量
                                MC.sjdw = double.Parse(str[29]);  //实际吨位
                                MC.jine = double.Parse(str[30]);  //出库总价
                                MC.fhry = str[14];  //返回人员
                                MC.jgbcode = str[15];  //单据
                                MC.yunscode = str[16];  //运输方式
                                MC.shouhr = str[17];  //收货人
                                MC.tihfs = str[18];  //运输方式
                                MC.shadd = str[19];  //送货地点
                                MC.xmname = str[20];  //工程名称
                                MC.jiagsm = str[21];  //价格
                                MC.ssgs = str[22];  //子公司
                                MC.caozr = str[23];  //操作员
                                MC.ckcode = str[24];  //出库编码
                                MC.bz = str[25];  //备注
                                MC.yunsjskh = str[32];  //客户名称
                                MC.zbsdy = str[33];  //活动单预
                                MC.cktype = str[28];  //出库类型
                                BC.Update(MC);
                            }
                            else
                            {
                                // A new header starts unapproved (shsign 0, empty shr) and not
                                // deleted. Its code comes from field 24 of this row.
                                string[] thdw = str[1].Split(',');
                                MC.kpdate = Convert.ToDateTime(str[0]);  //开票日期
                                MC.thdw = thdw[0];  //提货单位
                                MC.thdwmc = thdw[1];  //提货单位
                                MC.thd = str[2];  //库房
                                MC.htcode = str[3];  //合同编码
                                MC.xsd = str[4];  //销售对  
                                MC.jbr = str[5];  //经办人
                                MC.ycode = str[6];  //项目经理编码
                                MC.bs = str[7];   //标识
                                MC.kpzl = str[8];  //报价合同类型
                                MC.fkfs = str[9];  //付款方式
                                MC.pcode = str[10];  //过磅单号
                                MC.shul = double.Parse(str[31]);  //总数量
                                MC.sjdw = double.Parse(str[29]);  //实际吨位
                                MC.jine = double.Parse(str[30]);  //出库总价
                                MC.thcode = Convert.ToDateTime(str[11]);  //提货日期
                                MC.qqbm = str[12];  //欠款部门
                                MC.jhhsm = str[13];  //交货要求
                                MC.fhry = str[14];  //返回人员
                                MC.jgbcode = str[15];  //单据
                                MC.yunscode = str[16];  //运输方式
                                MC.shouhr = str[17];  //收货人
                                MC.tihfs = str[18];  //运输方式
                                MC.shadd = str[19];  //送货地点
                                MC.xmname = str[20];  //工程名称
                                MC.jiagsm = str[21];  //价格
                                MC.ssgs = str[22];  //子公司
                                MC.caozr = str[23];  //操作员
                                MC.ckcode = ckcode;  //出库编码
                                MC.bz = str[25];  //备注
                                MC.cktype = str[28];  //出库类型
                                MC.yunsjskh = str[32];  //客户名称
                                MC.zbsdy = str[33];  //活动单预
                                MC.shr = ""; //审核人
                                MC.shsign = 0;  //审核标识符
                                MC.isdel = 0;
                                BC.Add(MC);
                            }
                        }
                        // Edit mode handles each row as an update or an insert, then recomputes
                        // the header totals.
                        if (str[26] == "edit")
                        {
                            double shul = 0;
                            double sjdw = 0;
                            double jine = 0;
                            // A non-empty RecordId names an existing detail row. It is updated
                            // whatever isdel says, so a row flagged "1" stays in the table but
                            // drops out of every isdel=0 sum.
                            if (!string.IsNullOrEmpty(item.RecordId))
                            {
                                string[] thdw = str[1].Split(',');
                                MXMC = MXBC.GetModel(int.Parse(item.RecordId));
                                MXMC.fkfs = str[9];  //付款方式
                                MXMC.thdw = thdw[0];  //提货单位
                                MXMC.thdwmc = thdw[1];  //提货单位
                                MXMC.thd = str[2];  //库房
                                MXMC.htcode = str[3];  //合同编码
                                MXMC.ssgs = str[22];  //子公司
                                MXMC.xsd = str[4];  //销售对
                                MXMC.tihfs = str[18];  //运输方式
                                MXMC.bs = str[7];  //标识
                                MXMC.jbr = str[5];  //经办人
                                MXMC.ycode = str[6];  //项目经理编码
                                MXMC.caozr = str[23];  //操作员
                                MXMC.qqbm = str[12];  //欠款部门
                                MXMC.jgbcode = str[15];  //价格编码

                                MXMC.jiagsm = str[21];  //价格
                                MXMC.xmname = str[20];  //工程名称
                                MXMC.jhhsm = str[13];  //交货要求
                                MXMC.fhry = str[14];  //返回人员

                                MXMC.shouhr = str[17];  //收货人
                                MXMC.shadd = str[19];  //送货地点
                                MXMC.kpcd = item.InvoiceCode;
                                MXMC.danw = item.Unit;
                                // double.Parse uses the server's current culture and throws on
                                // empty text, which aborts the whole save.
                                MXMC.shul = double.Parse(item.Quantity);
                                MXMC.sjdw = double.Parse(item.SalesUnitWeight);
                                MXMC.xsdw = double.Parse(item.SalesUnitWeight);
                                MXMC.tzjj = double.Parse(item.AdjustmentFee);
                                MXMC.yfjj = double.Parse(item.AdvanceFee);
                                MXMC.dfjj = double.Parse(item.BalanceFee);
                                MXMC.yhtj = double.Parse(item.ContractDiscount);
                                MXMC.qtjg = double.Parse(item.OtherPrice);
                                MXMC.dxsdj = double.Parse(item.SmallUnitPrice);
                                MXMC.hjje = double.Parse(item.TotalAmount);
                                MXMC.isdel = int.Parse(item.isdel);
                                MXBC.Update(MXMC);
                                //判断表里是否已经存在库存信息，如果存在则修改库存表信息，如果不存在，则添加库存信息
                                if (kcbBC.GetCount("pmbm = '" + SqlText(item.ProductCode) + "' and kfmc = '" + SqlText(str[2]) + "' and ssgs='" + SqlText(str[22]) + "'") > 0)
                                {
                                    // Only the first matching inventory row is read and later
                                    // updated.
                                    List<Maticsoft.Model.Inventory> alllist1 = new Maticsoft.BLL.InventoryBll().GetPageList(1, 1, "ID", false, "ssgs = '" + SqlText(str[22]) + "' and pmbm = '" + SqlText(item.ProductCode) + "' and kfmc = '" + SqlText(str[2]) + "'");
                                    // Sums received quantity and weight from jhbmx for the same
                                    // product, warehouse and company, counting only rows not
                                    // marked deleted.
                                    DataSet ds2 = CNVP.Framework.Helper.DbHelper.ExecuteDataSet("select sum(zhongl) as shul,sum(shishou) as sjzl from jhbmx where ssgs = '" + SqlText(str[22]) + "' and pmbm = '" + SqlText(item.ProductCode) + "' and kfmc = '" + SqlText(str[2]) + "' and isdel=0");
                                    // Sums outbound quantity and weight from ckbmx, where the
                                    // warehouse column is thd. The detail row saved just above is
                                    // already included in these sums.
                                    DataSet ds1 = CNVP.Framework.Helper.DbHelper.ExecuteDataSet("select sum(shul) as shul,sum(xsdw) as sjzl from ckbmx where ssgs = '" + SqlText(str[22]) + "' and pmbm = '" + SqlText(item.ProductCode) + "' and thd = '" + SqlText(str[2]) + "'  and isdel=0");
                                    double jhshul = 0;
                                    double jhsjzl = 0;
                                    // SUM over no rows yields NULL, whose ToString is empty, so
                                    // that case counts as 0 instead of failing in double.Parse.
                                    if (!string.IsNullOrEmpty(ds2.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        jhshul = double.Parse(ds2.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        jhshul = 0;
                                    }
                                    if (!string.IsNullOrEmpty(ds2.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        jhsjzl = double.Parse(ds2.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        jhsjzl = 0;
                                    }
                                    double cksshul = 0;
                                    double cksjzl = 0;
                                    if (!string.IsNullOrEmpty(ds1.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        cksshul = double.Parse(ds1.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        cksshul = 0;
                                    }
                                    if (!string.IsNullOrEmpty(ds1.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        cksjzl = double.Parse(ds1.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        cksjzl = 0;
                                    }
                                    // The stock balance is received minus shipped. For example,
                                    // 100 pieces and 5.0 received against 30 and 1.5 shipped
                                    // leaves 70 and 3.5.
                                    double kcsshul = jhshul - cksshul;
                                    double kcsjzl = jhsjzl - cksjzl;
                                    if (alllist1.Count > 0)
                                    {
                                        kcbMC = kcbBC.GetModel(alllist1[0].id);
                                        kcbMC.shul = kcsshul;
                                        kcbMC.sjzl = kcsjzl;
                                        kcbBC.Update(kcbMC);
                                    }
                                }
                                else   //不存在则添加库存表信息
                                {
                                    // With no inventory row yet, a new one is created holding this
                                    // row's quantity and weight as negatives; for example 5 pieces
                                    // weighing 0.8 become -5 and -0.8.
                                    List<Maticsoft.Model.Product> alllist2 = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SqlText(item.ProductCode) + "'");
                                    string pymc = "";
                                    if (alllist2.Count > 0)
                                    {
                                        // pinji on the new inventory row is filled from the
                                        // product master's pymc, or left empty when the product
                                        // code is not found.
                                        pymc = alllist2[0].pymc;
                                    }
                                    kcbMC.ssgs = str[22];  //子公司
                                    kcbMC.pmbm = item.ProductCode;
                                    kcbMC.pmmc = item.ProductName;
                                    kcbMC.kfmc = str[2];
                                    kcbMC.ganghao = "";
                                    kcbMC.luhao = "";
                                    kcbMC.guige = item.guige;
                                    kcbMC.caizhi = item.caizhi;
                                    kcbMC.pinji = pymc;
                                    kcbMC.chandi = item.chandi;
                                    kcbMC.danw = item.Unit;
                                    kcbMC.meijshul = 0;
                                    kcbMC.shul = -double.Parse(item.Quantity);
                                    kcbMC.sjzl = -double.Parse(item.SalesUnitWeight);
                                    kcbMC.yzhongl = 0;
                                    kcbBC.Add(kcbMC);
                                }
                            }
                            else
                            {
                                // An empty RecordId means a row added while editing. It is
                                // inserted under the stored document code with the same fields as
                                // in a new document.
                                string[] thdw = str[1].Split(',');
                                MXMC.ckcode = ckcode;  //出库编码
                                MXMC.ddid = 0;
                                MXMC.fkfs = str[9];  //付款方式
                                MXMC.thdw = thdw[0];  //提货单位
                                MXMC.thdwmc = thdw[1];  //提货单位
                                MXMC.thd = str[2];
                                MXMC.htcode = str[3];  //合同编码
                                MXMC.ssgs = str[22];  //子公司
                                MXMC.xsd = str[4];
                                MXMC.tihfs = str[18];  //运输方式
                                MXMC.ddcode = "";
                                MXMC.fhcode = "";
                                // Every date on the row except thhdate is set from field 0;
                                // thhdate takes field 11.
                                MXMC.ckdate = Convert.ToDateTime(str[0]);
                                MXMC.dddate = Convert.ToDateTime(str[0]);
                                MXMC.fhdate = Convert.ToDateTime(str[0]);
                                MXMC.fcdate = Convert.ToDateTime(str[0]);
                                MXMC.zcdate = Convert.ToDateTime(str[0]);
                                MXMC.thhdate = Convert.ToDateTime(str[11]);
                                MXMC.bs = str[7];  //标识
                                MXMC.jbr = str[5];  //经办人
                                MXMC.ycode = str[6];  //项目经理编码
                                MXMC.caozr = str[23];  //操作员
                                MXMC.qqbm = str[12];  //欠款部门
                                MXMC.jgbcode = str[15];  //价格编码
                                MXMC.jiagsm = str[21];  //价格
                                MXMC.xmname = str[20];  //工程名称
                                MXMC.jhhsm = str[13];  //交货要求
                                MXMC.fhry = str[14];  //返回人员
                                MXMC.shouhr = str[17];  //收货人
                                MXMC.shadd = str[19];  //送货地点

                                MXMC.pmbm = item.ProductCode;
                                MXMC.pmmc = item.ProductName;
                                MXMC.guige = item.guige;
                                MXMC.caizhi = item.caizhi;
                                MXMC.pinji = item.pinji;
                                MXMC.kpcd = item.InvoiceCode;
                                MXMC.chandi = item.chandi;
                                MXMC.jslx = "";
                                MXMC.danw = item.Unit;
                                MXMC.yzhongl = double.Parse(item.yzhongl);
                                MXMC.shul = double.Parse(item.Quantity);
                                MXMC.sjdw = double.Parse(item.SalesUnitWeight);
                                MXMC.xsdw = double.Parse(item.SalesUnitWeight);
                                MXMC.tzjj = double.Parse(item.AdjustmentFee);
                                MXMC.yfjj = double.Parse(item.AdvanceFee);
                                MXMC.dfjj = double.Parse(item.BalanceFee);
                                MXMC.yhtj = double.Parse(item.ContractDiscount);
                                MXMC.qtjg = double.Parse(item.OtherPrice);
                                MXMC.dxsdj = double.Parse(item.SmallUnitPrice);
                                MXMC.hjje = double.Parse(item.TotalAmount);
                                MXMC.checode = "";
                                MXMC.siji = "";
                                MXMC.cyr = "";
                                MXMC.tel = "";
                                MXMC.yfdj = 0;
                                MXMC.yfje = 0;
                                MXMC.cktype = str[28];  //出库类型
                                MXMC.thzt = 0;
                                MXMC.luhao = "";
                                MXMC.shunxh = "";
                                // Only isdel "0" inserts the row and touches inventory. Any other
                                // value skips the row entirely.
                                string isdel = item.isdel;
                                if (isdel == "0")
                                {
                                    MXMC.isdel = 0;
                                    MXBC.Add(MXMC);
                                    //判断表里是否已经存在库存信息，如果存在则修改库存表信息，如果不存在，则添加库存信息
                                    if (kcbBC.GetCount("pmbm = '" + SqlText(item.ProductCode) + "' and kfmc = '" + SqlText(str[2]) + "' and ssgs='" + SqlText(str[22]) + "'") > 0)
                                    {
                                        List<Maticsoft.Model.Inventory> alllist1 = new Maticsoft.BLL.InventoryBll().GetPageList(1, 1, "ID", false, "ssgs = '" + SqlText(str[22]) + "' and pmbm = '" + SqlText(item.ProductCode) + "' and kfmc = '" + SqlText(str[2]) + "'");

                                        DataSet ds2 = CNVP.Framework.Helper.DbHelper.ExecuteDataSet("select sum(zhongl) as shul,sum(shishou) as sjzl from jhbmx where ssgs = '" + SqlText(str[22]) + "' and pmbm = '" + SqlText(item.ProductCode) + "' and kfmc = '" + SqlText(str[2]) + "' and isdel=0");
                                        DataSet ds1 = CNVP.Framework.Helper.DbHelper.ExecuteDataSet("select sum(shul) as shul,sum(xsdw) as sjzl from ckbmx where ssgs = '" + SqlText(str[22]) + "' and pmbm = '" + SqlText(item.ProductCode) + "' and thd = '" + SqlText(str[2]) + "'  and isdel=0");
                                        double jhshul = 0;
                                        double jhsjzl = 0;
                                        if (!string.IsNullOrEmpty(ds2.Tables[0].Rows[0]["shul"].ToString()))
                                        {
                                            jhshul = double.Parse(ds2.Tables[0].Rows[0]["shul"].ToString());
                                        }
                                        else
                                        {
                                            jhshul = 0;
                                        }
                                        if (!string.IsNullOrEmpty(ds2.Tables[0].Rows[0]["sjzl"].ToString()))
                                        {
                                            jhsjzl = double.Parse(ds2.Tables[0].Rows[0]["sjzl"].ToString());
                                        }
                                        else
                                        {
                                            jhsjzl = 0;
                                        }
                                        double cksshul = 0;
                                        double cksjzl = 0;
                                        if (!string.IsNullOrEmpty(ds1.Tables[0].Rows[0]["shul"].ToString()))
                                        {
                                            cksshul = double.Parse(ds1.Tables[0].Rows[0]["shul"].ToString());
                                        }
                                        else
                                        {
                                            cksshul = 0;
                                        }
                                        if (!string.IsNullOrEmpty(ds1.Tables[0].Rows[0]["sjzl"].ToString()))
                                        {
                                            cksjzl = double.Parse(ds1.Tables[0].Rows[0]["sjzl"].ToString());
                                        }
                                        else
                                        {
                                            cksjzl = 0;
                                        }
                                        double kcsshul = jhshul - cksshul;
                                        double kcsjzl = jhsjzl - cksjzl;
                                        if (alllist1.Count > 0)
                                        {
                                            kcbMC = kcbBC.GetModel(alllist1[0].id);
                                            kcbMC.shul = kcsshul;
                                            kcbMC.sjzl = kcsjzl;
                                            kcbBC.Update(kcbMC);
                                        }
                                    }
                                    else   //不存在则添加库存表信息
                                    {
                                        List<Maticsoft.Model.Product> alllist2 = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SqlText(item.ProductCode) + "'");
                                        string pymc = "";
                                        if (alllist2.Count > 0)
                                        {
                                            pymc = alllist2[0].pymc;
                                        }
                                        kcbMC.ssgs = str[22];  //子公司
                                        kcbMC.pmbm = item.ProductCode;
                                        kcbMC.pmmc = item.ProductName;
                                        kcbMC.kfmc = str[2];
                                        kcbMC.ganghao = "";
                                        kcbMC.luhao = "";
                                        kcbMC.guige = item.guige;
                                        kcbMC.caizhi = item.caizhi;
                                        kcbMC.pinji = pymc;
                                        kcbMC.chandi = item.chandi;
                                        kcbMC.danw = item.Unit;
                                        kcbMC.meijshul = 0;
                                        kcbMC.shul = -double.Parse(item.Quantity);
                                        kcbMC.sjzl = -double.Parse(item.SalesUnitWeight);
                                        kcbMC.yzhongl = 0;
                                        kcbBC.Add(kcbMC);
                                    }
                                }
                            }
                            // Totals are rebuilt from up to 1000 active detail rows of the
                            // document. For example, rows of 10, 1.2, 5000 and 4, 0.5, 2100 give
                            // 14, 1.7, 7100.
                            shul = 0;
                            sjdw = 0;
                            jine = 0;
                            List<Maticsoft.Model.CheckoutModel> allmxlist = new Maticsoft.BLL.CheckoutBll().GetPageList(1000, 1, "ID", false, "ckcode = '" + SqlText(ckcode) + "' and isdel=0");
                            if (allmxlist.Count > 0)
                            {
                                foreach (var item2 in allmxlist)
                                {
                                    shul = shul + item2.shul;
                                    // The weight total sums xsdw, which SaveProducts fills from
                                    // SalesUnitWeight, the same figure it puts in sjdw.
                                    sjdw = sjdw + item2.xsdw;
                                    jine = jine + item2.hjje;
                                }
                            }
                            // This runs after every processed row, so the pass for the last row
                            // leaves the final totals on the header.
                            MC = BC.GetModel(int.Parse(str[27]));
                            MC.shul = shul;
                            MC.sjdw = sjdw;
                            MC.jine = jine;
                            BC.Update(MC);
                            // When no active detail rows remain, the header itself is marked
                            // deleted.
                            if (MXBC.GetCount("ckcode = '" + SqlText(ckcode) + "' and isdel=0") == 0)
                            {
                                MC = BC.GetModel(int.Parse(str[27]));
                                MC.isdel = 1;
                                BC.Update(MC);
                            }
                        }
                        else   //增加明细项
                        {
                            // New-document path. Every row reuses the single MXMC instance, with
                            // its fields overwritten before each Add.
                            string[] thdw = str[1].Split(',');
                            MXMC.ckcode = ckcode;  //出库编码
                            MXMC.ddid = 0;
                            MXMC.fkfs = str[9];  //付款方式
                            MXMC.thdw = thdw[0];  //提货单位
                            MXMC.thdwmc = thdw[1];  //提货单位
                            MXMC.thd = str[2];
                            MXMC.ssgs = str[22];  //子公司
                            MXMC.htcode = str[3];  //合同编码
                            MXMC.xsd = str[4];
                            MXMC.tihfs = str[18];  //运输方式
                            MXMC.ddcode = "";
                            MXMC.fhcode = "";
                            MXMC.ckdate = Convert.ToDateTime(str[0]);
                            MXMC.dddate = Convert.ToDateTime(str[0]);
                            MXMC.fhdate = Convert.ToDateTime(str[0]);
                            MXMC.fcdate = Convert.ToDateTime(str[0]);
                            MXMC.zcdate = Convert.ToDateTime(str[0]);
                            MXMC.thhdate = Convert.ToDateTime(str[11]);
                            MXMC.bs = str[7];  //标识
                            MXMC.jbr = str[5];  //经办人
                            MXMC.ycode = str[6];  //项目经理编码
                            MXMC.caozr = str[23];  //操作员
                            MXMC.qqbm = str[12];  //欠款部门
                            MXMC.jgbcode = str[15];  //价格编码
                            MXMC.jiagsm = str[21];  //价格
                            MXMC.xmname = str[20];  //工程名称
                            MXMC.jhhsm = str[13];  //交货要求
                            MXMC.fhry = str[14];  //返回人员
                            MXMC.shouhr = str[17];  //收货人
                            MXMC.shadd = str[19];  //送货地点

                            MXMC.pmbm = item.ProductCode;
                            MXMC.pmmc = item.ProductName;
                            MXMC.guige = item.guige;
                            MXMC.caizhi = item.caizhi;
                            MXMC.pinji = item.pinji;
                            MXMC.kpcd = item.InvoiceCode;
                            MXMC.chandi = item.chandi;
                            MXMC.jslx = "";
                            MXMC.danw = item.Unit;
                            MXMC.yzhongl = double.Parse(item.yzhongl);
                            MXMC.shul = double.Parse(item.Quantity);
                            MXMC.sjdw = double.Parse(item.SalesUnitWeight);
                            MXMC.xsdw = double.Parse(item.SalesUnitWeight);
                            MXMC.tzjj = double.Parse(item.AdjustmentFee);
                            MXMC.yfjj = double.Parse(item.AdvanceFee);
                            MXMC.dfjj = double.Parse(item.BalanceFee);
                            MXMC.yhtj = double.Parse(item.ContractDiscount);
                            MXMC.qtjg = double.Parse(item.OtherPrice);
                            MXMC.dxsdj = double.Parse(item.SmallUnitPrice);
                            MXMC.hjje = double.Parse(item.TotalAmount);
                            MXMC.checode = "";
                            MXMC.siji = "";
                            MXMC.cyr = "";
                            MXMC.tel = "";
                            MXMC.yfdj = 0;
                            MXMC.yfje = 0;
                            MXMC.cktype = str[28];  //出库类型
                            MXMC.thzt = 0;
                            MXMC.luhao = "";
                            MXMC.shunxh = "";
                            // 判断删除标删除为0，则正常保存数据
                            string isdel = item.isdel;
                            // Rows sent with any isdel other than "0" are not saved and do not
                            // change inventory.
                            if (isdel == "0")
                            {
                                MXMC.isdel = 0;
                                MXBC.Add(MXMC);
                                //判断表里是否已经存在库存信息，如果存在则修改库存表信息，如果不存在，则添加库存信息
                                if (kcbBC.GetCount("pmbm = '" + SqlText(item.ProductCode) + "' and kfmc = '" + SqlText(str[2]) + "' and ssgs='" + SqlText(str[22]) + "'") > 0)
                                {
                                    // The same stock recomputation as in edit mode: received sum
                                    // minus shipped sum, written to the first matching inventory
                                    // row.
                                    List<Maticsoft.Model.Inventory> alllist1 = new Maticsoft.BLL.InventoryBll().GetPageList(1, 1, "ID", false, "ssgs = '" + SqlText(str[22]) + "' and pmbm = '" + SqlText(item.ProductCode) + "' and kfmc = '" + SqlText(str[2]) + "'");
                                    DataSet ds2 = CNVP.Framework.Helper.DbHelper.ExecuteDataSet("select sum(zhongl) as shul,sum(shishou) as sjzl from jhbmx where ssgs = '" + SqlText(str[22]) + "' and pmbm = '" + SqlText(item.ProductCode) + "' and kfmc = '" + SqlText(str[2]) + "' and isdel=0");
                                    DataSet ds1 = CNVP.Framework.Helper.DbHelper.ExecuteDataSet("select sum(shul) as shul,sum(xsdw) as sjzl from ckbmx where ssgs = '" + SqlText(str[22]) + "' and pmbm = '" + SqlText(item.ProductCode) + "' and thd = '" + SqlText(str[2]) + "'  and isdel=0");
                                    double jhshul = 0;
                                    double jhsjzl = 0;
                                    if (!string.IsNullOrEmpty(ds2.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        jhshul = double.Parse(ds2.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        jhshul = 0;
                                    }
                                    if (!string.IsNullOrEmpty(ds2.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        jhsjzl = double.Parse(ds2.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        jhsjzl = 0;
                                    }
                                    double cksshul = 0;
                                    double cksjzl = 0;
                                    if (!string.IsNullOrEmpty(ds1.Tables[0].Rows[0]["shul"].ToString()))
                                    {
                                        cksshul = double.Parse(ds1.Tables[0].Rows[0]["shul"].ToString());
                                    }
                                    else
                                    {
                                        cksshul = 0;
                                    }
                                    if (!string.IsNullOrEmpty(ds1.Tables[0].Rows[0]["sjzl"].ToString()))
                                    {
                                        cksjzl = double.Parse(ds1.Tables[0].Rows[0]["sjzl"].ToString());
                                    }
                                    else
                                    {
                                        cksjzl = 0;
                                    }
                                    double kcsshul = jhshul - cksshul;
                                    double kcsjzl = jhsjzl - cksjzl;
                                    if (alllist1.Count > 0)
                                    {
                                        kcbMC = kcbBC.GetModel(alllist1[0].id);
                                        kcbMC.shul = kcsshul;
                                        kcbMC.sjzl = kcsjzl;
                                        kcbBC.Update(kcbMC);
                                    }
                                }
                                else   //不存在则添加库存表信息
                                {
                                    // Without an inventory row, a new one is created holding
                                    // negative stock, the same way as in the edit path.
                                    List<Maticsoft.Model.Product> alllist2 = new Maticsoft.BLL.ProductService().GetPageList(1, 1, "ID", false, "pmbm = '" + SqlText(item.ProductCode) + "'");
                                    string pymc = "";
                                    if (alllist2.Count > 0)
                                    {
                                        pymc = alllist2[0].pymc;
                                    }
                                    kcbMC.ssgs = str[22];  //子公司
                                    kcbMC.pmbm = item.ProductCode;
                                    kcbMC.pmmc = item.ProductName;
                                    kcbMC.kfmc = str[2];
                                    kcbMC.ganghao = "";
                                    kcbMC.luhao = "";
                                    kcbMC.guige = item.guige;
                                    kcbMC.caizhi = item.caizhi;
                                    kcbMC.pinji = pymc;
                                    kcbMC.chandi = item.chandi;
                                    kcbMC.danw = item.Unit;
                                    kcbMC.meijshul = 0;
                                    kcbMC.shul = -double.Parse(item.Quantity);
                                    kcbMC.sjzl = -double.Parse(item.SalesUnitWeight);
                                    kcbMC.yzhongl = 0;
                                    kcbBC.Add(kcbMC);
                                }
                            }
                        }
                    }
                    ii++;
                }
                // Looks up the header by its code so the caller gets the saved record's id in Sid.
                // If nothing matches, Sid stays null.
                List<Maticsoft.Model.ckb> allmxlist2 = new Maticsoft.BLL.ckb().GetPageList(1, 1, "ID", false, "ckcode = '" + SqlText(ckcode) + "'");
                if (allmxlist2.Count > 0)
                {
                    result.Sid = allmxlist2[0].id.ToString();
                }
                result.Success = true;
                result.Message = "数据保存成功！";
                // Marks the transaction to be committed when the using block disposes the scope.
                scope.Complete();
                }
            }
            catch (Exception ex) { result.Message = "保存过程中发生错误: " + ex.Message; }

            // On failure, Message carries the exception text and Success stays false.
            return result;
        }
        
        /// <summary>
        /// 绑定合同的方法
        /// </summary>
        /// <param name="id"></param>  传入项目单位信息
        /// <returns></returns>
        public static List<Maticsoft.Model.INJ_NewsInfo> GetHt(string id)  //绑定
        {
            // Returns up to 100 records whose khid equals the parsed id.
            Maticsoft.BLL.INJ_NewsInfo bll = new Maticsoft.BLL.INJ_NewsInfo();
            List<Maticsoft.Model.INJ_NewsInfo> newalllist = new List<Maticsoft.Model.INJ_NewsInfo>();

            int khid;
            // A non-numeric id leaves khid at 0 instead of throwing, and the query still runs with
            // that value.
            int.TryParse(id, out khid);
            List<Maticsoft.Model.INJ_NewsInfo> alllist = bll.GetPageList(100, 1, "NewsID", true, "khid=" + khid);
            foreach (Maticsoft.Model.INJ_NewsInfo item in alllist)
            {
                newalllist.Add(item);
            }
            return newalllist;
        }

        #endregion

        //【产品】列表等需要的数据实体类

        public class ProductDetails
        {

            /// <summary>
            /// GetProductDetails returns this shape as JSON. The inventory branch fills the
            /// remaining-stock fields, and the product branch leaves them at 0.
            /// </summary>
            public int ProductID { get; set; }
            public string ProductName { get; set; }
            public string ProductCode { get; set; }
            public string chandi { get; set; }
            public string guige { get; set; }
            public string caizhi { get; set; }
            public string pinjism { get; set; }
            public string Unit { get; set; }
            /// <summary>
            /// Per-piece count, taken from meijshul in inventory rows and from meijianshul in
            /// product rows.
            /// </summary>
            public int meijshul { get; set; }
            public double yzhongl { get; set; }
            public double UnitPrice { get; set; }
            /// <summary>
            /// syshul and syzhongl hold the remaining quantity and weight of the inventory row
            /// picked.
            /// </summary>
            public double syshul { get; set; }
            public double syzhongl { get; set; }
            public double ActualWeight { get; set; }
        }

        public class ProductData  //创建ProductData类，用于和js文件传递数据
        {
            /// <summary>
            /// Every value arrives as a string deserialised from script, and SaveProducts parses
            /// the numeric ones itself. RawRow carries the '@'-separated header fields repeated on
            /// every row.
            /// </summary>
            public string RawRow { get; set; }
            /// <summary>
            /// Empty for rows that are not yet stored; in edit mode a non-empty value is parsed as
            /// the detail row's id.
            /// </summary>
            public string RecordId { get; set; }
            public string ckdate { get; set; }
            public string ProductCode { get; set; }
            public string InvoiceCode { get; set; }
            public string chandi { get; set; }
            public string ProductName { get; set; }
            public string guige { get; set; }
            public string caizhi { get; set; }
            public string pinji { get; set; }
            public string SettlementType { get; set; }
            public string Unit { get; set; }
            public string yzhongl { get; set; }
            public string Quantity { get; set; }
            public string ActualUnitWeight { get; set; }
            /// <summary>
            /// Used as both sjdw and xsdw on the detail row. It is the weight subtracted when a new
            /// negative inventory row is created.
            /// </summary>
            public string SalesUnitWeight { get; set; }
            public string AdjustmentFee { get; set; }
            public string AdvanceFee { get; set; }
            public string BalanceFee { get; set; }
            public string ContractDiscount { get; set; }
            public string OtherPrice { get; set; }
            public string SmallUnitPrice { get; set; }
            public string TotalAmount { get; set; }
            public string checode { get; set; }
            public string AdvanceUnitPrice { get; set; }
            public string AdvanceAmount { get; set; }
            /// <summary>
            /// Compared as text: "0" saves a new row. For existing rows it is parsed with int.Parse
            /// and stored as given.
            /// </summary>
            public string isdel { get; set; }
        }
    }
}
namespace Maticsoft.NewProDev.Admin
{
        /// <summary>
        /// SaveProducts returns this as JSON. Success and Message report the outcome, and Sid
        /// carries the saved header's id when found.
        /// </summary>
        public class SaveResult
        {
            public bool Success { get; set; }
            public string Message { get; set; }
            public string Sid { get; set; }
        }
}
