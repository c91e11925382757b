/*
 * Fills the form's sales summary labels from totals over Invoice_Sales for the current company,
 * and drives a right-click menu on dataGridView3 for line-level reversals, discounts and box
 * quantities. A right-click stores the hit-test result in hittestinfo and builds a new
 * ContextMenuStrip whose items depend on the clicked column. The menu's ItemClicked event is wired
 * to f_ItemClicked. f_ItemClicked switches on the chosen item's Name and positions, relabels and
 * shows panel1, panel2 or panel5, setting the text of button5 or button11 to match the chosen
 * action. Most exceptions are appended to the log file rather than shown, except in the
 * box-quantity branch.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TalreFen {
    public partial class EditInvoiceSale : Form {
        /// <summary>
        /// Reads one aggregate row and writes each figure to a label with two decimals, then
        /// derives the total tax from those label texts rather than from the query.
        /// </summary>
        public void summarySale() {
            try {
                DataTable dataTable = new DataTable();
                // Without GROUP BY the aggregate query yields a single row even when the company
                // has no invoices; Company_ID goes through SqlValue so numeric IDs stay unquoted
                // and others are quoted.
                dataTable = Database.Select("select count(*),Total(Total_SGST),Total(Total_CGST),Total(Total_IGST),Total(Total_CESS),Total(Grand_Total) from Invoice_Sales where Company_ID = " + SqlValue(Company_ID));
                if (dataTable.Rows.Count > 0) {
                    // Convert values directly assigned to labels.
                    TT.Text = Convert.ToDouble(dataTable.Rows[0][0].ToString()).ToString("F");
                    // Column 0 is the invoice count, so TT shows it as a decimal, e.g. 3 becomes
                    // "3.00"; the remaining columns are SGST, CGST, IGST, CESS and grand total in
                    // query order.
                    TS.Text = Convert.ToDouble(dataTable.Rows[0][1].ToString()).ToString("F");
                    TC.Text = Convert.ToDouble(dataTable.Rows[0][2].ToString()).ToString("F");
                    TI.Text = Convert.ToDouble(dataTable.Rows[0][3].ToString()).ToString("F");
                    TCE.Text = Convert.ToDouble(dataTable.Rows[0][4].ToString()).ToString("F");
                    TV.Text = Convert.ToDouble(dataTable.Rows[0][5].ToString()).ToString("F");

                    // Total tax amount from the summed tax labels.
                    try {
                        // Re-parses the formatted tax labels and adds them, e.g. SGST 9.00 + CESS
                        // 0.00 + CGST 9.00 + IGST 0.00 gives "18.00"; if any label fails to parse,
                        // TTA falls back to "0.0".
                        TTA.Text = (Convert.ToDouble(TS.Text) + Convert.ToDouble(TCE.Text) + Convert.ToDouble(TC.Text) + Convert.ToDouble(TI.Text)).ToString("F");
                    } catch (Exception) {
                        TTA.Text = "0.0";
                    }
                }
            } catch (Exception ex) {
                // Error logging with exception type, message and stack trace location.
                File.AppendAllText(@file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Turns a value into an SQL literal: text that parses as a long is returned unchanged
        /// (e.g. "42" stays 42), null becomes NULL, and anything else is single-quoted with
        /// embedded quotes doubled (e.g. A'B becomes 'A''B'). Numbers outside the long range are
        /// quoted as text.
        /// </summary>
        private static string SqlValue(string value) {
            long number;
            if (long.TryParse(value, out number)) return value;
            return value == null ? "NULL" : "'" + value.Replace("'", "''") + "'";
        }

        private void button2_Click(object sender, EventArgs e) {
            Close(); // Closes the form.
        }

        /// <summary>
        /// Only right-clicks do anything; the column under the pointer picks which menu items
        /// appear, and clicks on any other column build a menu that is never shown.
        /// </summary>
        private void dataGridView3_MouseClick(object sender, MouseEventArgs e) {
            try {
                // Handling right-click context menu options.
                if (e.Button == MouseButtons.Right) {
                    ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
                    // hittestinfo is kept in a field because f_ItemClicked later reads its
                    // RowIndex to find the item ID; it must be set before any menu item can be
                    // clicked.
                    hittestinfo = dataGridView3.HitTest(e.X, e.Y);
                    int colIndex = dataGridView3.HitTest(e.X, e.Y).ColumnIndex;

                    // Various configurations based on the clicked column.
                    if (colIndex == 17) {
                        // Show specific labels and configure panel locations and menu items.
                        label53.Visible = true;
                        label56.Visible = true;
                        // Keeps the grid-relative click point on the form in salesX and salesY.
                        salesX = e.X;
                        salesY = e.Y;
                        // Converts the screen cursor position to a point relative to the form's
                        // outer corner, lifted 17 pixels: cursor (500, 400) with the form at (100,
                        // 50) gives (400, 333). All three panels are placed at the same spot.
                        panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17);
                        panel2.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17);
                        panel5.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17);
                        // The Name given to each item is the key f_ItemClicked switches on, so a
                        // new item needs a matching case there.
                        contextMenuStrip.Items.Add("Reverse").Name = "Reverse";
                        contextMenuStrip.Items.Add("Reverse With Fix QTY").Name = "ReverseWithFixQTY";
                        contextMenuStrip.Items.Add("Reverse With QTY 1").Name = "ReverseWithQTY1";
                        contextMenuStrip.Items.Add("Discount (RS)").Name = "DiscountRS";
                        contextMenuStrip.Items.Add("Discount (RS) Per Item").Name = "DiscountRSP";
                        contextMenuStrip.Items.Add("Discount (%)").Name = "DiscountPer";
                        contextMenuStrip.Show(dataGridView3, new Point(e.X, e.Y));
                    }

                    // Similar configuration for other columns.
                    if (colIndex == 4) {
                        // panel2 is hidden here but panel1 is only moved; it stays hidden until a
                        // menu choice shows it.
                        panel2.Visible = false;
                        panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17);
                        contextMenuStrip.Items.Add("Manage Box QTY").Name = "ManageBoxQTY";
                        contextMenuStrip.Show(dataGridView3, new Point(e.X, e.Y));
                    }

                    if (colIndex == 6 || colIndex == 7) {
                        panel2.Visible = false;
                        panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17);
                        // Columns 6 and 7 both offer the same three discount-application options.
                        contextMenuStrip.Items.Add("Apply Discount Forward (%)").Name = "ApplyDiscountForward";
                        contextMenuStrip.Items.Add("Apply Discount Reverse (%)").Name = "ApplyDiscountReversePer";
                        contextMenuStrip.Items.Add("Apply Discount Reverse (Rs)").Name = "ApplyDiscountReverseRs";
                        contextMenuStrip.Show(dataGridView3, new Point(e.X, e.Y));
                    }

                    // The handler is attached after Show, which does not block, so it is in place
                    // before the user can pick an item; a new strip is built on each right-click,
                    // so handlers do not pile up on one menu.
                    contextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(f_ItemClicked);
                }
            } catch (Exception ex) {
                File.AppendAllText(@file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Most branches only prepare a panel and set a button caption; the caption set here tells
        /// the user which action the panel's button applies.
        /// </summary>
        private void f_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
            try {
                // Main switch handling the context menu item selection.
                switch (e.ClickedItem.Name.ToString()) {
                    case "ManageBoxQTY":
                        try {
                            DataTable dataTable = new DataTable();
                            // Looks up the clicked row's item by the ID in cell 0, using the row
                            // saved by the right-click handler.
                            dataTable = Database.Select("Select IsBox From ItemList where ID = " + SqlValue(dataGridView3.Rows[hittestinfo.RowIndex].Cells[0].Value.ToString()));
                            if (dataTable.Rows.Count > 0) {
                                // IsBox is compared as the text "1", so any other stored value
                                // counts as not a box item.
                                if (dataTable.Rows[0][0].ToString() == "1") {
                                    // Menu actions place the panel 60 pixels higher than the
                                    // right-click handler did, and button5 is moved to make room
                                    // for the input.
                                    panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                                    button5.Location = new Point(11, 77);
                                    panel1.Show();
                                    label51.Text = "Enter Box \n Amount";
                                    label53.Visible = false;
                                    label56.Visible = false;
                                    panel2.Visible = false;
                                    panel5.Visible = false;
                                    button5.Text = "Apply Box";
                                } else {
                                    MessageBox.Show("It is not a Box Item.");
                                }
                            } else {
                                MessageBox.Show("Error in fetching data");
                            }
                        } catch (Exception ex) {
                            // Unlike the rest of the handler, failures in this branch are shown to
                            // the user instead of logged.
                            MessageBox.Show(ex.GetType() + "\n" + ex.Message);
                        }
                        break;
                    // Handling other specific cases of discount and reversal.
                    case "Reverse":
                        panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        button5.Location = new Point(11, 77);
                        panel1.Show();
                        label51.Text = "Bill Amount";
                        // Reverse is the only panel1 action that shows label53 and label56; the
                        // discount actions hide them.
                        label53.Visible = true;
                        label56.Visible = true;
                        panel2.Visible = false;
                        panel5.Visible = false;
                        button5.Text = "Apply Reverse";
                        break;
                    case "DiscountRS":
                        panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        button5.Location = new Point(11, 77);
                        label51.Text = "Bill Amount";
                        panel1.Show();
                        label53.Visible = false;
                        label56.Visible = false;
                        panel2.Visible = false;
                        panel5.Visible = false;
                        button5.Text = "Discount RS";
                        break;
                    case "DiscountRSP":
                        panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        button5.Location = new Point(11, 77);
                        label51.Text = "Bill Amount";
                        panel1.Show();
                        label53.Visible = false;
                        label56.Visible = false;
                        panel2.Visible = false;
                        panel5.Visible = false;
                        button5.Text = "Discount RS/Item";
                        break;
                    case "DiscountPer":
                        panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        button5.Location = new Point(11, 77);
                        label51.Text = "Bill Amount";
                        panel1.Show();
                        label53.Visible = false;
                        label56.Visible = false;
                        panel2.Visible = false;
                        panel5.Visible = false;
                        button5.Text = "Discount Per";
                        break;
                    case "ApplyDiscountForward":
                        panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        // button5 is placed twice; the later position (11, 54) is the one that
                        // stays.
                        button5.Location = new Point(11, 55);
                        panel2.Visible = false;
                        label51.Text = "Dis (%)";
                        panel5.Visible = false;
                        label53.Visible = false;
                        label56.Visible = false;
                        button5.Location = new Point(11, 54);
                        panel1.Show();
                        button5.Text = "Apply Discount Forward";
                        break;
                    case "ApplyDiscountReversePer":
                        panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        button5.Location = new Point(11, 55);
                        label53.Visible = false;
                        label51.Text = "Dis (%)";
                        label56.Visible = false;
                        panel5.Visible = false;
                        button5.Location = new Point(11, 54);
                        panel2.Visible = false;
                        panel1.Show();
                        button5.Text = "Apply Discount Reverse (%)";
                        break;
                    case "ApplyDiscountReverseRs":
                        panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        button5.Location = new Point(11, 55);
                        label53.Visible = false;
                        label51.Text = "Dis (Rs)";
                        label56.Visible = false;
                        panel5.Visible = false;
                        button5.Location = new Point(11, 54);
                        panel1.Show();
                        panel2.Visible = false;
                        button5.Text = "Apply Discount Reverse (Rs)";
                        break;
                    case "ReverseWithFixQTY":
                        // Fixed-quantity reversal uses panel2, resized to 218 by 139, and captions
                        // button11 instead of button5.
                        panel1.Visible = false;
                        panel5.Visible = false;
                        panel2.Size = new Size(218, 139);
                        panel2.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        panel2.Show();
                        button11.Text = "Reverse With Fix QTY";
                        break;
                    case "ReverseWithQTY1":
                        panel1.Visible = false;
                        panel2.Visible = false;
                        // QTY-1 reversal shows panel5 alone and sets button11's caption too.
                        panel5.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        panel5.Show();
                        button11.Text = "Reverse With QTY 1";
                        break;
                    // Unmatched item names are ignored.
                    default:
                        break;
                }
            } catch (Exception ex) {
                // Same log format as the other handlers.
                File.AppendAllText(@file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
