/*
 * Handles part of the company window's events. Closing is refused while either of two background
 * readers is still alive. Four radio buttons reshape the quantity and price columns of two import
 * grids, and a button hands the first grid to a modal BulkInvoice dialog for the chosen operation
 * type, then reloads the sales views. Other handlers export success or failure lists, reset the
 * import panel, and toggle a password-guarded "Delete" choice in five grid columns. A group of
 * menu handlers each open Form2 modally; if the matching delete flag is then true, they wipe the
 * company's rows from one or two tables, report the result, clear the flag and, where sales,
 * purchase, ledger or inventory data changed, reload dependent views.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {

        /// <summary>
        /// Refuses to close while a background reader is still running. The nested branches cover
        /// every null combination of ReadExcel3 and ReadExcel31. A live reader cancels the close
        /// through e.Cancel and shows a message; otherwise the form is disposed and closed. For
        /// example, ReadExcel3 null and ReadExcel31 finished falls to the Dispose branch. Any
        /// exception while checking also ends in Dispose and Close, so a failed check never keeps
        /// the window open.
        /// </summary>
        private void OpenCompany_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // When both readers exist, ReadExcel31 is tested first, so with both alive the
                // message appears once and the close is cancelled once.
                if (ReadExcel3 != null)
                {
                    if (ReadExcel31 != null)
                    {
                        if (ReadExcel31.IsAlive)
                        {
                            MessageBox.Show("Background Task is running.\nPlease clear background task.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // Setting Cancel keeps the form open; the user has to stop the task
                            // and close again.
                            e.Cancel = true;

                        }
                        else if (ReadExcel3.IsAlive)
                        {
                            MessageBox.Show("Background Task is running.\nPlease clear background task.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            e.Cancel = true;
                        }
                        else
                        {
                            Dispose();
                            Close();
                        }
                    }
                    else
                    {
                        // ReadExcel31 is null here, so only ReadExcel3 can hold the form open.
                        if (ReadExcel3.IsAlive)
                        {
                            MessageBox.Show("Background Task is running.\nPlease clear background task.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            e.Cancel = true;
                        }
                        else
                        {
                            Dispose();
                            Close();
                        }
                    }
                }
                else
                {
                    // With ReadExcel3 null, only ReadExcel31 decides whether the close goes ahead.
                    if (ReadExcel31 != null)
                    {
                        if (ReadExcel31.IsAlive)
                        {
                            MessageBox.Show("Background Task is running.\nPlease clear background task.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            e.Cancel = true;
                        }
                        else
                        {
                            Dispose();
                            Close();
                        }
                    }
                    else
                    {
                        // Both references are null, so there is nothing to wait for.
                        Dispose();
                        Close();
                    }
                }
            }
            catch
            {
                // Errors while probing the readers are not shown; the form closes anyway.
                Dispose();
                Close();
            }
        }

        /// <summary>
        /// Switches the import grids to the quantity-only layout: column 3 becomes QTY and column 4
        /// is hidden. Both grids are emptied and button21 is disabled on every change, including
        /// when this button is being unchecked. Rows loaded under the old layout no longer match
        /// the columns and have to be read again before they can be submitted.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                button21.Enabled = false;
                dataGridView12.Rows.Clear();
                dataGridView13.Rows.Clear();
                // CheckedChanged also fires when the button loses its check; this guard applies
                // the layout only for the newly checked button.
                if (radioButton1.Checked)
                {
                    dataGridView12.Columns[3].Visible = true;
                    dataGridView13.Columns[3].Visible = true;

                    dataGridView12.Columns[3].HeaderText = "QTY";
                    dataGridView13.Columns[3].HeaderText = "QTY";
                    dataGridView12.Columns[4].Visible = false;
                    dataGridView13.Columns[4].Visible = false;



                }

            }
            catch (Exception ex)
            {
                // Any error, such as a column index that does not exist, is shown with its type
                // name, and the form stays usable.
                MessageBox.Show(ex.GetType() + "\n" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Shows both columns 3 and 4, labelled QTY and Billing Price. Clearing and disabling work
        /// as in radioButton1_CheckedChanged.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {

            try
            {
                button21.Enabled = false;
                dataGridView12.Rows.Clear();
                dataGridView13.Rows.Clear();
                if (radioButton2.Checked)
                {
                    dataGridView12.Columns[4].Visible = true;
                    dataGridView13.Columns[4].Visible = true;

                    dataGridView12.Columns[3].Visible = true;
                    dataGridView13.Columns[3].Visible = true;

                    dataGridView12.Columns[3].HeaderText = "QTY";
                    dataGridView13.Columns[3].HeaderText = "QTY";

                    dataGridView12.Columns[4].HeaderText = "Billing Price";
                    dataGridView13.Columns[4].HeaderText = "Billing Price";

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Sets the same two-column QTY and Billing Price layout as radioButton2_CheckedChanged;
        /// only the radio button that raises it differs.
        /// </summary>
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {

            try
            {
                button21.Enabled = false;
                dataGridView12.Rows.Clear();
                dataGridView13.Rows.Clear();
                if (radioButton3.Checked)
                {
                    dataGridView12.Columns[4].Visible = true;
                    dataGridView13.Columns[4].Visible = true;

                    dataGridView12.Columns[3].Visible = true;
                    dataGridView13.Columns[3].Visible = true;

                    dataGridView12.Columns[3].HeaderText = "QTY";
                    dataGridView13.Columns[3].HeaderText = "QTY";

                    dataGridView12.Columns[4].HeaderText = "Billing Price";
                    dataGridView13.Columns[4].HeaderText = "Billing Price";

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Relabels column 3 as Rate and shows column 4 as Billing Price. Column 3's visibility is
        /// not set here, so it keeps whatever the previous layout left. After radioButton1, 2 or 3
        /// it is already visible.
        /// </summary>
        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {

            try
            {
                button21.Enabled = false;
                dataGridView12.Rows.Clear();
                dataGridView13.Rows.Clear();
                if (radioButton4.Checked)
                {
                    dataGridView12.Columns[4].Visible = true;
                    dataGridView13.Columns[4].Visible = true;

                    // Rate replaces QTY in column 3 for this mode; rows read under the QTY heading
                    // were cleared above.
                    dataGridView12.Columns[3].HeaderText = "Rate";
                    dataGridView13.Columns[3].HeaderText = "Rate";

                    dataGridView12.Columns[4].HeaderText = "Billing Price";
                    dataGridView13.Columns[4].HeaderText = "Billing Price";

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message.ToString());
            }
        }


        /// <summary>
        /// Sends the first import grid to a modal BulkInvoice dialog and refreshes the sales views
        /// once it closes. The item combo must have a selected value and non-empty text, and the
        /// grid must hold at least one row. The selected value is converted to a long, so a
        /// non-numeric value throws and the catch shows the error. OperationType picks the mode
        /// string passed as the first argument: for example, "3" opens BulkInvoice("3", ...).
        /// </summary>
        private void button21_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedValue is tested for null first; the && short-circuits, so ToString is
                // never called on a null value in the nested check.
                if (comboBox13.SelectedValue != null && comboBox13.Text.ToString() != "")
                {
                    if (comboBox13.SelectedValue.ToString() != "")
                    {
                        if (dataGridView12.Rows.Count > 0)
                        {

                            // The four branches differ only in the mode string. Any other value,
                            // including an empty one, asks the user to pick a type.
                            if (OperationType.ToString() == "1")
                            {
                                // The dialog receives the grid, the selected item's value as a
                                // long and the combo's display text.
                                BulkInvoice bulkinv = new BulkInvoice("1", Company_ID, dataGridView12, Convert.ToInt64(comboBox13.SelectedValue.ToString()), comboBox13.Text.ToString());
                                // ShowDialog blocks, so the refresh calls below run only after the
                                // dialog has closed.
                                bulkinv.ShowDialog();
                                setprifix();
                                summarySale();
                                addSalesSearch();
                                // Each list is reloaded only when its toolbar button reads
                                // "Search"; in any other state the list is left as it is.
                                if (toolStripButton38.Text == "Search")
                                {
                                    selectData16();
                                }
                                if (toolStripButton45.Text == "Search")
                                {
                                    selectData21();
                                    selectdata23();
                                }
                                // selectData11 needs both toolStripButton24 and toolStripButton52
                                // to read "Search".
                                if (toolStripButton24.Text == "Search" && toolStripButton52.Text == "Search")
                                {
                                    selectData11();
                                }

                            }
                            else if (OperationType.ToString() == "2")
                            {
                                BulkInvoice bulkinv = new BulkInvoice("2", Company_ID, dataGridView12, Convert.ToInt64(comboBox13.SelectedValue.ToString()), comboBox13.Text.ToString());
                                bulkinv.ShowDialog();
                                setprifix();
                                summarySale();
                                addSalesSearch();
                                if (toolStripButton38.Text == "Search")
                                {
                                    selectData16();
                                }
                                if (toolStripButton45.Text == "Search")
                                {
                                    selectData21();
                                    selectdata23();
                                }
                                if (toolStripButton24.Text == "Search" && toolStripButton52.Text == "Search")
                                {
                                    selectData11();
                                }
                            }

                            else if (OperationType.ToString() == "3")
                            {
                                BulkInvoice bulkinv = new BulkInvoice("3", Company_ID, dataGridView12, Convert.ToInt64(comboBox13.SelectedValue.ToString()), comboBox13.Text.ToString());
                                bulkinv.ShowDialog();
                                setprifix();
                                summarySale();
                                addSalesSearch();
                                if (toolStripButton38.Text == "Search")
                                {
                                    selectData16();
                                }
                                if (toolStripButton45.Text == "Search")
                                {
                                    selectData21();
                                    selectdata23();
                                }
                                if (toolStripButton24.Text == "Search" && toolStripButton52.Text == "Search")
                                {
                                    selectData11();
                                }
                            }

                            else if (OperationType.ToString() == "4")
                            {
                                BulkInvoice bulkinv = new BulkInvoice("4", Company_ID, dataGridView12, Convert.ToInt64(comboBox13.SelectedValue.ToString()), comboBox13.Text.ToString());
                                bulkinv.ShowDialog();
                                setprifix();
                                summarySale();
                                addSalesSearch();
                                if (toolStripButton38.Text == "Search")
                                {
                                    selectData16();
                                }
                                if (toolStripButton45.Text == "Search")
                                {
                                    selectData21();
                                    selectdata23();
                                }
                                if (toolStripButton24.Text == "Search" && toolStripButton52.Text == "Search")
                                {
                                    selectData11();
                                }
                            }
                            else
                            {
                                MessageBox.Show("Please select Operation Type.");
                            }



                        }
                        else
                        {
                            // The grid is empty, for instance after a radio button change cleared
                            // it.
                            MessageBox.Show("Does not exist any data.");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please select Item.");
                    }
                }
                else
                {
                    MessageBox.Show("Please select Item.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// tt is one ToolTip shared by both export links. Hovering sets its text for the hovered
        /// link, and the matching MouseLeave handler hides it again.
        /// </summary>
        private void linkLabel13_MouseHover(object sender, EventArgs e)
        {
            tt.SetToolTip(this.linkLabel13, "Download in excel format according to operation. \n For example Simple,Reverse....");

        }

        private void linkLabel14_MouseHover(object sender, EventArgs e)
        {
            tt.SetToolTip(this.linkLabel14, "Download in excel format according to operation. \n For example Simple,Reverse....");

        }

        private void linkLabel14_MouseLeave(object sender, EventArgs e)
        {
            tt.Hide(this.linkLabel14);
        }

        private void linkLabel13_MouseLeave_1(object sender, EventArgs e)
        {
            tt.Hide(this.linkLabel13);
        }

        /// <summary>
        /// Exports the success list for the current operation type. OperationType is trimmed first,
        /// so a value of only spaces counts as unset and asks the user to choose a type.
        /// </summary>
        private void linkLabel13_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            try
            {
                if (OperationType.ToString().Trim() != "")
                {
                    export_to_excel_success(OperationType);

                }
                else
                {
                    MessageBox.Show("Please Select Type.");
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Exports the failure list. The same blank-type check as linkLabel13_LinkClicked applies,
        /// and any export error is shown with its type name.
        /// </summary>
        private void linkLabel14_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (OperationType.ToString().Trim() != "")
                {
                    export_to_excel_fail(OperationType);
                }
                else
                {
                    MessageBox.Show("Please Select Type.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Resets the import panel to its starting state: link colours, the file box, five
        /// counters, both grids, the stored BrowseFile and the item selection. Setting
        /// radioButton1.Checked last raises radioButton1_CheckedChanged when another radio button
        /// was checked, which rebuilds the QTY-only layout. If radioButton1 was already checked, no
        /// event fires and the column layout is left as it was.
        /// </summary>
        private void button22_Click(object sender, EventArgs e)
        {
            linkLabel9.LinkColor = Color.Blue;
            linkLabel10.LinkColor = Color.Blue;
            linkLabel11.LinkColor = Color.Blue;
            linkLabel12.LinkColor = Color.Blue;
            linkLabel13.LinkColor = Color.Blue;
            linkLabel14.LinkColor = Color.Blue;
            textBox19.Text = "";

            label103.Text = "0";
            label104.Text = "0";
            label105.Text = "0";
            label106.Text = "0";
            label108.Text = "0";
            dataGridView12.Rows.Clear();
            dataGridView13.Rows.Clear();
            button21.Enabled = false;
            BrowseFile = null;
            // An index of -1 clears the selection, so SelectedValue becomes null and
            // button21_Click rejects the request until an item is picked again.
            comboBox13.SelectedIndex = -1;

            radioButton1.Checked = true;


        }

        /// <summary>
        /// Toggles delete mode. Turning it off unchecks the menu item, hides
        /// deleteOperationToolStripMenuItem1 and removes the "Delete" choice from the five columns'
        /// item lists. Turning it on adds "Delete" back. When Global.f.deletenadispass is true,
        /// this happens only after PasswordForm leaves Global.f.checklogin true; otherwise the mode
        /// stays off. Errors at any step are swallowed, so a failure leaves the menu in whatever
        /// state it had reached.
        /// </summary>
        private void deleteOperationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {

                if (deleteOperationToolStripMenuItem.Checked)
                {
                    deleteOperationToolStripMenuItem.CheckState = CheckState.Unchecked;
                    deleteOperationToolStripMenuItem1.Visible = false;
                    try
                    {
                        // Each column is checked separately, so a column without the entry is
                        // skipped while the others are still cleaned.
                        if (Column2.Items.Contains("Delete"))
                        {
                            Column2.Items.Remove("Delete");
                        }
                        if (Column4.Items.Contains("Delete"))
                        {
                            Column4.Items.Remove("Delete");
                        }
                        if (Column1.Items.Contains("Delete"))
                        {
                            Column1.Items.Remove("Delete");
                        }
                        if (Column15.Items.Contains("Delete"))
                        {
                            Column15.Items.Remove("Delete");
                        }
                        if (Column16.Items.Contains("Delete"))
                        {
                            Column16.Items.Remove("Delete");
                        }


                    }
                    catch
                    {

                    }
                }
                else
                {

                    // checklogin is cleared before the password dialog, so a true value left over
                    // from an earlier login cannot switch delete mode on.
                    Global.f.checklogin = false;
                    if (Global.f.deletenadispass == true)
                    {
                        // PasswordForm is shown modally with "1". Afterwards only
                        // Global.f.checklogin is read to decide the outcome.
                        PasswordForm im = new PasswordForm("1");
                        im.ShowDialog();
                        if (Global.f.checklogin == true)
                        {
                            deleteOperationToolStripMenuItem.CheckState = CheckState.Checked;
                            deleteOperationToolStripMenuItem1.Visible = true;
                            try
                            {
                                // The Contains checks keep "Delete" from appearing twice in a
                                // column when the mode is turned on more than once.
                                if (!Column2.Items.Contains("Delete"))
                                {
                                    Column2.Items.Add("Delete");
                                }
                                if (!Column4.Items.Contains("Delete"))
                                {
                                    Column4.Items.Add("Delete");
                                }
                                if (!Column1.Items.Contains("Delete"))
                                {
                                    Column1.Items.Add("Delete");
                                }
                                if (!Column15.Items.Contains("Delete"))
                                {
                                    Column15.Items.Add("Delete");
                                }
                                if (!Column16.Items.Contains("Delete"))
                                {
                                    Column16.Items.Add("Delete");
                                }

                            }
                            catch
                            {

                            }
                        }
                    }
                    else
                    {
                        // With the password option off, delete mode turns on directly, using the
                        // same duplicate-safe additions as the guarded path.
                        deleteOperationToolStripMenuItem.CheckState = CheckState.Checked;
                        deleteOperationToolStripMenuItem1.Visible = true;
                        try
                        {
                            if (!Column2.Items.Contains("Delete"))
                            {
                                Column2.Items.Add("Delete");
                            }
                            if (!Column4.Items.Contains("Delete"))
                            {
                                Column4.Items.Add("Delete");
                            }
                            if (!Column1.Items.Contains("Delete"))
                            {
                                Column1.Items.Add("Delete");
                            }
                            if (!Column15.Items.Contains("Delete"))
                            {
                                Column15.Items.Add("Delete");
                            }
                            if (!Column16.Items.Contains("Delete"))
                            {
                                Column16.Items.Add("Delete");
                            }

                        }
                        catch
                        {

                        }
                    }

                }


            }
            catch
            {

            }

        }

        /// <summary>
        /// Wipes all sales invoices of the current company after a confirmation dialog. Form2 is
        /// shown modally with this form and "Sales", and the work runs only if deleteInvoice is
        /// true once it returns. Invoice_Sales_List and Invoice_Sales are each counted first. A
        /// count of zero counts as success; otherwise the delete must return a positive result.
        /// Last_Invoice is then set to '0'. For example, zero list rows, five invoice rows deleted
        /// and one company row updated reports success.
        /// </summary>
        private void deleteSalesInvoiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {


                form2 = new Form2(this, "Sales");
                form2.ShowDialog();
                // deleteInvoice is read only after ShowDialog returns. This handler clears it on
                // both the normal and the exception path, so it never stays true from one run of
                // the handler to the next.
                if (deleteInvoice == true)
                {

                    bool ctemp1 = false, ctemp = false;
                    // Counting first lets an already empty table count as success, because a
                    // delete on it would return zero.
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Invoice_Sales_List Where Company_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        // A zero result here leaves ctemp1 false, so the failure message appears
                        // even though no exception occurred.
                        if (Convert.ToInt64(Database.Delete("delete from Invoice_Sales_List Where Company_ID = " + Company_ID + "")) > 0)
                        {
                            ctemp1 = true;
                        }

                    }
                    else
                    {
                        ctemp1 = true;
                    }

                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Invoice_Sales Where Company_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Invoice_Sales Where Company_ID = " + Company_ID + "")) > 0)
                        {
                            ctemp = true;
                        }

                    }
                    else
                    {
                        ctemp = true;
                    }
                    // The update goes through Database.Delete, and its result is converted to a
                    // long. A company row matching Company_ID must be updated for the run to count
                    // as a success.
                    long rtemp = Convert.ToInt64(Database.Delete("update Company set Last_Invoice = '0' where Company_ID = " + Company_ID + " ").ToString());
                    // ctemp1 != false is the same test as ctemp1 == true. All three steps must
                    // succeed.
                    if (ctemp == true && ctemp1 != false && rtemp > 0)
                    {
                        MessageBox.Show("Successfully Delete All Sales Invoice For this Company.");

                    }
                    else
                    {
                        MessageBox.Show("Fail Delete All Sales Invoice For this Company.");

                    }
                    deleteInvoice = false;
                    // Restores the sales search toolbar and paging to their defaults. The search
                    // buttons read "Search", the filters and check boxes are cleared, both dates
                    // are set to now, and paging starts at 0 with 25 records.
                    toolStripButton25.Enabled = true;
                    toolStripButton26.Enabled = true;
                    toolStripButton27.Enabled = true;
                    toolStripButton28.Enabled = true;
                    this.toolStripButton53.Enabled = false;
                    this.toolStripButton54.Enabled = false;
                    this.toolStripButton55.Enabled = false;
                    this.toolStripButton56.Enabled = false;
                    this.toolStripButton52.Text = "Search";
                    toolStripTextBox8.Text = "";
                    toolStripTextBox4.Text = "";
                    InvoiceCheckBox.Checked = false;
                    BusinessNameCheckBox.Checked = false;
                    dateT.Value = DateTime.Now;
                    dateT1.Value = DateTime.Now;
                    toolStripButton52.CheckState = System.Windows.Forms.CheckState.Unchecked;
                    pagecounnterItem3 = 0;
                    pagerecordItem3 = 25;
                    toolStripTextBox4.Text = "";
                    toolStripButton24.Text = "Search";
                    // The reload calls rebuild the sales, purchase, item, receipt, contact and
                    // ledger views from the tables just changed.
                    selectData9();
                    setprifix();
                    summarySale();
                    summaryPurchase();
                    addItem();
                    Monthly();
                    addReceipt();
                    addContact();
                    addContactLedger();
                    addInventoryLedger();
                    addPurchaseSearch();
                    addSalesSearch();




                }
            }
            catch (Exception ex)
            {
                // The catch path clears the flag and runs the same reset and reloads before
                // showing the full exception text. A failed wipe therefore does not leave the
                // toolbar mid-search or the flag set.
                deleteInvoice = false;
                toolStripButton25.Enabled = true;
                toolStripButton26.Enabled = true;
                toolStripButton27.Enabled = true;
                toolStripButton28.Enabled = true;
                this.toolStripButton53.Enabled = false;
                this.toolStripButton54.Enabled = false;
                this.toolStripButton55.Enabled = false;
                this.toolStripButton56.Enabled = false;
                this.toolStripButton52.Text = "Search";
                toolStripTextBox8.Text = "";
                toolStripTextBox4.Text = "";
                InvoiceCheckBox.Checked = false;
                BusinessNameCheckBox.Checked = false;
                dateT.Value = DateTime.Now;
                dateT1.Value = DateTime.Now;
                toolStripButton52.CheckState = System.Windows.Forms.CheckState.Unchecked;
                pagecounnterItem3 = 0;
                pagerecordItem3 = 25;
                toolStripTextBox4.Text = "";
                toolStripButton24.Text = "Search";
                selectData9();
                setprifix();
                Monthly();
                summarySale();
                addItem();
                addReceipt();
                addContact();
                addContactLedger();
                addInventoryLedger();
                addPurchaseSearch();
                addSalesSearch();
                MessageBox.Show(ex.ToString());
            }



        }

        /// <summary>
        /// Follows the sales wipe for Invoice_Purchase_List and Invoice_Purchase, gated by
        /// deletePurchase after Form2 is shown with "Purchase". Success depends only on the two
        /// tables; no invoice counter is reset. For example, with both tables already empty,
        /// success is reported without any delete being run.
        /// </summary>
        private void deletePurchaseInvoiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {


                form2 = new Form2(this, "Purchase");
                form2.ShowDialog();
                if (deletePurchase == true)
                {

                    bool ctemp1 = false, ctemp = false;

                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Invoice_Purchase_List Where Company_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Invoice_Purchase_List Where Company_ID = " + Company_ID + "")) > 0)
                        {
                            ctemp1 = true;
                        }

                    }
                    else
                    {
                        ctemp1 = true;
                    }
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Invoice_Purchase Where Company_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Invoice_Purchase Where Company_ID = " + Company_ID + "")) > 0)
                        {
                            ctemp = true;
                        }

                    }
                    else
                    {
                        ctemp = true;
                    }


                    // Unlike the sales wipe, there is no third condition here.
                    if (ctemp == true && ctemp1 != false)
                    {
                        MessageBox.Show("Successfully Delete All Purchase Invoice For this Company.");

                    }
                    else
                    {
                        MessageBox.Show("Fail Delete All Purchase Invoice For this Company.");

                    }

                    // After the flag is cleared, the purchase list, monthly figures and dependent
                    // lists are reloaded. The catch block makes the same calls before showing the
                    // error.
                    deletePurchase = false;
                    selectData5();
                    Monthly();
                    summaryPurchase();
                    addItem();
                    addReceipt();
                    addContact();
                    addContactLedger();
                    addInventoryLedger();
                    addPurchaseSearch();
                    addSalesSearch();

                }
            }
            catch (Exception ex)
            {
                deletePurchase = false;
                selectData5();
                summaryPurchase();
                addItem();
                addReceipt();
                Monthly();
                addContact();
                addContactLedger();
                addInventoryLedger();
                addPurchaseSearch();
                addSalesSearch();
                MessageBox.Show(ex.ToString());
            }


        }

        /// <summary>
        /// Removes the rows of Email whose Email_ID equals Company_ID, gated by deleteSMTPT after
        /// Form2 is shown with "SMTPT". With a single table, success means either no matching rows
        /// or a positive delete result. No views are reloaded afterwards.
        /// </summary>
        private void deleteEmailTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {


            try
            {


                form2 = new Form2(this, "SMTPT");
                form2.ShowDialog();
                if (deleteSMTPT == true)
                {

                    bool ctemp = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Email Where Email_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Email Where Email_ID = " + Company_ID + "")) > 0)
                        {
                            ctemp = true;
                        }

                    }
                    else
                    {
                        ctemp = true;
                    }
                    if (ctemp == true)
                    {
                        MessageBox.Show("Successfully Delete All Email Templates For this Company.");

                    }
                    else
                    {
                        MessageBox.Show("Fail Delete All Email Templates For this Company.");

                    }
                    // deleteSMTPT is cleared on both the normal and the exception path, so the
                    // next run starts with it unset.
                    deleteSMTPT = false;

                }
            }
            catch (Exception ex)
            {
                deleteSMTPT = false;
                MessageBox.Show(ex.ToString());
            }



        }

        /// <summary>
        /// Runs the same single-table wipe for SMS_Templates, keyed on SMST_ID equal to Company_ID
        /// and gated by deleteSMST after Form2 is shown with "SMST".
        /// </summary>
        private void deleteSMSTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {

            try
            {


                form2 = new Form2(this, "SMST");
                form2.ShowDialog();
                if (deleteSMST == true)
                {

                    bool ctemp = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from SMS_Templates Where SMST_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from SMS_Templates Where SMST_ID = " + Company_ID + " ")) > 0)
                        {
                            ctemp = true;
                        }

                    }
                    else
                    {
                        ctemp = true;
                    }

                    if (ctemp == true)
                    {
                        MessageBox.Show("Successfully Delete All SMS Templates For this Company.");

                    }
                    else
                    {
                        MessageBox.Show("Fail Delete All SMS Templates For this Company.");

                    }
                    deleteSMST = false;

                }
            }
            catch (Exception ex)
            {
                deleteSMST = false;
                MessageBox.Show(ex.ToString());
            }



        }

        /// <summary>
        /// Wipes Ledger rows whose MLedger_ID equals Company_ID and Contact_Ledger rows whose
        /// Ledger_ID equals Company_ID, gated by deleteAccount after Form2 is shown with "Account".
        /// Each table is counted first, so an empty table counts as success, and both must succeed
        /// for the success message. For example, three Ledger rows deleted with Contact_Ledger
        /// empty gives success.
        /// </summary>
        private void deleteAccountBalanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {


                form2 = new Form2(this, "Account");
                form2.ShowDialog();
                if (deleteAccount == true)
                {

                    bool ctemp1 = false, ctemp = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Ledger Where MLedger_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Ledger Where MLedger_ID = " + Company_ID + "")) > 0)
                        {
                            ctemp1 = true;
                        }

                    }
                    else
                    {
                        ctemp1 = true;
                    }
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Contact_Ledger Where Ledger_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Contact_Ledger Where Ledger_ID = " + Company_ID + "")) > 0)
                        {
                            ctemp = true;
                        }

                    }
                    else
                    {
                        ctemp = true;
                    }


                    if (ctemp == true && ctemp1 != false)
                    {
                        MessageBox.Show("Successfully Delete All Account Ledger For this Company.");

                    }
                    else
                    {
                        MessageBox.Show("Fail Delete All Account Ledger For this Company.");

                    }

                    // selectData16 and the contact and ledger lists are reloaded, on this path and
                    // in the catch block alike.
                    deleteAccount = false;
                    selectData16();

                    addItem();
                    addReceipt();
                    addContact();
                    addContactLedger();
                    addInventoryLedger();
                    addPurchaseSearch();
                    addSalesSearch();
                }
            }
            catch (Exception ex)
            {
                deleteAccount = false;
                selectData16();
                addItem();
                addReceipt();
                addContact();
                addContactLedger();
                addInventoryLedger();
                addPurchaseSearch();
                addSalesSearch();
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Wipes ILedger by ILedger_ID and Inventory_Ledger by Inventory_ID, both compared with
        /// Company_ID, gated by deleteInventory after Form2 is shown with "Inventory". Success
        /// needs both tables, each either already empty or returning a positive delete result.
        /// </summary>
        private void deleteInventoryManagementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {


                form2 = new Form2(this, "Inventory");
                form2.ShowDialog();
                if (deleteInventory == true)
                {

                    bool ctemp1 = false, ctemp = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from ILedger Where ILedger_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from ILedger Where ILedger_ID = " + Company_ID + "")) > 0)
                        {
                            ctemp1 = true;
                        }

                    }
                    else
                    {
                        ctemp1 = true;
                    }
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Inventory_Ledger Where Inventory_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Inventory_Ledger Where Inventory_ID = " + Company_ID + "")) > 0)
                        {
                            ctemp = true;
                        }

                    }
                    else
                    {
                        ctemp = true;
                    }


                    if (ctemp == true && ctemp1 != false)
                    {
                        MessageBox.Show("Successfully Delete All Inventory Mnagement For this Company.");

                    }
                    else
                    {
                        MessageBox.Show("Fail Delete All Inventory Mnagement For this Company.");

                    }

                    // selectData19 and selectdata23 reload before the shared lists; the catch
                    // block repeats these calls.
                    deleteInventory = false;
                    selectData19();
                    selectdata23();
                    addItem();
                    addReceipt();
                    addContact();
                    addContactLedger();
                    addInventoryLedger();
                    addPurchaseSearch();
                    addSalesSearch();
                }
            }
            catch (Exception ex)
            {
                deleteInventory = false;
                selectData19();
                selectdata23();
                addItem();
                addReceipt();
                addContact();
                addContactLedger();
                addInventoryLedger();
                addPurchaseSearch();
                addSalesSearch();
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Wipes Bank_Detail rows whose Account_ID equals Company_ID, gated by deleteBank after
        /// Form2 is shown with "BANK". It reloads no views.
        /// </summary>
        private void deleteBankAccountToolStripMenuItem_Click(object sender, EventArgs e)
        {


            try
            {


                form2 = new Form2(this, "BANK");
                form2.ShowDialog();
                if (deleteBank == true)
                {

                    bool ctemp = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Bank_Detail Where Account_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Bank_Detail Where Account_ID = " + Company_ID + " ")) > 0)
                        {
                            ctemp = true;
                        }

                    }
                    else
                    {
                        ctemp = true;
                    }


                    if (ctemp == true)
                    {
                        MessageBox.Show("Successfully Delete All Bank Detail For this Company.");

                    }
                    else
                    {
                        MessageBox.Show("Fail Delete All Bank Detail For this Company.");

                    }
                    deleteBank = false;


                }
            }
            catch (Exception ex)
            {
                deleteBank = false;
                MessageBox.Show(ex.ToString());
            }

        }

        /// <summary>
        /// Wipes SMTP rows whose SMTP_ID equals Company_ID, gated by deleteSMTP after Form2 is
        /// shown with "SMTP". The flag is cleared on both paths.
        /// </summary>
        private void deleteSMTPSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {

            try
            {


                form2 = new Form2(this, "SMTP");
                form2.ShowDialog();
                if (deleteSMTP == true)
                {

                    bool ctemp = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from SMTP Where SMTP_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from SMTP Where SMTP_ID = " + Company_ID + " ")) > 0)
                        {
                            ctemp = true;
                        }

                    }
                    else
                    {
                        ctemp = true;
                    }

                    if (ctemp == true)
                    {
                        MessageBox.Show("Successfully Delete SMTP For this Company.");

                    }
                    else
                    {
                        MessageBox.Show("Fail Delete SMTP For this Company.");

                    }
                    deleteSMTP = false;

                }
            }
            catch (Exception ex)
            {
                deleteSMTP = false;
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Wipes SMS rows whose SMS_ID equals Company_ID, gated by deleteSMS after Form2 is shown
        /// with "SMS". As with the other settings wipes, nothing is reloaded afterwards.
        /// </summary>
        private void deleteAllSMSURLAPISettingToolStripMenuItem_Click(object sender, EventArgs e)
        {

            try
            {


                form2 = new Form2(this, "SMS");
                form2.ShowDialog();
                if (deleteSMS == true)
                {

                    bool ctemp = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from SMS Where SMS_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from SMS Where SMS_ID = " + Company_ID + "")) > 0)
                        {
                            ctemp = true;
                        }

                    }
                    else
                    {
                        ctemp = true;
                    }

                    if (ctemp == true)
                    {
                        MessageBox.Show("Successfully Delete SMS Setting For this Company.");

                    }
                    else
                    {
                        MessageBox.Show("Fail Delete SMS Setting For this Company.");

                    }
                    deleteSMS = false;

                }
            }
            catch (Exception ex)
            {
                deleteSMS = false;
                MessageBox.Show(ex.ToString());
            }
        }


    }
}
