/*
 * Exports the first columns of dataGridView13 to an Excel workbook at a path picked in a save
 * dialog, driving Excel through COM interop. The type argument sets the column count: "1" writes
 * grid columns 0 to 3, while "2", "3" and "4" each run identical code that writes columns 0 to 4;
 * any other value shows a prompt and writes no file. Each matching branch clears the first
 * worksheet of a new workbook, writes the header texts to row 1 and every grid row below it, bolds
 * the header, autofits the columns, saves under the chosen name and quits Excel. Errors are
 * reported in message boxes at three nesting levels, and once Excel has started, a finally block
 * quits it and restores the cursor whether the export succeeded or failed.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data.OleDb;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Web;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Returns nothing; the caller learns the outcome only through the message boxes shown
        /// here.
        /// </summary>
        public void export_to_excel_fail(string type)
        {
            // The outermost handler also covers creating and showing the dialog, and reports the
            // exception type name followed by its message.
            try
            {
                SaveFileDialog sd = new SaveFileDialog();
                sd.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";
                // DefaultExt is added only when the typed name has no extension; the Filter
                // line above controls which files the dialog lists.
                sd.DefaultExt = "xls";
                // Cancelling or closing the dialog returns a result other than OK, so the method
                // ends without starting Excel.
                if (sd.ShowDialog() == DialogResult.OK)
                {
                    System.Data.DataTable Tbl = new System.Data.DataTable();
                    // Excel is started only when the dialog returned a non-empty path.
                    if ((sd != null && sd.FileName != null && sd.FileName != ""))
                    {
                        try
                        {
                            // i holds the last grid row index; j, k and l are loop counters reused
                            // by every branch.
                            int i = 0;
                            int j = 0;
                            int k = 0;
                            int l = 0;

                            // The wait cursor stays up while Excel runs and is reset to the
                            // default in the finally block below.
                            Cursor.Current = Cursors.WaitCursor;
                            // Creating the Excel application sits outside the inner try, so a
                            // failure to start Excel is reported by the catch further down and not
                            // by the one that quits Excel.
                            Excel.Application Excel_New = new Excel.Application();
                            try
                            {
                                // Passing Missing.Value for a COM optional parameter marks it as
                                // omitted, so Excel uses its own default for that argument.
                                object missing = System.Reflection.Missing.Value;
                                Excel.Workbook NWB = Excel_New.Workbooks.Add(missing);
                                // Excel collections are 1-based, so index 1 is the first sheet of
                                // the new workbook.
                                Excel.Worksheet NWS = (Excel.Worksheet)NWB.Worksheets[1];
                                // Excel is kept hidden so the user sees only the dialog and the
                                // final message.
                                Excel_New.Visible = false;
                                if (type == "1")
                                {
                                    // Example: a grid with 3 rows gives i = 2, so grid rows 0 to 2
                                    // are copied to sheet rows 2 to 4, below the header in row 1.
                                    i = dataGridView13.Rows.Count - 1;
                                    int columnCount = dataGridView13.Columns.Count;
                                    //Delete All Dat in Worksheet
                                    NWS.Cells.Select();
                                    // Deleting every cell empties the sheet before anything is
                                    // written, so the export starts from a blank sheet.
                                    NWS.Cells.Delete(Type.Missing);

                                    //Genrating Header For Excel Records
                                    for (l = 0; l <= 3; l++)
                                    {
                                        // Grid column l maps to sheet column l + 1 because Excel
                                        // columns start at 1, so headers land in A to D. A grid
                                        // with fewer than four columns makes Columns[l] throw, and
                                        // the inner catch reports it.
                                        NWS.Cells[1, l + 1].Value = dataGridView13.Columns[l].HeaderText;
                                    }
                                    //Genrating Records in Excel
                                    for (j = 0; j <= i; j++)
                                    {
                                        for (k = 0; k <= 3; k++)
                                        {
                                            // Rows.Count - 1 is the last row index, so the loop
                                            // covers every grid row, including the new-row
                                            // placeholder when the grid allows adding rows. A null
                                            // cell Value is written as an empty string.
                                            NWS.Cells[j + 2, k + 1].value = Convert.ToString(dataGridView13.Rows[j].Cells[k].Value);
                                        }
                                    }
                                    // Row "1:1" is the header row filled above; only it is bolded
                                    // and enlarged.
                                    NWS.Rows["1:1"].Font.FontStyle = "Bold";
                                    NWS.Rows["1:1"].Font.Size = 12;
                                    // AutoFit runs after all values and header formatting are in
                                    // place, so column widths account for the bold 12-point
                                    // header.
                                    NWS.Cells.Columns.AutoFit();
                                    NWS.Cells.Select();
                                    // Leaves A2, the first data cell, as the active cell stored in
                                    // the saved file.
                                    NWS.Cells[2, 1].Select();//'Select cell
                                                             //'Save the ANewBook.
                                    NWB.SaveAs(sd.FileName, Comman.ExcelFormatFor(sd.FileName), missing, missing, missing, missing, Excel.XlSaveAsAccessMode.xlExclusive, missing, missing, missing, missing, missing);

                                    // The workbook is closed and Excel quit only after SaveAs has
                                    // written the file; the finally block calls Quit once more.
                                    NWB.Close();
                                    Excel_New.Quit();
                                    MessageBox.Show("File Download of your location.");
                                }
                                else if (type == "2")
                                {
                                    // Same steps as type "1", but five columns are copied, filling
                                    // sheet columns A to E.
                                    i = dataGridView13.Rows.Count - 1;
                                    int columnCount = dataGridView13.Columns.Count;
                                    //Delete All Dat in Worksheet
                                    NWS.Cells.Select();
                                    NWS.Cells.Delete(Type.Missing);

                                    //Genrating Header For Excel Records
                                    for (l = 0; l <= 4; l++)
                                    {
                                        // Five headers are read, so the grid must have at least
                                        // five columns or Columns[l] throws.
                                        NWS.Cells[1, l + 1].Value = dataGridView13.Columns[l].HeaderText;
                                    }
                                    //Genrating Records in Excel
                                    for (j = 0; j <= i; j++)
                                    {
                                        for (k = 0; k <= 4; k++)
                                        {
                                            NWS.Cells[j + 2, k + 1].value = Convert.ToString(dataGridView13.Rows[j].Cells[k].Value);
                                        }
                                    }
                                    NWS.Rows["1:1"].Font.FontStyle = "Bold";
                                    NWS.Rows["1:1"].Font.Size = 12;
                                    NWS.Cells.Columns.AutoFit();
                                    NWS.Cells.Select();
                                    NWS.Cells[2, 1].Select();//'Select cell
                                                             //'Save the ANewBook.
                                    NWB.SaveAs(sd.FileName, Comman.ExcelFormatFor(sd.FileName), missing, missing, missing, missing, Excel.XlSaveAsAccessMode.xlExclusive, missing, missing, missing, missing, missing);

                                    NWB.Close();
                                    Excel_New.Quit();
                                    MessageBox.Show("File Download of your location.");
                                }
                                else if (type == "3")
                                {
                                    // Type "3" repeats type "2" line for line, so a change to the
                                    // exported columns has to be made in each branch separately.
                                    i = dataGridView13.Rows.Count - 1;
                                    int columnCount = dataGridView13.Columns.Count;
                                    //Delete All Dat in Worksheet
                                    NWS.Cells.Select();
                                    NWS.Cells.Delete(Type.Missing);

                                    //Genrating Header For Excel Records
                                    for (l = 0; l <= 4; l++)
                                    {
                                        NWS.Cells[1, l + 1].Value = dataGridView13.Columns[l].HeaderText;
                                    }
                                    //Genrating Records in Excel
                                    for (j = 0; j <= i; j++)
                                    {
                                        for (k = 0; k <= 4; k++)
                                        {
                                            NWS.Cells[j + 2, k + 1].value = Convert.ToString(dataGridView13.Rows[j].Cells[k].Value);
                                        }
                                    }
                                    NWS.Rows["1:1"].Font.FontStyle = "Bold";
                                    NWS.Rows["1:1"].Font.Size = 12;
                                    NWS.Cells.Columns.AutoFit();
                                    NWS.Cells.Select();
                                    NWS.Cells[2, 1].Select();//'Select cell
                                                             //'Save the ANewBook.
                                    NWB.SaveAs(sd.FileName, Comman.ExcelFormatFor(sd.FileName), missing, missing, missing, missing, Excel.XlSaveAsAccessMode.xlExclusive, missing, missing, missing, missing, missing);

                                    NWB.Close();
                                    Excel_New.Quit();
                                    MessageBox.Show("File Download of your location.");
                                }
                                else if (type == "4")
                                {
                                    // Type "4" again repeats type "2" with the same five columns.
                                    i = dataGridView13.Rows.Count - 1;
                                    int columnCount = dataGridView13.Columns.Count;
                                    //Delete All Dat in Worksheet
                                    NWS.Cells.Select();
                                    NWS.Cells.Delete(Type.Missing);

                                    //Genrating Header For Excel Records
                                    for (l = 0; l <= 4; l++)
                                    {
                                        NWS.Cells[1, l + 1].Value = dataGridView13.Columns[l].HeaderText;
                                    }
                                    //Genrating Records in Excel
                                    for (j = 0; j <= i; j++)
                                    {
                                        for (k = 0; k <= 4; k++)
                                        {
                                            NWS.Cells[j + 2, k + 1].value = Convert.ToString(dataGridView13.Rows[j].Cells[k].Value);
                                        }
                                    }
                                    NWS.Rows["1:1"].Font.FontStyle = "Bold";
                                    NWS.Rows["1:1"].Font.Size = 12;
                                    NWS.Cells.Columns.AutoFit();
                                    NWS.Cells.Select();
                                    NWS.Cells[2, 1].Select();//'Select cell
                                                             //'Save the ANewBook.
                                    NWB.SaveAs(sd.FileName, Comman.ExcelFormatFor(sd.FileName), missing, missing, missing, missing, Excel.XlSaveAsAccessMode.xlExclusive, missing, missing, missing, missing, missing);

                                    NWB.Close();
                                    Excel_New.Quit();
                                    MessageBox.Show("File Download of your location.");
                                }                               
                                else
                                {
                                    // No SaveAs is called on this path, so nothing is written to
                                    // the chosen path; the finally block still quits Excel.
                                    MessageBox.Show("Please Select Type.");
                                }

                            }
                            catch (Exception Ex)
                            {
                                // Quit runs here before the error is shown and again in the
                                // finally block.
                                Excel_New.Quit();
                                MessageBox.Show(Ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            finally
                            {
                                //finish the process and cleanup
                                Excel_New.Quit();
                                Cursor.Current = Cursors.Default;
                                // Only the local reference is cleared; no explicit COM release
                                // call is made here.
                                Excel_New = null;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Concatenating the exception calls its ToString, so the message
                            // carries the exception type, text and stack trace after the prefix.
                            MessageBox.Show("export_to_excel" + ex);                      
                        }
                    }                       
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message.ToString());
            }
        }
    }
}
