/*
 * Builds the right-click menu for the purchase-line grid and turns the chosen entry into one of
 * three input panels. The mouse handler records the hit cell in hittestinfo1 and adds entries
 * according to the column. The click handler later reads that same field to find the row, so the
 * two must run in that order. The entry Name strings are the keys the click handler switches on. A
 * separate handler re-totals a line, and then the invoice, when its quantity, rate or discount
 * cell is typed into.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class EditPurchase : Form
    {
        /// <summary>
        /// Right-click on the purchase lines, as the company window's purchase grid: column 17 gives
        /// the reverses and discounts, column 4 box quantity, columns 6 and 7 discount apply.
        /// </summary>
        private void dataGridView4_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only the right button builds a menu; any other click returns at once.
                if (e.Button != MouseButtons.Right)
                    return;
                ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
                // Kept in a field rather than a local because f_ItemClicked1 needs the row index
                // after this handler has returned.
                hittestinfo1 = dataGridView4.HitTest(e.X, e.Y);
                int colIndex = hittestinfo1.ColumnIndex;
                // Column 17 holds the line Total, as the constructor's select order shows. The
                // Names set here must match the cases in f_ItemClicked1.
                if (colIndex == 17)
                {
                    contextMenuStrip.Items.Add("Reverse").Name = "Reverse";
                    contextMenuStrip.Items.Add("Reverse With Fix QTY").Name = "ReverseWithFixQTY";
                    contextMenuStrip.Items.Add("Reverse With QTY 1").Name = "ReverseWithQTY1";
                    contextMenuStrip.Items.Add("Discount (RS)").Name = "DiscountRS";
                    contextMenuStrip.Items.Add("Discount (%)").Name = "DiscountPer";
                }
                // Column 4 is QUT, so box handling is offered only from the quantity cell.
                if (colIndex == 4)
                    contextMenuStrip.Items.Add("Manage Box QTY").Name = "ManageBoxQTY";
                // Columns 6 and 7 are the per-unit Discount and its QUT*Discount amount, so either
                // cell offers the same three entries.
                if (colIndex == 6 || colIndex == 7)
                {
                    contextMenuStrip.Items.Add("Apply Discount Forward (%)").Name = "ApplyDiscountForward";
                    contextMenuStrip.Items.Add("Apply Discount Reverse (%)").Name = "ApplyDiscountReversePer";
                    contextMenuStrip.Items.Add("Apply Discount Reverse (Rs)").Name = "ApplyDiscountReverseRs";
                }
                // A right-click on any other column adds no entries, and then no menu appears.
                if (contextMenuStrip.Items.Count > 0)
                    contextMenuStrip.Show(dataGridView4, new Point(e.X, e.Y));
                contextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(f_ItemClicked1);
            }
            catch (Exception ex)
            {
                // The error is appended to the log file with the time, the exception type, the
                // message and the stack trace's last space-separated word. The click is otherwise
                // ignored.
                System.IO.File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>Opens panel8 or panel9, or panel7 with the caption button5_Click acts on.</summary>
        private void f_ItemClicked1(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string name = e.ClickedItem.Name.ToString();
                if (name == "ManageBoxQTY")
                {
                    long itemId;
                    DataTable dataTable = new DataTable();
                    // If cell 0 doesn't parse as a number, no query runs, and the empty table
                    // leads to the fetch error below.
                    if (long.TryParse(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[0].Value.ToString(), out itemId))
                        dataTable = Database.Select("Select IsBoxPurchase From ItemList where ID = " + itemId.ToString());
                    if (dataTable.Rows.Count == 0)
                    {
                        MessageBox.Show("Error in fetching data");
                        return;
                    }
                    // Only an item whose IsBoxPurchase reads 1 may have its box quantity managed.
                    if (dataTable.Rows[0][0].ToString() != "1")
                    {
                        MessageBox.Show("It is not a Box Item.");
                        return;
                    }
                }
                // The screen cursor position is made relative to the form's outer corner, then
                // moved up by fixed offsets before the panel is placed there.
                Point p = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                // The two fixed-quantity reverses get panels of their own; every other entry, box
                // quantity included, uses panel7.
                Panel panel = name == "ReverseWithQTY1" ? panel8 : name == "ReverseWithFixQTY" ? panel9 : panel7;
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
                    // These two keep button23's current caption, because text is written back to
                    // it below.
                    case "ReverseWithQTY1": case "ReverseWithFixQTY": text = button23.Text; break;
                    // An unknown entry returns before any panel is hidden, so the screen stays as
                    // it was.
                    default: return;
                }
                // All three are hidden first so that only the chosen panel is left visible.
                panel7.Visible = panel8.Visible = panel9.Visible = false;
                // This is keyed on the entry Name, not the caption. The three ApplyDiscount
                // entries put button23 higher, while ManageBoxQTY and the rest use the lower spot.
                button23.Location = name.StartsWith("Apply") ? new Point(11, 54) : new Point(11, 77);
                // label109 shows only for the plain Reverse entry.
                label109.Visible = name == "Reverse";
                button23.Text = text;
                panel.Location = p;
                panel.Show();
            }
            catch (Exception ex)
            {
                // Unlike the grid handlers, this one shows errors to the user instead of logging
                // them.
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Re-totals a filled line when its QTY, rate or discount is typed, as EditInvoiceSale's grid
        /// does; the adjustments of the right-click menu set these cells themselves and are left alone.
        /// </summary>
        private void dataGridView4_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Columns 4 to 6 are QUT, Rate_Item and Discount. Edit mode is required so that
                // values set by code don't re-enter this path, and a null Total in cell 17 marks a
                // line not yet filled.
                if (e.RowIndex >= 0 && e.ColumnIndex >= 4 && e.ColumnIndex <= 6 && dataGridView4.IsCurrentCellInEditMode && dataGridView4.Rows[e.RowIndex].Cells[17].Value != null)
                {
                    UpdateLineAmounts(dataGridView4.Rows[e.RowIndex]);
                    RecalculateRowTaxes(dataGridView4.Rows[e.RowIndex], false);
                    // This runs last because it sums cells 7, 8, 10, 12, 14, 16 and 17 of every
                    // line, so this line's cells must already hold their recomputed values.
                    Calcinvoice1();
                }
            }
            catch (Exception ex)
            {
                // The failure is logged to the file in the same form as the mouse handler uses.
                System.IO.File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
