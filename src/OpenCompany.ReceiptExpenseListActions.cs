/*
 * Turns a pick in the action combo column of the receipt list (dataGridView8) or the expense list
 * (dataGridView15) into an open, regenerate or delete. The dirty-state handlers commit each pick
 * at once, so CellValueChanged runs as soon as a choice is made. The CellValueChanged handlers
 * then read the chosen text and the row's file name and ID. Opening goes through OpenPdf. Deletion
 * goes through DeleteVoucher, which asks for confirmation, removes the voucher and its Ledger row,
 * and moves the contact's balance, after which the caller reloads its lists. Errors in the
 * handlers are written to the log file named by file.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// A combo cell counts as changed only once its edit is committed. Without this commit,
        /// DataGridView raises CellValueChanged only after the cell loses focus, so the chosen
        /// action would not run when it is picked.
        /// </summary>
        private void dataGridView8_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridView8.IsCurrentCellDirty)
            {
                dataGridView8.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Makes the expense grid's action column commit at once, in the same way as the receipt
        /// grid.
        /// </summary>
        private void dataGridView15_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridView15.IsCurrentCellDirty)
            {
                dataGridView15.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Receipt list actions (column 0 combo): "Open SAMPLE1"/"Open SAMPLE2" make the PDF in that
        /// layout when it is not there yet and open it, "Re-Generate SAMPLE1"/"Re-Generate SAMPLE2"
        /// write it again, "Delete" removes the receipt, its ledger row and its amount from the balance.
        /// </summary>
        private void dataGridView8_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Only the action column of a data row reacts. A header cell has RowIndex -1, and
                // the other columns are ordinary data.
                if (e.ColumnIndex == 0 && e.RowIndex >= 0)
                {
                    string str = dataGridView8.Rows[e.RowIndex].Cells[0].FormattedValue.ToString();
                    // Cell 8 gives the file name, with the characters \ : * / < > " ? | removed
                    // because Windows does not allow them in file names. For example, a value
                    // "R/12" becomes "R12.pdf" in the Receipt folder under the startup path.
                    string path = Application.StartupPath + "\\Receipt\\" + dataGridView8.Rows[e.RowIndex].Cells[8].FormattedValue.ToString().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("?", "").Replace("|", "") + ".pdf";
                    if (str == "Open SAMPLE1" || str == "Open SAMPLE2")
                    {
                        if (!File.Exists(path))
                        {
                            // Substring(5) drops the five characters of "Open ", so "Open SAMPLE2"
                            // passes "SAMPLE2" as the layout. The empty mode string is passed
                            // where the regenerate branch passes "regenerate".
                            Generate_Receipt(sender, e, "", str.Substring(5));
                        }
                        // OpenPdf checks for the file again, so if generation wrote nothing,
                        // nothing opens and no message appears.
                        OpenPdf(path);
                    }
                    else if (str == "Re-Generate SAMPLE1" || str == "Re-Generate SAMPLE2")
                    {
                        // Substring(12) drops the twelve characters of "Re-Generate ", so
                        // "Re-Generate SAMPLE1" gives "SAMPLE1". The regenerated file is not
                        // opened afterwards.
                        Generate_Receipt(sender, e, "regenerate", str.Substring(12));
                    }
                    else if (str == "Delete")
                    {
                        // Cell 1 holds the receipt's record ID. Text that is not a whole number
                        // throws here, and the catch below only logs it.
                        long id = Convert.ToInt64(dataGridView8.Rows[e.RowIndex].Cells[1].FormattedValue.ToString());
                        // The select must return contact, amount and number in that column order,
                        // because DeleteVoucher reads them by position. Sign -1 takes the receipt
                        // amount back off the contact's balance.
                        if (DeleteVoucher("select Received_From,Amount,Receipt_Number from Receipt where ID = @p0", "delete from Receipt where ID = @p0", id, "Receipt", -1))
                        {
                            // The lists are reloaded only when DeleteVoucher returns true, which
                            // it does after any attempt the user confirmed.
                            selectData12();
                            selectData14();
                            addReceipt();
                        }
                    }
                    // Clearing the cell lets the same action be picked again. The change this
                    // causes runs the handler once more with a blank value, which matches none of
                    // the action texts.
                    dataGridView8.Rows[e.RowIndex].Cells[0].Value = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are only appended to the log file. Only the text after the last space in
                // the stack trace is kept.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Expense list actions (column 0 combo): "Open PDF", "Re-Generate PDF" and "Delete", as for receipts.
        /// </summary>
        private void dataGridView15_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0 && e.RowIndex >= 0)
                {
                    string str = dataGridView15.Rows[e.RowIndex].Cells[0].FormattedValue.ToString();
                    // Cell 2 gives the expense's file name. The same characters are removed, and
                    // the file goes in the Expenses folder.
                    string path = Application.StartupPath + "\\Expenses\\" + dataGridView15.Rows[e.RowIndex].Cells[2].FormattedValue.ToString().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("?", "").Replace("|", "") + ".pdf";
                    if (str == "Open PDF")
                    {
                        if (!File.Exists(path))
                        {
                            Generate_Expenses(sender, e, "");
                        }
                        OpenPdf(path);
                    }
                    else if (str == "Re-Generate PDF")
                    {
                        Generate_Expenses(sender, e, "regenerate");
                    }
                    else if (str == "Delete")
                    {
                        // The expense ID is read from the cell's Value, whereas the receipt grid
                        // reads FormattedValue.
                        long id = Convert.ToInt64(dataGridView15.Rows[e.RowIndex].Cells[1].Value);
                        // Columns come back as contact, amount and print ID, in the order
                        // DeleteVoucher expects. Sign +1 adds the expense amount back to the
                        // contact's balance.
                        if (DeleteVoucher("select Customer_ID,Amount,Print_ID from Expenses where ID = @p0", "delete from Expenses where ID = @p0", id, "Expenses", 1))
                        {
                            selectData38();
                            selectData16();
                            addExpensesSearch();
                        }
                    }
                    // Resets the combo so the next pick raises a change again.
                    dataGridView15.Rows[e.RowIndex].Cells[0].Value = null;
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Starts the file with the shell's handler for PDFs. A missing file is ignored without any
        /// message, and a failure to start is shown in a message box.
        /// </summary>
        void OpenPdf(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    Process.Start(path.Replace('\\', Path.DirectorySeparatorChar));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + " ||  " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Deletes one receipt or expense (select gives contact, amount, number) while Delete
        /// Operation is on, with its Ledger row of that type; the contact's balance moves back by
        /// sign * amount.
        /// </summary>
        bool DeleteVoucher(string select, string delete, long id, string type, int sign)
        {
            try
            {
                // Deleting works only while the Delete Operation menu item is checked. Otherwise
                // the user is told why, and false is returned.
                if (deleteOperationToolStripMenuItem.CheckState == CheckState.Checked)
                {
                    if (MessageBox.Show("Are you sure to delete this " + type + " And its Ledger?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The voucher is read before it is deleted, because its contact, amount
                        // and number are needed afterwards to find its Ledger row and to adjust
                        // the balance.
                        DataTable dt = SqlParam.Select(select, id);
                        if (dt.Rows.Count > 0 && SqlParam.Execute(delete, id) > 0)
                        {
                            // The Ledger row is matched on company, contact, voucher type and
                            // number. The balance is changed only when such a row was removed.
                            if (SqlParam.Execute("delete from Ledger where MLedger_ID = @p0 and Con_ID = @p1 and Type = @p2 and Invoice_ID = @p3", Company_ID, dt.Rows[0][0], type, dt.Rows[0][2]) > 0)
                            {
                                // For example, a receipt of 300 with sign -1 adds -300 to Balance,
                                // while an expense of 300 with sign +1 adds 300.
                                SqlParam.Execute("update Contact_Ledger set Balance = Balance + @p0 where Ledger_ID = @p1 and Contact_Ledger_ID = @p2", sign * Convert.ToDouble(dt.Rows[0][1].ToString()), Company_ID, dt.Rows[0][0]);
                            }
                            MessageBox.Show("Successfully Delete " + type + ".");
                        }
                        else
                        {
                            MessageBox.Show("Fail Delete " + type + ".");
                        }
                        // Returns true after any confirmed attempt, whether or not the delete
                        // succeeded.
                        return true;
                    }
                }
                else
                {
                    MessageBox.Show("Delete Operation has fail because Delete Operation is disable.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + " ||  " + ex.Message.ToString());
            }
            // False when the user answers No, when deleting is switched off, or when an exception
            // occurs.
            return false;
        }
    }
}
