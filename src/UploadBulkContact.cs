/*
 * Reads contacts from the first worksheet of a chosen Excel workbook and writes acceptable rows
 * into the SQLite ContactList table. The click handler walks the used range row by row and checks
 * each row's state name against the States table. It passes accepted rows to insertContact with a
 * pincode chosen per case, then lists every handled row in one of two grids: dataGridView1 for
 * inserted rows, dataGridView2 for rejected or failed ones. It relies on fields set elsewhere in
 * the class (result, f, connectionString, Company_ID and form), and after a run it resets result
 * and f.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Data.SQLite;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class UploadBulkContact : Form   // Class for BUlk/Mass contact upload
    {
        /// <summary>
        /// Runs the whole upload only when result is OK; if result is OK but f is null or has an
        /// empty file name, nothing happens and no message is shown.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            // Both grids are cleared first, so they show only this run's per-row outcome.
            this.dataGridView1.Rows.Clear();
            this.dataGridView2.Rows.Clear();
            if (this.result == System.Windows.Forms.DialogResult.OK)
            {
                if (this.f != null && this.f.FileName != "")
                {
                    Cursor.Current = Cursors.WaitCursor;
                    Microsoft.Office.Interop.Excel.Application application = new Microsoft.Office.Interop.Excel.Application();
                    try
                    {
                        Microsoft.Office.Interop.Excel.Workbook workbook = application.Workbooks.Open(this.f.FileName);
                        Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets[1];
                        application.Visible = false;
                        Microsoft.Office.Interop.Excel.Range usedRange = worksheet.UsedRange;
                        _ = usedRange.Columns.Count;
                        // The loop starts at 2, treating row 1 of the used range as a header; a
                        // header plus three contacts gives count 4 and visits rows 2 to 4.
                        int count = usedRange.Rows.Count;
                        // One connection serves every row. It is opened at the top of each row and
                        // closed in the finally, so each iteration starts closed; opening an
                        // already open connection would throw.
                        SQLiteConnection conn1 = new SQLiteConnection(connectionString);
                        for (int j = 2; j <= count; j++)
                        {
                            if (usedRange.Cells[j, 1].text != null && usedRange.Cells[j, 2].text != null)
                            {
                                string text = usedRange.Cells[j, 1].text;
                                string text2 = usedRange.Cells[j, 2].text;
                                // Column 8 (stored as Mobile_No) decides which pincode is stored,
                                // and column 9 (stored as State) must match a States row.
                                string text3 = usedRange.Cells[j, 8].text;
                                string text4 = usedRange.Cells[j, 9].text;
                                try
                                {
                                    conn1.Open();
                                    // Because && binds tighter than ||, a blank column 8 alone
                                    // selects this branch, and the row is inserted with an empty
                                    // pincode.
                                    if (text3.ToString().Trim() == "" || text3 == null && text.ToString().Trim() != "" && text2.ToString().Trim() != "")
                                    {
                                        // The state name is placed into the SQL text with each
                                        // single quote doubled, so A'B becomes 'A''B' and stays
                                        // one literal; a count of zero sends the row to grid 2
                                        // without an insert.
                                        if (Convert.ToInt32(Database.selectCount("select count(*) from States where State_Name = '" + (text4 ?? "").Replace("'", "''") + "'")) > 0)
                                        {
                                            insertContact(conn1, usedRange, j, "");
                                            conn1.Close();
                                            this.dataGridView1.Rows.Add(text, text2, usedRange.Cells[j, 7].text);
                                        }
                                        else
                                        {
                                            this.dataGridView2.Rows.Add(text, text2, usedRange.Cells[j, 7].text);
                                        }
                                    }
                                    else if (text.ToString().Trim() != "" && text2.ToString().Trim() != "")
                                    {
                                        // Reached when column 8 has a value and columns 1 and 2
                                        // are both filled; only this case stores column 11 as the
                                        // pincode.
                                        if (Convert.ToInt32(Database.selectCount("select count(*) from States where State_Name = '" + (text4 ?? "").Replace("'", "''") + "'")) > 0)
                                        {
                                            insertContact(conn1, usedRange, j, usedRange.Cells[j, 11].text);
                                            conn1.Close();
                                            this.dataGridView1.Rows.Add(text, text2, usedRange.Cells[j, 7].text);
                                        }
                                        else
                                        {
                                            this.dataGridView2.Rows.Add(text, text2, usedRange.Cells[j, 7].text);
                                        }
                                    }
                                    else if (text.ToString().Trim() != "" && text2.ToString().Trim() == "")
                                    {
                                        // Reached when column 1 is filled but column 2 is blank;
                                        // the pincode stays empty. A row with a blank column 1 and
                                        // a filled column 8 matches no branch and appears in
                                        // neither grid.
                                        if (Convert.ToInt32(Database.selectCount("select count(*) from States where State_Name = '" + (text4 ?? "").Replace("'", "''") + "'")) > 0)
                                        {
                                            insertContact(conn1, usedRange, j, "");
                                            conn1.Close();
                                            this.dataGridView1.Rows.Add(text, text2, usedRange.Cells[j, 7].text);
                                        }
                                        else
                                        {
                                            this.dataGridView2.Rows.Add(text, text2, usedRange.Cells[j, 7].text);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    // Any failure for this row, whether opening the connection,
                                    // the count query, the conversion or the insert, lists the row
                                    // in grid 2, and the loop goes on to the next row.
                                    this.dataGridView2.Rows.Add(text, text2, usedRange.Cells[j, 7].text);
                                    conn1.Close();
                                }
                                finally
                                {
                                    conn1.Close();
                                }
                            }
                        }
                        // After all rows, the main form's paging fields are set to page size 25
                        // and the first page before selectData2 is called on it.
                        form.toolStripButton9.Text = "Search";
                        form.pagerecordItem1 = 25;
                        form.pagecounnterItem1 = 0;
                        form.itemcount1 = 0;
                        form.selectData2();
                        // This message appears even when some or all rows went to grid 2; the
                        // grids carry the per-row result.
                        MessageBox.Show("Upload Successfully.");
                        textBox1.Text = "";
                        // Clearing result and f means a second click without choosing a file again
                        // shows the select-file prompt.
                        result = System.Windows.Forms.DialogResult.No;
                        f = null;
                    }
                    catch (Exception ex2)
                    {
                        // Errors outside the per-row catch, such as a workbook that cannot be
                        // opened, end the run here, so result, f and the main form's fields keep
                        // their earlier values.
                        System.Windows.Forms.MessageBox.Show(ex2.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                        application = null;
                    }
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Please select upload file.");
            }
        }

        /// <summary>
        /// Inserts one sheet row through parameters on the caller's connection, which must already
        /// be open. Contact_ID comes from the Company_ID field, not from the sheet. The caller
        /// passes the pincode as either an empty string or column 11. The fixed column mapping
        /// below is the layout the spreadsheet must follow.
        /// </summary>
        private void insertContact(SQLiteConnection conn1, Microsoft.Office.Interop.Excel.Range usedRange, int j, object pincode)
        {
            SQLiteCommand cmd = new SQLiteCommand("insert into ContactList (Contact_ID,Contact_Type,Business_Name,Contact_Person,GSTIN,Mobile_No,State,Address,Pincode,City,Email_ID,Landline_NO,User_ID,AadharCard,PANCard,Category) values (@Contact_ID,@Contact_Type,@Business_Name,@Contact_Person,@GSTIN,@Mobile_No,@State,@Address,@Pincode,@City,@Email_ID,@Landline_NO,@User_ID,@AadharCard,@PANCard,@Category)", conn1);
            cmd.Parameters.AddWithValue("@Contact_ID", Company_ID);
            cmd.Parameters.AddWithValue("@Contact_Type", (object)usedRange.Cells[j, 3].text);
            cmd.Parameters.AddWithValue("@Business_Name", (object)usedRange.Cells[j, 1].text);
            cmd.Parameters.AddWithValue("@Contact_Person", (object)usedRange.Cells[j, 4].text);
            cmd.Parameters.AddWithValue("@GSTIN", (object)usedRange.Cells[j, 7].text);
            cmd.Parameters.AddWithValue("@Mobile_No", (object)usedRange.Cells[j, 8].text);
            cmd.Parameters.AddWithValue("@State", (object)usedRange.Cells[j, 9].text);
            cmd.Parameters.AddWithValue("@Address", (object)usedRange.Cells[j, 10].text);
            cmd.Parameters.AddWithValue("@Pincode", pincode);
            cmd.Parameters.AddWithValue("@City", (object)usedRange.Cells[j, 12].text);
            cmd.Parameters.AddWithValue("@Email_ID", (object)usedRange.Cells[j, 13].text);
            cmd.Parameters.AddWithValue("@Landline_NO", (object)usedRange.Cells[j, 14].text);
            cmd.Parameters.AddWithValue("@User_ID", (object)usedRange.Cells[j, 2].text);
            cmd.Parameters.AddWithValue("@AadharCard", (object)usedRange.Cells[j, 5].text);
            cmd.Parameters.AddWithValue("@PANCard", (object)usedRange.Cells[j, 6].text);
            cmd.Parameters.AddWithValue("@Category", (object)usedRange.Cells[j, 15].text);
            // Any exception here goes to the caller, whose per-row catch records the row in grid
            // 2.
            cmd.ExecuteNonQuery();
        }
    }
}
