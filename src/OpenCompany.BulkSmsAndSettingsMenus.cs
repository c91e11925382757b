/*
 * Runs the company window's template, messaging, report and quotation menu items, and the bulk SMS
 * send. Settings items open modal dialogs for the current Company_ID, and some re-read state after
 * the dialog closes. The send button checks the SMS API URL, the chosen template and two
 * background-task flags. It then copies the recipients into SelectSMSFrom and runs SendSMSBulk on
 * thread ReadExcel31. That worker builds bulkreport1 with one entry per recipient and clears
 * ReadExcelThreadFalg11 when it ends, and the report menu item shows bulkreport1 in a read-only
 * grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Recipient snapshot that the worker thread reads by column position: 0 business name, 1
        /// contact person, 2 GSTIN, 3 mobile number, 4 user ID.
        /// </summary>
        DataTable SelectSMSFrom;

        private void emailTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new EmailTemplate(Company_ID).ShowDialog();
            // ShowDialog blocks until the editor closes, so loadTemplate runs after any template
            // changes are saved.
            loadTemplate();
        }

        private void sMSTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new SMSTemplate(Company_ID).ShowDialog();
        }

        private void sMTPSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new SMTPSetting(Company_ID).ShowDialog();
        }

        private void sMSURLAPISettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new SMSSetting(Company_ID).ShowDialog();
            // Re-runs fillMethodForBulkSMS after the dialog closes, as the send button also does
            // before it reads SMSBulkURL.
            fillMethodForBulkSMS();
        }

        private void whatsAppSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new WhatsAppSettingForm(Company_ID).ShowDialog();
        }

        private void findCustomerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new FindCustomerWhoNeverPurchaseFromYou(Company_ID).Show();
        }

        private void productionReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new CommonReportForProduct(Company_ID).Show();
        }

        private void quotationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new Quotation(Company_ID).Show();
        }

        private void toolStripButton92_Click(object sender, EventArgs e)
        {
            new UploadBulkContact(this, Company_ID).ShowDialog();
        }

        private void toolStripComboBox9_DropDown(object sender, EventArgs e)
        {
            // The list is rebuilt every time it opens, so templates added in the SMS template
            // dialog appear without a restart.
            toolStripComboBox9.Items.Clear();
            foreach (DataRow r in SqlParam.Select("select Template_Name from SMS_Templates where SMST_ID = @p0", Company_ID).Rows) { toolStripComboBox9.Items.Add(r[0].ToString()); }
        }

        /// <summary>
        /// Starts the bulk SMS job on ReadExcel31: every contact when "All" (sendBulkSMS) is
        /// checked, else the checked rows of the contact list.
        /// </summary>
        private void toolStripButton93_Click(object sender, EventArgs e)
        {
            try
            {
                fillMethodForBulkSMS();
                // The template is looked up by the combo text, so typed text that names no saved
                // template gives zero rows and the send is refused below.
                DataTable t = SqlParam.Select("select Message from SMS_Templates where SMST_ID = @p0 and Template_Name = @p1", Company_ID, toolStripComboBox9.Text);
                // The checks run in this order, so a missing URL is reported before a missing
                // template or a busy task.
                if (SMSBulkURL == "") { MessageBox.Show("Please set SMS URL API Setting for this company."); }
                else if (t.Rows.Count == 0) { MessageBox.Show("Please select SMS Template for send bulk SMS."); }
                else if (ReadExcelThreadFalg11) { MessageBox.Show("Background Task already running.Please wait or Clear existing task."); }
                else if (ReadExcelThreadFalg1) { MessageBox.Show("Another Background Task already running.Please wait for finish that."); }
                else
                {
                    // Copy brings every contact row across, while Clone brings only the columns so
                    // that the checked grid rows can be added below.
                    SelectSMSFrom = sendBulkSMS.Checked ? SMSBulkDataTable.Copy() : SMSBulkDataTable.Clone();
                    foreach (DataGridViewRow r in dataGridView6.Rows)
                    {
                        // Convert.ToBoolean turns an unset (null) check cell into false, so rows
                        // never ticked are skipped.
                        if (!sendBulkSMS.Checked && Convert.ToBoolean(r.Cells[0].Value))
                        {
                            DataRow c = ((DataRowView)r.DataBoundItem).Row;
                            SelectSMSFrom.Rows.Add(c["Business Name"], c["Contact Person"], c["GSTIN"], c["Mobile No"], c["User ID"]);
                        }
                    }
                    // The flag is set before the thread starts, so a second click during the run
                    // is refused by the check above.
                    ReadExcelThreadFalg11 = true;
                    TemplateNameForBulkEmail1 = toolStripComboBox9.Text;
                    SMSBulkStringFormat = t.Rows[0][0].ToString();
                    ReadExcel31 = new Thread(SendSMSBulk);
                    ReadExcel31.Start();
                    p.Style = ProgressBarStyle.Marquee;
                    ProccessingLabel.Text = "Background Task Start...";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "     " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Runs on ReadExcel31. It sends one SMS per snapshot row and records the result text of
        /// each send in bulkreport1.
        /// </summary>
        public void SendSMSBulk()
        {
            try
            {
                // A fresh list replaces the last run's report, and the total is set first, so the
                // report can show progress as entries are added.
                bulkreport1 = new List<BulkReportSMS>();
                TotalBulkEmailRecord1 = SelectSMSFrom.Rows.Count;
                Comman dbobj = new Comman();
                foreach (DataRow r in SelectSMSFrom.Rows)
                {
                    BulkReportSMS dd = new BulkReportSMS { Business_Name = r[0].ToString(), Contact_Person = r[1].ToString(), GSTIN = r[2].ToString(), MobileNO = r[3].ToString(), UserID = r[4].ToString() };
                    dd.error = dbobj.SendBulkSMS(SMSBulkStringFormat, dd.Business_Name, dd.Contact_Person, dd.MobileNO, SMSBulkURL, SMSBulkURLSuccessKey);
                    bulkreport1.Add(dd);
                }
            }
            catch (ThreadAbortException) { }
            catch (Exception ex) { log(ex); }
            // Runs after both a normal finish and an abort, so a new send is allowed again.
            ReadExcelThreadFalg11 = false;
            // The label and progress bar belong to the UI thread, so the worker updates them
            // through Invoke.
            ProccessingLabel.Invoke(new Action(() =>
            {
                ProccessingLabel.Text = "Background Task Done...";
                p.Style = ProgressBarStyle.Blocks;
                p.Minimum = 0;
            }));
        }

        private void seeSMSReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The title shows entries done over total, for example 12 / 40 during a run; before
            // any run the null list counts as 0.
            Form f = new Form { Text = "Bulk SMS Report " + (bulkreport1 ?? new List<BulkReportSMS>()).Count + " / " + TotalBulkEmailRecord1, Size = new Size(900, 500) };
            f.Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = (bulkreport1 ?? new List<BulkReportSMS>()).ToArray() });
            f.ShowDialog();
        }
    }
}
