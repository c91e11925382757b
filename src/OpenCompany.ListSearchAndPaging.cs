/*
 * Searches and pages the form's lists, and holds the cash memo switch and the add bank button.
 * Each search handler zeroes its list's page counter, reloads the list, then calls find. find
 * toggles the button between Search and Cancel Search. When searching, it splices a filter into
 * the adapter's select command and stores the filtered row total in the list's count field. Each
 * pager passes that counter by reference and the stored total to page, which moves the offset and
 * refills one page of rows.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// The lists' toolbar Search buttons: each refills its list from the first row, then
        /// find toggles the button and, when searching, narrows the list to the box's text.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e) { pagecounnterItem = 0; selectData(); find(toolStripButton5, toolStripTextBox1, sda, item, pagerecordItem, ref itemcount, toolStripLabel1, "trim(lower(a.Item_Description)) = @s1"); }

        /// <summary>
        /// Contacts match on business name.
        /// </summary>
        private void toolStripButton9_Click(object sender, EventArgs e) { pagecounnterItem1 = 0; selectData2(); find(toolStripButton9, toolStripTextBox2, sda1, Contact, pagerecordItem1, ref itemcount1, toolStripLabel3, "trim(lower(Business_Name)) = @s1"); }

        /// <summary>
        /// A purchase matches when its invoice ID equals the text or its vendor is a contact with
        /// that business name; the parentheses keep the or inside the and that find puts before the
        /// filter.
        /// </summary>
        private void toolStripButton17_Click(object sender, EventArgs e) { pagecounnterItem2 = 0; selectData5(); find(toolStripButton17, toolStripTextBox3, sda2, Purchase, pagerecordItem2, ref itemcount2, toolStripLabel5, "(trim(lower(Invoice_ID)) = @s1 or Vendor_Name IN (select ID from ContactList where trim(Lower(Business_Name)) = @s1 And Contact_ID = @id))"); }

        /// <summary>
        /// Receipts match by number or business name, in parentheses for the same reason.
        /// </summary>
        private void toolStripButton31_Click(object sender, EventArgs e) { pagecounnterItem5 = 0; selectData14(); find(toolStripButton31, toolStripTextBox5, sda5, ReceiptSet, pagerecordItem5, ref itemcount5, toolStripLabel9, "(trim(lower(a.Receipt_Number)) = @s1 or trim(lower(b.Business_Name)) = @s1)"); }

        private void toolStripButton38_Click(object sender, EventArgs e) { pagecounnterItem4 = 0; selectData12(); find(toolStripButton38, toolStripTextBox6, sda4, Contact_Ledger, pagerecordItem4, ref itemcount4, toolStripLabel11, "trim(lower(b.Business_Name)) = @s1"); }

        private void toolStripButton45_Click(object sender, EventArgs e) { pagecounnterItem6 = 0; selectData19(); find(toolStripButton45, toolStripTextBox7, sda6, ILedger, pagerecordItem6, ref itemcount6, toolStripLabel13, "trim(lower(b.Item_Description)) = @s1"); }

        /// <summary>
        /// Sales: selectData10 lists the invoices by number or customer name, with their totals.
        /// </summary>
        private void toolStripButton24_Click(object sender, EventArgs e)
        {
            // Sales toggles on its own instead of calling find; zeroing the counter first makes
            // its pager start from the first row in either state.
            pagecounnterItem3 = 0;
            if (toolStripButton24.Text == "Search") { toolStripButton24.Text = "Cancel Search"; selectData10(toolStripTextBox4.Text.Trim()); }
            else { toolStripButton24.Text = "Search"; toolStripTextBox4.Text = ""; selectData9(); summarySale(); }
        }

        void find(ToolStripButton button, ToolStripTextBox box, SQLiteDataAdapter sda, DataSet ds, int record, ref long count, ToolStripLabel label, string filter)
        {
            try
            {
                // Cancel path: the caller has already reloaded the list, so only the button and
                // box are reset, and count is left as it is.
                if (button.Text != "Search") { button.Text = "Search"; box.Text = ""; return; }
                button.Text = "Cancel Search";
                // The text is trimmed and lowercased to match the filters' trim(lower(...)), so "
                // Widget " matches a stored "widget" but not "widgets": the match is exact, not
                // partial.
                string s1 = box.Text.Trim().ToLower(), sql = sda.SelectCommand.CommandText;
                // LastIndexOf is case-sensitive, so the filter goes before a lowercase " order by"
                // only; without one, the filter is appended at the end.
                int o = sql.LastIndexOf(" order by");
                // The filter begins with " and ", so it narrows the conditions already in the
                // select command.
                sda.SelectCommand.CommandText = sql = sql.Insert(o < 0 ? sql.Length : o, " and " + filter);
                sda.SelectCommand.Parameters.AddWithValue("@s1", s1);
                // Only the first page, rows 0 to record-1, replaces the rows of the list's table.
                ds.Clear(); sda.Fill(ds, 0, record, ds.Tables[0].TableName);
                // The total is counted over the filtered query, so paging and the label follow the
                // search results.
                count = countOf("select count(*) from (" + sql + ")", s1: s1);
                // Seven matches show "1 To 7"; no match shows "0 To 0".
                label.Text = (ds.Tables[0].Rows.Count == 0 ? 0 : 1) + " To " + count;
            }
            catch (Exception ex) { log(ex); }
        }

        /// <summary>
        /// The plain pagers (First, Previous, Next, Last) of the sales, purchase, items, contacts,
        /// stock, stock ledger and account balance lists, paging as the receipt pager
        /// toolStripButton32 to 35 does.
        /// </summary>
        private void salesPager_Click(object sender, EventArgs e) { page(sender, ref pagecounnterItem3, pagerecordItem3, itemcount3, sda3, Sales, toolStripLabel7); }

        private void purchasePager_Click(object sender, EventArgs e) { page(sender, ref pagecounnterItem2, pagerecordItem2, itemcount2, sda2, Purchase, toolStripLabel5); }

        private void itemsPager_Click(object sender, EventArgs e) { page(sender, ref pagecounnterItem, pagerecordItem, itemcount, sda, item, toolStripLabel1); }

        private void contactsPager_Click(object sender, EventArgs e) { page(sender, ref pagecounnterItem1, pagerecordItem1, itemcount1, sda1, Contact, toolStripLabel3); }

        private void stockPager_Click(object sender, EventArgs e) { page(sender, ref pagecounnterItem6, pagerecordItem6, itemcount6, sda6, ILedger, toolStripLabel13); }

        private void stockLedgerPager_Click(object sender, EventArgs e) { page(sender, ref pagecounnterItem7, pagerecordItem7, itemcount7, sda7, ILedgerSet, toolStripLabel15); }

        private void balancePager_Click(object sender, EventArgs e) { page(sender, ref pagecounnterItem4, pagerecordItem4, itemcount4, sda4, Contact_Ledger, toolStripLabel11); }

        /// <summary>
        /// counter is passed by ref so the list's field keeps its offset between clicks; count is
        /// the total stored by the last load or search.
        /// </summary>
        void page(object sender, ref long counter, int record, long count, SQLiteDataAdapter sda, DataSet ds, ToolStripLabel label)
        {
            try
            {
                switch (((ToolStripItem)sender).Text)
                {
                    case "First": counter = 0; break;
                    // Clamped at zero: offset 10 with pages of 25 goes back to 0.
                    case "Previous": counter = Math.Max(0, counter - record); break;
                    // With 60 rows and pages of 25, offset 25 moves to 50, but offset 50 stays
                    // because 75 >= 60.
                    case "Next": if (counter + record >= count) return; counter += record; break;
                    // Any other caption, such as Last, does nothing when every row fits on one
                    // page; otherwise 60 rows give offset 50.
                    default: if (count <= record) return; counter = lastPageStart(count, record); break;
                }
                ds.Clear();
                // Fill takes an int start, and an offset beyond int range throws and is logged.
                sda.Fill(ds, Convert.ToInt32(counter), record, ds.Tables[0].TableName);
                // The label shows the first row on the page and the total, for example "51 To 60";
                // an empty page shows the offset itself.
                label.Text = (ds.Tables[0].Rows.Count == 0 ? counter : counter + 1) + " To " + count;
            }
            catch (Exception ex) { log(ex); }
        }

        /// <summary>
        /// The offset of a list's last page: 60 rows in pages of 25 give 50, 50 rows give 25 (a
        /// full last page).
        /// </summary>
        static long lastPageStart(long count, int record) => count - (count % record == 0 ? record : count % record);

        /// <summary>
        /// The Setting menu's cash memo switch: turns 'allow case memo' over between 'true' and
        /// 'false'; it shows "Enable" with the checkmark when on, as the item price and JSON switches.
        /// </summary>
        private void cashMemoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The caption reads Enable while the memo is on, so a click while it reads Disable
            // turns it on, and the reverse.
            bool on = cashMemoToolStripMenuItem.Text != "Enable";
            // The setting is stored as the text "true" or "false", matched on company ID and
            // parameter name.
            SqlParam.Execute("update Company_Parameter set Parameter_Value = @p1 where Parameter_ID = @p0 and Parameter_Name = 'allow case memo'", Company_ID, on ? "true" : "false");
            cashMemo(on);
        }

        /// <summary>
        /// The caption and icon set here are the state the click handler reads back on the next
        /// click.
        /// </summary>
        void cashMemo(bool on)
        {
            cashMemoToolStripMenuItem.Text = on ? "Enable" : "Disable";
            cashMemoToolStripMenuItem.Image = on ? TalreFen.Properties.Resources.icons8_Checkmark_32 : TalreFen.Properties.Resources.icons8_Delete_32;
        }

        /// <summary>
        /// Adds the bank named in toolStripTextBox9 to this company's bank accounts.
        /// </summary>
        private void toolStripButton94_Click(object sender, EventArgs e)
        {
            try
            {
                // A blank or spaces-only name is refused before any insert.
                if (toolStripTextBox9.Text.Trim() == "") { MessageBox.Show("Please Enter Bank Name."); return; }
                SqlParam.Execute("insert into Bank_Detail (Account_ID,Bank_Name) values (@p0,@p1)", Company_ID, toolStripTextBox9.Text.Trim());
                // The box is cleared only after the insert succeeds; if it fails, the exception is
                // logged and the name stays in the box.
                toolStripTextBox9.Text = "";
                // The refresh runs after the insert, so the new bank is included.
                selectData36();
                addBankLedger();
            }
            catch (Exception ex) { log(ex); }
        }
    }
}
