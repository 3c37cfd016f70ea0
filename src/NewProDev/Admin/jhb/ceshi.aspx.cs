/*
 * Keeps an editable grid of name and quantity rows, seeded on first load with one blank row.
 * GetCurrentItems reads rows back, preferring a pipe- and comma-delimited hidden field and falling
 * back to the grid's text boxes. Deleting a row rebuilds the list without it and renumbers serials
 * from 1, and saving reads the rows and sets a confirmation message.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace Maticsoft.NewProDev.Admin.jhb
{
    public class ceshi : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected DataGrid dgItems;
        protected Button btnSave;
        protected HiddenField hfRowData;
        protected Label lblMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindEmptyGrid(); // 绑定至少有一行的空表格
            }
        }

        // 绑定空数据行
        private void BindEmptyGrid()
        {
            List<ItemData> items = new List<ItemData>();
            items.Add(new ItemData { Serial = 1, Name = "", Quantity = "" });

            dgItems.DataSource = items;
            dgItems.DataBind();
        }
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The clicked button's naming container is its grid item, whose ItemIndex picks the
            // row to remove; an out-of-range index leaves the grid unchanged.
            Button btnDelete = (Button)sender;
            DataGridItem row = (DataGridItem)btnDelete.NamingContainer;

            int rowIndex = row.ItemIndex;

            List<ItemData> items = GetCurrentItems();

            if (rowIndex >= 0 && rowIndex < items.Count)
            {
                items.RemoveAt(rowIndex);

                // Removing the only row puts back one blank row so the grid still renders.
                // Otherwise serials are renumbered; deleting row 2 of 3 leaves serials 1 and 2.
                if (items.Count == 0)
                {
                    items.Add(new ItemData { Serial = 1, Name = "", Quantity = "" });
                }
                else
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        items[i].Serial = i + 1;
                    }
                }

                dgItems.DataSource = items;
                dgItems.DataBind();
            }

        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            List<ItemData> items = GetCurrentItems();


            // 显示成功消息
            lblMessage.Text = "数据已保存！";
        }

        // 获取当前表格数据
        private List<ItemData> GetCurrentItems()
        {
            List<ItemData> items = new List<ItemData>();

            // 优先使用隐藏字段中的数据
            string rowData = hfRowData.Value;
            if (!string.IsNullOrEmpty(rowData))
            {
                // Rows split on | and cells on a comma, so "pen,3|cup,5" gives two items. A row
                // without exactly two cells is skipped, but its position still counts toward later
                // serials.
                string[] rows = rowData.Split('|');
                for (int i = 0; i < rows.Length; i++)
                {
                    string[] cells = rows[i].Split(',');
                    if (cells.Length == 2)
                    {
                        items.Add(new ItemData
                        {
                            Serial = i + 1,
                            Name = cells[0],
                            Quantity = cells[1]
                        });
                    }
                }
            }

            // 如果隐藏字段为空，则从表格直接获取
            if (items.Count == 0)
            {
                // The fallback reads txtName and txtQuantity from each grid item; an item lacking
                // either control throws.
                for (int i = 0; i < dgItems.Items.Count; i++)
                {
                    TextBox txtName = (TextBox)dgItems.Items[i].FindControl("txtName");
                    TextBox txtQuantity = (TextBox)dgItems.Items[i].FindControl("txtQuantity");
                    items.Add(new ItemData
                    {
                        Serial = i + 1,
                        Name = txtName.Text,
                        Quantity = txtQuantity.Text
                    });

                }
            }

            return items;
        }

        // 数据实体类
        public class ItemData
        {
            public int Serial { get; set; }
            public string Name { get; set; }
            public string Quantity { get; set; }
        }

    }
}
