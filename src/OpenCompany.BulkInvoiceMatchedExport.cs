/*
 * Exports the rows of dataGridView12 to an Excel workbook at a path the user picks, driving Excel
 * through COM interop. export_to_excel_success takes a type code as a string. Code "1" writes the
 * first four grid columns, and codes "2", "3" and "4" write the first five, each under a bold
 * header row built from the column header texts. The chosen file name also picks the save format
 * through Comman.ExcelFormatFor. Excel is started hidden and is quit again in a finally block, and
 * errors at each of three nested try levels are shown in a message box rather than passed to the
 * caller.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.Sql;
using System.Reflection;
using System.IO;
using System.Data.SqlClient;
using System.Reflection.Emit;
using System.Drawing;
using System.Web;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using Paragraph = iTextSharp.text.Paragraph;
using System.Data.SQLite;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// The type code is compared as a string, so only the exact texts "1" to "4" export
        /// anything. Any other value, null included, reaches the final else, after Excel has
        /// already been started and a workbook added.
        /// </summary>
        public void export_to_excel_success(string type)
        {
            try
            {
            SaveFileDialog sfd = new SaveFileDialog();
            // All three extensions sit under one filter entry, so the dialog lists them together.
            sfd.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";
            // When the user types a name with no extension, the dialog appends .xls, and that
            // extension then decides the save format.
            sfd.DefaultExt = "xls";
            // Cancelling the dialog skips all the work, and no Excel instance is created.
            if (sfd.ShowDialog() == DialogResult.OK)
            {

                System.Data.DataTable dt = new System.Data.DataTable();
                // Guards against an empty file name; sfd cannot be null here because it was just
                // constructed.
                if ((sfd != null) && (sfd.FileName != null) && (sfd.FileName != ""))
                {

                    try
                    {
                        // RCnt holds the last grid row index, cnt walks grid rows, rCnt walks grid
                        // columns while data is written, and CCnt walks the header columns.
                        int RCnt = 0;
                        int cnt = 0;
                        int rCnt = 0;
                        int CCnt = 0;
                        // The wait cursor set here is put back to the default in the finally block
                        // below.
                        Cursor.Current = Cursors.WaitCursor;

                        // Excel is created before the type check, so it exists, and is later quit,
                        // even for an unknown type code.
                        Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();

                        try
                        {
                            // Missing.Value stands for an omitted optional COM argument, so
                            // Workbooks.Add creates a workbook from Excel's default template.
                            object missing = System.Reflection.Missing.Value;
                            Microsoft.Office.Interop.Excel.Workbook workbook = excel.Workbooks.Add(missing);
                            // Excel collections are 1-based, so index 1 is the first worksheet.
                            Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets[1];
                            excel.Visible = false;
                            if (type == "1")
                            {
                                // Example: a grid with 3 rows gives RCnt 2, so cnt runs 0, 1, 2
                                // and fills sheet rows 2, 3 and 4. An empty grid gives RCnt -1,
                                // and only the header row is written.
                                RCnt = dataGridView12.Rows.Count - 1;
                                Int32 CCount = dataGridView12.Columns.Count;
                                worksheet.Cells.Select();
                                // Clears every cell of the new sheet before the header and data
                                // are written.
                                worksheet.Cells.Delete();
                                // CCnt runs 0 to 3 inclusive, which is four columns. The +1 maps
                                // grid column 0 to Excel column A. A grid with fewer columns
                                // throws on the index, and the inner catch reports it.
                                for (CCnt = 0; CCnt <= 3; CCnt++)
                                {
                                    worksheet.Cells[1, CCnt + 1].Value = dataGridView12.Columns[CCnt].HeaderText;
                                }
                                for (cnt = 0; cnt <= RCnt; cnt++)
                                {
                                    for (rCnt = 0; rCnt <= 3; rCnt++)
                                    {
                                        // Each value is written as its ToString text, so numbers
                                        // land as text. A cell whose Value is null throws here,
                                        // and the inner catch shows the message before anything is
                                        // saved.
                                        worksheet.Cells[cnt + 2, rCnt + 1].value = dataGridView12.Rows[cnt].Cells[rCnt].Value.ToString();
                                    }
                                }
                                // Rows["1:1"] addresses only the header row.
                                worksheet.Rows["1:1", Type.Missing].Font.FontStyle = "Bold";
                                worksheet.Rows["1:1", Type.Missing].Font.Size = 12;
                                // AutoFit runs after all data is in place, so the widths fit both
                                // headers and values.
                                worksheet.Cells.Columns.AutoFit();
                                worksheet.Cells.Select();
                                // Leaves cell A2, the first data cell, as the selection stored in
                                // the saved workbook.
                                worksheet.Cells[2, 1].Select();
                                // The format follows the extension the user typed.
                                workbook.SaveAs(sfd.FileName, Comman.ExcelFormatFor(sfd.FileName), Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                // The workbook is closed before Quit. The finally block calls Quit
                                // again.
                                workbook.Close();                                
                                excel.Quit();
                                MessageBox.Show("File Download of your location.");

                            }
                            else if (type == "2")
                            {
                                // Same steps as code "1", but the header and data loops run 0 to
                                // 4, five columns written to A through E.
                                RCnt = dataGridView12.Rows.Count - 1;
                                Int32 CCount = dataGridView12.Columns.Count;
                                worksheet.Cells.Select();
                                worksheet.Cells.Delete();
                                for (CCnt = 0; CCnt <= 4; CCnt++)
                                {
                                    worksheet.Cells[1, CCnt + 1].Value = dataGridView12.Columns[CCnt].HeaderText;
                                }
                                for (cnt = 0; cnt <= RCnt; cnt++)
                                {
                                    for (rCnt = 0; rCnt <= 4; rCnt++)
                                    {
                                        worksheet.Cells[cnt + 2, rCnt + 1].value = dataGridView12.Rows[cnt].Cells[rCnt].Value.ToString();
                                    }
                                }
                                worksheet.Rows["1:1", Type.Missing].Font.FontStyle = "Bold";
                                worksheet.Rows["1:1", Type.Missing].Font.Size = 12;
                                worksheet.Cells.Columns.AutoFit();
                                worksheet.Cells.Select();
                                worksheet.Cells[2, 1].Select();
                                workbook.SaveAs(sfd.FileName, Comman.ExcelFormatFor(sfd.FileName), Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                workbook.Close();
                                excel.Quit();
                                MessageBox.Show("File Download of your location.");

                            }
                            else if (type == "3")
                            {
                                // Runs the same five-column steps as code "2".
                                RCnt = dataGridView12.Rows.Count - 1;
                                Int32 CCount = dataGridView12.Columns.Count;
                                worksheet.Cells.Select();
                                worksheet.Cells.Delete();
                                for (CCnt = 0; CCnt <= 4; CCnt++)
                                {
                                    worksheet.Cells[1, CCnt + 1].Value = dataGridView12.Columns[CCnt].HeaderText;
                                }
                                for (cnt = 0; cnt <= RCnt; cnt++)
                                {
                                    for (rCnt = 0; rCnt <= 4; rCnt++)
                                    {
                                        worksheet.Cells[cnt + 2, rCnt + 1].value = dataGridView12.Rows[cnt].Cells[rCnt].Value.ToString();
                                    }
                                }
                                worksheet.Rows["1:1", Type.Missing].Font.FontStyle = "Bold";
                                worksheet.Rows["1:1", Type.Missing].Font.Size = 12;
                                worksheet.Cells.Columns.AutoFit();
                                worksheet.Cells.Select();
                                worksheet.Cells[2, 1].Select();
                                workbook.SaveAs(sfd.FileName, Comman.ExcelFormatFor(sfd.FileName), Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                workbook.Close();
                                excel.Quit();
                                MessageBox.Show("File Download of your location.");

                            }
                            else if (type == "4")
                            {
                                // Runs the same five-column steps as code "2".
                                RCnt = dataGridView12.Rows.Count - 1;
                                Int32 CCount = dataGridView12.Columns.Count;
                                worksheet.Cells.Select();
                                worksheet.Cells.Delete();
                                for (CCnt = 0; CCnt <= 4; CCnt++)
                                {
                                    worksheet.Cells[1, CCnt + 1].Value = dataGridView12.Columns[CCnt].HeaderText;
                                }
                                for (cnt = 0; cnt <= RCnt; cnt++)
                                {
                                    for (rCnt = 0; rCnt <= 4; rCnt++)
                                    {
                                        worksheet.Cells[cnt + 2, rCnt + 1].value = dataGridView12.Rows[cnt].Cells[rCnt].Value.ToString();
                                    }
                                }
                                worksheet.Rows["1:1", Type.Missing].Font.FontStyle = "Bold";
                                worksheet.Rows["1:1", Type.Missing].Font.Size = 12;
                                worksheet.Cells.Columns.AutoFit();
                                worksheet.Cells.Select();
                                worksheet.Cells[2, 1].Select();
                                workbook.SaveAs(sfd.FileName, Comman.ExcelFormatFor(sfd.FileName), Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                                workbook.Close();
                                excel.Quit();
                                MessageBox.Show("File Download of your location.");

                            }
                            else
                            {
                                // No file is written for an unrecognised code, yet the finally
                                // block still quits the Excel instance started above.
                                MessageBox.Show("Please Select Type.");
                            }
                        }
                        catch (Exception ex)
                        {
                            // Quits Excel as soon as any step in the export fails, then shows the
                            // exception message. Quit runs once more in the finally block.
                            excel.Quit();
                            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            // Runs on success, on failure and for an unknown code, so the hidden
                            // Excel instance is quit and the cursor restored on every path through
                            // the inner try.
                            excel.Quit();
                            Cursor.Current = Cursors.Default;
                            excel = null;
                        }


                    }

                    catch (Exception ex)
                    {
                        // Catches failures outside the inner try, chiefly creating the Excel
                        // Application object, and shows the full exception text.
                        MessageBox.Show("export_to_excel" + ex);
                    }
                }



            }
            }
            catch (Exception ex)
            {
                // Outermost handler: reports errors from the dialog and anything else not caught
                // deeper, showing the exception type and message.
                MessageBox.Show(ex.GetType() + "\n" + ex.Message.ToString());
            }
        }
    }
}
