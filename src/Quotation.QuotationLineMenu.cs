/*
 * Gives the quotation grid a right-click menu and keeps its lines filled. A right-click stores the
 * hit test in the form field hittestinfo and builds a menu from the column under the pointer. A
 * chosen item is checked (box quantity only for box items) and turned into a caption on button5,
 * and panel1 is shown near the cursor. Item picks and typed QTY, rate or discount go through the
 * company window's static FillLine and then Calcinvoice.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class Quotation : Form
    {
        /// <summary>
        /// Right-click on the quotation lines, as the company window's sales grid: column 17 gives
        /// reverse and discount, column 4 box quantity, columns 6 and 7 discount apply.
        /// </summary>
        private void dataGridView3_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Right)
                    return;
                ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
                // f_ItemClicked reads the row from this field after the menu closes, so it must be
                // set before the menu shows.
                hittestinfo = dataGridView3.HitTest(e.X, e.Y);
                int colIndex = hittestinfo.ColumnIndex;
                // Outside the cells the hit test gives column -1, so no items are added and no
                // menu shows.
                if (colIndex == 17)
                {
                    contextMenuStrip.Items.Add("Reverse").Name = "Reverse";
                    contextMenuStrip.Items.Add("Discount (RS)").Name = "DiscountRS";
                    contextMenuStrip.Items.Add("Discount (%)").Name = "DiscountPer";
                }
                if (colIndex == 4)
                    contextMenuStrip.Items.Add("Manage Box QTY").Name = "ManageBoxQTY";
                if (colIndex == 6 || colIndex == 7)
                {
                    contextMenuStrip.Items.Add("Apply Discount Forward (%)").Name = "ApplyDiscountForward";
                    contextMenuStrip.Items.Add("Apply Discount Reverse (%)").Name = "ApplyDiscountReversePer";
                    contextMenuStrip.Items.Add("Apply Discount Reverse (Rs)").Name = "ApplyDiscountReverseRs";
                }
                if (contextMenuStrip.Items.Count > 0)
                    contextMenuStrip.Show(dataGridView3, new Point(e.X, e.Y));
                // ContextMenuStrip.Show does not wait for a choice, so a handler attached after it
                // still gets the click. A new strip is built for each right-click, so each strip
                // has only one handler.
                contextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(f_ItemClicked);
            }
            catch (Exception ex)
            {
                System.IO.File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>Opens panel1 with the caption button5_Click acts on.</summary>
        private void f_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string name = e.ClickedItem.Name.ToString();
                if (name == "ManageBoxQTY")
                {
                    long itemId;
                    DataTable dataTable = new DataTable();
                    // Column 0 is bound with ID as its value member, so Value is the item ID. A
                    // non-numeric value leaves the table empty and gives the error message below,
                    // and a null value throws into the catch.
                    if (long.TryParse(dataGridView3.Rows[hittestinfo.RowIndex].Cells[0].Value.ToString(), out itemId))
                        dataTable = Database.Select("Select IsBox From ItemList where ID = " + itemId.ToString());
                    if (dataTable.Rows.Count == 0)
                    {
                        MessageBox.Show("Error in fetching data");
                        return;
                    }
                    // IsBox must read exactly "1"; any other value, including an empty one,
                    // rejects the item.
                    if (dataTable.Rows[0][0].ToString() != "1")
                    {
                        MessageBox.Show("It is not a Box Item.");
                        return;
                    }
                }
                string text;
                switch (name)
                {
                    case "ManageBoxQTY": text = "Apply Box"; break;
                    case "Reverse": text = "Apply Reverse"; break;
                    case "DiscountRS": text = "Discount RS"; break;
                    case "DiscountPer": text = "Discount Per"; break;
                    case "ApplyDiscountForward": text = "Apply Discount Forward"; break;
                    case "ApplyDiscountReversePer": text = "Apply Discount Reverse (%)"; break;
                    case "ApplyDiscountReverseRs": text = "Apply Discount Reverse (Rs)"; break;
                    // An unknown item name leaves panel1 as it is.
                    default: return;
                }
                // Cursor.Position is in screen coordinates. Subtracting the form's Left and Top
                // and then 77 more places the panel above the pointer: a cursor at (500, 400) on a
                // form at (100, 50) gives (400, 273).
                panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                // Only names starting with "Apply" take the upper place. ManageBoxQTY, though its
                // caption is "Apply Box", gets (11, 77) like Reverse and the two Discount items.
                button5.Location = name.StartsWith("Apply") ? new Point(11, 54) : new Point(11, 77);
                // label56 shows only for Reverse and is hidden for every other caption.
                label56.Visible = name == "Reverse";
                button5.Text = text;
                panel1.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Picking an item fills the line as the company window's sales grid does, with CGST/SGST
        /// (no customer: the company's own state); a typed QTY, rate or discount re-totals it.
        /// </summary>
        private void dataGridView3_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Column 0 is the item column here, in the place of the company window's Combo1.
                if (e.RowIndex >= 0 && (e.ColumnIndex == 0 || e.ColumnIndex >= 4 && e.ColumnIndex <= 6 && dataGridView3.IsCurrentCellInEditMode && dataGridView3.Rows[e.RowIndex].Cells[17].Value != null))
                {
                    DataGridViewRow row = dataGridView3.Rows[e.RowIndex];
                    if (row.Cells[0].FormattedValue.ToString() == "") return;
                    // flage is always true, so quotation lines take CGST and SGST and IGST stays
                    // 0.
                    OpenCompany.FillLine(row, e.ColumnIndex == 0, true, Company_ID);
                    Calcinvoice();
                }
            }
            catch (Exception ex)
            {
                System.IO.File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
