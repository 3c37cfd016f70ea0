/*
 * Adds or edits a warehouse record. The form has five text boxes, a zt dropdown, an xszt dropdown,
 * and six dropdowns of user names for bgry1 through bgry6. On first load the six user dropdowns
 * are filled from one user list, each ending with an empty placeholder; only then, in edit mode,
 * are the stored values selected. Edit mode also disables TextBox3 once the warehouse id is
 * referenced by ckb or Purchase records. Saving copies every control back into the model, updates
 * or adds it through WarehouseService, and writes a script that returns the browser to
 * kfwhlist.aspx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.Common;
namespace Maticsoft.NewProDev.Admin.kfwh
{
    public partial class kfwhedit : System.Web.UI.Page
    {
        #region 实例化bll层
        Maticsoft.Model.Warehouse MC = new Maticsoft.Model.Warehouse();

        Maticsoft.Model.ckb CKMC = new Maticsoft.Model.ckb();
        Maticsoft.Model.Purchase JHMC = new Maticsoft.Model.Purchase();


        Maticsoft.BLL.WarehouseService BC = new Maticsoft.BLL.WarehouseService();

        /// <summary>
        /// Used only in Page_Load, to count ckb rows whose thd holds this warehouse id.
        /// </summary>
        Maticsoft.BLL.ckb CKBC = new Maticsoft.BLL.ckb();
        /// <summary>
        /// Used only in Page_Load, to count Purchase rows whose kfmc holds this warehouse id.
        /// </summary>
        Maticsoft.BLL.Purchase JHBC = new Maticsoft.BLL.Purchase();
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // All six user dropdowns are bound before EditBind, because setting SelectedValue
                // on a filled list to a value it lacks throws ArgumentOutOfRangeException.
                DropLoadSet1();
                DropLoadSet2();
                DropLoadSet3();
                DropLoadSet4();
                DropLoadSet5();
                DropLoadSet6();
                if (Request.Params["edit"] == "edit")
                {
                    EditBind();
                    // The id is parsed again here after EditBind; int.Parse throws if id is
                    // missing or not numeric.
                    int kfId = int.Parse(Request.QueryString["id"]);
                    //判断库房是否有出入库记录，如果有则库房代码不允许修改
                    if (CKBC.GetCount("thd='" + kfId + "'") > 0 || JHBC.GetCount("kfmc='" + kfId + "'") > 0)
                    {
                        // TextBox3 is the box EditBind fills from kfmc. Disabling it stops the
                        // user from changing kfmc for a warehouse already referenced by ckb.thd or
                        // Purchase.kfmc.
                        TextBox3.Enabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// 绑定用户集合
        /// </summary>
        public void DropLoadSet1()
        {
            // Text and value are both the user name, so the bgry fields store names, not user ids.
            this.DropDownList3.DataTextField = "userName";
            this.DropDownList3.DataValueField = "userName";
            this.DropDownList3.DataSource = Getuser();
            this.DropDownList3.DataBind();
            //添加“请选择”项
            ListItem li = new ListItem();
            li.Text = "请选择";
            li.Value = "";
            // The placeholder is added after DataBind so the bound users do not replace it. Being
            // last, it is selected on the next line, which leaves an empty value when nothing is
            // picked.
            DropDownList3.Items.Add(li);
            DropDownList3.SelectedIndex = DropDownList3.Items.Count - 1;
        }
        /// <summary>
        /// 绑定用户集合
        /// </summary>
        public void DropLoadSet2()
        {
            // Same steps as DropLoadSet1, for DropDownList4, which holds bgry2.
            this.DropDownList4.DataTextField = "userName";
            this.DropDownList4.DataValueField = "userName";
            this.DropDownList4.DataSource = Getuser();
            this.DropDownList4.DataBind();
            //添加“请选择”项
            ListItem li = new ListItem();
            li.Text = "请选择";
            li.Value = "";
            DropDownList4.Items.Add(li);
            DropDownList4.SelectedIndex = DropDownList4.Items.Count - 1;
        }
        /// <summary>
        /// 绑定用户集合
        /// </summary>
        public void DropLoadSet3()
        {
            this.DropDownList5.DataTextField = "userName";
            this.DropDownList5.DataValueField = "userName";
            this.DropDownList5.DataSource = Getuser();
            this.DropDownList5.DataBind();
            //添加“请选择”项
            ListItem li = new ListItem();
            li.Text = "请选择";
            li.Value = "";
            DropDownList5.Items.Add(li);
            DropDownList5.SelectedIndex = DropDownList5.Items.Count - 1;
        }
        /// <summary>
        /// 绑定用户集合
        /// </summary>
        public void DropLoadSet4()
        {
            this.DropDownList6.DataTextField = "userName";
            this.DropDownList6.DataValueField = "userName";
            this.DropDownList6.DataSource = Getuser();
            this.DropDownList6.DataBind();
            //添加“请选择”项
            ListItem li = new ListItem();
            li.Text = "请选择";
            li.Value = "";
            DropDownList6.Items.Add(li);
            DropDownList6.SelectedIndex = DropDownList6.Items.Count - 1;
        }
        /// <summary>
        /// 绑定用户集合
        /// </summary>
        public void DropLoadSet5()
        {
            this.DropDownList7.DataTextField = "userName";
            this.DropDownList7.DataValueField = "userName";
            this.DropDownList7.DataSource = Getuser();
            this.DropDownList7.DataBind();
            //添加“请选择”项
            ListItem li = new ListItem();
            li.Text = "请选择";
            li.Value = "";
            DropDownList7.Items.Add(li);
            DropDownList7.SelectedIndex = DropDownList7.Items.Count - 1;
        }
        /// <summary>
        /// 绑定用户集合
        /// </summary>
        public void DropLoadSet6()      
        {
            // Same steps again, for DropDownList8, which holds bgry6.
            this.DropDownList8.DataTextField = "userName";
            this.DropDownList8.DataValueField = "userName";
            this.DropDownList8.DataSource = Getuser();
            this.DropDownList8.DataBind();
            //添加“请选择”项
            ListItem li = new ListItem();
            li.Text = "请选择";
            li.Value = "";
            DropDownList8.Items.Add(li);
            DropDownList8.SelectedIndex = DropDownList8.Items.Count - 1;
        }
        /// <summary>
        /// 绑定用户集合
        /// </summary>
        public static List<Maticsoft.Model.Users> Getuser()
        {
            Maticsoft.BLL.Users MC = new Maticsoft.BLL.Users();
            List<Maticsoft.Model.Users> newMC = new List<Maticsoft.Model.Users>();
            // Requests page 1 with a size of 100 and an empty filter, so each dropdown lists at
            // most 100 users. Getuser is called six times on first load, once per list.
            List<Maticsoft.Model.Users> mylist = MC.GetPageList(100, 1, "userId", true, "");
            var query =
            from sModel in mylist
            select sModel;

            // The copy yields a new list holding the same user objects in the same order.
            foreach (var ss in query)
            {
                newMC.Add(ss);
            }
            return newMC;
        }

        /// <summary>
        /// 列表记录修改
        /// </summary>
        private void EditBind()
        {
            int ID = int.Parse(Request.QueryString["id"]);
            // The model is stored in MC, but MC is created anew for each request, so
            // btnSaveClass_Click loads the record again.
            MC = BC.GetModel(ID);

            TextBox1.Text = MC.sm;
            TextBox2.Text = MC.ssdk;
            TextBox3.Text = MC.kfmc;
            TextBox4.Text = MC.kfdm;
            TextBox5.Text = MC.kfdz;
            

            // DropDownList1 and DropDownList2 are not bound in this code. The stored zt and xszt
            // must match items they already carry, or these assignments throw.
            DropDownList1.SelectedValue = MC.zt;
            DropDownList3.SelectedValue = MC.bgry1;
            DropDownList4.SelectedValue = MC.bgry2;
            DropDownList5.SelectedValue = MC.bgry3;
            DropDownList6.SelectedValue = MC.bgry4;
            DropDownList7.SelectedValue = MC.bgry5;
            DropDownList8.SelectedValue = MC.bgry6;
            DropDownList2.SelectedValue = MC.xszt;
        }

        protected void btnSaveClass_Click(object sender, EventArgs e)
        {
            string edit = Request["edit"];
            if (edit == "edit")
            {
                try
                {
                    // The record is reloaded so that columns not on the form, such as isdel, keep
                    // their stored values.
                    MC = BC.GetModel(int.Parse(Request.QueryString["id"].ToString()));
                    MC.sm = TextBox1.Text;
                    MC.ssdk = TextBox2.Text;
                    MC.kfmc = TextBox3.Text;
                    MC.kfdm = TextBox4.Text;
                    MC.kfdz = TextBox5.Text;
                    

                    MC.zt = DropDownList1.SelectedValue;
                    MC.bgry1 = DropDownList3.SelectedValue;
                    MC.bgry2 = DropDownList4.SelectedValue;
                    MC.bgry3 = DropDownList5.SelectedValue;
                    MC.bgry4 = DropDownList6.SelectedValue;
                    MC.bgry5 = DropDownList7.SelectedValue;
                    MC.bgry6 = DropDownList8.SelectedValue;
                    MC.xszt = DropDownList2.SelectedValue;
                    
                    BC.Update(MC);
                    MessageBox.Show("修改成功！");
                }
                catch (Exception ex)
                {
                    // The catch does not return, so the script below is written whether the save
                    // succeeded or not.
                    MessageBox.Show("操作失败！" + ex.Message);
                }
            }
            else
            {
                try
                {
                    MC.sm = TextBox1.Text;
                    MC.ssdk = TextBox2.Text;
                    MC.kfmc = TextBox3.Text;
                    MC.kfdm = TextBox4.Text;
                    MC.kfdz = TextBox5.Text;


                    MC.zt = DropDownList1.SelectedValue;
                    MC.bgry1 = DropDownList3.SelectedValue;
                    MC.bgry2 = DropDownList4.SelectedValue;
                    MC.bgry3 = DropDownList5.SelectedValue;
                    MC.bgry4 = DropDownList6.SelectedValue;
                    MC.bgry5 = DropDownList7.SelectedValue;
                    MC.bgry6 = DropDownList8.SelectedValue;
                    MC.xszt = DropDownList2.SelectedValue;
                    // New warehouses start with isdel 0, the value kfwhlist.aspx filters on, so
                    // the new record shows up in the list.
                    MC.isdel = 0;

                    BC.Add(MC);
                    MessageBox.Show("保存成功！");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("操作失败！" + ex.Message);
                }
            }

            // Navigation happens in the browser through this written script, not through
            // Response.Redirect.
            Response.Write("<script>window.location='kfwhlist.aspx';</script>");

        }

        protected void btnSaveClass0_Click(object sender, EventArgs e)
        {
            Response.Redirect("kfwhlist.aspx");
        }
    }
}
