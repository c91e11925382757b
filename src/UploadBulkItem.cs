/*
 * Turns a spreadsheet row into one ItemList row for the company, then rebinds the item pickers
 * handed in by the caller. The constructor keeps those grid columns and combo boxes and sets
 * sixteen sheet columns with their headers. Save checks and inserts a row, and Uploaded refreshes
 * every picker from the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace TalreFen
{
    // Items from a sheet into ItemList, one row an item, in the columns of OpenCompany.selectData's item list;
    // afterwards the caller's item pickers are filled again as ItemRefresh fills them.
    public class UploadBulkItem : BulkSheetForm
    {
        private DataGridViewComboBoxColumn Combo1;
        private DataGridViewComboBoxColumn Combo2;
        /// <summary>
        /// The five item combo boxes rebound by Uploaded, in the order the constructor receives
        /// them.
        /// </summary>
        private ComboBox[] comboBoxes;

        public UploadBulkItem(string type, string Company_ID, DataGridViewComboBoxColumn Combo1, DataGridViewComboBoxColumn Combo2, DataGridView dataGridView5, SQLiteDataAdapter sda, DataSet item, int pagerecordItem, long pagecounnterItem, ToolStripLabel toolStripLabel1, long itemcount, string search, ToolStripTextBox toolStripTextBox1, TextBox textBox3, TextBox textBox2, OpenCompany form, ComboBox comboBox6, ComboBox comboBox7, ComboBox comboBox10, ComboBox comboBox12, ComboBox comboBox13)
        {
            this.Company_ID = Convert.ToInt64(Company_ID);
            this.Combo1 = Combo1;
            this.Combo2 = Combo2;
            this.comboBoxes = new ComboBox[] { comboBox6, comboBox7, comboBox10, comboBox12, comboBox13 };
            // Sixteen data columns, whose headers below line up with r[1] to r[16] in Save.
            this.columns = 16;
            InitializeComponent("Upload Bulk Items", "Item Name", "Item Type", "HSN SAC Code", "Item SKU Code", "Selling Price", "Purchase Price", "Discount", "With TAX Selling", "With TAX Purchase", "Is Box Sales", "Per Box Item Sales", "Box Price Sales", "Is Box Purchase", "Per Box Item Purchase", "Box Price Purchase", "Item Category");
        }

        protected override string Save(List<string[]> rows)
        {
            // Only the first array in the list is read. Its index k holds the k-th header, so r[1]
            // is Item Name and r[16] is Item Category.
            string[] r = rows[0];
            return Row(r, () =>
            {
                if (r[1] == "") throw new Exception("Item Name is empty");
                // The checks run in order and the first failure throws with its message: an empty
                // name, then an item of that name that already exists, then an HSN/SAC code found
                // in neither table.
                if (Database.GetSellingPrice(r[1], Company_ID).Rows.Count > 0) throw new Exception("Item '" + r[1] + "' already exists");
                // Codes are compared as integers on both sides, so a sheet value of 0401 matches a
                // stored 401; the one @p0 value is used in both halves of the union.
                if (SqlParam.Select("select HSN_Code from HSN where cast(HSN_Code as integer) = cast(@p0 as integer) union select SAC_Code from SAC where cast(SAC_Code as integer) = cast(@p0 as integer)", r[3]).Rows.Count == 0) throw new Exception("HSN/SAC Code '" + r[3] + "' not found");
                // Number is called on the price, discount, per-box count and box price columns
                // before anything is inserted.
                foreach (int c in new[] { 5, 6, 7, 11, 12, 14, 15 }) Number(r[c], true);
                // Only "yes" in any letter case gives 1; "no", blank or anything else stores 0.
                Func<int, int> yes = c => r[c].ToLower() == "yes" ? 1 : 0;
                // Values bind in column order to @p0..@p16. Company_ID fills Item_ID, and the
                // with-tax and box flags go in as 0 or 1.
                SqlParam.Execute("insert into ItemList (Item_ID,Item_Description,Item_Type,HSN_SAC_Code,Item_SKU_Code,Selling_Price,Purchase_Price,Discount,WithSellingTAX,WithPurchaesTAX,IsBox,ItemCount,BoxPrice,IsBoxPurchase,ItemCountPurchase,BoxPricePurchase,Item_Category) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16)", Company_ID, r[1], r[2], r[3], r[4], r[5], r[6], r[7], yes(8), yes(9), yes(10), r[11], r[12], yes(13), r[14], r[15], r[16]);
                return "Added";
            });
        }

        protected override void Uploaded()
        {
            // Both grid combo columns get a fresh SelectItemList1 table, shown by column a and
            // keyed by column i.
            foreach (DataGridViewComboBoxColumn c in new[] { Combo1, Combo2 })
            {
                c.DataSource = Database.SelectItemList1(Company_ID);
                c.DisplayMember = "a";
                c.ValueMember = "i";
            }
            foreach (ComboBox c in comboBoxes)
            {
                c.DataSource = Database.SelectItemList(Company_ID);
                c.DisplayMember = "Item_Description";
                c.ValueMember = "ID";
                // Clearing the selection leaves each picker empty after the rebind instead of
                // showing the first item.
                c.SelectedIndex = -1;
            }
        }
    }
}
