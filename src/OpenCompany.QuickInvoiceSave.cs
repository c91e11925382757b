/*
 * Saves one quick sales invoice from a two-column grid, where each field sits at a fixed row index
 * and its value is in column 1. The click handler writes the invoice header, then a placeholder
 * extra-data row, the invoice length and line item. It then posts the sale to the contact's
 * account ledger and to the item's inventory ledger, reporting each stage on the status strip. The
 * grid's numeric fields are read as text and stripped of commas before being passed on. The
 * ExecuteForInvoice helper runs the ledger statements that need a bound invoice ID and,
 * optionally, a date. The grid and form are cleared at the end, and any error is shown and logged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Web.UI;
using System.Data.SQLite;
using System.Security.Cryptography;
using System.Net.Mail;
using Microsoft.VisualBasic;
using System.Diagnostics;
using System.Security.Principal;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        private void button10_Click(object sender, EventArgs e)
        {
            try
            {
                // The status label is reset here and every later stage appends its own success or
                // failure text to it, so the final label reads as a log of this one save.
                toolStripStatusLabel1.Text = "Sales Invoice ID : " + Invoice_IDtxt.Text.ToString() + "  " + "\t";
                // Only an empty grid is guarded against; every later read assumes at least 27 rows
                // (index 26 is the highest used). A shorter grid throws
                // ArgumentOutOfRangeException, which the outer catch handles.
                if (dataGridView11.Rows.Count > 0)
                {
                    // The invoice ID, contact ID (row 25) and total (row 23) are copied into
                    // locals because the ledger stage still needs them.
                    string Invoice_ID = Invoice_IDtxt.Text.ToString();
                    string contactID = dataGridView11.Rows[25].Cells[1].Value.ToString();
                    string Total = dataGridView11.Rows[23].Cells[1].Value.ToString();
                    DateTime d1 = Convert.ToDateTime(dataGridView11.Rows[1].Cells[1].Value.ToString());
                    // The header is saved only if AddInvoiceSales reports a positive count. Row 1
                    // supplies both date arguments, and money values drop their thousands
                    // separators, so "1,250.00" is sent as "1250.00". If the count is zero or
                    // less, no other table is touched and the form is simply cleared.
                    if (Database.AddInvoiceSales(Invoice_IDtxt.Text.ToString(), Convert.ToInt64(Company_ID), Convert.ToDateTime(dataGridView11.Rows[1].Cells[1].Value.ToString()), "", Convert.ToDateTime(dataGridView11.Rows[1].Cells[1].Value.ToString()), dataGridView11.Rows[25].Cells[1].Value.ToString(), dataGridView11.Rows[5].Cells[1].Value.ToString(), dataGridView11.Rows[6].Cells[1].Value.ToString(), dataGridView11.Rows[23].Cells[1].Value.ToString().Replace(",", ""), "", dataGridView11.Rows[23].Cells[1].Value.ToString().Replace(",", ""), dataGridView11.Rows[12].Cells[1].Value.ToString().Replace(",", ""), dataGridView11.Rows[13].Cells[1].Value.ToString().Replace(",", ""), (dataGridView11.Rows[18].Cells[1].Value.ToString().Replace(",", "")), (dataGridView11.Rows[19].Cells[1].Value.ToString().Replace(",", "")), (dataGridView11.Rows[20].Cells[1].Value.ToString().Replace(",", "")), (dataGridView11.Rows[21].Cells[1].Value.ToString().Replace(",", "")), "", "", dataGridView11.Rows[3].Cells[1].Value.ToString(), dataGridView11.Rows[4].Cells[1].Value.ToString(), "0") > 0)
                    {
                        #region "Drity Code"
                        try
                        {
                            // This connection lives only for the ExtraData insert. The empty catch
                            // below means a failure here is silent and does not stop the invoice
                            // list, ledger or inventory steps.
                            SQLiteConnection con = new SQLiteConnection(connectionString);  // Drity Code
                            using (SQLiteCommand cmd = new SQLiteCommand(con))
                            {
                                con.Open();
                                string q = "";
                                // Every detail column gets an empty string. The invoice ID is
                                // bound as a parameter, and EXTRA_ID gets the company ID spliced
                                // into the SQL text.
                                q = "Insert into ExtraData(Invoice_ID,TallyFormatExTerms_of_Delivery,TallyFormatExMode_Terms_of_Payment,TallyFormatExSuppliers_Ref,TallyFormatExOther_Reference,TallyFormatExPurchase_Order_No,TallyFormatExDated,TallyLRFormatSuppliers_Ref,TallyLRFormatMode_Terms_of_Payment,TallyLRFormatDelivery_Challan,TallyLRFormatDelivery_Date,TallyLRFormatPurchase_Order_No,TallyLRFormatPurchase_Order_Date,TallyLRFormatTransportation_Mode,TallyLRFormatTransport_Company,TallyLRFormatVehicle_No,TallyLRFormatDespatch_Date,TallyLRFormatL_R_No,Tally_FormatDelivery_Note,Tally_FormatMode_Terms_of_Payment,Tally_FormatSuppliers_Ref,Tally_FormatOther_Reference,Tally_FormatBuyer_Order_No,Tally_FormatDated,Tally_FormatDespatch_Document_No,Tally_FormatDelivery_Note_Date,Tally_FormatDespatched_Through,Tally_FormatTerms_of_Delivery,WithoutGSTPayment_Terms,Payment_Due_Date,EXTRA_ID,MultiChallan_No,MultiChallan_Date,MultiOrder_No,MultiOrder_Date,MultiDespatched_Through,Consignee_Name,Consignee_Address,State_Name,GSTIN,Contact_Person,Contact_Num,Email) values(@Invoice_ID,'','','','','','','','','','','','','','','','','','','','','','','','','','','','',''," + Company_ID + ",'','','','','','','','','','','','')";
                                cmd.CommandText = q;
                                cmd.Parameters.AddWithValue("@Invoice_ID", Invoice_ID);
                                cmd.ExecuteNonQuery();
                                con.Close();
                            }
                        }
                        catch
                        {

                        }
                        #endregion
                        // The && short-circuits, so AddInvoiceList runs only when UpdateLength
                        // changed at least one row. Its second argument parses row 26 as an Int64,
                        // and that row is read again as the item ID in the inventory stage. Either
                        // call failing to change a row just skips the message and refresh; the
                        // ledger stages still run.
                        if (Database.UpdateLength(Convert.ToInt64(Company_ID)) > 0 && Database.AddInvoiceList(Invoice_IDtxt.Text.ToString(), Convert.ToInt64(dataGridView11.Rows[26].Cells[1].Value.ToString()), dataGridView11.Rows[9].Cells[1].Value.ToString(), dataGridView11.Rows[8].Cells[1].Value.ToString().Replace(",", ""), dataGridView11.Rows[10].Cells[1].Value.ToString().Replace(",", ""), dataGridView11.Rows[11].Cells[1].Value.ToString().Replace(",", ""), (dataGridView11.Rows[12].Cells[1].Value.ToString().Replace(",", "")), (dataGridView11.Rows[13].Cells[1].Value.ToString().Replace(",", "")), (dataGridView11.Rows[15].Cells[1].Value.ToString().Replace(",", "")), (dataGridView11.Rows[19].Cells[1].Value.ToString().Replace(",", "")), (dataGridView11.Rows[16].Cells[1].Value.ToString().Replace(",", "")), (dataGridView11.Rows[20].Cells[1].Value.ToString().Replace(",", "")), (dataGridView11.Rows[14].Cells[1].Value.ToString().Replace(",", "")), (dataGridView11.Rows[18].Cells[1].Value.ToString().Replace(",", "")), (dataGridView11.Rows[17].Cells[1].Value.ToString().Replace(",", "")), (dataGridView11.Rows[21].Cells[1].Value.ToString().Replace(",", "")), dataGridView11.Rows[23].Cells[1].Value.ToString().Replace(",", ""), Company_ID.ToString(), dataGridView11.Rows[24].Cells[1].Value.ToString()) > 0)
                        {
                            MessageBox.Show("Save Successfully");
                            // These refreshes run only after a full save, so they reflect the
                            // newly stored invoice.
                            setprifix();
                            summarySale();
                            addSalesSearch();
                            // The sales grid is reloaded only when both toolbar buttons show
                            // "Search".
                            if (toolStripButton24.Text == "Search" && toolStripButton52.Text == "Search")
                            {
                                selectData11();
                            }
                        }
                    #region "Update Ledger"
                    // This block runs only when the header insert above succeeded. The total and
                    // the contact ID were captured earlier, so it does not depend on the grid
                    // still holding them.
                    try
                    {
                        // A non-numeric contact ID throws here and lands in the catch at the end
                        // of this region, which adds "Add Fail In Ledger And Account."
                        long contactLedgerID = Convert.ToInt64(contactID);
                        DataTable dt1 = new DataTable();
                        // Looks up the contact's running balance under this company. The first
                        // column is the balance and the second is the row ID used for the update
                        // below.
                        dt1 = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + contactLedgerID + "");
                        if (dt1.Rows.Count > 0)
                        {
                            // The new balance is the old balance minus the invoice total. With a
                            // balance of 500 and a total of 1200, val is -700.
                            double val = Convert.ToDouble(dt1.Rows[0][0].ToString()) - Convert.ToDouble(Total.ToString());
                            try
                            {
                                // The outstanding amount is written as the computed balance. A
                                // failure here is swallowed, so the ledger update and entry still
                                // go ahead.
                                ExecuteForInvoice("update Invoice_Sales set Total_outstanding = '" + val + "' where Invoice_ID = @Invoice_ID", Invoice_ID, null);
                            }
                            catch { }
                            // Select1 is used to run an UPDATE here; its return value is taken as
                            // the affected-row count and checked below.
                            int res = Database.Select1("update Contact_Ledger set Balance = " + val + " where ID = " + dt1.Rows[0][1].ToString() + "");
                            // The ledger entry records the sale as the negated total with the new
                            // closing balance, marked CR. With the numbers above, that is Balance
                            // -1200 and Closing_Balance -700. Success needs both this insert and
                            // the balance update to affect rows.
                            if (ExecuteForInvoice("insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID) values(" + Company_ID + ",'Sales'," + Convert.ToDouble(Total.ToString()) * -1 + "," + val + ",'CR'," + contactLedgerID + ",@date,@Invoice_ID)", Invoice_ID, DateTime.Now) > 0 && res > 0)
                            {
                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add SuccessFully In Ledger And Account. ";
                                // The ledger view is reloaded only when its toolbar button shows
                                // "Search".
                                if (toolStripButton38.Text == "Search")
                                {
                                    selectData16();
                                }
                            }
                            else
                            {
                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";
                            }
                        }
                        else
                        {
                            // With no ledger row for the contact, the save is posted only if the
                            // company's 'allow case memo' parameter is true.
                            DataTable allowCase = new DataTable();
                            allowCase = Database.Select("Select Parameter_Value from Company_Parameter where Parameter_ID = " + Company_ID + " and Parameter_Name = 'allow case memo'");
                            try
                            {
                                // Convert.ToBoolean accepts only "true" or "false" here. Any other
                                // text, or a missing parameter row, throws into the catch below,
                                // which reports "for New" and skips the posting.
                                if (Convert.ToBoolean(allowCase.Rows[0][0].ToString().ToLower()))
                                {
                                    // Opens the contact's account at zero and writes a matching
                                    // zero 'Opening' ledger entry, so the sale below has a
                                    // starting point.
                                    Database.Select1("insert into Contact_Ledger (Contact_Ledger_ID,Ledger_ID,Balance) values(" + contactLedgerID + "," + Company_ID + ",0.00)");
                                    Database.Select2("insert into Ledger (MLedger_ID,Type,Account_Name,Balance,Closing_Balance,Balance_Type,Con_ID,Date) values(" + Company_ID + ",'Opening','',0.00,0.00,'CR'," + contactLedgerID + ",@date)", DateTime.Now);
                                    DataTable allowCaseSales = new DataTable();
                                    // The row is read back to get the ID assigned to the new
                                    // account row.
                                    allowCaseSales = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + contactLedgerID + "");
                                    if (allowCaseSales.Rows.Count > 0)
                                    {
                                        // The starting balance is zero, so the closing balance is
                                        // just the negated total. A total of 1200 gives -1200.
                                        double val = 0.00 - Convert.ToDouble(Total.ToString());
                                        try
                                        {
                                            ExecuteForInvoice("update Invoice_Sales set Total_outstanding = '" + val + "' where Invoice_ID = @Invoice_ID", Invoice_ID, null);
                                        }
                                        catch { }
                                        // The same update-then-insert sequence as the
                                        // existing-account branch, with the same success test.
                                        int res = Database.Select1("update Contact_Ledger set Balance = " + val + " where ID = " + allowCaseSales.Rows[0][1].ToString() + "");
                                        if (ExecuteForInvoice("insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID) values(" + Company_ID + ",'Sales'," + Convert.ToDouble(Total.ToString()) * -1 + "," + val + ",'CR'," + contactLedgerID + ",@date,@Invoice_ID)", Invoice_ID, DateTime.Now) > 0 && res > 0)
                                        {
                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add SuccessFully In Ledger And Account. ";
                                            if (toolStripButton38.Text == "Search")
                                            {
                                                selectData16();
                                            }
                                        }
                                        else
                                        {
                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account for New. ";
                            }
                        }
                    }
                    catch
                    {
                        toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";
                    }
                    #endregion
                    #region "Update Inventory Ledger"
                    try
                    {
                        bool isfill = false;
                        List<int> result = new List<int>();
                        List<int> result1 = new List<int>();
                        bool intres = false;
                        bool intres1 = false;
                        DataTable dt2 = new DataTable();
                        // The item ID is read from row 26 of the grid. This stage runs before the
                        // grid is cleared at the end of the method.
                        dt2 = Database.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = " + Company_ID + " And Inventory_Ledger_ID = " + Convert.ToInt64(dataGridView11.Rows[26].Cells[1].Value.ToString()) + "");
                        if (dt2.Rows.Count > 0)
                        {
                            isfill = true;
                            // Row 10 is subtracted from the item's stock balance. With a stock of
                            // 40 and 3 in row 10, val is 37, and the ILedger entry below records
                            // -3.
                            double val = Convert.ToDouble(dt2.Rows[0][0].ToString()) - Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value.ToString());
                            result.Add(Database.Select1("update Inventory_Ledger set Balance = " + val + " where ID = " + dt2.Rows[0][1].ToString() + ""));
                            // The Unit column is filled by a subquery on ItemList for the same
                            // item, so no unit has to be read from the grid.
                            result1.Add(ExecuteForInvoice("insert into ILedger (ILedger_ID,Type,Balance,Closing_Balance,Balance_Type,Item_ID,Date,Invoice_ID,Unit) values(" + Company_ID + ",'Sales'," + Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value.ToString()) * -1 + "," + val + ",'CR'," + Convert.ToInt64(dataGridView11.Rows[26].Cells[1].Value.ToString()) + ",@date,@Invoice_ID,(select Unit_Of_Measurement from ItemList where ID = " + Convert.ToInt64(dataGridView11.Rows[26].Cells[1].Value.ToString()) + "))", Invoice_ID, DateTime.Now));
                        }

                        // The result lists get one entry at most, only when the inventory row
                        // exists. Any count below 1 marks that kind of write as failed.
                        for (int i = 0; i < result.Count; i++)
                        {
                            if (result[i] < 1)
                            {
                                intres = true;
                            }
                        }
                        for (int i = 0; i < result1.Count; i++)
                        {
                            if (result1[i] < 1)
                            {
                                intres1 = true;
                            }
                        }
                        // Success is reported only when the item had an inventory row and both
                        // writes changed a row.
                        if (!intres && !intres1 && isfill != false)
                        {
                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " " + "\t\t" + "Add Successfully In Inventory Ledger And Inventory. ";
                            if (toolStripButton45.Text == "Search")
                            {
                                selectData21();
                                selectdata23();
                            }
                        }
                        else if (intres || intres1)
                        {
                            if (isfill == true)
                            {
                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " " + "\t\t" + "Add Fail In Inventory Ledger And Inventory. ";
                                if (toolStripButton45.Text == "Search")
                                {
                                    selectData21();
                                    selectdata23();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " " + "\t\t" + "Add Fail In Inventory Ledger And Inventory. ";
                        // The log entry holds the time, the exception type, the message and the
                        // last space-separated word of the stack trace, appended to the file path
                        // held in file.
                        File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + "" + Environment.NewLine + ex.Message.ToString() + "" + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
                    }
                    #endregion
                    }
                    // Runs whether the header insert succeeded or not, so a refused save also
                    // discards the grid contents.
                    dataGridView11.Rows.Clear();
                    clearQuickInvoice();
                }
                // Runs on every click that gets this far, including after the grid was empty.
                clearQuickInvoice();
            }
            catch (Exception ex)
            {
                // The form is cleared before the message box appears, so the user cannot retry
                // with the same entries still filled in.
                clearQuickInvoice();
                MessageBox.Show(ex.Message);
                // Any error in the save is shown and appended to the log file, and
                // the form is still cleared.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + "" + Environment.NewLine + ex.Message.ToString() + "" + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        private int ExecuteForInvoice(string q, string invoiceId, DateTime? date)
        {
            using (SQLiteConnection con = new SQLiteConnection(connectionString))
            using (SQLiteCommand cmd = new SQLiteCommand(q, con))
            {
                cmd.Parameters.AddWithValue("@Invoice_ID", invoiceId);
                if (date.HasValue)
                {
                    cmd.Parameters.AddWithValue("@date", date.Value);
                }
                con.Open();
                return cmd.ExecuteNonQuery();
            }
        }

    }
}
