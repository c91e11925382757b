/*
 * Handles the action column of the sales and purchase invoice lists, and the right-click menu on
 * the lines of a new sales invoice. When the user picks a value in column 0 of a list, the
 * dirty-state handler commits it at once, so CellValueChanged runs straight away. That handler
 * reads the row's cells, then opens a PDF, opens an edit dialog, writes JSON, or deletes after a
 * confirm. It then puts "Click Here" back in the cell. The right-click handler stores the hit cell
 * in hittestinfo and builds a menu for that column. f_ItemClicked checks box items and sets
 * button5's caption and position before it shows panel1.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        private void dataGridView2_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits only a pending edit. Without this, a combo pick would be committed only when
            // the cell loses focus, so the action would run late.
            if (dataGridView2.IsCurrentCellDirty)
            {
                dataGridView2.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Runs the action picked in Column1 of the sales list. Cells 1 to 10 are selectData9's
        /// columns: 1 Invoice_ID, 2 business name, 3 Invoice_Date, 6 Reference, 7 Customer_Name
        /// (the ContactList ID).
        /// </summary>
        private void dataGridView2_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Only the action column of a data row counts. A header cell has RowIndex -1 and
                // is ignored. "Click Here", written back at the end, matches none of the actions
                // below.
                if (e.ColumnIndex == 0 && e.RowIndex >= 0)
                {
                    DataGridViewRow row = dataGridView2.Rows[e.RowIndex];
                    string str = row.Cells[0].FormattedValue.ToString();
                    string id = row.Cells[1].FormattedValue.ToString();
                    if (str == "PDF")
                    {
                        // The returned text is used in two ways. If it names an existing file,
                        // that file is opened. Otherwise the text itself is shown as the message.
                        string path = new Comman().generateInvoicePdf1(id, row.Cells[2].FormattedValue.ToString(), row.Cells[3].FormattedValue.ToString(), row.Cells[6].FormattedValue.ToString(), Company_ID, row.Cells[7].FormattedValue.ToString());
                        if (File.Exists(path))
                        {
                            // Opens the PDF with the shell's default application for the file
                            // type.
                            Process.Start(path);
                        }
                        else
                        {
                            MessageBox.Show(path);
                        }
                    }
                    else if (str == "Edit")
                    {
                        // The captions of three tool strip buttons are passed on, along with the
                        // company and the invoice number.
                        EditInvoiceSale f = new EditInvoiceSale(this, Company_ID.ToString(), id, toolStripButton38.Text, toolStripButton24.Text, toolStripButton52.Text);
                        f.ShowDialog();
                    }
                    else if (str == "JSON")
                    {
                        new Comman().CreateInvoiceJSONFile(id, Company_ID);
                    }
                    else if (str == "Delete")
                    {
                        // As deleteSalesInvoiceToolStripMenuItem_Click does for all invoices: the
                        // lines, then the header.
                        if (deleteOperationToolStripMenuItem.CheckState == CheckState.Checked)
                        {
                            // Deleting needs two things: the "Delete Operation" menu item must be
                            // checked, and the user must answer Yes. Otherwise nothing is removed.
                            if (MessageBox.Show("Are you sure to delete this Sales Invoice?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // Lines are removed before the header. Only the row count of the
                                // header delete decides which message is shown. So an invoice with
                                // no header row reports failure even if lines were removed.
                                SqlParam.Execute("delete from Invoice_Sales_List where Invoice_ID = @p0 and Company_ID = @p1", id, Company_ID);
                                if (SqlParam.Execute("delete from Invoice_Sales where Invoice_ID = @p0 and Company_ID = @p1", id, Company_ID) > 0)
                                {
                                    MessageBox.Show("Successfully Delete Sales Invoice.");
                                }
                                else
                                {
                                    MessageBox.Show("Fail Delete Sales Invoice.");
                                }
                                // Totals and search suggestions are refreshed whether the delete
                                // succeeded or failed.
                                summarySale();
                                addSalesSearch();
                                // The sales list is refilled here only when both search buttons
                                // show "Search". Otherwise it is not reloaded by this handler.
                                if (toolStripButton24.Text == "Search" && toolStripButton52.Text == "Search")
                                {
                                    selectData11();
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Delete Operation has fail because Delete Operation is disable.");
                        }
                    }
                    // Resetting the cell lets the same action be picked again later as a real
                    // change. This covers every branch, including a pick that matched no action.
                    dataGridView2.Rows[e.RowIndex].Cells[0].Value = "Click Here";
                }
            }
            catch (Exception ex)
            {
                // Errors are appended to the log file, not shown. A failing PDF or delete
                // therefore leaves no message on screen.
                log(ex);
            }
        }

        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridView1.IsCurrentCellDirty)
            {
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Runs the action picked in Column2 of the purchase list: cell 1 is Invoice_ID, cell 6
        /// the Invoice_Purchase ID (purchaseList), which tells apart equal numbers of two vendors.
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0 && e.RowIndex >= 0)
                {
                    DataGridViewRow row = dataGridView1.Rows[e.RowIndex];
                    string str = row.Cells[0].FormattedValue.ToString();
                    string id = row.Cells[1].FormattedValue.ToString();
                    if (str == "Edit")
                    {
                        // EditPurchase receives Company_ID as it is, while EditInvoiceSale
                        // receives it as a string.
                        EditPurchase f = new EditPurchase(this, Company_ID, id);
                        f.ShowDialog();
                    }
                    else if (str == "Delete")
                    {
                        if (deleteOperationToolStripMenuItem.CheckState == CheckState.Checked)
                        {
                            if (MessageBox.Show("Are you sure to delete this Purchase Invoice?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // Cell 6 is the ID column of purchaseList. It is shifted one place
                                // right by the action column in cell 0, just as Invoice_ID sits in
                                // cell 1.
                                string rid = row.Cells[6].FormattedValue.ToString();
                                // The lines must go first. The subquery reads PurchaseLedgerID
                                // from the header row, which the next statement removes. Matching
                                // on that ledger keeps another vendor's invoice with the same
                                // number untouched.
                                SqlParam.Execute("delete from Invoice_Purchase_List where Invoice_ID = @p0 and Company_ID = @p1 and PurchaseLedgerID = (select PurchaseLedgerID from Invoice_Purchase where ID = @p2)", id, Company_ID, rid);
                                // The header is removed by its row ID, not by invoice number. Its
                                // affected-row count picks the message.
                                if (SqlParam.Execute("delete from Invoice_Purchase where ID = @p0 and Company_ID = @p1", rid, Company_ID) > 0)
                                {
                                    MessageBox.Show("Successfully Delete Purchase Invoice.");
                                }
                                else
                                {
                                    MessageBox.Show("Fail Delete Purchase Invoice.");
                                }
                                summaryPurchase();
                                addPurchaseSearch();
                                // The purchase list is refilled only while toolStripButton17 shows
                                // "Search". Otherwise it keeps its current rows.
                                if (toolStripButton17.Text == "Search")
                                {
                                    selectData7();
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Delete Operation has fail because Delete Operation is disable.");
                        }
                    }
                    dataGridView1.Rows[e.RowIndex].Cells[0].Value = "Click Here";
                }
            }
            catch (Exception ex)
            {
                log(ex);
            }
        }

        /// <summary>
        /// Right-click on the new sales invoice lines, as EditInvoiceSale's menu: column 17 gives
        /// reverse and discount, column 4 box quantity, columns 6 and 7 discount apply. The choice
        /// opens panel1 with the caption button5_Click acts on.
        /// </summary>
        private void dataGridView3_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a right button opens a menu. A new ContextMenuStrip is built on every
                // click.
                if (e.Button == MouseButtons.Right)
                {
                    ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
                    // Kept in a field because f_ItemClicked runs later and needs this row to read
                    // the item ID.
                    hittestinfo = dataGridView3.HitTest(e.X, e.Y);
                    int colIndex = dataGridView3.HitTest(e.X, e.Y).ColumnIndex;
                    // A click outside any cell gives ColumnIndex -1. That matches none of the
                    // columns, so no menu is shown.
                    if (colIndex == 17)
                    {
                        label56.Visible = true;
                        // The grid-relative click point is stored for later use by other handlers.
                        salesX = e.X;
                        salesY = e.Y;
                        // The cursor's screen position minus the form's Left and Top gives form
                        // coordinates. These place both panels 17 pixels above the pointer.
                        panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17);
                        panel5.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17);
                        contextMenuStrip.Items.Add("Reverse").Name = "Reverse";
                        contextMenuStrip.Items.Add("Discount (RS)").Name = "DiscountRS";
                        contextMenuStrip.Items.Add("Discount (RS) Per Item").Name = "DiscountRSP";
                        contextMenuStrip.Items.Add("Discount (%)").Name = "DiscountPer";
                        contextMenuStrip.Show(dataGridView3, new Point(e.X, e.Y));
                    }
                    if (colIndex == 4)
                    {
                        panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17);
                        contextMenuStrip.Items.Add("Manage Box QTY").Name = "ManageBoxQTY";
                        contextMenuStrip.Show(dataGridView3, new Point(e.X, e.Y));
                    }
                    if (colIndex == 6 || colIndex == 7)
                    {
                        panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17);
                        contextMenuStrip.Items.Add("Apply Discount Forward (%)").Name = "ApplyDiscountForward";
                        contextMenuStrip.Items.Add("Apply Discount Reverse (%)").Name = "ApplyDiscountReversePer";
                        contextMenuStrip.Items.Add("Apply Discount Reverse (Rs)").Name = "ApplyDiscountReverseRs";
                        contextMenuStrip.Show(dataGridView3, new Point(e.X, e.Y));
                    }
                    // Show returns at once, so attaching the handler after it still catches the
                    // user's pick. Because each menu is new, it gets exactly one handler.
                    contextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(f_ItemClicked);
                }
            }
            catch (Exception ex)
            {
                log(ex);
            }
        }

        private void f_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string name = e.ClickedItem.Name.ToString();
                // Only the box quantity choice needs a database check before the panel opens.
                if (name == "ManageBoxQTY")
                {
                    long itemId;
                    DataTable dataTable = new DataTable();
                    // Cell 0 must parse as a long to be queried. Text such as "abc" runs no query,
                    // leaves dataTable empty, and ends in "Error in fetching data".
                    if (long.TryParse(dataGridView3.Rows[hittestinfo.RowIndex].Cells[0].Value.ToString(), out itemId))
                        dataTable = Database.Select("Select IsBox From ItemList where ID = " + itemId.ToString());
                    // An empty result covers both an unparsable ID and an ID with no ItemList row.
                    if (dataTable.Rows.Count == 0)
                    {
                        MessageBox.Show("Error in fetching data");
                        return;
                    }
                    // IsBox must read exactly "1". Any other text, including an empty one, stops
                    // here.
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
                    case "DiscountRSP": text = "Discount RS/Item"; break;
                    case "DiscountPer": text = "Discount Per"; break;
                    case "ApplyDiscountForward": text = "Apply Discount Forward"; break;
                    case "ApplyDiscountReversePer": text = "Apply Discount Reverse (%)"; break;
                    case "ApplyDiscountReverseRs": text = "Apply Discount Reverse (Rs)"; break;
                    // An unknown item name returns before panel1 is moved or shown.
                    default: return;
                }
                // The discount-apply modes sit button5 higher, as EditInvoiceSale does.
                panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                // The test is on the item's Name, not its caption. So ManageBoxQTY, captioned
                // "Apply Box", still gets the lower position (11, 77).
                button5.Location = name.StartsWith("Apply") ? new Point(11, 54) : new Point(11, 77);
                // label56 is shown only for Reverse, even though the column-17 menu already made
                // it visible.
                label56.Visible = name == "Reverse";
                panel5.Visible = false;
                // These captions are what button5_Click compares against. A caption changed here
                // must be changed there too.
                button5.Text = text;
                panel1.Show();
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one shows the exception type and message instead
                // of writing them to the log file.
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }
    }
}
