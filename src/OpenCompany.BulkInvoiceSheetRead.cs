/*
 * Checks each data row of the first worksheet of a user-chosen Excel workbook against the
 * ContactList table, and sorts the rows into a matched grid, an unmatched grid or a separate tally
 * while updating status labels. ReadExcel1 opens the workbook through Excel interop and reads five
 * text columns per row. It builds a count query from whichever of the business-name and user-ID
 * cells are filled, and treats exactly one matching contact as success. Control changes go through
 * Invoke so the work can run on a worker thread. It depends on BrowseFileResult, BrowseFile,
 * Company_ID, file and the ReadExcel field being set before the call. When the rows are done it
 * clears ReadExcelThreadFalg, closes the progress form, aborts ReadExcel, then closes the workbook
 * and quits Excel.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Drawing.Text;
using System.Drawing.Printing;
using Newtonsoft.Json;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Reflection;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Takes no arguments and returns nothing: all inputs come from form fields and all results
        /// land in label103 to label108 and the two grids. The mode is picked by testing
        /// radioButton2, radioButton3, radioButton4 and radioButton1 in that order, and only the
        /// first checked one is processed. If none is checked, no row is read, but the progress
        /// form is still closed and the workbook released.
        /// </summary>
        public void ReadExcel1()
        {
            // Outer guard: an exception that escapes, including a failure to start Excel or open
            // the workbook, is appended to the log file and handled here, so the caller does not
            // receive it.
            try
            {
                // Nothing happens unless the last file-dialog result was OK and a non-empty file
                // name is present. Otherwise the method returns without starting Excel or touching
                // any label.
                if (BrowseFileResult == DialogResult.OK)
                {
                    if (BrowseFile != null && BrowseFile.FileName != "")
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        // Starts an Excel instance through COM interop. It is quit in the inner
                        // finally block, after the rows are processed or processing stops with an
                        // exception.
                        Excel.Application app = new Excel.Application();
                        // Missing.Value tells the interop call to use Excel's default for an
                        // optional parameter. Fourteen of them are passed after the file name
                        // below.
                        object misValue = System.Reflection.Missing.Value;

                        // Opens the chosen path with every optional setting left at its default. A
                        // failure at this point is handled only by the outer catch, which logs it.
                        Excel.Workbook workbook = app.Workbooks.Open(BrowseFile.FileName, misValue, misValue, misValue, misValue,
                                     misValue, misValue, misValue, misValue, misValue, misValue, misValue, misValue, misValue, misValue);
                        // Everything from here to the end of row processing sits in a try whose
                        // finally closes the workbook and quits Excel, whether the loop completes,
                        // throws, or the thread is aborted.
                        try
                        {
                            // Control.Invoke runs each change synchronously on the thread that
                            // owns the control, which is needed because this method changes
                            // controls from another thread. label103 and label104 start hidden;
                            // label104 is shown again at the first matched row.
                            label103.Invoke(new Action(() => label103.Visible = false));
                            label104.Invoke(new Action(() => label104.Visible = false));
                            label105.Invoke(new Action(() => label105.Visible = true));
                            label106.Invoke(new Action(() => label106.Visible = true));
                            label108.Invoke(new Action(() => label108.Visible = true));
                            // dataGridView12 collects matched rows and dataGridView13 collects
                            // unmatched or failed ones. Neither grid is cleared here, so rows
                            // already in them stay.
                            dataGridView13.Invoke(new Action(() => dataGridView13.Visible = true));
                            dataGridView12.Invoke(new Action(() => dataGridView12.Visible = true));

                            // dt1 holds the lookup result for the current row and is replaced by
                            // each query. The five strings hold the current row's cells and are
                            // shared by all four modes. Only one mode runs per call, so a column a
                            // mode never reads keeps its initial empty string.
                            DataTable dt1 = new DataTable(); string business_na = "", user_ID = "", TIN_NO = "", Contact_Name = "", Sales_Exec_ID = "";
                            // Only the first worksheet is read, because interop collections are
                            // indexed from 1. Other sheets are ignored.
                            Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Worksheets[1];

                            app.Visible = false;
                            // UsedRange spans only the cells Excel considers used, so rows is the
                            // height of that block and not of the whole sheet. xrange.Cells[j, c]
                            // below is indexed relative to the block's top-left cell, and the
                            // loops begin at j = 2, so the block's first row is treated as a
                            // header.
                            Excel.Range xrange = worksheet.UsedRange;
                            int columns = xrange.Columns.Count;
                            int rows = xrange.Rows.Count;
                            // The figure shown is rows minus two. For a used range 12 rows tall
                            // the text reads Total Contacts Count : 10. label103 was hidden just
                            // above, and setting its text does not show it.
                            label103.Invoke(new Action(() => label103.Text = "Total Contacts Count : " + (rows - 2).ToString()));

                            // successCount and failCount start at 1 and are always displayed minus
                            // one, so they read as the number of rows so far. After the first
                            // matched row, successCount is 2 and label105 shows 1. remaining
                            // starts at the announced total and drops by one each time a row
                            // reaches a counting branch. extra, also starting at 1, counts rows
                            // sent to the label108 branch.
                            int successCount = 1, failCount = 1, remaining = (rows - 2), extra = 1;

                            // The radioButton2, radioButton3 and radioButton4 modes apply
                            // identical rules. Each needs both the contact-name cell (column 4)
                            // and the sales-exec cell (column 5) filled before a lookup, while the
                            // radioButton1 mode further down ignores column 5.
                            if (radioButton2.Checked == true)
                            {
                                // j walks from row 2 through rows inclusive. If the used range
                                // holds only one row, the loop body never runs and all counters
                                // stay at their start values.
                                for (int j = 2; j <= rows; j++)
                                {
                                    // The per-row try lets one failing row be logged and listed as
                                    // a failure while the loop continues with the next row.
                                    try
                                    {
                                        // Columns are read as 4 contact name, 5 sales exec ID, 1
                                        // TIN, 2 business name and 3 user ID. Text is the cell's
                                        // displayed, formatted text, so numbers and dates arrive
                                        // as Excel shows them, not as raw values.
                                        Contact_Name = xrange.Cells[j, 4].text;
                                        Sales_Exec_ID = xrange.Cells[j, 5].text;
                                        TIN_NO = xrange.Cells[j, 1].text;
                                        business_na = xrange.Cells[j, 2].text;
                                        user_ID = xrange.Cells[j, 3].text;

                                        // Branches are tested in order. A filled business name
                                        // only, a filled user ID only, or both (each with contact
                                        // and sales exec present) leads to a lookup. Otherwise, a
                                        // row with a TIN and any other filled cell goes to the
                                        // extra tally, and a row with neither business name nor
                                        // user ID is a failure. A row matching none of these, such
                                        // as an empty TIN, business name Acme and an empty contact
                                        // name, changes no counter and appears in no grid.
                                        if (business_na.ToString().Trim() != "" && user_ID.ToString().Trim() == "" && Contact_Name.ToString().Trim() != "" && Sales_Exec_ID.ToString().Trim() != "")
                                        {
                                            // Counts ContactList rows for this Company_ID whose
                                            // trimmed, lowercased Business_Name equals the
                                            // trimmed, lowercased cell. Single quotes are doubled
                                            // for the SQL literal, so O'Brien Ltd with a trailing
                                            // space becomes 'o''brien ltd'. The lookup reads the
                                            // table and writes nothing.
                                            dt1.Rows.Clear(); dt1 = Database.Select("select count(*),ID from ContactList where trim(Lower(Business_Name)) = '" + business_na.ToString().ToLower().Trim().Replace("'", "''") + "' and Contact_ID = " + Company_ID + " ");

                                            // If the query returns no row at all, the spreadsheet
                                            // row is neither counted nor listed in either grid.
                                            if (dt1.Rows.Count > 0)
                                            {
                                                // Only exactly one match counts as success. No match
                                                // (count 0) and duplicates (count 2 or more) both
                                                // take the failure path.
                                                if (Convert.ToInt32(dt1.Rows[0][0].ToString()) == 1)
                                                {
                                                    // On success label104 is shown, label105 gets the
                                                    // running success count, and the row goes to
                                                    // dataGridView12. Each cell has leading and trailing
                                                    // single quotes stripped, so a cell typed as 'ABC'
                                                    // is listed as ABC.
                                                    label104.Invoke(new Action(() => label104.Visible = true)); successCount = (successCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Success : " + (successCount - 1).ToString())); remaining = (remaining - 1); dataGridView12.Invoke(new Action(() => dataGridView12.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }

                                                else
                                                {
                                                    // On failure label105 is overwritten with the
                                                    // failure count, so it shows whichever tally changed
                                                    // last rather than both. The row, quotes stripped
                                                    // the same way, goes to dataGridView13.
                                                    label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }
                                            }
                                        }

                                        else if (business_na.ToString().Trim() == "" && user_ID.ToString().Trim() != "" && Contact_Name.ToString().Trim() != "" && Sales_Exec_ID.ToString().Trim() != "")
                                        {
                                            // Same count query as the business-name case, keyed on
                                            // User_ID, with the same trimming, lowercasing and
                                            // quote doubling.
                                            dt1.Rows.Clear(); dt1 = Database.Select("select count(*),ID from ContactList where trim(Lower(User_ID)) = '" + user_ID.ToString().ToLower().Trim().Replace("'", "''") + "' and Contact_ID = " + Company_ID + " ");

                                            if (dt1.Rows.Count > 0)
                                            {
                                                // Same exactly-one rule: a user ID shared by two
                                                // contacts for this Company_ID is a failure.
                                                if (Convert.ToInt32(dt1.Rows[0][0].ToString()) == 1)
                                                {
                                                    label104.Invoke(new Action(() => label104.Visible = true)); successCount = (successCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Success : " + (successCount - 1).ToString())); remaining = (remaining - 1); dataGridView12.Invoke(new Action(() => dataGridView12.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }

                                                else
                                                {
                                                    label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }
                                            }
                                        }

                                        else if (business_na.ToString().Trim() != "" && user_ID.ToString().Trim() != "" && Contact_Name.ToString().Trim() != "" && Sales_Exec_ID.ToString().Trim() != "")
                                        {
                                            // With both keys filled, one contact must match on
                                            // business name and user ID together. If the business
                                            // name matches one contact and the user ID a different
                                            // one, the count is 0 and the row fails.
                                            dt1.Rows.Clear(); dt1 = Database.Select("select count(*),ID from ContactList where trim(Lower(Business_Name)) = '" + business_na.ToString().ToLower().Trim().Replace("'", "''") + "' and trim(Lower(User_ID)) = '" + user_ID.ToString().ToLower().Trim().Replace("'", "''") + "' and Contact_ID = " + Company_ID + " ");

                                            if (dt1.Rows.Count > 0)
                                            {
                                                // For example, business Acme with user ID a1
                                                // succeeds only when a single ContactList row has
                                                // both values for this Company_ID.
                                                if (Convert.ToInt32(dt1.Rows[0][0].ToString()) == 1)
                                                {
                                                    label104.Invoke(new Action(() => label104.Visible = true)); successCount = (successCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Success : " + (successCount - 1).ToString())); remaining = (remaining - 1); dataGridView12.Invoke(new Action(() => dataGridView12.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }

                                                else
                                                {
                                                    label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }
                                            }
                                        }

                                        else if (TIN_NO.ToString().Trim() != "" && (Contact_Name.ToString().Trim() != "" || Sales_Exec_ID.ToString().Trim() != "" || business_na.ToString().Trim() != "" || user_ID.ToString().Trim() != ""))
                                        {
                                            // Reached when a key column the lookups need is blank
                                            // but the TIN and at least one other cell are filled,
                                            // for example TIN X, business Acme, contact Ann and an
                                            // empty sales exec. Such rows raise extra and show
                                            // label108, go to neither grid and leave failCount
                                            // unchanged. label105 is rewritten with the current
                                            // fail count.
                                            label108.Invoke(new Action(() => label108.Visible = true)); extra = (extra + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1);
                                        }

                                        else if (business_na.ToString().Trim() == "" && user_ID.ToString().Trim() == "")
                                        {
                                            // Reached when both business name and user ID are
                                            // blank and the previous branch did not apply. That
                                            // includes fully blank rows inside the used range,
                                            // which each count as a failure and appear in
                                            // dataGridView13 with empty cells.
                                            label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // An exception from reading a cell, the query or the count
                                        // conversion makes the row a failure. The wording on
                                        // label105 here is Contact Insertion Fail rather than
                                        // Updation.
                                        label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Insertion Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1);
                                        File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + System.Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
                                        // The row's cells are listed as read before the exception.
                                        // A cell not yet reached (reading order is columns 4, 5,
                                        // 1, 2, 3) still holds the previous row's value.
                                        dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                    }
                                }
                            }

                            else if (radioButton3.Checked == true)
                            {
                                // radioButton3 mode: same loop bounds, column reads, branch order
                                // and counting as the radioButton2 mode above.
                                for (int j = 2; j <= rows; j++)
                                {
                                    try
                                    {
                                        Contact_Name = xrange.Cells[j, 4].text;
                                        Sales_Exec_ID = xrange.Cells[j, 5].text;
                                        TIN_NO = xrange.Cells[j, 1].text;
                                        business_na = xrange.Cells[j, 2].text;
                                        user_ID = xrange.Cells[j, 3].text;

                                        // Same first branch: business name filled, user ID blank,
                                        // with contact and sales exec present.
                                        if (business_na.ToString().Trim() != "" && user_ID.ToString().Trim() == "" && Contact_Name.ToString().Trim() != "" && Sales_Exec_ID.ToString().Trim() != "")
                                        {
                                            // Business-name lookup scoped to Company_ID, identical
                                            // to the first mode's query.
                                            dt1.Rows.Clear(); dt1 = Database.Select("select count(*),ID from ContactList where trim(Lower(Business_Name)) = '" + business_na.ToString().ToLower().Trim().Replace("'", "''") + "' and Contact_ID = " + Company_ID + " ");

                                            if (dt1.Rows.Count > 0)
                                            {
                                                if (Convert.ToInt32(dt1.Rows[0][0].ToString()) == 1)
                                                {
                                                    label104.Invoke(new Action(() => label104.Visible = true)); successCount = (successCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Success : " + (successCount - 1).ToString())); remaining = (remaining - 1); dataGridView12.Invoke(new Action(() => dataGridView12.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }

                                                else
                                                {
                                                    label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }
                                            }
                                        }

                                        else if (business_na.ToString().Trim() == "" && user_ID.ToString().Trim() != "" && Contact_Name.ToString().Trim() != "" && Sales_Exec_ID.ToString().Trim() != "")
                                        {
                                            // User-ID lookup, identical to the first mode's query.
                                            dt1.Rows.Clear(); dt1 = Database.Select("select count(*),ID from ContactList where trim(Lower(User_ID)) = '" + user_ID.ToString().ToLower().Trim().Replace("'", "''") + "' and Contact_ID = " + Company_ID + " ");

                                            if (dt1.Rows.Count > 0)
                                            {
                                                if (Convert.ToInt32(dt1.Rows[0][0].ToString()) == 1)
                                                {
                                                    label104.Invoke(new Action(() => label104.Visible = true)); successCount = (successCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Success : " + (successCount - 1).ToString())); remaining = (remaining - 1); dataGridView12.Invoke(new Action(() => dataGridView12.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }

                                                else
                                                {
                                                    label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));

                                                }
                                            }
                                        }

                                        else if (business_na.ToString().Trim() != "" && user_ID.ToString().Trim() != "" && Contact_Name.ToString().Trim() != "" && Sales_Exec_ID.ToString().Trim() != "")
                                        {
                                            // Combined business-name and user-ID lookup; both must
                                            // match the same contact.
                                            dt1.Rows.Clear(); dt1 = Database.Select("select count(*),ID from ContactList where trim(Lower(Business_Name)) = '" + business_na.ToString().ToLower().Trim().Replace("'", "''") + "' and trim(Lower(User_ID)) = '" + user_ID.ToString().ToLower().Trim().Replace("'", "''") + "' and Contact_ID = " + Company_ID + " ");

                                            if (dt1.Rows.Count > 0)
                                            {
                                                if (Convert.ToInt32(dt1.Rows[0][0].ToString()) == 1)
                                                {
                                                    label104.Invoke(new Action(() => label104.Visible = true)); successCount = (successCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Success : " + (successCount - 1).ToString())); remaining = (remaining - 1); dataGridView12.Invoke(new Action(() => dataGridView12.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }

                                                else
                                                {
                                                    label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }
                                            }
                                        }

                                        else if (TIN_NO.ToString().Trim() != "" && (Contact_Name.ToString().Trim() != "" || Sales_Exec_ID.ToString().Trim() != "" || business_na.ToString().Trim() != "" || user_ID.ToString().Trim() != ""))
                                        {
                                            // Rows with a TIN and some other cell, but lacking a
                                            // key a lookup needs, are tallied in extra only.
                                            label108.Invoke(new Action(() => label108.Visible = true)); extra = (extra + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1);
                                        }

                                        else if (business_na.ToString().Trim() == "" && user_ID.ToString().Trim() == "")
                                        {
                                            // Rows without business name and user ID count as
                                            // failures, blank rows included.
                                            label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Exceptions are logged and the row is listed as a
                                        // failure, as in the first mode.
                                        label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Insertion Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1);
                                        File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + System.Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
                                        dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                    }
                                }
                            }

                            else if (radioButton4.Checked == true)
                            {
                                // radioButton4 mode: again the same rules, columns and counters as
                                // the radioButton2 mode.
                                for (int j = 2; j <= rows; j++)
                                {
                                    try
                                    {
                                        Contact_Name = xrange.Cells[j, 4].text;
                                        Sales_Exec_ID = xrange.Cells[j, 5].text;
                                        TIN_NO = xrange.Cells[j, 1].text;
                                        business_na = xrange.Cells[j, 2].text;
                                        user_ID = xrange.Cells[j, 3].text;

                                        // Business name present, user ID blank, contact and sales
                                        // exec present: look up by business name.
                                        if (business_na.ToString().Trim() != "" && user_ID.ToString().Trim() == "" && Contact_Name.ToString().Trim() != "" && Sales_Exec_ID.ToString().Trim() != "")
                                        {
                                            // Count of contacts for this Company_ID with the same
                                            // trimmed, lowercased business name.
                                            dt1.Rows.Clear(); dt1 = Database.Select("select count(*),ID from ContactList where trim(Lower(Business_Name)) = '" + business_na.ToString().ToLower().Trim().Replace("'", "''") + "' and Contact_ID = " + Company_ID + " ");
                                            if (dt1.Rows.Count > 0)
                                            {
                                                if (Convert.ToInt32(dt1.Rows[0][0].ToString()) == 1)
                                                {
                                                    label104.Invoke(new Action(() => label104.Visible = true)); successCount = (successCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Success : " + (successCount - 1).ToString())); remaining = (remaining - 1); dataGridView12.Invoke(new Action(() => dataGridView12.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }

                                                else
                                                {
                                                    label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }
                                            }
                                        }

                                        else if (business_na.ToString().Trim() == "" && user_ID.ToString().Trim() != "" && Contact_Name.ToString().Trim() != "" && Sales_Exec_ID.ToString().Trim() != "")
                                        {
                                            // Count of contacts for this Company_ID with the same
                                            // trimmed, lowercased User_ID.
                                            dt1.Rows.Clear(); dt1 = Database.Select("select count(*),ID from ContactList where trim(Lower(User_ID)) = '" + user_ID.ToString().ToLower().Trim().Replace("'", "''") + "' and Contact_ID = " + Company_ID + " ");
                                            if (dt1.Rows.Count > 0)
                                            {
                                                if (Convert.ToInt32(dt1.Rows[0][0].ToString()) == 1)
                                                {
                                                    label104.Invoke(new Action(() => label104.Visible = true)); successCount = (successCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Success : " + (successCount - 1).ToString())); remaining = (remaining - 1); dataGridView12.Invoke(new Action(() => dataGridView12.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }

                                                else
                                                {
                                                    label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }
                                            }
                                        }

                                        else if (business_na.ToString().Trim() != "" && user_ID.ToString().Trim() != "" && Contact_Name.ToString().Trim() != "" && Sales_Exec_ID.ToString().Trim() != "")
                                        {
                                            // Both keys must match one contact for the count to be
                                            // 1.
                                            dt1.Rows.Clear(); dt1 = Database.Select("select count(*),ID from ContactList where trim(Lower(Business_Name)) = '" + business_na.ToString().ToLower().Trim().Replace("'", "''") + "' and trim(Lower(User_ID)) = '" + user_ID.ToString().ToLower().Trim().Replace("'", "''") + "' and Contact_ID = " + Company_ID + " ");
                                            if (dt1.Rows.Count > 0)
                                            {
                                                if (Convert.ToInt32(dt1.Rows[0][0].ToString()) == 1)
                                                {
                                                    label104.Invoke(new Action(() => label104.Visible = true)); successCount = (successCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Success : " + (successCount - 1).ToString())); remaining = (remaining - 1); dataGridView12.Invoke(new Action(() => dataGridView12.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }

                                                else
                                                {
                                                    label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }
                                            }
                                        }

                                        else if (TIN_NO.ToString().Trim() != "" && (Contact_Name.ToString().Trim() != "" || Sales_Exec_ID.ToString().Trim() != "" || business_na.ToString().Trim() != "" || user_ID.ToString().Trim() != ""))
                                        {
                                            // Rows that fall through to this branch raise extra
                                            // and show label108, but go to no grid.
                                            label108.Invoke(new Action(() => label108.Visible = true)); extra = (extra + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1);
                                        }

                                        else if (business_na.ToString().Trim() == "" && user_ID.ToString().Trim() == "")
                                        {
                                            // Rows without business name and user ID are listed in
                                            // dataGridView13 as failures.
                                            label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Row-level exception: counted as a failure with the
                                        // Insertion wording, then logged and listed.
                                        label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Insertion Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1);
                                        File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + System.Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
                                        dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                    }
                                }
                            }

                            else if (radioButton1.Checked == true)
                            {
                                // radioButton1 mode: same structure, but column 5 is neither read
                                // nor required. A lookup needs only a contact name plus a business
                                // name, a user ID, or both.
                                for (int j = 2; j <= rows; j++)
                                {
                                    try
                                    {
                                        // Column 5 is skipped, so Sales_Exec_ID stays at its
                                        // initial empty string and the grids show an empty fifth
                                        // cell for every row in this mode.
                                        Contact_Name = xrange.Cells[j, 4].text;
                                        TIN_NO = xrange.Cells[j, 1].text;
                                        business_na = xrange.Cells[j, 2].text;
                                        user_ID = xrange.Cells[j, 3].text;

                                        // Business name filled and user ID blank with a contact
                                        // name: look up by business name, without the sales-exec
                                        // condition of the other modes.
                                        if (business_na.ToString().Trim() != "" && user_ID.ToString().Trim() == "" && Contact_Name.ToString().Trim() != "")
                                        {
                                            // Same business-name count query as the other modes.
                                            dt1.Rows.Clear(); dt1 = Database.Select("select count(*),ID from ContactList where trim(Lower(Business_Name)) = '" + business_na.ToString().ToLower().Trim().Replace("'", "''") + "' and Contact_ID = " + Company_ID + " ");
                                            if (dt1.Rows.Count > 0)
                                            {
                                                if (Convert.ToInt32(dt1.Rows[0][0].ToString()) == 1)
                                                {
                                                    label104.Invoke(new Action(() => label104.Visible = true)); successCount = (successCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Success : " + (successCount - 1).ToString())); remaining = (remaining - 1); dataGridView12.Invoke(new Action(() => dataGridView12.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }

                                                else
                                                {
                                                    label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }
                                            }
                                        }

                                        else if (business_na.ToString().Trim() == "" && user_ID.ToString().Trim() != "" && Contact_Name.ToString().Trim() != "")
                                        {
                                            // Same User_ID count query as the other modes.
                                            dt1.Rows.Clear(); dt1 = Database.Select("select count(*),ID from ContactList where trim(Lower(User_ID)) = '" + user_ID.ToString().ToLower().Trim().Replace("'", "''") + "' and Contact_ID = " + Company_ID + " ");
                                            if (dt1.Rows.Count > 0)
                                            {
                                                if (Convert.ToInt32(dt1.Rows[0][0].ToString()) == 1)
                                                {
                                                    label104.Invoke(new Action(() => label104.Visible = true)); successCount = (successCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Success : " + (successCount - 1).ToString())); remaining = (remaining - 1); dataGridView12.Invoke(new Action(() => dataGridView12.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }

                                                else
                                                {
                                                    label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));

                                                }
                                            }
                                        }

                                        else if (business_na.ToString().Trim() != "" && user_ID.ToString().Trim() != "" && Contact_Name.ToString().Trim() != "")
                                        {
                                            // Both keys must match one contact, as in the other
                                            // modes.
                                            dt1.Rows.Clear(); dt1 = Database.Select("select count(*),ID from ContactList where trim(Lower(Business_Name)) = '" + business_na.ToString().ToLower().Trim().Replace("'", "''") + "' and trim(Lower(User_ID)) = '" + user_ID.ToString().ToLower().Trim().Replace("'", "''") + "' and Contact_ID = " + Company_ID + " ");
                                            if (dt1.Rows.Count > 0)
                                            {
                                                if (Convert.ToInt32(dt1.Rows[0][0].ToString()) == 1)
                                                {
                                                    label104.Invoke(new Action(() => label104.Visible = true)); successCount = (successCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Success : " + (successCount - 1).ToString())); remaining = (remaining - 1); dataGridView12.Invoke(new Action(() => dataGridView12.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }

                                                else
                                                {
                                                    label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                                }
                                            }
                                        }

                                        else if (TIN_NO.ToString().Trim() != "" && (Contact_Name.ToString().Trim() != "" || business_na.ToString().Trim() != "" || user_ID.ToString().Trim() != ""))
                                        {
                                            // This extra test leaves out the sales-exec column. A
                                            // row with only a TIN and a sales-exec value fails it
                                            // and falls to the next branch, where it is counted as
                                            // a failure.
                                            label108.Invoke(new Action(() => label108.Visible = true)); extra = (extra + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1);
                                        }

                                        else if (business_na.ToString().Trim() == "" && user_ID.ToString().Trim() == "")
                                        {
                                            // Rows with neither business name nor user ID,
                                            // including blank ones, are listed as failures.
                                            label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Updation Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // In this mode the log entry is written before the
                                        // counters and grid are updated; the other three modes do
                                        // it the other way round.
                                        File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + System.Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
                                        // Counts the row as a failure and lists it in
                                        // dataGridView13 with quotes stripped, as the other modes
                                        // do.
                                        label106.Invoke(new Action(() => label106.Visible = true)); failCount = (failCount + 1); label105.Invoke(new Action(() => label105.Text = "Contact Insertion Fail : " + (failCount - 1).ToString())); remaining = (remaining - 1); dataGridView13.Invoke(new Action(() => dataGridView13.Rows.Add(TIN_NO.Trim(new Char[] { '\'', '\'' }), business_na.Trim(new Char[] { '\'', '\'' }), user_ID.Trim(new Char[] { '\'', '\'' }), Contact_Name.Trim(new Char[] { '\'', '\'' }), Sales_Exec_ID.Trim(new Char[] { '\'', '\'' }))));
                                    }
                                }
                            }
                            // ReadExcelThreadFalg is cleared when all rows are done, and also in
                            // the general catch below when processing throws.
                            ReadExcelThreadFalg = false;
                            // The progress form is closed through Invoke because it belongs to the
                            // thread that created it.
                            progress.Invoke(new Action(() => progress.Close()));
                            // If ReadExcel is the thread running this method, Abort raises
                            // ThreadAbortException here. The empty catch below receives it and the
                            // finally still runs. The runtime raises that exception again at the
                            // end of each catch block it passes through, so the outer catch then
                            // logs it.
                            ReadExcel.Abort();
                        }
                        catch (ThreadAbortException)
                        {

                        }
                        catch (Exception)
                        {
                            // Any other exception from this block lands here without being logged.
                            // The flag is cleared and ReadExcel is aborted, as on the normal path.
                            ReadExcelThreadFalg = false;
                            ReadExcel.Abort();
                        }
                        finally
                        {
                            // Closes the workbook with SaveChanges left as Type.Missing, so
                            // Excel's default applies, and the chosen path as the file-name
                            // argument. This also runs after the abort above.
                            workbook.Close(Type.Missing, BrowseFile.FileName, Type.Missing);
                            workbook = null;
                            // Quits the Excel instance started at the top of the method. Setting
                            // the references to null lets the interop wrappers be collected.
                            app.Quit();
                            app = null;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Uses the same log format as the per-row handlers. It covers failures outside the
                // inner try, such as Excel failing to start or open the file, and exceptions
                // passed on from the inner handlers.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + System.Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
