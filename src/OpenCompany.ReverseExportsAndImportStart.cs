/*
 * Runs the reverse exports and starts an Excel import from the form's links and button. Each of
 * the three link handlers passes export_to_excel its own mode string. On failure it appends the
 * time, the exception type, the message and the stack trace's tail to the log file named by file.
 * button20_Click reads the selected file only when the browse result is OK, the file name is not
 * empty and ReadExcelThreadFalg is false. It sets OperationType from the radio buttons, then runs
 * ReadExcel1 on a new thread behind a modal ProgressForm.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using System.Data.SQLite;
using System.Web;
using System.Data.OleDb;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;


namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        private void linkLabel10_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                export_to_excel("reverce");
            }
            catch (Exception es)
            {
                // Errors are logged rather than shown, so a failed export gives the user no
                // message; the logged tail is the stack trace from its last space onward.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + es.GetType() + Environment.NewLine + es.Message.ToString() + es.StackTrace.Substring(es.StackTrace.LastIndexOf(' ')));
            }
        }

        private void linkLabel12_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                export_to_excel("Reverse With Fix QTY");
            }
            catch (Exception es)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + es.GetType() + Environment.NewLine + es.Message.ToString() + es.StackTrace.Substring(es.StackTrace.LastIndexOf(' ')));
            }
        }

        private void linkLabel11_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                export_to_excel("Reverse With Fix 1");
            }
            catch (Exception es)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + es.GetType() + Environment.NewLine + es.Message.ToString() + es.StackTrace.Substring(es.StackTrace.LastIndexOf(' ')));
            }
        }

        private void button20_Click(object sender, EventArgs e)
        {
            try
            {
                // Both an OK browse result and a non-empty file name are needed before reading
                // starts; either failing shows the same prompt.
                if (BrowseFileResult == DialogResult.OK)
                {
                    if (BrowseFile != null && BrowseFile.FileName != "")
                    {
                        // While ReadExcelThreadFalg is true the click does nothing and shows no
                        // message.
                        if (ReadExcelThreadFalg == false)
                        {
                            // If no radio button is checked, OperationType keeps whatever value it
                            // held before this click.
                            if (radioButton1.Checked == true)
                            {
                                OperationType = "1";

                            }
                            else if (radioButton2.Checked == true)
                            {
                                OperationType = "2";

                            }
                            else if (radioButton3.Checked == true)
                            {
                                OperationType = "3";

                            }
                            else if (radioButton4.Checked == true)
                            {
                                OperationType = "4";

                            }

                            // The thread starts once the dialog is shown, so the worker always
                            // finds progress referring to it.
                            this.ReadExcel = new Thread(ReadExcel1);
                            progress = new ProgressForm();
                            progress.Shown += (s1, a1) => ReadExcel.Start();
                            // ShowDialog blocks until the progress form closes, so button21 is
                            // enabled only after that.
                            progress.ShowDialog();
                            button21.Enabled = true;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please Select File First.");
                    }
                }
                else
                {
                     MessageBox.Show("Please Select File First.");
                }

            }

            catch (Exception ex)
            {
                // Unlike the export links, failures here are shown to the user instead of being
                // written to the log file.
                MessageBox.Show(ex.GetType() + "\n" + ex.Message.ToString());
            }
        }

    }



}
