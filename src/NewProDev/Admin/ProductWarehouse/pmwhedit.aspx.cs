/*
 * Creates and edits product records from a single form. On first load it fills numeric defaults
 * and a time-based product code. With edit=edit in the request, it loads the record named by the
 * id query value into the form and also copies four of its values into hidden text boxes. On save
 * it applies a weight rule, then either adds a product after a duplicate check on four fields, or
 * updates the product loaded by id. An update that changes any of those four fields also pushes
 * the new names to eight related record types keyed by pmbm. The pymc value is always rebuilt from
 * the name's letters plus guige. A save that completes without an exception sends the browser to
 * ProductListPage.aspx.
 */
using System;
using Maticsoft.Common;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;



using Pinyin4net;
using Pinyin4net.Format;
namespace Maticsoft.NewProDev.Admin.ProductWarehouse
{
    /// <summary>
    /// Each request gets a fresh page instance, so the model and service fields below start new on
    /// every load and postback; nothing is kept between requests except what the controls hold.
    /// </summary>
    public class pmwhedit : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox TextBox1;
        protected TextBox TextBox2;
        /// <summary>
        /// TextBox8, TextBox9, TextBox10 and TextBox11 are hidden on first load and hold the loaded
        /// chandi, pmmc, guige and caizhi, so a save can tell whether those four values were
        /// changed.
        /// </summary>
        protected TextBox TextBox8;
        protected TextBox TextBox3;
        protected TextBox TextBox9;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox TextBox4;
        protected TextBox TextBox5;
        protected TextBox TextBox10;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox TextBox27;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected DropDownList DropDownList1;
        protected TextBox TextBox7;
        protected TextBox TextBox11;
        protected DropDownList DropDownList2;
        protected DropDownList DropDownList3;
        protected DropDownList DropDownList4;
        protected TextBox TextBox12;
        protected RangeValidator changdu0;
        protected TextBox TextBox13;
        protected RangeValidator changdu7;
        protected TextBox TextBox14;
        protected RangeValidator changdu6;
        protected DropDownList DropDownList5;
        protected TextBox TextBox17;
        protected RangeValidator changdu5;
        protected TextBox TextBox18;
        protected RangeValidator changdu2;
        protected TextBox TextBox6;
        protected RangeValidator changdu;
        protected TextBox TextBox20;
        protected RangeValidator changdu4;
        protected TextBox TextBox21;
        protected RangeValidator changdu3;
        protected TextBox TextBox22;
        protected TextBox TextBox23;
        protected TextBox TextBox24;
        protected TextBox TextBox25;
        protected DropDownList DropDownList6;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected Button btnSaveClass;

        /// <summary>
        /// MC is the Product model that EditBind and the save handler share; the edit paths replace
        /// it with the stored record from BC.GetModel, while the add path fills this fresh instance
        /// directly.
        /// </summary>
        Maticsoft.Model.Product MC = new Maticsoft.Model.Product();
        /// <summary>
        /// The models from here to DDFHZCMC and PYMC carry only the copied name fields for the
        /// related-table updates; the matching services below receive them in the rename branch of
        /// the save.
        /// </summary>
        Maticsoft.Model.CheckoutModel CKMC = new Maticsoft.Model.CheckoutModel();

        Maticsoft.Model.PurchaseDetail JHMC = new Maticsoft.Model.PurchaseDetail();

        Maticsoft.Model.OrderItem DDMC = new Maticsoft.Model.OrderItem();

        Maticsoft.Model.DeliveryDetail DDFHMC = new Maticsoft.Model.DeliveryDetail();
        Maticsoft.Model.DeliveryPiece DDFHZCMC = new Maticsoft.Model.DeliveryPiece();
        
        Maticsoft.Model.TransferItem ZKMC = new Maticsoft.Model.TransferItem();

        Maticsoft.Model.Inventory KCMC = new Maticsoft.Model.Inventory();

        Maticsoft.Model.StockTakeLine PYMC = new Maticsoft.Model.StockTakeLine();

        /// <summary>
        /// BC is the ProductService that loads, counts, updates and adds the product rows
        /// themselves.
        /// </summary>
        Maticsoft.BLL.ProductService BC = new Maticsoft.BLL.ProductService();
        Maticsoft.BLL.CheckoutBll CKBC = new Maticsoft.BLL.CheckoutBll();
        Maticsoft.BLL.PurchaseDetailService JHBC = new Maticsoft.BLL.PurchaseDetailService();

        Maticsoft.BLL.OrderItemService DDBC = new Maticsoft.BLL.OrderItemService();

        Maticsoft.BLL.DeliveryDetail DDFHBC = new Maticsoft.BLL.DeliveryDetail();
        Maticsoft.BLL.DeliveryPiece DDFHZCBC = new Maticsoft.BLL.DeliveryPiece();
        
        Maticsoft.BLL.TransferItemService ZKBC = new Maticsoft.BLL.TransferItemService();

        Maticsoft.BLL.InventoryBll KCBC = new Maticsoft.BLL.InventoryBll();

        Maticsoft.BLL.StockTakeLineService PYBC = new Maticsoft.BLL.StockTakeLineService();
        /// <summary>
        /// Runs defaults and binding only on the first GET, so a postback keeps what the user typed
        /// instead of resetting it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {


            if (!IsPostBack)
            {
                // The code is "KG-" plus 18 digits: four for the year, two each for month, day,
                // hour, minute and second, then four fraction-of-second digits. It is 21
                // characters in all, and EditBind replaces it in edit mode.
                TextBox1.Text = "KG-" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
                // These defaults come before EditBind, which overwrites every one of them with
                // stored values when editing.
                TextBox6.Text = "0.00";
                TextBox12.Text = "0";
                TextBox13.Text = "0";
                TextBox14.Text = "0.0000";
                TextBox17.Text = "0.00";
                TextBox18.Text = "0.00";
                TextBox20.Text = "0";
                TextBox21.Text = "0";
                // Only the exact value "edit" selects edit mode; any other value or none leaves
                // the form as a new blank product.
                if (Request.Params["edit"] == "edit")
                {
                    EditBind();
                }
                // TextBox4 shows pymc but is read-only in both modes, because the save handler
                // recomputes pymc instead of reading this box.
                TextBox4.Enabled = false;
                // Hiding these four boxes keeps the loaded comparison values out of the user's
                // reach while the save handler still reads their Text.
                TextBox8.Visible = false;
                TextBox9.Visible = false;
                TextBox10.Visible = false;
                TextBox11.Visible = false;
            }
        }
        /// <summary>
        /// Reads the id from the query string with int.Parse, so a missing or non-numeric id throws
        /// here with no catch in Page_Load.
        /// </summary>
        private void EditBind()
        {
            int id = int.Parse(Request.QueryString["id"]);
            MC = BC.GetModel(id);

            TextBox1.Text = MC.pmbm;
            TextBox2.Text = MC.chandi;
            // The hidden duplicates are filled from the same fields as the visible boxes, so both
            // sides match until the user edits one.
            TextBox8.Text = MC.chandi;
            TextBox3.Text = MC.pmmc;
            TextBox9.Text = MC.pmmc;
            TextBox10.Text = MC.guige;
            TextBox11.Text = MC.caizhi;
            // Shows the stored pymc, which may be out of step with the current name until the next
            // save rebuilds it.
            TextBox4.Text = MC.pymc;
            TextBox5.Text = MC.guige;
            // Formats to two decimals, so a stored 12.5 appears as "12.50".
            TextBox6.Text = MC.changdu.ToString("0.00");
            // Setting SelectedValue to a value that is not among the list's items throws, so each
            // stored code must exist in its drop-down.
            DropDownList1.SelectedValue = MC.danwei;
            TextBox7.Text = MC.caizhi;

            DropDownList2.SelectedValue = MC.pinjism;
            DropDownList3.SelectedValue = MC.xiaoleib;
            DropDownList4.SelectedValue = MC.dalei;
            TextBox12.Text = MC.zhijing.ToString();
            TextBox13.Text = MC.meijianshul.ToString();
            // Shown with three decimals here although the first-load default uses four, so 2
            // appears as "2.000".
            TextBox14.Text = MC.meijianzhongl.ToString("0.000");
            TextBox17.Text = MC.houdu.ToString("0.00");
            TextBox18.Text = MC.kuaidu.ToString("0.00");
            // The two kuncun values use four decimals, so a stored 3 appears as "3.0000".
            TextBox20.Text = MC.kuncuns.ToString("0.0000");
            TextBox21.Text = MC.kuncunx.ToString("0.0000");
            TextBox22.Text = MC.gongyi.ToString();
            TextBox23.Text = MC.gangpaihao.ToString();
            TextBox24.Text = MC.biaozhun.ToString();
            TextBox25.Text = MC.chuchangzt.ToString();
            DropDownList6.SelectedValue = MC.bucshux.ToString();
            TextBox27.Text = MC.bucshuom.ToString();
            DropDownList5.SelectedValue = MC.sfwj;
        }
        /// <summary>
        /// Handles both add and edit; every branch either returns early with a message or falls
        /// through to the redirect at the end.
        /// </summary>
        protected void btnSaveClass_Click(object sender, EventArgs e)
        {
            // Request["edit"] searches the query string, form, cookies and server variables, while
            // the id still comes from the query string only.
            string edit = Request["edit"];
            // When the measure is "0" (theoretical), the weight per piece must be non-zero,
            // because it is what that mode is based on. A blank, zero or non-numeric entry stops
            // the save before either branch runs.
            if (DropDownList6.SelectedValue == "0")
            {
                // The || chain stops at the first failing test, so TryParse runs only on non-empty
                // text, and the weight variable exists only for this check.
                if (string.IsNullOrEmpty(TextBox14.Text) || !double.TryParse(TextBox14.Text, out double weight) || weight == 0)
                {
                    MessageBox.Show("计量说明选择理论，必须填写每件重量！");
                    return;
                }
            }
            // Edit mode has two paths: a plain update when the four naming fields are unchanged,
            // and a checked rename otherwise.
            if (edit == "edit")
            {
                try
                {
                    // Compares trimmed values, so padding spaces alone do not count as a change.
                    // The stored values below still take the untrimmed text.
                    if (TextBox2.Text.Trim().Equals(TextBox8.Text.Trim()) && TextBox3.Text.Trim().Equals(TextBox9.Text.Trim()) && TextBox5.Text.Trim().Equals(TextBox10.Text.Trim()) && TextBox7.Text.Trim().Equals(TextBox11.Text.Trim()))
                    {
                        // Reloading the stored record keeps fields the form never shows, such as
                        // pmbm and isdel, before the form values are laid over it.
                        MC = BC.GetModel(int.Parse(Request.QueryString["id"].ToString()));
                        MC.chandi = TextBox2.Text;
                        MC.pmmc = TextBox3.Text;
                        // Built from GetAbbreviation plus guige. Latin letters are all kept and
                        // upper-cased, so the name "Steel Bar" with guige "20x3" gives
                        // "STEELBAR20x3".
                        MC.pymc = GetAbbreviation(TextBox3.Text) + TextBox5.Text;
                        MC.guige = TextBox5.Text;
                        // double.Parse throws on blank or non-numeric text. The catch below then
                        // reports the failure, and nothing is written because Update comes later.
                        MC.changdu = double.Parse(TextBox6.Text);
                        MC.danwei = DropDownList1.SelectedValue;
                        MC.caizhi = TextBox7.Text;
                        MC.pinjism = DropDownList2.SelectedValue;
                        MC.xiaoleib = DropDownList3.SelectedValue;
                        MC.dalei = DropDownList4.SelectedValue;
                        // Convert.ToInt32 throws on empty or decimal text such as "2.5", so these
                        // two boxes need whole numbers.
                        MC.zhijing = Convert.ToInt32(TextBox12.Text);
                        MC.meijianshul = Convert.ToInt32(TextBox13.Text);
                        MC.meijianzhongl = double.Parse(TextBox14.Text);
                        // xishu and shichangjia are set to 0 on every save, whatever the record
                        // held before.
                        MC.xishu = 0;
                        MC.shichangjia = 0;
                        MC.houdu = double.Parse(TextBox17.Text);
                        MC.kuaidu = double.Parse(TextBox18.Text);

                        MC.kuncuns = double.Parse(TextBox20.Text);
                        MC.kuncunx = double.Parse(TextBox21.Text);
                        MC.gongyi = TextBox22.Text;
                        MC.gangpaihao = TextBox23.Text;
                        MC.biaozhun = TextBox24.Text;
                        MC.chuchangzt = TextBox25.Text;
                        MC.bucshux = DropDownList6.SelectedValue;
                        // The value "1" forces the weight per piece to 0, overriding whatever was
                        // typed in TextBox14.
                        if (DropDownList6.SelectedValue == "1")
                        {
                            MC.meijianzhongl = 0;

                        }
                        MC.bucshuom = TextBox27.Text;
                        // jsj, wj, kc, bdsm and rqbm are also reset on each save, including edits
                        // of an existing record.
                        MC.jsj = double.Parse("0.00");
                        MC.wj = double.Parse("0.00");
                        MC.kc = 0;
                        MC.bdsm = "";
                        MC.rqbm = "";
                        MC.sfwj = DropDownList5.SelectedValue;
                        // This path writes only the product row; related tables are untouched
                        // because their copied fields did not change.
                        BC.Update(MC);
                        MessageBox.Show("修改成功！");
                    }
                    else
                    {
                        // Counts products with the same chandi, pmmc, guige and caizhi. The values
                        // are quoted into the filter text after EscapeSql doubles any single
                        // quotes.
                        if (BC.GetCount("chandi='" + EscapeSql(TextBox2.Text) + "' and pmmc='" + EscapeSql(TextBox3.Text) + "' and guige='" + EscapeSql(TextBox5.Text) + "' and caizhi='" + EscapeSql(TextBox7.Text) + "'") > 0)
                        {
                            // A matching combination stops the rename before anything is written,
                            // and the early return skips the redirect.
                            MessageBox.Show("已有相同记录不能录入！");
                            return;
                        }
                        else
                        {
                            // Same field mapping as the unchanged-name path, but followed by the
                            // related-table updates.
                            MC = BC.GetModel(int.Parse(Request.QueryString["id"].ToString()));
                            MC.chandi = TextBox2.Text;
                            MC.pmmc = TextBox3.Text;
                            MC.pymc = GetAbbreviation(TextBox3.Text) + TextBox5.Text;
                            MC.guige = TextBox5.Text;
                            MC.changdu = double.Parse(TextBox6.Text);
                            MC.danwei = DropDownList1.SelectedValue;
                            MC.caizhi = TextBox7.Text;
                            MC.pinjism = DropDownList2.SelectedValue;
                            MC.xiaoleib = DropDownList3.SelectedValue;
                            MC.dalei = DropDownList4.SelectedValue;
                            MC.zhijing = Convert.ToInt32(TextBox12.Text);
                            MC.meijianshul = Convert.ToInt32(TextBox13.Text);
                            MC.meijianzhongl = double.Parse(TextBox14.Text);
                            MC.xishu = 0;
                            MC.shichangjia = 0;
                            MC.houdu = double.Parse(TextBox17.Text);
                            MC.kuaidu = double.Parse(TextBox18.Text);

                            MC.kuncuns = double.Parse(TextBox20.Text);
                            MC.kuncunx = double.Parse(TextBox21.Text);
                            MC.gongyi = TextBox22.Text;
                            MC.gangpaihao = TextBox23.Text;
                            MC.biaozhun = TextBox24.Text;
                            MC.chuchangzt = TextBox25.Text;
                            MC.bucshux = DropDownList6.SelectedValue;
                            if (DropDownList6.SelectedValue == "1")
                            {
                                MC.meijianzhongl = 0;

                            }
                            MC.bucshuom = TextBox27.Text;
                            MC.jsj = double.Parse("0.00");
                            MC.wj = double.Parse("0.00");
                            MC.kc = 0;
                            MC.bdsm = "";
                            MC.rqbm = "";
                            MC.sfwj = DropDownList5.SelectedValue;
                            // From here each related service is called in turn with no transaction
                            // in this code. An exception jumps to the catch after the product and
                            // any earlier tables are already written.
                            BC.Update(MC);

                            
                            // Checkout rows sharing this pmbm get the new caizhi, chandi, pmmc,
                            // guige and the pinjism value as pinji.
                            CKMC.pmbm = MC.pmbm;
                            CKMC.caizhi = MC.caizhi;
                            CKMC.chandi = MC.chandi;
                            CKMC.pmmc = MC.pmmc;
                            CKMC.guige = MC.guige;
                            CKMC.pinji = MC.pinjism;
                            CKBC.UpdateByPmbm(CKMC);

                            
                            // Order item rows take the same six fields as checkout rows.
                            DDMC.pmbm = MC.pmbm;
                            DDMC.caizhi = MC.caizhi;
                            DDMC.chandi = MC.chandi;
                            DDMC.pmmc = MC.pmmc;
                            DDMC.guige = MC.guige;
                            DDMC.pinji = MC.pinjism;
                            DDBC.UpdateByPmbm(DDMC);

                            // Delivery detail rows receive only pmmc, guige and caizhi, not chandi
                            // or pinji.
                            DDFHMC.pmbm = MC.pmbm;
                            DDFHMC.pmmc = MC.pmmc;
                            DDFHMC.guige = MC.guige;
                            DDFHMC.caizhi = MC.caizhi;
                            DDFHBC.UpdateByPmbm(DDFHMC);

                            
                            // Purchase detail rows are the only related rows that also get the
                            // rebuilt pymc.
                            JHMC.pmbm = MC.pmbm;
                            JHMC.pmmc = MC.pmmc;
                            JHMC.guige = MC.guige;
                            JHMC.pymc = MC.pymc;
                            JHMC.caizhi = MC.caizhi;
                            JHMC.chandi = MC.chandi;
                            JHBC.UpdateByPmbm(JHMC);

                            
                            // Transfer items are updated twice: first rows matched on pmbm, then
                            // rows matched on zrpmbm.
                            ZKMC.pmbm = MC.pmbm;
                            ZKMC.pmmc = MC.pmmc;
                            ZKMC.guige = MC.guige;
                            ZKMC.caizhi = MC.caizhi;
                            ZKMC.chandi = MC.chandi;
                            ZKBC.UpdateByPmbm(ZKMC);

                            // ZKMC still carries the fields set for the first call when
                            // UpdateByZrPmbm receives it with the zr fields added.
                            ZKMC.zrpmbm = MC.pmbm;
                            ZKMC.zrpmmc = MC.pmmc;
                            ZKMC.zrguige = MC.guige;
                            ZKMC.zrcaizhi = MC.caizhi;
                            ZKBC.UpdateByZrPmbm(ZKMC);

                            
                            // Inventory rows get the same name fields plus pinji from pinjism.
                            KCMC.pmbm = MC.pmbm;
                            KCMC.pmmc = MC.pmmc;
                            KCMC.guige = MC.guige;
                            KCMC.caizhi = MC.caizhi;
                            KCMC.chandi = MC.chandi;
                            KCMC.pinji = MC.pinjism;
                            KCBC.UpdateByPmbm(KCMC);

                            // 暂存区 修改
                            DDFHZCMC.pmbm= MC.pmbm;
                            // The remaining staging fields follow pmbm, which is set just above.
                            DDFHZCMC.pmmc = MC.pmmc;
                            DDFHZCMC.guige = MC.guige;
                            DDFHZCMC.caizhi = MC.caizhi;
                            DDFHZCMC.chandi = MC.chandi;
                            DDFHZCBC.UpdateByPmbm(DDFHZCMC);


                            // 修改对应品名的拼音码表
                            PYMC.pmmc= MC.pmmc;
                            // Stock-take lines get the remaining name fields next to pmmc, which
                            // is set just above.
                            PYMC.pmbm = MC.pmbm;
                            PYMC.guige = MC.guige;
                            PYMC.caizhi = MC.caizhi;
                            PYMC.chandi = MC.chandi;
                            PYBC.UpdateByPmbm(PYMC);



                            // After the message, control falls through to the redirect at the end
                            // of the handler.
                            MessageBox.Show("修改成功！");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Shows the exception text and returns, so the page stays on the form without
                    // redirecting.
                    MessageBox.Show("操作失败！" + ex.Message);
                    return;
                }
     
            }
            else
            {
                try
                {
                    // New records use the same four-field duplicate filter as a rename; with no
                    // id, nothing is excluded from the count.
                    if (BC.GetCount("chandi='" + EscapeSql(TextBox2.Text) + "' and pmmc='" + EscapeSql(TextBox3.Text) + "' and guige='" + EscapeSql(TextBox5.Text) + "' and caizhi='" + EscapeSql(TextBox7.Text) + "'") > 0)
                    {
                        MessageBox.Show("已有相同记录不能录入！");
                        return;
                    }
                    else
                    {
                        // pmbm comes from TextBox1, which kept its first-load timestamp code
                        // across the postback.
                        MC.pmbm = TextBox1.Text;
                        MC.chandi = TextBox2.Text;
                        MC.pmmc = TextBox3.Text;
                        MC.pymc = GetAbbreviation(TextBox3.Text) + TextBox5.Text;
                        MC.guige = TextBox5.Text;
                        MC.changdu = double.Parse(TextBox6.Text);
                        MC.danwei = DropDownList1.SelectedValue;
                        MC.caizhi = TextBox7.Text;
                        MC.pinjism = DropDownList2.SelectedValue;
                        MC.xiaoleib = DropDownList3.SelectedValue;
                        MC.dalei = DropDownList4.SelectedValue;
                        MC.zhijing = Convert.ToInt32(TextBox12.Text);
                        MC.meijianshul = Convert.ToInt32(TextBox13.Text);
                        MC.meijianzhongl = double.Parse(TextBox14.Text);
                        MC.xishu = 0;
                        MC.shichangjia = 0;
                        MC.houdu = double.Parse(TextBox17.Text);
                        MC.kuaidu = double.Parse(TextBox18.Text);

                        MC.kuncuns = double.Parse(TextBox20.Text);
                        MC.kuncunx = double.Parse(TextBox21.Text);
                        MC.gongyi = TextBox22.Text;
                        MC.gangpaihao = TextBox23.Text;
                        MC.biaozhun = TextBox24.Text;
                        MC.chuchangzt = TextBox25.Text;
                        MC.bucshux = DropDownList6.SelectedValue;
                        if (DropDownList6.SelectedValue == "1")
                        {
                            MC.meijianzhongl = 0;

                        }
                        MC.bucshuom = TextBox27.Text;
                        MC.jsj = double.Parse("0.00");
                        MC.wj = double.Parse("0.00");
                        MC.kc = 0;
                        MC.bdsm = "";
                        MC.rqbm = "";
                        MC.sfwj = DropDownList5.SelectedValue;

                        // isdel is set to 0 only when adding; the edit paths keep the stored value
                        // from GetModel.
                        MC.isdel = 0;
                        // Add runs only after every parse above has succeeded, so a bad number
                        // leaves no partial product row.
                        BC.Add(MC);
                        MessageBox.Show("保存成功！");
                    }
                }
                catch (Exception ex)
                {
                    // Failures while adding return here without redirecting, the same way as in
                    // edit mode.
                    MessageBox.Show("操作失败！" + ex.Message);
                    return;
                }
            }
            // This redirect runs only after a save succeeded; a save refused as a duplicate or failed
            // returns before it, so the form stays with what was typed. Response.End stops the page,
            // so a message queued just before it has to be emitted already for the user to see it.
            Response.Write("<script>window.location='ProductListPage.aspx';</script>");
            Response.End();
        }

        /// <summary>
        /// Doubles each single quote so a value stays inside its quoted literal, so O'Neil becomes
        /// O''Neil. A null value becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }




        /// <summary>  
        /// 获取品名首字母缩写 
        /// </summary>  
        /// <param name="productName">品名</param>  
        /// <returns>首字母缩写</returns>  
        [WebMethod]
        public static string GetAbbreviation(string productName)
        {
            // Being a static WebMethod, it can also be called from client script as a page method,
            // with no page state. Null or empty input returns an empty string.
            if (string.IsNullOrEmpty(productName))
                return "";

            try
            {
                string abbreviation = "";
                // Each character adds at most one character to the result, so the abbreviation is
                // never longer than the name.
                foreach (char c in productName)
                {
                    // 如果是汉字，获取拼音首字母  
                    if (c > 127)
                    {
                        // Characters above 127 are looked up as Chinese; ASCII characters are
                        // handled in the else branch.
                        string[] pinyins = GetPinyin(c);
                        if (pinyins != null && pinyins.Length > 0)
                        {
                            // Takes the first letter of the first reading only, so a character
                            // with several readings always uses its first. The format makes it
                            // uppercase.
                            abbreviation += pinyins[0][0].ToString(); // 取首字母 
                        }
                        else
                        {
                            // A character above 127 with no reading is kept unchanged in the
                            // abbreviation.
                            abbreviation += c; // 无法获取拼音时直接添加原字符  
                        }
                    }
                    else
                    {
                        // 如果是字母，转换为大写  
                        if (Char.IsLetter(c))
                        {
                            // ASCII letters are kept whole and upper-cased; digits, spaces and
                            // punctuation are dropped.
                            abbreviation += Char.ToUpper(c);
                        }
                        // 数字、空格等非字母字符不添加到简称中  
                    }
                }
                // String concatenation builds a new string for each added character, which is
                // acceptable for short product names.
                return abbreviation;
            }
            catch (Exception ex)
            {
                // Any exception is returned as text starting with "Error: ", which the save paths
                // would then store as the front of pymc.
                return "Error: " + ex.Message;
            }
        }

        /// <summary>  
        /// 获取汉字拼音  
        /// </summary>  
        /// <param name="c">汉字</param>  
        /// <returns>拼音数组</returns>  
        private static string[] GetPinyin(char c)
        {
            // A new format object is built for each character, set to uppercase with no tone
            // marks.
            HanyuPinyinOutputFormat format = new HanyuPinyinOutputFormat();
            format.CaseType = HanyuPinyinCaseType.UPPERCASE; // 大写  
            format.ToneType = HanyuPinyinToneType.WITHOUT_TONE; // 不带音调  

            try
            {
                // The returned array lists the readings for the character; GetAbbreviation treats
                // null or empty as having no reading.
                return PinyinHelper.ToHanyuPinyinStringArray(c, format);
            }
            catch (Exception)
            {
                // Turns any library exception into null, so the caller keeps the original
                // character instead of failing.
                return null;
            }
        }
        
    }
}
