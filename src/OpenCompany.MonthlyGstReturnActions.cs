/*
 * Exports a GST return for one month of the monthly grid when an option is picked in its first
 * column. A dirty combo-box cell is committed at once, so CellValueChanged fires on the pick
 * instead of when the cell is left. CellValueChanged then passes the row's month, or a range
 * chosen in SelectMonths, to Comman. Afterwards it puts the cell back to "Select Option". Failures
 * are appended to the log file rather than shown.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        private void dataGridView7_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A combo-box cell keeps its new value uncommitted until the cell is left; committing
            // here raises CellValueChanged straight away.
            if (dataGridView7.IsCurrentCellDirty)
            {
                dataGridView7.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Runs the GST return picked in column 0 of the monthly grid for the row's month (cell 1,
        /// "MM-yyyy" as Monthly() fills it); the two-month ones ask for the first and last month.
        /// gt and cur_gt of the JSON are passed as 0, which leaves them out of the file.
        /// </summary>
        private void dataGridView7_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0 && e.RowIndex >= 0)
                {
                    string str = dataGridView7.Rows[e.RowIndex].Cells[0].FormattedValue.ToString();
                    string month = dataGridView7.Rows[e.RowIndex].Cells[1].FormattedValue.ToString();
                    string result = "";
                    Comman cs = new Comman();
                    if (str == "GSTR-1 CSV")
                    {
                        cs.GSTR1(month, Company_ID);
                    }
                    else if (str == "GSTR-1 JSON")
                    {
                        result = cs.GetJson(month, Company_ID, 0, 0);
                    }
                    else if (str == "GSTR-3B Excel")
                    {
                        cs.exportExcel(month, Company_ID);
                    }
                    else if (str == "GSTR-1 CSV Between Two Months" || str == "GSTR-1 JSON Between Two Months")
                    {
                        // The dialog opens on the row's month; a month cell not in "MM-yyyy" form
                        // makes ParseExact throw, and the catch below logs it.
                        SelectMonths f = new SelectMonths(DateTime.ParseExact(month, "MM-yyyy", CultureInfo.InvariantCulture));
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            // Comman puts this condition on Invoice_Sales b as it is.
                            string date = "strftime(\"%Y-%m\", b.Invoice_Date) between '" + f.dateTimePicker1.Value.ToString("yyyy-MM", CultureInfo.InvariantCulture) + "' and '" + f.dateTimePicker2.Value.ToString("yyyy-MM", CultureInfo.InvariantCulture) + "'";
                            if (str == "GSTR-1 CSV Between Two Months")
                            {
                                cs.GSTR1BetweenTwoMonth(date, Company_ID);
                            }
                            else
                            {
                                result = cs.GetJsonBetweenTwoMonth(date, Company_ID, 0, 0, f.dateTimePicker2.Value.ToString("MM-yyyy", CultureInfo.InvariantCulture));
                            }
                        }
                    }
                    // Only the JSON branches set result, so the CSV and Excel exports show no
                    // message here.
                    if (result != "")
                    {
                        MessageBox.Show(result);
                    }
                    // Resetting the cell lets the same option be picked again; "Select Option"
                    // matches no branch, so that value exports nothing.
                    dataGridView7.Rows[e.RowIndex].Cells[0].Value = "Select Option";
                }
            }
            catch (Exception ex)
            {
                // Logs the time, exception type, message and only the stack trace text after its
                // last space.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
