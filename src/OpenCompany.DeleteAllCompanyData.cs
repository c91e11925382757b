/*
 * Deletes a company's stored records, either across many tables at once or just its contacts,
 * items or receipts, and then reloads the form's grids. It also pages through the sales list,
 * switches the sales search mode on and off, and emails sales invoice PDFs on a background thread.
 * The delete handlers share Company_ID and read the flags deleteAll, deleteContact, deleteItem and
 * deleteReceipt after a modal Form2 dialog returns. The paging handlers share the offset
 * pagecounnterItem3, the page size pagerecordItem3 and the total itemcount3, and refill Sales
 * through the adapter sda3; the bulk email worker reads all rows from that same adapter. Paging
 * and search errors are appended to the log path in file, while the delete and email-start
 * handlers show them in message boxes.
 */
using System;
using System.CodeDom;
using System.IO;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Threading;
using System.Diagnostics;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Web;
using System.Security.Cryptography;
using System.Data.Sql;
using Newtonsoft.Json;
using System.Linq;

namespace TalreFen
{
    public partial class OpenCompany : System.Windows.Forms.Form
    {
        #region Delete

        /// <summary>
        /// Clears every company-keyed table in a fixed order. Each table is first counted, then
        /// deleted only when its count is above zero, and each step sets its own flag. Once all
        /// steps have run, the flags decide a single success or failure message. Every step is a
        /// separate database call, so a failure message can follow rows that were already removed;
        /// nothing shown here restores them.
        /// </summary>
        private void deleteAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // ShowDialog is modal and blocks until Form2 closes, so deleteAll is only read
                // after the dialog has finished. The dialog receives this form and the scope name
                // "All".
                form2 = new Form2(this, "All");
                form2.ShowDialog();

                // Nothing is deleted unless deleteAll is true when the dialog returns.
                if (deleteAll)
                {

                    // Every step below uses the same rule. A flag starts false and becomes true
                    // either when the count is zero, since having nothing to delete counts as
                    // success, or when the result of Database.Delete, read as a number, is above
                    // zero. For example, a company with no sales list rows takes the else branch
                    // and sets salessuccess without issuing a delete.
                    bool salessuccess = false;
                    bool purchasesuccess = false;
                    // Count results pass through ToString and Convert.ToInt64, so a result that
                    // cannot be parsed throws into the catch. That skips every later step, and
                    // tables already cleared stay cleared.
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Invoice_Sales_List Where Company_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        //Excute sales
                        if (Convert.ToInt64(Database.Delete("delete from Invoice_Sales_List Where Company_ID = " + Company_ID + "")) > 0)
                        {
                            salessuccess = true;
                        }
                    }
                    else
                    {
                        salessuccess = true;
                    }


                    // This flag is named purchasesuccess but records the Invoice_Sales step. The
                    // Invoice_Sales_List rows for the company are removed just before the
                    // Invoice_Sales rows.
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Invoice_Sales Where Company_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        //Excute sales
                        if (Convert.ToInt64(Database.Delete("delete from Invoice_Sales Where Company_ID = " + Company_ID + "")) > 0)
                        {
                            purchasesuccess = true;
                        }
                    }
                    else
                    {
                        purchasesuccess = true;
                    }

                    // The company's Last_Invoice is reset to '0' through Database.Delete, and its
                    // numeric result is kept in maxpurchase. The final check requires maxpurchase
                    // > 0, so if this update reports zero, the run ends with the failure message
                    // even when every delete succeeded.
                    long maxpurchase = Convert.ToInt64(Database.Delete("update Company set Last_Invoice = '0' where Company_ID = " + Company_ID + " ").ToString());

                    // The purchase tables follow the same pattern as the sales tables:
                    // Invoice_Purchase_List is cleared first, then Invoice_Purchase.
                    bool salessuccess1 = false;
                    bool purchasesuccess1 = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Invoice_Purchase_List Where Company_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Invoice_Purchase_List Where Company_ID = " + Company_ID + "")) > 0)
                        {
                            salessuccess1 = true;
                        }
                    }
                    else
                    {
                        salessuccess1 = true;
                    }


                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Invoice_Purchase Where Company_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Invoice_Purchase Where Company_ID = " + Company_ID + "")) > 0)
                        {
                            purchasesuccess1 = true;
                        }
                    }
                    else
                    {
                        purchasesuccess1 = true;
                    }


                    // From here on, each table is matched on its own key column (Email_ID,
                    // SMST_ID, MLedger_ID and so on) compared with Company_ID. A new table added
                    // to this sequence needs its matching column named in both the count and the
                    // delete.
                    bool emailsuccess = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Email Where Email_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Email Where Email_ID = " + Company_ID + "")) > 0)
                        {
                            emailsuccess = true;
                        }
                    }
                    else
                    {
                        emailsuccess = true;
                    }

                    // Clears SMS_Templates rows whose SMST_ID equals the company id.
                    bool SMSTemplates = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from SMS_Templates Where SMST_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from SMS_Templates Where SMST_ID = " + Company_ID + " ")) > 0)
                        {
                            SMSTemplates = true;
                        }
                    }
                    else
                    {
                        SMSTemplates = true;
                    }



                    // Clears Ledger first, then Contact_Ledger. Each has its own flag, and both
                    // flags are required for success.
                    bool contactledger = false;
                    bool contactledger1 = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Ledger Where MLedger_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Ledger Where MLedger_ID = " + Company_ID + "")) > 0)
                        {
                            contactledger = true;
                        }
                    }
                    else
                    {
                        contactledger = true;
                    }
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Contact_Ledger Where Ledger_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Contact_Ledger Where Ledger_ID = " + Company_ID + "")) > 0)
                        {
                            contactledger1 = true;
                        }
                    }
                    else
                    {
                        contactledger1 = true;
                    }

                    // Clears ILedger first, then Inventory_Ledger, with one flag for each.
                    bool inventoryledger = false;
                    bool inventoryledger1 = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from ILedger Where ILedger_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from ILedger Where ILedger_ID = " + Company_ID + "")) > 0)
                        {
                            inventoryledger = true;
                        }
                    }
                    else
                    {
                        inventoryledger = true;
                    }
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Inventory_Ledger Where Inventory_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Inventory_Ledger Where Inventory_ID = " + Company_ID + "")) > 0)
                        {
                            inventoryledger1 = true;
                        }
                    }
                    else
                    {
                        inventoryledger1 = true;
                    }
                    // The Bank_Detail, SMTP, SMS, ContactList and ItemList steps below each set a
                    // single flag.
                    bool Bankran = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Bank_Detail Where Account_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Bank_Detail Where Account_ID = " + Company_ID + " ")) > 0)
                        {
                            Bankran = true;
                        }
                    }
                    else
                    {
                        Bankran = true;
                    }
                    bool SMTPran = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from SMTP Where SMTP_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from SMTP Where SMTP_ID = " + Company_ID + " ")) > 0)
                        {
                            SMTPran = true;
                        }
                    }
                    else
                    {
                        SMTPran = true;
                    }
                    bool SMSran = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from SMS Where SMS_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from SMS Where SMS_ID = " + Company_ID + "")) > 0)
                        {
                            SMSran = true;
                        }
                    }
                    else
                    {
                        SMSran = true;
                    }
                    bool Contactran = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from ContactList Where Contact_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from ContactList Where Contact_ID = " + Company_ID + " ")) > 0)
                        {
                            Contactran = true;
                        }
                    }
                    else
                    {
                        Contactran = true;
                    }
                    bool Itemran = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from ItemList Where Item_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from ItemList Where Item_ID = " + Company_ID + "")) > 0)
                        {
                            Itemran = true;
                        }
                    }
                    else
                    {
                        Itemran = true;
                    }
                    // These are the same two tables, Ledger and Receipt, that the receipt-only
                    // handler clears. Ledger is counted and deleted a second time here, with its
                    // result kept in ledgerran.
                    bool ledgerran = false;
                    bool ledgerran1 = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Ledger Where MLedger_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Ledger Where MLedger_ID = " + Company_ID + "")) > 0)
                        {
                            ledgerran = true;
                        }
                    }
                    else
                    {
                        ledgerran = true;
                    }
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Receipt Where Receipt_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Receipt Where Receipt_ID = " + Company_ID + "")) > 0)
                        {
                            ledgerran1 = true;
                        }
                    }
                    else
                    {
                        ledgerran1 = true;
                    }


                    bool bankledger = false;
                    bool bankledger1 = false;


                    // The Bank_Ledger count is taken before the BLedger delete runs. Whether
                    // Bank_Ledger is deleted at the cnt > 0 check further down depends on this
                    // earlier count.
                    long cnt = Convert.ToInt64(Database.selectCount("select Count(*) from Bank_Ledger Where Bank_ID = " + Company_ID + "  ").ToString());
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from BLedger Where BLedger_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from BLedger Where BLedger_ID = " + Company_ID + " ")) > 0)
                        {
                            bankledger1 = true;
                        }
                    }
                    else
                    {
                        bankledger1 = true;
                    }

                    if (cnt > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Bank_Ledger Where Bank_ID = " + Company_ID + " ")) > 0)
                        {
                            bankledger = true;
                        }
                    }
                    else
                    {
                        bankledger = true;
                    }



                    // Bank data is reloaded through selectData36 and addBankLedger before the
                    // result message is shown.
                    selectData36();
                    addBankLedger();


                    // Every flag and maxpurchase > 0 must hold for the success message. For
                    // example, if all deletes succeed but the Last_Invoice update reports 0, the
                    // user sees the failure message.
                    if (bankledger1 && bankledger != false && salessuccess != false && purchasesuccess != false && purchasesuccess != false && salessuccess1 != false && purchasesuccess1 != false && emailsuccess != false && SMSTemplates != false && contactledger != false && contactledger1 != false && inventoryledger != false && inventoryledger1 != false && Bankran != false && SMTPran != false && SMSran != false && Contactran != false && Itemran != false && ledgerran != false && ledgerran1 != false && maxpurchase > 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Successfully Delete all data for this Company.");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Fail Delete all data for this Company.");
                    }
                    // The refresh calls below run whether the message reported success or failure.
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
                    selectData5();
                    Monthly();

                    summaryPurchase();

                    selectData16();
                    selectData19();
                    selectdata23();
                    selectData2();
                    ContactRefresh();
                    selectData();
                    ItemRefresh();
                    selectData14();
                    // A new OpenCompany is opened with the same id and name, deleteAll is cleared,
                    // and this form closes, so the next form starts with freshly loaded data.
                    OpenCompany generalStatus = new OpenCompany(Company_ID, ComapnyNameMain);
                    generalStatus.Show();
                    deleteAll = false;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // In the catch, the full exception text is shown. No refresh runs on this path and
                // deleteAll is not reset here.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Clears only the company's ContactList rows after the "Contact" dialog, then reloads the
        /// contact grid and the lookup lists built by the add* methods.
        /// </summary>
        private void deleteAllContactToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                form2 = new Form2(this, "Contact");
                form2.ShowDialog();
                // The delete runs only if deleteContact is true after the modal dialog closes.
                if (deleteContact)
                {
                    // Success means either there were no contact rows, or the delete result read
                    // as a number was above zero.
                    bool Contactran = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from ContactList Where Contact_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from ContactList Where Contact_ID = " + Company_ID + " ")) > 0)
                        {
                            Contactran = true;
                        }
                    }
                    else
                    {
                        Contactran = true;
                    }

                    if (Contactran)
                    {
                        System.Windows.Forms.MessageBox.Show("Successfully Delete All Contact For this Company.");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Fail Delete All Contact For this Company.");
                    }

                    // The flag is cleared before the reload, so a later run must pass through the
                    // dialog again.
                    deleteContact = false;
                    selectData2();
                    ContactRefresh();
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
                // The catch repeats the flag reset and the full reload before showing the error.
                // This keeps the grids matching whatever the database holds after a partial run.
                deleteContact = false;
                selectData2();
                ContactRefresh();
                addItem();
                addReceipt();
                addContact();
                addContactLedger();
                addInventoryLedger();
                addPurchaseSearch();
                addSalesSearch();
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Clears only the company's ItemList rows after the "Item" dialog, then reloads the item
        /// grid and the shared lookup lists.
        /// </summary>
        private void deleteAllItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                form2 = new Form2(this, "Item");
                form2.ShowDialog();
                if (deleteItem)
                {
                    // This uses the same rule as the other steps: zero rows counts as success,
                    // otherwise the delete result must be above zero.
                    bool Itemran = false;
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from ItemList Where Item_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from ItemList Where Item_ID = " + Company_ID + "")) > 0)
                        {
                            Itemran = true;
                        }
                    }
                    else
                    {
                        Itemran = true;
                    }

                    if (Itemran)
                    {
                        System.Windows.Forms.MessageBox.Show("Successfully Delete All Item For this Company.");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Fail Delete All Item For this Company.");
                    }

                    // deleteItem is cleared and the item grid is reloaded through selectData and
                    // ItemRefresh, followed by the shared lookup lists.
                    deleteItem = false;
                    selectData();
                    ItemRefresh();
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
                // The catch performs the same reset and reload as the success path, then shows the
                // exception text.
                deleteItem = false;
                selectData();
                ItemRefresh();
                addItem();
                addReceipt();
                addContact();
                addContactLedger();
                addInventoryLedger();
                addPurchaseSearch();
                addSalesSearch();
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Clears the company's Ledger rows and then its Receipt rows after the "Receipt" dialog.
        /// Success requires both steps to succeed.
        /// </summary>
        private void deleteAllReceiptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                form2 = new Form2(this, "Receipt");
                form2.ShowDialog();
                if (deleteReceipt)
                {
                    bool ledgerran = false;
                    bool ledgerran1 = false;
                    // Ledger is cleared before Receipt. If Receipt then fails, Ledger stays
                    // cleared and the failure message is shown.
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Ledger Where MLedger_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Ledger Where MLedger_ID = " + Company_ID + "")) > 0)
                        {
                            ledgerran = true;
                        }
                    }
                    else
                    {
                        ledgerran = true;
                    }
                    if (Convert.ToInt64(Database.selectCount("select Count(*) from Receipt Where Receipt_ID = " + Company_ID + " ").ToString()) > 0)
                    {
                        if (Convert.ToInt64(Database.Delete("delete from Receipt Where Receipt_ID = " + Company_ID + "")) > 0)
                        {
                            ledgerran1 = true;
                        }
                    }
                    else
                    {
                        ledgerran1 = true;
                    }
                    if (ledgerran1 && ledgerran != false)
                    {
                        System.Windows.Forms.MessageBox.Show("Successfully Delete All Receipt For this Company.");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Fail Delete All Receipt For this Company.");
                    }

                    // The receipt grid is reloaded through selectData14 along with the shared
                    // lookup lists.
                    deleteReceipt = false;
                    selectData14();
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
                // The catch performs the same reset and reload before reporting the error.
                deleteReceipt = false;
                selectData14();
                addItem();
                addReceipt();
                addContact();
                addContactLedger();
                addInventoryLedger();
                addPurchaseSearch();
                addSalesSearch();
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }
        #endregion

        private void toolStripStatusLabel2_LocationChanged(object sender, EventArgs e)
        {
        }

        private void statusStrip1_SizeChanged(object sender, EventArgs e)
        {
        }
        #region ToolStrip Button Click Event

        /// <summary>
        /// Switches the sales list between normal mode and search mode. Normal mode enables
        /// toolStripButton25 to toolStripButton28. Search mode enables toolStripButton53 to
        /// toolStripButton56, whose handlers below page Sales through sda3. Both directions reset
        /// paging to offset 0 with 25 rows per page.
        /// </summary>
        private void toolStripButton52_Click(object sender, EventArgs e)
        {

            try
            {
                
                
                // CheckState is compared as text. Only "Unchecked" selects normal mode; Checked,
                // and also Indeterminate, fall to the search branch.
                if (toolStripButton52.CheckState.ToString() == "Unchecked")
                {
                    toolStripButton25.Enabled = true;
                    toolStripButton26.Enabled = true;
                    toolStripButton27.Enabled = true;
                    toolStripButton28.Enabled = true;
                    toolStripButton53.Enabled = false;
                    toolStripButton54.Enabled = false;
                    toolStripButton55.Enabled = false;
                    toolStripButton56.Enabled = false;
                    toolStripButton52.Text = "Search";
                    // The offset is reset to the first row and the page size to 25.
                    // toolStripTextBox4 is emptied and toolStripButton24 is set back to "Search"
                    // before the plain sales data and summary are reloaded.
                    pagecounnterItem3 = 0;
                    pagerecordItem3 = 25;
                    toolStripTextBox4.Text = "";
                    toolStripButton24.Text = "Search";
                    selectData9();
                    summarySale();
                }
                else
                {
                    toolStripButton25.Enabled = false;
                    toolStripButton26.Enabled = false;
                    toolStripButton27.Enabled = false;
                    toolStripButton28.Enabled = false;
                    toolStripButton53.Enabled = true;
                    toolStripButton54.Enabled = true;
                    toolStripButton55.Enabled = true;
                    toolStripButton56.Enabled = true;
                    toolStripButton52.Text = "Cancel Search";
                    toolStripTextBox4.Text = "";
                    toolStripButton24.Text = "Search";
                    pagecounnterItem3 = 0;
                    pagerecordItem3 = 25;
                    // The search query depends on the text box and two checkboxes. Empty text
                    // calls selectData30 whatever the boxes say. With text, Business Name alone
                    // calls selectData31 and Invoice alone calls selectData32. Both boxes checked,
                    // or neither checked, call selectData33. For example, "abc" with only
                    // BusinessNameCheckBox checked runs selectData31 over the dateT to dateT1
                    // range.
                    if (toolStripTextBox8.Text.ToString().Trim() == "")
                    {
                        selectData30(dateT.Value, dateT1.Value);
                    }
                    else if (toolStripTextBox8.Text.ToString().Trim() != "" && BusinessNameCheckBox.Checked == true && InvoiceCheckBox.Checked == false)
                    {
                        selectData31(dateT.Value, dateT1.Value, toolStripTextBox8.Text.ToString().Trim());
                    }
                    else if (toolStripTextBox8.Text.ToString().Trim() != "" && InvoiceCheckBox.Checked == true && BusinessNameCheckBox.Checked == false)
                    {
                        selectData32(dateT.Value, dateT1.Value, toolStripTextBox8.Text.ToString().Trim());
                    }
                    else if (toolStripTextBox8.Text.ToString().Trim() != "" && InvoiceCheckBox.Checked == true && BusinessNameCheckBox.Checked == true)
                    {
                        selectData33(dateT.Value, dateT1.Value, toolStripTextBox8.Text.ToString().Trim());
                    }
                    else if (toolStripTextBox8.Text.ToString().Trim() != "" && InvoiceCheckBox.Checked == false && BusinessNameCheckBox.Checked == false)
                    {
                        selectData33(dateT.Value, dateT1.Value, toolStripTextBox8.Text.ToString().Trim());
                    }
                }

               
            }
            catch (Exception ex)
            {
                // Each logged error is a blank-line pair, the current time, the exception type,
                // its message, and the part of the stack trace from its last space onward.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + System.DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        #endregion

        private void toolStrip4_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        private void toolStripTextBox8_Click(object sender, EventArgs e)
        {

        }

        #region Sales toolStrip Navigation

        /// <summary>
        /// Goes to the first page: the offset becomes 0 and up to pagerecordItem3 rows are loaded
        /// into the "Invoice_Sales" table of Sales.
        /// </summary>
        private void toolStripButton53_Click(object sender, EventArgs e)
        {

            try
            {
                pagecounnterItem3 = 0;
                Sales.Clear();
                // DbDataAdapter.Fill with a start record and a maximum count loads only that
                // window of the query. Sales is cleared first so rows from the previous page do
                // not remain.
                sda3.Fill(Sales, Convert.ToInt32(pagecounnterItem3), pagerecordItem3, "Invoice_Sales");
                // The label shows a 1-based first row and the total, not the last row of the page.
                // With 25 rows it reads "1 To 25"; with no rows it reads "0 To 0".
                if(itemcount3 == 0)
                {

                    toolStripLabel19.Text = pagecounnterItem3.ToString() + " To " + itemcount3.ToString();
                }
                else
                {
                    toolStripLabel19.Text = (pagecounnterItem3 + 1).ToString() + " To " + itemcount3.ToString();
                }
                
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + System.DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Goes back one page. The offset drops by the page size and is clamped at 0; for example,
        /// offset 10 with size 25 gives -15, which becomes 0.
        /// </summary>
        private void toolStripButton54_Click(object sender, EventArgs e)
        {

            try
            {
                pagecounnterItem3 = pagecounnterItem3 - pagerecordItem3;
                if (pagecounnterItem3 < 0)
                {
                    pagecounnterItem3 = 0;
                }
                Sales.Clear();
                sda3.Fill(Sales, Convert.ToInt32(pagecounnterItem3), pagerecordItem3, "Invoice_Sales");
                if(itemcount3 == 0)
                {
                    toolStripLabel19.Text = pagecounnterItem3.ToString() + " To " + itemcount3.ToString();
                }
                else
                {

                    toolStripLabel19.Text = (pagecounnterItem3 + 1).ToString() + " To " + itemcount3.ToString();
                }
                
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + System.DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Goes forward one page, only while the offset is below the total. Once the offset reaches
        /// or passes itemcount3, clicking does nothing.
        /// </summary>
        private void toolStripButton55_Click(object sender, EventArgs e)
        {

            try
            {

                if (pagecounnterItem3 <= itemcount3)
                {
                    if (pagecounnterItem3 < itemcount3)
                    {
                        // This is true only when the current offset is the start of the last
                        // page, a full one when the total is a multiple of the page size, so
                        // the offset is left unchanged.
                        if (pagecounnterItem3 == lastPageStart(itemcount3, pagerecordItem3))
                        {
                            Sales.Clear();
                            sda3.Fill(Sales, Convert.ToInt32(pagecounnterItem3), pagerecordItem3, "Invoice_Sales");
                            if (pagecounnterItem3 >= itemcount3)
                            {
                                toolStripLabel19.Text = pagecounnterItem3.ToString() + " To " + itemcount3.ToString();
                            }
                            else
                            {

                                toolStripLabel19.Text = (pagecounnterItem3 + 1).ToString() + " To " + itemcount3.ToString();
                            }

                        }
                        else if (pagerecordItem3 < itemcount3)
                        {
                            // The offset advances by one page when the page size is smaller than
                            // the total. For example, offset 0, size 25 and 60 rows gives offset
                            // 25, and the label reads "26 To 60".
                            pagecounnterItem3 = pagecounnterItem3 + pagerecordItem3;
                            Sales.Clear();
                            sda3.Fill(Sales, Convert.ToInt32(pagecounnterItem3), pagerecordItem3, "Invoice_Sales");
                            if (pagecounnterItem3 >= itemcount3)
                            {
                                toolStripLabel19.Text = pagecounnterItem3.ToString() + " To " + itemcount3.ToString();
                            }
                            else
                            {

                                toolStripLabel19.Text = (pagecounnterItem3 + 1).ToString() + " To " + itemcount3.ToString();
                            }

                        }
                        else
                        {
                            // When the total fits in one page, the offset jumps to the total. For
                            // example, with 10 rows and size 25, the offset becomes 10, the fill
                            // starts past the last row, and the label reads "10 To 10".
                            pagecounnterItem3 = itemcount3;
                            Sales.Clear();
                            sda3.Fill(Sales, Convert.ToInt32(pagecounnterItem3), pagerecordItem3, "Invoice_Sales");
                            toolStripLabel19.Text = pagecounnterItem3.ToString() + " To " + itemcount3.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + System.DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Goes to the last page. For example, with 60 rows and a page size of 25, the offset is 60
        /// - 60 % 25 = 50. The fill loads 10 rows and the label reads "51 To 60". With 50 rows
        /// the last page is a full one at offset 25; the row limit 50 % 25 = 0 fills every row from
        /// there.
        /// </summary>
        private void toolStripButton56_Click(object sender, EventArgs e)
        {

            // A total larger than one page uses lastPageStart; otherwise the current offset is
            // kept.
            try
            {
                if (itemcount3 > pagerecordItem3)
                {
                    pagecounnterItem3 = lastPageStart(itemcount3, pagerecordItem3);
                    Sales.Clear();
                    sda3.Fill(Sales, Convert.ToInt32(pagecounnterItem3), Convert.ToInt32(itemcount3) % pagerecordItem3, "Invoice_Sales");
                    if (pagecounnterItem3 >= itemcount3)
                    {
                        toolStripLabel19.Text = pagecounnterItem3.ToString() + " To " + itemcount3.ToString();
                    }
                    else
                    {

                        toolStripLabel19.Text = (pagecounnterItem3 + 1).ToString() + " To " + itemcount3.ToString();
                    }

                }
                else
                {
                    // When the total fits in one page, rows are filled from the current offset up
                    // to itemcount3. With 10 rows and offset 0 this loads all 10 and shows "1 To
                    // 10". If Next had already moved the offset to 10, the label shows "10 To 10".
                    Sales.Clear();
                    sda3.Fill(Sales, Convert.ToInt32(pagecounnterItem3), Convert.ToInt32(itemcount3), "Invoice_Sales");
                    if (pagecounnterItem3 >= itemcount3)
                    {
                        toolStripLabel19.Text = pagecounnterItem3.ToString() + " To " + itemcount3.ToString();
                    }
                    else
                    {

                        toolStripLabel19.Text = (pagecounnterItem3 + 1).ToString() + " To " + itemcount3.ToString();
                    }

                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + System.DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
        #endregion

        /// <summary>
        /// Starts bulk invoice emailing on a new thread. This happens only when the machine reports
        /// a connection, the company has SMTP settings, an email template is chosen, and neither
        /// background flag is set.
        /// </summary>
        private void toolStripButton57_Click(object sender, EventArgs e)
        {
            try
            {
                int Desc;
                // InternetGetConnectedState returns false when no connection is reported, which
                // leads to the disconnect message.
                if (InternetGetConnectedState(out Desc, 0))
                {
                    DataTable SMTP = new DataTable();
                    // The company must have at least one SMTP row; with none, the user is asked to
                    // configure SMTP first.
                    SMTP = (Database.Select("select * from SMTP where SMTP_ID = " + Company_ID + " "));
                    if (SMTP.Rows.Count > 0)
                    {
                        if (toolStripComboBox8.Text.ToString() != "")
                        {

                            // ReadExcelThreadFalg1 marks this email task as running.
                            // ReadExcelThreadFalg11 marks the other background task, and either
                            // one blocks a new start.
                            if (ReadExcelThreadFalg1 == false)
                            {
                                if (ReadExcelThreadFalg11 == false)
                                {
                                    // The flag is set before the thread starts, so a second click
                                    // reports the task as already running. The template name is
                                    // stored in a field because the thread method takes no
                                    // arguments.
                                    ReadExcelThreadFalg1 = true;
                                    TemplateNameForBulkEmail = toolStripComboBox8.Text.ToString();
                                    ReadExcel3 = new Thread(SendEmailBulk);
                                    ReadExcel3.Start();
                                    // The progress bar stays in marquee style until SendEmailBulk
                                    // switches it back to blocks.
                                    p.Style = ProgressBarStyle.Marquee;
                                    ProccessingLabel.Text = "Background Task Start...";
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show("Another Background Task already running.Please wait for finish that.");
                                }

                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("Background Task already running.Please wait or Clear existing task.");
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Please select Email Template for send bulk email.");
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Please set SMTP Setting for this company.");
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Your internet has been disconnectted.");
                }
            }
            catch (Exception ex)
            {
                // Only the exception type and message are shown here, not the stack trace.
                System.Windows.Forms.MessageBox.Show(ex.GetType() + "     " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Runs on the ReadExcel3 thread. It sends one email per row returned by sda3 and records a
        /// BulkReport entry for each row in bulkreport. Columns 0 to 4 fill the report, column 5
        /// goes only to PDF generation, and column 6 is passed to both generation and sending.
        /// </summary>
        public void SendEmailBulk()
        {
            try
            {
                bulkreport = new List<BulkReport>();
                DataTable SelectDataFrom = new DataTable();
                // This fill has no start or count, so it loads every row of the adapter's query
                // rather than the page on screen.
                sda3.Fill(SelectDataFrom);
                // TotalBulkEmailRecord holds the row count for the run.
                TotalBulkEmailRecord = Convert.ToInt64(SelectDataFrom.Rows.Count);
                BulkReport dd;
                Comman dbobj = new Comman();
                // Each row gets its own try, so an error on one row is recorded and the loop moves
                // on to the next.
                for (int i = 0; i < SelectDataFrom.Rows.Count; i++)
                {
                    dd = new BulkReport();
                    dd.id = SelectDataFrom.Rows[i][0].ToString();
                    dd.firstname = SelectDataFrom.Rows[i][1].ToString();
                    dd.lastname = SelectDataFrom.Rows[i][2].ToString();
                    dd.QTYReport = SelectDataFrom.Rows[i][3].ToString();
                    dd.BillingPriceReport = SelectDataFrom.Rows[i][4].ToString();
                    dd.error = "";
                    try
                    {

                        // The PDF path is StartupPath\PDF\<column 0>_<trimmed column 1>.pdf, with
                        // \ : * / < > " ? | removed because Windows file names forbid them. For
                        // example, "INV/12" and " Acme:Ltd " give INV12_AcmeLtd.pdf.
                        if (File.Exists(Application.StartupPath + "\\PDF\\" + SelectDataFrom.Rows[i][0].ToString().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("?", "").Replace("|", "") + "_" + SelectDataFrom.Rows[i][1].ToString().Trim().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("?", "").Replace("|", "") + ".pdf"))
                        {
                            // If the PDF already exists it is sent directly. The text returned by
                            // SendEmail is appended to the row's error field after a space.
                            dd.error = dd.error + " " + dbobj.SendEmail(Company_ID, "Sales Invoice", Application.StartupPath + "\\PDF\\" + SelectDataFrom.Rows[i][0].ToString().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("?", "").Replace("|", "") + "_" + SelectDataFrom.Rows[i][1].ToString().Trim().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("?", "").Replace("|", "") + ".pdf", SelectDataFrom.Rows[i][6].ToString(), SelectDataFrom.Rows[i][0].ToString(), (TemplateNameForBulkEmail.ToString()));
                        }
                        else
                        {
                            try
                            {
                                // If the PDF is missing it is generated first, then sent using the
                                // same path. Both returned strings are appended to the row's error
                                // field.
                                dd.error = dd.error + " " + dbobj.generateInvoicePdf1(SelectDataFrom.Rows[i][0].ToString(), SelectDataFrom.Rows[i][1].ToString(), SelectDataFrom.Rows[i][2].ToString(), SelectDataFrom.Rows[i][5].ToString(), Company_ID, SelectDataFrom.Rows[i][6].ToString());
                                dd.error = dd.error + " " + dbobj.SendEmail(Company_ID, "Sales Invoice", Application.StartupPath + "\\PDF\\" + SelectDataFrom.Rows[i][0].ToString().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("?", "").Replace("|", "") + "_" + SelectDataFrom.Rows[i][1].ToString().Trim().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("?", "").Replace("|", "") + ".pdf", SelectDataFrom.Rows[i][6].ToString(), SelectDataFrom.Rows[i][0].ToString(), (TemplateNameForBulkEmail.ToString()));
                            }
                            catch (Exception EX)
                            {
                                dd.error = dd.error + " " + EX.GetType() + "          " + EX.Message.ToString();
                            }
                        }
                    }
                    catch (Exception EX)
                    {
                        // An exception from a row is stored as its type and message in that row's
                        // report, and the loop continues.
                        dd.error = dd.error + " " + EX.GetType() + "          " + EX.Message.ToString();
                    }

                    // Every row is added to the report, whether it succeeded or failed.
                    bulkreport.Add(dd);
                }

                // The label and progress bar belong to the UI thread, so this worker changes them
                // through Invoke.
                ProccessingLabel.Invoke(new Action(() =>
                {
                    ProccessingLabel.Text = "Background Task Done...";
                }));
                // Clearing the flag lets the button start a new bulk run.
                ReadExcelThreadFalg1 = false;
                p.Invoke(new Action(() =>
                {
                    p.Style = ProgressBarStyle.Blocks;
                }));
                p.Invoke(new Action(() =>
                {
                    p.Minimum = 0;
                }));
                // Calling Abort on the current thread raises ThreadAbortException. The empty catch
                // just below absorbs it, so the end of the run is not treated as an error.
                ReadExcel3.Abort();
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // On any other error, the UI is reset, the flag is cleared and the thread is
                // aborted, as at the normal end of the run.
                try
                {
                    ProccessingLabel.Invoke(new Action(() =>
                    {
                        ProccessingLabel.Text = "Background Task Done...";
                    }));
                    p.Invoke(new Action(() =>
                    {
                        p.Style = ProgressBarStyle.Blocks;
                    }));
                    p.Invoke(new Action(() =>
                    {
                        p.Minimum = 0;
                    }));
                    ReadExcelThreadFalg1 = false;
                    ReadExcel3.Abort();
                }
                catch
                {
                    // If that reset itself throws, the label and progress bar updates are tried
                    // again and the flag is cleared, without aborting.
                    ProccessingLabel.Invoke(new Action(() =>
                    {
                        ProccessingLabel.Text = "Background Task Done...";
                    }));
                    p.Invoke(new Action(() =>
                    {
                        p.Style = ProgressBarStyle.Blocks;
                    }));
                    p.Invoke(new Action(() =>
                    {
                        p.Minimum = 0;
                    }));
                    ReadExcelThreadFalg1 = false;
                }
            }
        }
    }
}
