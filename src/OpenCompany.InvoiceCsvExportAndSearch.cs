/*
 * Handles toolbar and menu actions on the company window. Bulk-entry dialogs reload the affected
 * lists once they close. A PDF backup copies or generates one PDF for each row that sda3 returns.
 * Two CSV exports write the purchase and sales lists, and two search toggles come with their page
 * buttons. The purchase search shares pagecounnterItem2, pagerecordItem2 and itemcount2 with its
 * first, previous, next and last handlers, which refill the Purchase data set through sda2 with an
 * offset and a row limit and write the shown range into toolStripLabel5. The paging and search
 * handlers append errors to a log file, while the dialog and export handlers show them in a
 * message box.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Opens the bulk sales dialog for the current company. Once the modal dialog closes, it
        /// reloads the prefix, the sales summary, the search lists and the other views. The dialog
        /// result is not checked, so the reload also runs after a cancel.
        /// </summary>
        private void createBulkSalesInvoiceWithMultipleItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CreateBulkSalesInvoiceWithMultipleItems createBulkSales = new CreateBulkSalesInvoiceWithMultipleItems(Company_ID);
                createBulkSales.ShowDialog();
                // These refreshes run one after another after ShowDialog returns. An exception in
                // any of them skips the remaining ones and ends in the message box below.
                setprifix();
                summarySale();
                addSalesSearch();
                selectData11();
                selectData16();
                selectData21();
                selectdata23();
            }
            catch (Exception ex)
            {
                // Shows the exception type and message on separate lines; nothing is written to
                // the log file here.
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern for bulk purchase invoices: a modal dialog, then the purchase-related views
        /// and search are reloaded whatever the dialog returned.
        /// </summary>
        private void createBulkPurchaseInvoiceWithMultipleItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CreateBulkPurchaseInvoice createBulkPurchase = new CreateBulkPurchaseInvoice(Company_ID);
                createBulkPurchase.ShowDialog();
                selectData21();
                selectdata23();
                selectData16();
                selectData7();
                summaryPurchase();
                addPurchaseSearch();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Copies a PDF for every row of sda3's result into the backup folder stored in the system
        /// parameters, generating a missing PDF first. It then shows a report of which rows
        /// succeeded.
        /// </summary>
        private void toolStripButton79_Click(object sender, EventArgs e)
        {
            try
            {
                System.Data.DataTable path = new System.Data.DataTable();
                // The backup folder is read from column 1 of the first parameter row. A table
                // without rows throws here and ends in the outer message box.
                path = Database.SelectSystemParameter();
                // An empty folder setting opens the path settings dialog instead of copying. The
                // backup is not retried after that dialog closes, so the button has to be pressed
                // again.
                if (path.Rows[0][1].ToString() == "")
                {
                    Path_Setting pathSetting = new Path_Setting();
                    pathSetting.ShowDialog();
                }
                else
                {
                    Comman cs = new Comman();
                    // Maps the unmodified column 0 value of each row to 1 when its PDF was copied
                    // and to 0 when it was not. The report dialog receives this map.
                    Dictionary<string, int> dictionary = new Dictionary<string, int>();
                    System.Data.DataTable dt1 = new System.Data.DataTable();
                    // Fills a fresh table with everything the adapter's select command returns,
                    // not only the page on screen.
                    sda3.Fill(dt1);
                    for (int i = 0; i < dt1.Rows.Count; i++)
                    {
                        try
                        {
                            // Builds the local file name from column 0 and the trimmed column 1,
                            // joined by an underscore, with the characters \ : * / < > " ? |
                            // removed from both. For example, INV/01 and A:B give INV01_AB.pdf in
                            // the PDF folder beside the executable.
                            string file = Application.StartupPath + @"\PDF\" + dt1.Rows[i][0].ToString().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("?", "").Replace("|", "") + "_" + dt1.Rows[i][1].ToString().Trim().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("?", "").Replace("|", "") + ".pdf";
                            // An existing PDF is copied as it is and not regenerated.
                            if (System.IO.File.Exists(file))
                            {
                                // The target is the folder setting followed directly by the same
                                // sanitized name, so that setting must already end with a
                                // directory separator. Overwrite is true, so an earlier backup
                                // with the same name is replaced.
                                File.Copy(file, (path.Rows[0][1].ToString() + dt1.Rows[i][0].ToString().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("?", "").Replace("|", "") + "_" + dt1.Rows[i][1].ToString().Trim().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("?", "").Replace("|", "") + ".pdf"), true);
                                dictionary.Add(dt1.Rows[i][0].ToString(), 1);
                            }
                            else
                            {
                                // Generates the PDF from columns 0, 1, 2, 5 and 6 plus the company
                                // ID. The file-existence check afterwards is the only test of
                                // whether generation worked.
                                cs.generateInvoicePdf1(dt1.Rows[i][0].ToString(), dt1.Rows[i][1].ToString(), dt1.Rows[i][2].ToString(), dt1.Rows[i][5].ToString(), Company_ID, dt1.Rows[i][6].ToString());
                                if (System.IO.File.Exists(file))
                                {
                                    File.Copy(file, (path.Rows[0][1].ToString() + dt1.Rows[i][0].ToString().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("?", "").Replace("|", "") + "_" + dt1.Rows[i][1].ToString().Trim().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("?", "").Replace("|", "") + ".pdf"), true);
                                    dictionary.Add(dt1.Rows[i][0].ToString(), 1);
                                }
                                else
                                {
                                    // A PDF that still does not exist after generation is reported
                                    // as 0.
                                    dictionary.Add(dt1.Rows[i][0].ToString(), 0);
                                }
                            }
                        }
                        catch
                        {
                            // A failure on one row, such as a copy error, marks it 0 and the loop
                            // moves on to the next row.
                            dictionary.Add(dt1.Rows[i][0].ToString(), 0);
                        }
                    }
                    // The report is shown once, after all rows were processed.
                    TakeAllPDFBackUpReport backUpReport = new TakeAllPDFBackUpReport(dictionary);
                    backUpReport.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Jumps to the first page of the purchase search: offset 0 and at most pagerecordItem2
        /// rows into the Invoice_Purchase table of the Purchase data set.
        /// </summary>
        private void toolStripButton81_Click(object sender, EventArgs e)
        {
            try
            {
                pagecounnterItem2 = 0;
                // Clearing first keeps the previous page's rows out of the table, since Fill adds
                // rows to what is already there.
                Purchase.Clear();
                // This Fill overload skips the given number of result rows and then loads at most
                // the row limit, which is how each page is cut from the full query.
                sda2.Fill(Purchase, Convert.ToInt32(pagecounnterItem2), pagerecordItem2, "Invoice_Purchase");
                // The label shows a one-based start and the total count, not the page end. With no
                // items it reads 0 To 0; with 60 items it reads 1 To 60.
                if (itemcount2 == 0) { toolStripLabel5.Text = pagecounnterItem2.ToString() + " To " + itemcount2.ToString(); }
                else { toolStripLabel5.Text = (pagecounnterItem2 + 1).ToString() + " To " + itemcount2.ToString(); }
            }
            catch (Exception ex)
            {
                // Appends to the log file held in the field file: two blank lines, the time, the
                // exception type, the message and the stack trace text from its last space onward.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Steps back one page by subtracting the page size and clamping at 0.
        /// </summary>
        private void toolStripButton82_Click(object sender, EventArgs e)
        {
            try
            {
                pagecounnterItem2 = pagecounnterItem2 - pagerecordItem2;
                // With a page size of 25, an offset of 25 goes to 0, and an offset of 10 gives
                // -15, which is clamped to 0.
                if (pagecounnterItem2 < 0) { pagecounnterItem2 = 0; }
                Purchase.Clear();
                sda2.Fill(Purchase, Convert.ToInt32(pagecounnterItem2), pagerecordItem2, "Invoice_Purchase");
                // Same label rule as the first-page handler: 0 To 0 for no items, otherwise the
                // offset plus one, then the count.
                if (itemcount2 == 0) { toolStripLabel5.Text = pagecounnterItem2.ToString() + " To " + itemcount2.ToString(); }
                else { toolStripLabel5.Text = (pagecounnterItem2 + 1).ToString() + " To " + itemcount2.ToString(); }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Advances one page of the purchase search. Nothing happens once the offset has reached
        /// itemcount2, because together these two checks need the offset to be below the count.
        /// </summary>
        private void toolStripButton83_Click(object sender, EventArgs e)
        {
            try
            {
                if (pagecounnterItem2 <= itemcount2)
                {
                    if (pagecounnterItem2 < itemcount2)
                    {
                        // This matches only when the current offset already sits at the start of
                        // the last page: 50 for 60 items in pages of 25, 25 for 50 items. In that
                        // case the same page is reloaded instead of advancing.
                        if (pagecounnterItem2 == lastPageStart(itemcount2, pagerecordItem2))
                        {
                            Purchase.Clear();
                            sda2.Fill(Purchase, Convert.ToInt32(pagecounnterItem2), pagerecordItem2, "Invoice_Purchase");
                            if (pagecounnterItem2 >= itemcount2) { toolStripLabel5.Text = pagecounnterItem2.ToString() + " To " + itemcount2.ToString(); }
                            else { toolStripLabel5.Text = (pagecounnterItem2 + 1).ToString() + " To " + itemcount2.ToString(); }
                        }
                        else
                        {
                            // With more items than one page, the offset moves forward by one page.
                            // For 60 items and size 25, offset 0 becomes 25 and the label reads 26
                            // To 60.
                            if (pagerecordItem2 < itemcount2)
                            {
                                pagecounnterItem2 = pagecounnterItem2 + pagerecordItem2;
                                Purchase.Clear();
                                sda2.Fill(Purchase, Convert.ToInt32(pagecounnterItem2), pagerecordItem2, "Invoice_Purchase");
                                // The first label form applies only when the new offset has
                                // reached the count; it then shows the count on both sides.
                                if (pagecounnterItem2 >= itemcount2) { toolStripLabel5.Text = pagecounnterItem2.ToString() + " To " + itemcount2.ToString(); }
                                else { toolStripLabel5.Text = (pagecounnterItem2 + 1).ToString() + " To " + itemcount2.ToString(); }
                            }
                            else
                            {
                                // When the page size is not below the count, the offset is set to
                                // the count itself. The fill then starts past the last row and
                                // loads nothing, and with 20 items and size 25 the label reads 20
                                // To 20.
                                pagecounnterItem2 = itemcount2;
                                Purchase.Clear();
                                sda2.Fill(Purchase, Convert.ToInt32(pagecounnterItem2), pagerecordItem2, "Invoice_Purchase");
                                toolStripLabel5.Text = pagecounnterItem2.ToString() + " To " + itemcount2.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Jumps to the last page of the purchase search.
        /// </summary>
        private void toolStripButton84_Click(object sender, EventArgs e)
        {
            try
            {
                if (itemcount2 > pagerecordItem2)
                {
                    // This is the start of the last page. For example, 60 items with page size 25
                    // gives offset 60 - 10 = 50, and 50 items, a full last page, give 50 - 25 = 25.
                    pagecounnterItem2 = lastPageStart(itemcount2, pagerecordItem2);
                    Purchase.Clear();
                    // The fill takes only the remainder rows, 10 in the example above. When the
                    // count is an exact multiple of the page size, the remainder is 0, a row limit
                    // of 0 that fills every row from the offset.
                    sda2.Fill(Purchase, Convert.ToInt32(pagecounnterItem2), (Convert.ToInt32(itemcount2) % pagerecordItem2), "Invoice_Purchase");
                    if (pagecounnterItem2 >= itemcount2) { toolStripLabel5.Text = pagecounnterItem2.ToString() + " To " + itemcount2.ToString(); }
                    else { toolStripLabel5.Text = (pagecounnterItem2 + 1).ToString() + " To " + itemcount2.ToString(); }
                }
                else { Purchase.Clear();
                    sda2.Fill(Purchase, Convert.ToInt32(pagecounnterItem2), Convert.ToInt32(itemcount2), "Invoice_Purchase");
                    if (pagecounnterItem2 >= itemcount2) { toolStripLabel5.Text = pagecounnterItem2.ToString() + " To " + itemcount2.ToString(); }
                    else { toolStripLabel5.Text = (pagecounnterItem2 + 1).ToString() + " To " + itemcount2.ToString(); }
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Switches the purchase list between normal mode and search mode from the button's check
        /// state. It swaps which set of four page buttons is enabled and reloads the list for the
        /// new mode.
        /// </summary>
        private void toolStripButton80_Click(object sender, EventArgs e)
        {
            try
            {
                if (toolStripButton80.CheckState == CheckState.Unchecked)
                {
                    // Unchecked cancels the search: buttons 18 to 21 are enabled again, and the
                    // search page buttons 81 to 84 are disabled.
                    toolStripButton18.Enabled = true;
                    toolStripButton19.Enabled = true;
                    toolStripButton20.Enabled = true;
                    toolStripButton21.Enabled = true;

                    toolStripButton81.Enabled = false;
                    toolStripButton82.Enabled = false;
                    toolStripButton83.Enabled = false;
                    toolStripButton84.Enabled = false;

                    toolStripButton80.Text = "Search";
                    // Offset 0 and page size 25 are reset before the unfiltered list is reloaded,
                    // so the paging fields do not keep values from the search.
                    pagecounnterItem2 = 0;
                    pagerecordItem2 = 25;
                    toolStripTextBox3.Text = "";
                    toolStripButton17.Text = "Search";

                    // selectData5 and summaryPurchase reload the list and its summary without the
                    // search filter.
                    selectData5();
                    summaryPurchase();
                }
                else
                {
                    // Checked turns on search mode. The enabled button sets are swapped the other
                    // way, and toolStripTextBox3 and the caption of toolStripButton17 are reset,
                    // as in the other branch.
                    toolStripButton18.Enabled = false;
                    toolStripButton19.Enabled = false;
                    toolStripButton20.Enabled = false;
                    toolStripButton21.Enabled = false;

                    toolStripButton81.Enabled = true;
                    toolStripButton82.Enabled = true;
                    toolStripButton83.Enabled = true;
                    toolStripButton84.Enabled = true;

                    toolStripButton80.Text = "Cancel Search";
                    toolStripTextBox3.Text = "";
                    toolStripButton17.Text = "Search";
                    // Page size 25 and offset 0 are set before the query, so the page buttons 81
                    // to 84 start at the first page of the new result.
                    pagecounnterItem2 = 0;
                    pagerecordItem2 = 25;
                    
                    // Chooses the query from the filter text and the two check boxes, always
                    // within the dateT2 to dateT3 range. Empty text uses the dates only
                    // (selectData90), text with only the business-name box uses selectData91, and
                    // text with only the invoice box uses selectData92.
                    if (toolStripTextBox11.Text.ToString().Trim() == "")
                    {
                        selectData90(dateT2.Value, dateT3.Value);
                    }
                    else if (toolStripTextBox11.Text.ToString().Trim() != "" && BusinessNameCheckBox1.Checked == true && InvoiceCheckBox1.Checked == false)
                    {
                        selectData91(dateT2.Value, dateT3.Value, toolStripTextBox11.Text.ToString().Trim());
                    }
                    else if (toolStripTextBox11.Text.ToString().Trim() != "" && InvoiceCheckBox1.Checked == true && BusinessNameCheckBox1.Checked == false)
                    {
                        selectData92(dateT2.Value, dateT3.Value, toolStripTextBox11.Text.ToString().Trim());
                    }
                    else if (toolStripTextBox11.Text.ToString().Trim() != "" && InvoiceCheckBox1.Checked == true && BusinessNameCheckBox1.Checked == true)
                    {
                        selectData93(dateT2.Value, dateT3.Value, toolStripTextBox11.Text.ToString().Trim());
                    }
                    else if (toolStripTextBox11.Text.ToString().Trim() != "" && InvoiceCheckBox1.Checked == false && BusinessNameCheckBox1.Checked == false)
                    {
                        selectData93(dateT2.Value, dateT3.Value, toolStripTextBox11.Text.ToString().Trim());
                    }
                    
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Opens the bulk expenses dialog; after it closes, the expense lists, the shared view
        /// refreshed by selectData16 and the expense search are rebuilt.
        /// </summary>
        private void createBulkExpensesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CreateBulkExpenses createBulkExpenses = new CreateBulkExpenses(Company_ID);
                createBulkExpenses.ShowDialog();
                selectData36();
                selectData38();
                selectData16();
                addExpensesSearch();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Opens the bulk receipt upload, then reloads the receipt views and the receipt search
        /// after the dialog closes.
        /// </summary>
        private void createBulkReceiptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                UploadBulkReceipt ub = new UploadBulkReceipt(Company_ID);
                ub.ShowDialog();
                selectData12();
                selectData14();
                addReceipt();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// The bulk item upload receives the item grid, the adapter sda, the item paging fields,
        /// the combo boxes and this form, so the dialog can work on the item list itself. The item
        /// views are still reloaded once it closes.
        /// </summary>
        private void uploadBulkItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                UploadBulkItem uploadBulkItem = new UploadBulkItem("Add", Company_ID.ToString(), Combo1, Combo2, dataGridView5, sda, item, pagerecordItem, pagecounnterItem, toolStripLabel1, itemcount, toolStripButton5.Text.ToString(), toolStripTextBox1, textBox3, textBox2, this, comboBox6, comboBox7, comboBox10, comboBox12, comboBox13);
                uploadBulkItem.ShowDialog();
                selectData();
                addItem();
                ItemRefresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Opens the active bank detail dialog for the company. There is no try block here, so an
        /// exception propagates out of this handler.
        /// </summary>
        private void activeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActiveBankDetail activeBankDetail = new ActiveBankDetail(Company_ID);
            activeBankDetail.ShowDialog();
        }

        /// <summary>
        /// The same dialog class is used for editing and adding bank format data; only the mode
        /// text, Edit or Add, differs.
        /// </summary>
        private void editToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            BankDataForFormat bankDataForFormat = new BankDataForFormat(Company_ID, "Edit");
            bankDataForFormat.ShowDialog();
        }

        private void addToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            BankDataForFormat bankDataForFormat = new BankDataForFormat(Company_ID, "Add");
            bankDataForFormat.ShowDialog();
        }

        /// <summary>
        /// Exports the purchase list to CSV. The header is written once, then each invoice in
        /// sda2's result is looked up again and written as one line.
        /// </summary>
        private void toolStripButton77_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog1.Filter = "CSV Files|*.csv;";
                saveFileDialog1.DefaultExt = "csv";
                
                // Writing starts only when the dialog returns OK with a non-empty file name; a
                // cancel creates no file.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK && saveFileDialog1 != null && saveFileDialog1.FileName != null && saveFileDialog1.FileName != "")
                {
                    System.Data.DataTable dt = new System.Data.DataTable();
                    // Fill without an offset loads every row of the adapter's current select, not
                    // just the visible page.
                    sda2.Fill(dt);
                    // The false argument overwrites an existing file instead of appending to it.
                    StreamWriter sw = new StreamWriter(saveFileDialog1.FileName, false);
                    try
                    {
                        // Fields are joined with a plain comma and nothing is quoted, which is why
                        // each value below has its commas stripped.
                        string x = ",";

                        // Fourteen header columns, each followed by a comma, so every line, header
                        // included, ends with a separator before the newline. The data lines below
                        // use the same order.
                        sw.Write("Invoice ID");
                        sw.Write(x);
                        sw.Write("Invoice Date");
                        sw.Write(x);
                        sw.Write("Reference");
                        sw.Write(x);
                        sw.Write("Due Date");
                        sw.Write(x);
                        sw.Write("Customer Name/Business_Name");
                        sw.Write(x);
                        sw.Write("Customer's State");
                        sw.Write(x);
                        sw.Write("GSTIN");
                        sw.Write(x);
                        sw.Write("Total Discount");
                        sw.Write(x);
                        sw.Write("Total Taxable");
                        sw.Write(x);
                        sw.Write("Total IGST");
                        sw.Write(x);
                        sw.Write("Total CGST");
                        sw.Write(x);
                        sw.Write("Total SGST");
                        sw.Write(x);
                        sw.Write("Total CESS");
                        sw.Write(x);
                        sw.Write("Total");
                        sw.Write(x);
                        sw.Write(sw.NewLine);

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            try
                            {
                                System.Data.DataTable dt1 = new System.Data.DataTable();
                                // Re-reads the invoice for this company. Business Name and State
                                // Name come from the ContactList row whose ID equals Vendor_Name,
                                // and single quotes in the invoice ID are doubled to stay inside
                                // the SQL string literal.
                                dt1 = Database.Select("select Invoice_ID,(select Business_Name from ContactList where ID = Invoice_Purchase.Vendor_Name) as 'Business Name',(select State from ContactList where ID = Invoice_Purchase.Vendor_Name) as 'State Name',Invoice_Date,Due_Date,Grand_Total,Reference,Vendor_Name,Total_Discount,Total_Taxable,Total_IGST,Total_CGST,Total_SGST,Total_CESS,GSTIN from Invoice_Purchase where Company_ID = " + Company_ID + " and Invoice_ID = '" + dt.Rows[i]["Invoice_ID"].ToString().Replace("'", "''") + "'");
                                // An invoice that is no longer found writes no line, so the file
                                // can have fewer lines than the list had rows.
                                if (dt1.Rows.Count > 0)
                                {
                                    // Commas are removed from each value so that a field cannot
                                    // split into two; an amount shown as 1,250.00 is written as
                                    // 1250.00.
                                    sw.Write(dt1.Rows[0]["Invoice_ID"].ToString().Replace(",", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Invoice_Date"].ToString().Replace(",", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Reference"].ToString().Replace(",", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Due_Date"].ToString().Replace(",", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Business Name"].ToString().Replace(",", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["State Name"].ToString().Replace(",", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["GSTIN"].ToString().Replace(",", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Total_Discount"].ToString().Replace(",", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Total_Taxable"].ToString().Replace(",", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Total_IGST"].ToString().Replace(",", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Total_CGST"].ToString().Replace(",", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Total_SGST"].ToString().Replace(",", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Total_CESS"].ToString().Replace(",", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Grand_Total"].ToString().Replace(",", ""));
                                    sw.Write(x);
                                    sw.Write(sw.NewLine);
                                }
                                // dt1 is disposed for each row. A failure anywhere in one row
                                // skips that row without a message.
                                dt1.Dispose();
                            }
                            catch
                            {
                                // Continue with next row
                            }
                        }
                        // The success message comes after the loop; the writer is closed
                        // afterwards, and closing flushes the buffered text to the file.
                        MessageBox.Show("File Created.");
                        sw.Close();
                    }
                    catch (Exception ex)
                    {
                        // Closing in the catch as well releases the file when writing fails
                        // partway.
                        sw.Close();
                        MessageBox.Show(ex.GetType() + "\n" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Sales version of the export, reading sda3 and Invoice_Sales. It has three more columns
        /// after GSTIN: B2B, billing address and shipping address, for seventeen in all.
        /// </summary>
        private void toolStripButton78_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog1.Filter = "CSV Files|*.csv;";
                saveFileDialog1.DefaultExt = "csv";
                
                if (saveFileDialog1.ShowDialog() == DialogResult.OK && saveFileDialog1 != null && saveFileDialog1.FileName != null && saveFileDialog1.FileName != "")
                {
                    System.Data.DataTable dt = new System.Data.DataTable();
                    sda3.Fill(dt);
                    StreamWriter sw = new StreamWriter(saveFileDialog1.FileName, false);
                    try
                    {
                        string x = ",";

                        sw.Write("Invoice ID");
                        sw.Write(x);
                        sw.Write("Invoice Date");
                        sw.Write(x);
                        sw.Write("Reference");
                        sw.Write(x);
                        sw.Write("Due Date");
                        sw.Write(x);
                        sw.Write("Customer Name/Business_Name");
                        sw.Write(x);
                        sw.Write("Customer's State");
                        sw.Write(x);
                        sw.Write("GSTIN");
                        sw.Write(x);
                        sw.Write("B2B");
                        sw.Write(x);
                        sw.Write("Billing Address");
                        sw.Write(x);
                        sw.Write("Shipping Address");
                        sw.Write(x);
                        sw.Write("Total Discount");
                        sw.Write(x);
                        sw.Write("Total Taxable");
                        sw.Write(x);
                        sw.Write("Total IGST");
                        sw.Write(x);
                        sw.Write("Total CGST");
                        sw.Write(x);
                        sw.Write("Total SGST");
                        sw.Write(x);
                        sw.Write("Total CESS");
                        sw.Write(x);
                        sw.Write("Total");
                        sw.Write(x);
                        sw.Write(sw.NewLine);

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            try
                            {
                                System.Data.DataTable dt1 = new System.Data.DataTable();
                                // Names and states come from ContactList, using Customer_Name as
                                // the contact ID. The invoice ID is quoted the same way as in the
                                // purchase export.
                                dt1 = Database.Select("select Invoice_ID,(select Business_Name from ContactList where ID = Invoice_Sales.Customer_Name) as 'Business Name',(select State from ContactList where ID = Invoice_Sales.Customer_Name) as 'State Name',Invoice_Date,Due_Date,Grand_Total,Reference,Customer_Name,Billing_Address,Shipping_Address,Total_Discount,Total_Taxable,Total_IGST,Total_CGST,Total_SGST,Total_CESS,GSTIN,B2B from Invoice_Sales where Company_ID = " + Company_ID + " and Invoice_ID = '" + dt.Rows[i]["Invoice_ID"].ToString().Replace("'", "''") + "'");
                                if (dt1.Rows.Count > 0)
                                {
                                    // Both commas and semicolons are stripped here, so a billing
                                    // address like 12, Main Rd; Block A becomes 12 Main Rd Block
                                    // A.
                                    sw.Write(dt1.Rows[0]["Invoice_ID"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Invoice_Date"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Reference"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Due_Date"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Business Name"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["State Name"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["GSTIN"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["B2B"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Billing_Address"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Shipping_Address"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Total_Discount"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Total_Taxable"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Total_IGST"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Total_CGST"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Total_SGST"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Total_CESS"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(dt1.Rows[0]["Grand_Total"].ToString().Replace(",", "").Replace(";", ""));
                                    sw.Write(x);
                                    sw.Write(sw.NewLine);
                                }
                                dt1.Dispose();
                            }
                            catch
                            {
                                // Continue with next row
                            }
                        }
                        MessageBox.Show("File Created.");
                        sw.Close();
                    }
                    catch (Exception ex)
                    {
                        sw.Close();
                        MessageBox.Show(ex.GetType() + "\n" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Same search toggle for a second list. It uses toolStripTextBox12, InvoiceCheckBox2,
        /// BusinessNameCheckBox2, the dateT4 to dateT5 range and the paging fields
        /// pagecounnterItem5 and pagerecordItem5.
        /// </summary>
        private void toolStripButton85_Click(object sender, EventArgs e)
        {
            try
            {
                if (toolStripButton85.CheckState == CheckState.Unchecked)
                {
                    // Cancelling also clears the filter text and both check boxes, sets both dates
                    // to now, and reloads with selectData14 from offset 0. Unlike the purchase
                    // toggle, the page size is not reset in this branch.
                    toolStripButton32.Enabled = true;
                    toolStripButton33.Enabled = true;
                    toolStripButton34.Enabled = true;
                    toolStripButton35.Enabled = true;

                    toolStripButton86.Enabled = false;
                    toolStripButton87.Enabled = false;
                    toolStripButton88.Enabled = false;
                    toolStripButton89.Enabled = false;

                    toolStripButton85.Text = "Search";
                    toolStripTextBox12.Text = "";
                    InvoiceCheckBox2.Checked = false;
                    BusinessNameCheckBox2.Checked = false;
                    dateT4.Value = System.DateTime.Now;
                    dateT5.Value = System.DateTime.Now;
                    // The check state is set to Unchecked explicitly, the same state this branch
                    // was entered with.
                    toolStripButton85.CheckState = CheckState.Unchecked;
                    pagecounnterItem5 = 0;
                    selectData14();
                }
                else
                {
                    toolStripButton32.Enabled = false;
                    toolStripButton33.Enabled = false;
                    toolStripButton34.Enabled = false;
                    toolStripButton35.Enabled = false;

                    toolStripButton86.Enabled = true;
                    toolStripButton87.Enabled = true;
                    toolStripButton88.Enabled = true;
                    toolStripButton89.Enabled = true;

                    toolStripButton85.Text = "Cancel Search";
                    // In search mode, toolStripTextBox5 is cleared, the caption of
                    // toolStripButton31 is reset, and paging restarts at offset 0 with 25 rows.
                    toolStripTextBox5.Text = "";
                    toolStripButton31.Text = "Search";
                    pagecounnterItem5 = 0;
                    pagerecordItem5 = 25;

                    // The query choice mirrors the purchase toggle: dates only with empty text,
                    // selectData101 for the business-name box alone, selectData102 for the invoice
                    // box alone, and selectData103 for both boxes or neither.
                    if (toolStripTextBox12.Text.ToString().Trim() == "")
                    {
                        selectData100(dateT4.Value, dateT5.Value);
                    }
                    else if (toolStripTextBox12.Text.ToString().Trim() != "" && BusinessNameCheckBox2.Checked == true && InvoiceCheckBox2.Checked == false)
                    {
                        selectData101(dateT4.Value, dateT5.Value, toolStripTextBox12.Text.ToString().Trim());
                    }
                    else if (toolStripTextBox12.Text.ToString().Trim() != "" && InvoiceCheckBox2.Checked == true && BusinessNameCheckBox2.Checked == false)
                    {
                        selectData102(dateT4.Value, dateT5.Value, toolStripTextBox12.Text.ToString().Trim());
                    }
                    else if (toolStripTextBox12.Text.ToString().Trim() != "" && InvoiceCheckBox2.Checked == true && BusinessNameCheckBox2.Checked == true)
                    {
                        selectData103(dateT4.Value, dateT5.Value, toolStripTextBox12.Text.ToString().Trim());
                    }
                    else if (toolStripTextBox12.Text.ToString().Trim() != "" && InvoiceCheckBox2.Checked == false && BusinessNameCheckBox2.Checked == false)
                    {
                        selectData103(dateT4.Value, dateT5.Value, toolStripTextBox12.Text.ToString().Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        private void toolStripButton86_Click(object sender, EventArgs e)
        {
            // During a search this button stands in for toolStripButton32, which
            // toolStripButton85_Click disables, so both buttons run one handler.
            toolStripButton32_Click(sender, e);
        }

        private void toolStripButton87_Click(object sender, EventArgs e)
        {
            // Stands in for toolStripButton33 in the same way while the search is on.
            toolStripButton33_Click(sender, e);
        }

        private void toolStripButton88_Click(object sender, EventArgs e)
        {
            // Stands in for toolStripButton34 in the same way while the search is on.
            toolStripButton34_Click(sender, e);
        }

        private void toolStripButton89_Click(object sender, EventArgs e)
        {
            // Stands in for toolStripButton35 in the same way while the search is on.
            toolStripButton35_Click(sender, e);
        }
    }
}
