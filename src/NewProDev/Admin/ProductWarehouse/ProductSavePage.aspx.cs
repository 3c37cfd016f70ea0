/*
 * Creates or edits one product record through a web form and builds its short search code from the
 * product name. On first load the page fills in a generated product code and zero defaults, and
 * hides the four comparison boxes. On save it checks the weight rule first, then branches on the
 * `edit` request value. The edit branch loads the record by query-string `id`, copies every form
 * field onto it and updates it. The add branch fills a new model and adds it. Both run the
 * duplicate check on origin, name, spec and material, except an edit that leaves all four
 * unchanged, and close the page only after a successful save.
 */
using System;
using Maticsoft.Common;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services; 
using Maticsoft.Model;
using System.Net.NetworkInformation;
using Pinyin4net.Format;
using Pinyin4net;

namespace Maticsoft.NewProDev.Admin.ProductWarehouse
{
    public partial class ProductSavePage : System.Web.UI.Page
    {
        /// <summary>
        /// Model filled from the form. The add branch uses this fresh instance; the edit branch
        /// replaces it with the record loaded by id.
        /// </summary>
        Maticsoft.Model.Product MC = new Maticsoft.Model.Product();

        Maticsoft.BLL.ProductService BC = new BLL.ProductService();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Runs only on the first request, so the generated code survives postbacks through
                // view state; the format gives "KG-" plus 18 digits down to ten-thousandths of a
                // second.
                TextBox1.Text = "KG-" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
                TextBox6.Text = "0.00";

                TextBox12.Text = "0";
                TextBox13.Text = "0";
                TextBox14.Text = "0.0000";
                
                TextBox17.Text = "0.00";
                TextBox18.Text = "0.00";
               
                TextBox20.Text = "0";
                TextBox21.Text = "0";

                TextBox4.Enabled = false;

                // TextBox8 to TextBox11 pair with TextBox2, 3, 5 and 7 in the save handler's
                // change test, so they stay on the page but are not shown.
                TextBox8.Visible = false;
                TextBox9.Visible = false;
                TextBox10.Visible = false;
                TextBox11.Visible = false;


            }
        }

        /// <summary>
        /// As a static WebMethod this can also be called from client script without a postback; the
        /// save handler calls it directly.
        /// </summary>
        [WebMethod]
        public static string GetAbbreviation(string productName)
        {
            if (string.IsNullOrEmpty(productName))
                return "";

            try
            {
                string result = "";

                // Characters above 127 (not only Chinese ones) go through the pinyin lookup; ASCII
                // letters are upper-cased; ASCII digits, spaces and punctuation are dropped, so
                // "ab-1" gives "AB".
                foreach (char c in productName)
                {
                    // 如果是中文，获取拼音
                    if (c > 127)
                    {
                        string[] pinyinArray = GetPinyin(c);
                        if (pinyinArray != null && pinyinArray.Length > 0)
                        {
                            // Takes the first letter of the first reading only, so a character
                            // with several readings is reduced to one; the format set in GetPinyin
                            // makes that letter upper case.
                            result += pinyinArray[0][0].ToString();
                        }
                        else
                        {
                            // A character with no reading is copied unchanged into the result.
                            result += c; // 如果无法转换拼音，保留原字符
                        }
                    }
                    else
                    {
                        // 如果不是中文，检查是否是字母
                        if (char.IsLetter(c))
                            result += char.ToUpper(c);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // The error text is returned as a normal result, so a caller that stores it gets
                // it as the code.
                return "Error: " + ex.Message;
            }
        }


        /// <summary>
        /// 获取汉字的拼音
        /// </summary>
        private static string[] GetPinyin(char c)
        {
            // Readings come back upper case and without tone marks; any lookup exception becomes
            // null, which the caller treats the same as no reading.
            HanyuPinyinOutputFormat format = new HanyuPinyinOutputFormat();
            format.CaseType = HanyuPinyinCaseType.UPPERCASE;
            format.ToneType = HanyuPinyinToneType.WITHOUT_TONE;

            try
            {
                return PinyinHelper.ToHanyuPinyinStringArray(c, format);
            }
            catch
            {
                return null;
            }
        }

        protected void btnSaveClass_Click(object sender, EventArgs e)
        {
            // The Request indexer looks in the query string, form, cookies and server variables,
            // so "edit" may come from any of them.
            string edit = Request["edit"];


            //判断如果是理论重达
            if (DropDownList6.SelectedValue == "0")
            {
                // When the measurement mode is "0", the per-piece weight must parse as a number
                // other than zero; empty, non-numeric or 0 shows a message and stops before any
                // save.
                if (string.IsNullOrEmpty(TextBox14.Text) || !double.TryParse(TextBox14.Text, out double weight) || weight == 0)
                {
                    MessageBox.Show("计量说明选择理论，必须填写每件重量！");
                    return;
                }
            }


            if (edit == "edit")
            {
                try
                {
                    //判断修改了那些信息
                    if (TextBox2.Text.Trim() != TextBox8.Text.Trim() || TextBox3.Text.Trim() != TextBox9.Text.Trim() || TextBox5.Text.Trim() != TextBox10.Text.Trim() || TextBox7.Text.Trim() != TextBox11.Text.Trim())
                    {
                        // The duplicate check runs only when one of the four key fields differs
                        // from its paired box. With no change, the record being edited would match
                        // itself and block the save. Single quotes are doubled before the values
                        // go into the condition.
                        if (BC.GetCount("chandi='" + TextBox2.Text.Replace("'", "''") + "' and pmmc='" + TextBox3.Text.Replace("'", "''") + "' and guige='" + TextBox5.Text.Replace("'", "''") + "' and caizhi='" + TextBox7.Text.Replace("'", "''") + "'") > 0)
                        {
                            MessageBox.Show("已有相同记录不能录入！");
                            return;
                        }
                        else
                        {


                            {
                                // A missing or non-numeric id throws here and ends in the failure
                                // message. Fields not set below, such as the product code and the
                                // deleted flag, keep their stored values.
                                MC = BC.GetModel(int.Parse(Request.QueryString["id"].ToString()));
                                MC.chandi = TextBox2.Text;
                                MC.pmmc = TextBox3.Text;
                                // Search code is the name abbreviation followed by the spec as
                                // typed, e.g. name "Steel" and spec "20x3" give "STEEL20x3".
                                MC.pymc = GetAbbreviation(TextBox3.Text)+TextBox5.Text;
                                MC.guige = TextBox5.Text;
                                // Each numeric box is parsed strictly; bad text throws and ends in
                                // the failure message, not in a partial update.
                                MC.changdu = double.Parse(TextBox6.Text);
                                MC.danwei = DropDownList1.SelectedValue;
                                MC.caizhi = TextBox7.Text;
                                MC.pinjism = DropDownList2.SelectedValue;
                                MC.xiaoleib = DropDownList3.SelectedValue;
                                MC.dalei = DropDownList4.SelectedValue;
                                MC.zhijing = Convert.ToInt32(TextBox12.Text);
                                MC.meijianshul = Convert.ToInt32(TextBox13.Text);
                                MC.meijianzhongl = double.Parse(TextBox14.Text);
                                // Coefficient and market price are reset to 0 on every save,
                                // whatever was stored.
                                MC.xishu = 0.00;
                                MC.shichangjia = 0.00;
                                MC.houdu = double.Parse(TextBox17.Text);
                                MC.kuaidu = double.Parse(TextBox18.Text);
                                MC.kuncuns = double.Parse(TextBox20.Text);
                                MC.kuncunx = double.Parse(TextBox21.Text);
                                MC.gongyi = TextBox22.Text;
                                MC.gangpaihao = TextBox23.Text;
                                MC.biaozhun = TextBox24.Text;
                                MC.chuchangzt = TextBox25.Text;
                                MC.bucshux = DropDownList6.SelectedValue;

                                // Mode "1" stores a per-piece weight of 0, but TextBox14 is still
                                // parsed first, so it must hold a number.
                                if (DropDownList6.SelectedValue == "1")
                                {
                                    MC.meijianzhongl = 0;
                                }



                                MC.bucshuom = TextBox27.Text;
                                // These price, stock and note fields are likewise overwritten with
                                // zero or empty on each update.
                                MC.jsj = double.Parse("0.00");
                                MC.wj = double.Parse("0.00");
                                MC.kc = 0;
                                MC.bdsm = "";
                                MC.rqbm = "";
                                MC.sfwj = DropDownList5.SelectedValue;
                                BC.Update(MC);

                                MessageBox.Show("修改成功！");
                            }
                        }
                    }
                    else
                    {
                        {
                            // No key field changed, so the record is loaded and updated without
                            // the duplicate check; the assignments match the other edit branch.
                            MC = BC.GetModel(int.Parse(Request.QueryString["id"].ToString()));
                            MC.chandi = TextBox2.Text;
                            MC.pmmc = TextBox3.Text;
                            MC.pymc = GetAbbreviation(TextBox3.Text)+TextBox5.Text;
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
                            MC.xishu = 0.00;
                            MC.shichangjia = 0.00;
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
                            BC.Update(MC);

                            MessageBox.Show("修改成功！");
                        }
                    }

                }

                catch (Exception ex)
                {
                    // Returning here skips ClosePage, so the form stays open with the user's input
                    // after any parse or service error.
                    MessageBox.Show("操作失败！" + ex.Message);
                    return;
                }

            }
            else
            {
                try
                {
                    // New records always get the duplicate check, using the same four fields and
                    // quote doubling as the edit branch.
                    if (BC.GetCount("chandi='" + TextBox2.Text.Replace("'", "''") + "' and pmmc='" + TextBox3.Text.Replace("'", "''") + "' and guige='" + TextBox5.Text.Replace("'", "''") + "' and caizhi='" + TextBox7.Text.Replace("'", "''") + "'") > 0)
                    {
                        MessageBox.Show("已有相同记录不能录入！");
                        return;
                    }
                    else
                    {

                        // The product code is set only when adding, from the value generated on
                        // first load, so an edit never changes it.
                        MC.pmbm = TextBox1.Text;
                        MC.chandi = TextBox2.Text;
                        MC.pmmc = TextBox3.Text;
                        MC.pymc = GetAbbreviation(TextBox3.Text)+TextBox5.Text;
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
                        MC.xishu = 0.00;
                        MC.shichangjia = 0.00;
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
                        // New records start with the deleted flag at 0.
                        MC.isdel = 0;
                        BC.Add(MC);

                        MessageBox.Show("保存成功！");
                    }
                }

                catch (Exception ex)
                {
                    MessageBox.Show("操作失败！" + ex.Message);
                    return;
                }

            }
            // Reached only after a successful add or update; every failure path returns earlier.
            MessageBox.ClosePage();

        }



    }
}
