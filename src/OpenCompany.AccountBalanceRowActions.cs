/*
 * Handles the action column of the account balance grid on the company form, where each row offers
 * Show Ledger, Adjust Balance, Delete, Send SMS and Send Whatsapp. The dirty-state handler commits
 * each change at once, so the value-changed handler can act on the chosen option straight away.
 * That handler reads the row's cells: cell 1 holds the business name, cell 2 decides credit or
 * debit wording, and cell 4 holds the record id used in queries and passed to the opened forms.
 * Most options open a dialog, and Delete removes database rows. After any choice, the cell is set
 * back to "Click Here". Errors are shown in a message box in the Delete branch and appended to the
 * log file elsewhere.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Commits a pending edit as soon as the cell becomes dirty, so CellValueChanged below
        /// fires when the user picks a value, not later when the cell loses focus.
        /// </summary>
        private void dataGridView9_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridView9.IsCurrentCellDirty)
            {
                dataGridView9.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        /// <summary>
        /// Acts only on column 0 of data rows, and branches on the option text in that cell. Each
        /// branch takes its arguments from the same row, using cells 1, 2 and 4. Any exception not
        /// caught inside a branch is appended to the log file by the outer catch.
        /// </summary>
        private void dataGridView9_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A RowIndex of -1 is the header row, so the row guard keeps header events from
                // reaching the Rows indexer.
                if (e.ColumnIndex == 0 && e.RowIndex >= 0)
                {
                    // The formatted (displayed) text is compared against the option captions, so a
                    // caption must match exactly, case included, to run a branch.
                    string str = dataGridView9.Rows[e.RowIndex].Cells[0].FormattedValue.ToString();
                    if (str.ToString() != "" && str.ToString() != null)
                    {
                        if (str.ToString() == "Show Ledger")
                        {
                            // Opens the ledger view without blocking. The business name from cell
                            // 1 is passed twice, along with label33's text and the record id from
                            // cell 4.
                            ShowLedger f = new ShowLedger(Company_ID, dataGridView9.Rows[e.RowIndex].Cells[1].FormattedValue.ToString(), label33.Text, dataGridView9.Rows[e.RowIndex].Cells[1].FormattedValue.ToString(), dataGridView9.Rows[e.RowIndex].Cells[4].FormattedValue.ToString());
                            f.Show();
                        }
                        else if (str.ToString() == "Adjust Balance")
                        {
                            // The flag is read again after the password dialog closes, and only a
                            // true value opens the ledger form. Clearing it first means a true
                            // value left from an earlier login does not count.
                            Global.f.checklogin = false;
                            // When adjustenadispass is true, the balance editor needs a password
                            // first. Otherwise it opens directly through the else branch with the
                            // same arguments.
                            if (Global.f.adjustenadispass == true)
                            {
                                PasswordForm Form27 = new PasswordForm("1");
                                Form27.ShowDialog();
                                if (Global.f.checklogin == true)
                                {
                                    // Opens the editor modally in "Edit" mode for the record id in
                                    // cell 4. It is handed this grid, its adapter, the
                                    // Contact_Ledger object, the paging counters and toolstrip
                                    // controls, and this form.
                                    ContactLedger Form28 = new ContactLedger(Company_ID, dataGridView9, sda4, Contact_Ledger, pagerecordItem4, pagecounnterItem4,
                                        toolStripLabel11, itemcount4, toolStripButton38.Text.ToString(), toolStripTextBox6, this, "Edit", dataGridView9.Rows[e.RowIndex].Cells[4].FormattedValue.ToString());
                                    Form28.ShowDialog();
                                }
                            }
                            else
                            {
                                ContactLedger Form28 = new ContactLedger(Company_ID, dataGridView9, sda4, Contact_Ledger, pagerecordItem4, pagecounnterItem4,
                                   toolStripLabel11, itemcount4, toolStripButton38.Text.ToString(), toolStripTextBox6, this, "Edit", dataGridView9.Rows[e.RowIndex].Cells[4].FormattedValue.ToString());
                                Form28.ShowDialog();
                            }
                        }
                        else if (str.ToString() == "Delete")
                        {
                            try
                            {
                                // Delete is refused with a message unless the delete-operation
                                // menu item is checked, and it also needs a Yes in the
                                // confirmation box.
                                if (deleteOperationToolStripMenuItem.CheckState == CheckState.Checked)
                                {
                                    if (MessageBox.Show("Are you sure to delete this from Account And Account Ledger?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                    {
                                        // k covers the Ledger table and l covers the
                                        // Contact_Ledger table. Each becomes true when matching
                                        // rows were deleted or when none existed. For example,
                                        // with 0 Ledger rows and 1 Contact_Ledger row deleted,
                                        // both end true.
                                        bool k, l;
                                        k = l = false;

                                        
                                        // Ledger rows are matched by MLedger_ID equal to
                                        // Company_ID and Con_ID equal to the id in cell 4. The
                                        // delete runs only when the count is above zero.
                                        if (Convert.ToInt64(Database.selectCount("select Count(*) from Ledger Where MLedger_ID = " + Company_ID + " And Con_ID = " + dataGridView9.Rows[e.RowIndex].Cells[4].FormattedValue.ToString() + "" ?? "").ToString()) > 0)
                                        {
                                            // k is set only if the delete reports more than zero
                                            // affected rows. A result of 0 leaves it false.
                                            if (Convert.ToInt64(Database.Delete("delete from Ledger Where MLedger_ID = " + Company_ID + " and Con_ID = " + dataGridView9.Rows[e.RowIndex].Cells[4].FormattedValue.ToString() + "" ?? "")) > 0)
                                            {
                                                k = true;
                                            }
                                        }
                                        else
                                        {
                                            k = true;
                                        }
                                        // Contact_Ledger rows are matched by Ledger_ID equal to
                                        // Company_ID and Contact_Ledger_ID equal to the same cell
                                        // 4 id.
                                        if (Convert.ToInt64(Database.selectCount("select Count(*) from Contact_Ledger Where Ledger_ID = " + Company_ID + " and Contact_Ledger_ID = " + dataGridView9.Rows[e.RowIndex].Cells[4].FormattedValue.ToString() + " ").ToString()) > 0)
                                        {
                                            if (Convert.ToInt64(Database.Delete("delete from Contact_Ledger Where Ledger_ID = " + Company_ID + " and Contact_Ledger_ID = " + dataGridView9.Rows[e.RowIndex].Cells[4].FormattedValue.ToString() + "" ?? "")) > 0)
                                            {
                                                l = true;
                                            }
                                        }
                                        else
                                        {
                                            l = true;
                                        }
                                        // Success needs both flags true. For example, k true and l
                                        // false, where the Contact_Ledger delete affected no rows,
                                        // gives the failure message.
                                        if (l == true && k != false)
                                        {
                                            MessageBox.Show("Successfully Delete  Account Balance and Ledger For this Business Name.");
                                        }
                                        else
                                        {
                                            MessageBox.Show("Fail Delete Account Balance and Ledger For this Business Name.");
                                        }
                                        // selectData16 and addContactLedger run after either
                                        // message, once the deletes have been attempted.
                                        selectData16();
                                        addContactLedger();
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Delete Operation has fail because Delete Operation is disable.");
                                }
                            }
                            catch (Exception ex)
                            {
                                // Unlike the other branches, a Delete error is shown to the user
                                // rather than written to the log file.
                                MessageBox.Show(ex.GetType() + " ||  " + ex.Message.ToString());
                            }
                        }
                        else if (str.ToString() == "Send SMS")
                        {
                            try
                            {
                                DataTable dt = new DataTable();
                                // Reads the company's SMS settings row, keyed by SMS_ID equal to
                                // Company_ID. Only the first row is used: column 2 is the SMS URL
                                // or API, and column 3 is the success keyword, matching the
                                // prompts shown when either is blank.
                                dt = Database.Select("select * from SMS Where SMS_ID = " + Company_ID + "" ?? "");
                                if (dt.Rows.Count > 0)
                                {
                                    string strsms = dt.Rows[0][2].ToString();
                                    string strrersponse = dt.Rows[0][3].ToString();

                                    // Both settings must be non-blank after trimming, and the
                                    // contact lookup runs only then. A missing row and a blank URL
                                    // give the same prompt.
                                    if (strsms.ToString().Trim() != "")
                                    {
                                        if (strrersponse.ToString().Trim() != "")
                                        {
                                            dt = new DataTable();
                                            // The business name in cell 1 is placed inside a
                                            // quoted SQL literal, with each single quote doubled.
                                            // Only the first matching contact's Mobile_No is
                                            // checked.
                                            dt = Database.Select("Select Mobile_No From ContactList where Business_Name = '" + dataGridView9.Rows[e.RowIndex].Cells[1].FormattedValue.ToString().Replace("'", "''") + "'");
                                            if (dt.Rows.Count > 0)
                                            {
                                                // The mobile number must be exactly 10 characters
                                                // after trimming. For example, a 12-character number
                                                // that includes a country code is rejected with the
                                                // check-number message.
                                                if (dt.Rows[0][0].ToString().Trim() != "" && dt.Rows[0][0].ToString().Trim().Length == 10)
                                                {
                                                    // A non-blank cell 2 chooses the "Account Balance
                                                    // Credit" message type, and a blank one chooses
                                                    // "Account Balance Debit". Both pass the business
                                                    // name, the SMS URL, the keyword and the cell 4 id.
                                                    if (dataGridView9.Rows[e.RowIndex].Cells[2].FormattedValue.ToString() != "" && dataGridView9.Rows[e.RowIndex].Cells[2].FormattedValue.ToString() != null)
                                                    {
                                                        SendSMS Form56 = new SendSMS(Company_ID, "Account Balance Credit", "", dataGridView9.Rows[e.RowIndex].Cells[1].FormattedValue.ToString(), "", strsms, strrersponse, dataGridView9.Rows[e.RowIndex].Cells[4].FormattedValue.ToString());
                                                        Form56.ShowDialog();
                                                    }
                                                    else
                                                    {
                                                        SendSMS Form56 = new SendSMS(Company_ID, "Account Balance Debit", "", dataGridView9.Rows[e.RowIndex].Cells[1].FormattedValue.ToString(), "", strsms, strrersponse, dataGridView9.Rows[e.RowIndex].Cells[4].FormattedValue.ToString());
                                                        Form56.ShowDialog();
                                                    }
                                                }
                                                else
                                                {
                                                    MessageBox.Show("Please check mobile number of this contact.");
                                                }
                                            }
                                            else
                                            {
                                                MessageBox.Show("Fail to get mobile number of this contact.");
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show("Please Set Sms URL Response (Success Keyword).");
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show("Please Set Sms URL or AIP.");
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Please Set Sms URL or AIP.");
                                }
                            }
                            catch (Exception ex)
                            {
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
                            }
                        }
                        else if (str.ToString() == "Send Whatsapp")
                        {
                            try
                            {
                                DataTable dt = new DataTable();
                                // Uses the same contact lookup and 10-character mobile check as
                                // Send SMS, but needs no SMS settings.
                                dt = Database.Select("Select Mobile_No From ContactList where Business_Name = '" + dataGridView9.Rows[e.RowIndex].Cells[1].FormattedValue.ToString().Replace("'", "''") + "'");
                                if (dt.Rows.Count > 0)
                                {
                                    if (dt.Rows[0][0].ToString().Trim() != "" && dt.Rows[0][0].ToString().Trim().Length == 10)
                                    {
                                        // A non-blank cell 2 takes the credit path, and a blank
                                        // one takes the debit path further down. The two paths
                                        // differ only in the account-name column read and the
                                        // message type passed.
                                        if (dataGridView9.Rows[e.RowIndex].Cells[2].FormattedValue.ToString() != "" && dataGridView9.Rows[e.RowIndex].Cells[2].FormattedValue.ToString() != null)
                                        {

                                            DataTable dtWhatsApp = new DataTable();
                                            // Reads the company's WhatsApp settings, keyed by
                                            // WhatsApp_ID equal to Company_ID. If no row exists,
                                            // the plain SendWhatsApp dialog opens instead.
                                            dtWhatsApp = Database.Select("select * from WhatsAppSetting where WhatsApp_ID = " + Company_ID + " ");
                                            if (dtWhatsApp.Rows.Count > 0)
                                            {
                                                string accname = "";
                                                string joinnamemethod = "0";
                                                bool joinglobal, sendenter, usegrp;
                                                joinglobal = sendenter = usegrp = false;
                                                try
                                                {
                                                    // Method becomes "1" only when its trimmed value
                                                    // equals "api" in any letter case. Any other value,
                                                    // or a missing column, gives "0".
                                                    joinnamemethod = dtWhatsApp.Rows[0]["Method"].ToString();
                                                    if (joinnamemethod.ToString().Trim().ToLower() == "api")
                                                    {
                                                        joinnamemethod = "1";
                                                    }
                                                    else
                                                    {
                                                        joinnamemethod = "0";
                                                    }
                                                }
                                                catch
                                                {
                                                    joinnamemethod = "0";
                                                }
                                                // Each setting is read in its own try, so a missing
                                                // column or an unparsable value keeps the default.
                                                // Convert.ToBoolean accepts "True" or "False" in any
                                                // case, but a value like "1" throws and leaves
                                                // IsGlobal false.
                                                try { joinglobal = Convert.ToBoolean(dtWhatsApp.Rows[0]["IsGlobal"].ToString()); } catch { }
                                                try { accname = dtWhatsApp.Rows[0]["AccountCr_Name"].ToString(); } catch { }
                                                try { sendenter = Convert.ToBoolean(dtWhatsApp.Rows[0]["SendEnter"].ToString()); } catch { }
                                                try { usegrp = false; } catch { }
                                                if (accname == null)
                                                {
                                                    accname = "";
                                                }
                                                // The global sender is used only when IsGlobal is
                                                // true and AccountCr_Name is non-blank. It is passed
                                                // the SendEnter flag, usegrp (always false here) and
                                                // the method code. Otherwise the SendWhatsApp dialog
                                                // opens.
                                                if (joinglobal == true && accname.ToString().Trim() != "")
                                                {
                                                    SelectWhatsAppMethod(Company_ID, "Account Balance Credit", "", dataGridView9.Rows[e.RowIndex].Cells[1].FormattedValue.ToString(), "", "", "", dataGridView9.Rows[e.RowIndex].Cells[4].FormattedValue.ToString(),
                                                       sendenter, usegrp, accname, joinnamemethod, false, false);
                                                }
                                                else
                                                {
                                                    SendWhatsApp Form56 = new SendWhatsApp(Company_ID, "Account Balance Credit", "", dataGridView9.Rows[e.RowIndex].Cells[1].FormattedValue.ToString(), "", "", "", dataGridView9.Rows[e.RowIndex].Cells[4].FormattedValue.ToString());
                                                    Form56.ShowDialog();
                                                }
                                            }
                                            else
                                            {
                                                SendWhatsApp Form56 = new SendWhatsApp(Company_ID, "Account Balance Credit", "", dataGridView9.Rows[e.RowIndex].Cells[1].FormattedValue.ToString(), "", "", "", dataGridView9.Rows[e.RowIndex].Cells[4].FormattedValue.ToString());
                                                Form56.ShowDialog();
                                            }
                                        }
                                        else
                                        {

                                            // The debit path mirrors the credit settings handling
                                            // above, but reads AccountDr_Name and passes "Account
                                            // Balance Debit".
                                            DataTable dtWhatsApp = new DataTable();
                                            dtWhatsApp = Database.Select("select * from WhatsAppSetting where WhatsApp_ID = " + Company_ID + " ");
                                            if (dtWhatsApp.Rows.Count > 0)
                                            {
                                                string accname = "";
                                                string joinnamemethod = "0";
                                                bool joinglobal, sendenter, usegrp;
                                                joinglobal = sendenter = usegrp = false;
                                                try
                                                {
                                                    joinnamemethod = dtWhatsApp.Rows[0]["Method"].ToString();
                                                    if (joinnamemethod.ToString().Trim().ToLower() == "api")
                                                    {
                                                        joinnamemethod = "1";
                                                    }
                                                    else
                                                    {
                                                        joinnamemethod = "0";
                                                    }
                                                }
                                                catch
                                                {
                                                    joinnamemethod = "0";
                                                }
                                                try { joinglobal = Convert.ToBoolean(dtWhatsApp.Rows[0]["IsGlobal"].ToString()); } catch { }
                                                // The debit account name comes from AccountDr_Name.
                                                // If that column is missing or blank, the dialog is
                                                // used instead of the global sender.
                                                try { accname = dtWhatsApp.Rows[0]["AccountDr_Name"].ToString(); } catch { }
                                                try { sendenter = Convert.ToBoolean(dtWhatsApp.Rows[0]["SendEnter"].ToString()); } catch { }
                                                try { usegrp = false; } catch { }
                                                if (accname == null)
                                                {
                                                    accname = "";
                                                }
                                                // Same rule as the credit path: IsGlobal must be
                                                // true and the debit account name non-blank to skip
                                                // the dialog.
                                                if (joinglobal == true && accname.ToString().Trim() != "")
                                                {
                                                    SelectWhatsAppMethod(Company_ID, "Account Balance Debit", "", dataGridView9.Rows[e.RowIndex].Cells[1].FormattedValue.ToString(), "", "", "", dataGridView9.Rows[e.RowIndex].Cells[4].FormattedValue.ToString(),
                                                       sendenter, usegrp, accname, joinnamemethod, false, false);
                                                }
                                                else
                                                {
                                                    SendWhatsApp Form56 = new SendWhatsApp(Company_ID, "Account Balance Debit", "", dataGridView9.Rows[e.RowIndex].Cells[1].FormattedValue.ToString(), "", "", "", dataGridView9.Rows[e.RowIndex].Cells[4].FormattedValue.ToString());
                                                    Form56.ShowDialog();
                                                }
                                            }
                                            else
                                            {
                                                SendWhatsApp Form56 = new SendWhatsApp(Company_ID, "Account Balance Debit", "", dataGridView9.Rows[e.RowIndex].Cells[1].FormattedValue.ToString(), "", "", "", dataGridView9.Rows[e.RowIndex].Cells[4].FormattedValue.ToString());
                                                Form56.ShowDialog();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show("Please check mobile number of this contact.");
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Fail to get mobile number of this contact.");
                                }
                            }
                            catch (Exception ex)
                            {
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
                            }
                        }
                    }
                    // Puts the action cell back to "Click Here" after any choice, whether handled,
                    // failed or blank. Picking an option again is then a change of value. "Click
                    // Here" itself matches no branch.
                    dataGridView9.Rows[e.RowIndex].Cells[0].Value = "Click Here";
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-branch handlers, such as reading the row's
                // cells, and logs them in the same format as above.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
