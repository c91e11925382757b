/*
 * Exports the rows shown in dataGridView1 to a new, hidden Excel workbook and saves it to
 * FileName. Headers go into the first sheet row, and each grid row is written below them with a
 * style picked by its first cell and back colour. When it finishes or fails, it closes the
 * progress form on that form's own thread, shuts Excel down and aborts the ReadExcel thread.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace TalreFen
{
    public partial class CommonReportForProduct : Form
    {

        /// <summary>
        /// Column headers fill sheet row 1, and grid row i goes to sheet row i + 2. For example,
        /// grid row 0 lands on sheet row 2. Only the first three grid cells of each row are copied.
        /// </summary>
        public void ReadExcel1()
        {
            // Creation of a New Excel Object
            Excel.Application ExcelApp = new Excel.Application();

            // Keeping Excel hidden and silencing its prompts lets SaveAs overwrite or save without
            // waiting on a dialog nobody can see.
            ExcelApp.Visible = false;
            ExcelApp.DisplayAlerts = false;

            // Set missing elements as default Value
            object Missing = System.Reflection.Missing.Value;

            // Add WorkBook
            Excel.Workbook ExcelWorkBook = ExcelApp.Workbooks.Add(Missing);

            // Work_Sheet 1
            Excel.Worksheet ExcelWorkSheet = (Excel.Worksheet)ExcelWorkBook.Worksheets[1];

            try
            {
                int i;
                // Excel Process Start

                int j = 0;
                // Headers are written for every grid column, even though data rows copy only
                // three.
                for (i = 0; i < dataGridView1.ColumnCount; i++)
                {
                    // For Header Row Include Column Name Only
                    ExcelWorkSheet.Cells[1, i + 1].Value = dataGridView1.Columns[i].HeaderText.ToString();
                }

                // Set Bold for Header Row
                ExcelWorkSheet.Range[ExcelWorkSheet.Cells[1, 1], ExcelWorkSheet.Cells[1, 4]].Font.FontStyle = "Bold";

                // Set Size for Header Row
                ExcelWorkSheet.Range[ExcelWorkSheet.Cells[1, 1], ExcelWorkSheet.Cells[1, 4]].Font.Size = 18;

                // A null value in any of the first three cells makes ToString throw, which sends
                // control to the general catch and leaves the file unsaved.
                for (i = 0; i <= dataGridView1.Rows.Count - 1; i++)
                {
                    j += 1;

                    // The check is on the cell text, so a row whose first cell reads exactly
                    // "Total" takes this branch whatever its back colour.
                    if (dataGridView1.Rows[i].Cells[0].Value.ToString() == "Total")
                    {
                        // For Each Row Include Cell Value
                        ExcelWorkSheet.Cells[i + 2, 1].Value = dataGridView1.Rows[i].Cells[0].Value.ToString();
                        ExcelWorkSheet.Cells[i + 2, 2].Value = dataGridView1.Rows[i].Cells[1].Value.ToString();
                        ExcelWorkSheet.Cells[i + 2, 3].Value = dataGridView1.Rows[i].Cells[2].Value.ToString();


                        ExcelWorkSheet.Range[ExcelWorkSheet.Cells[i + 2, 1], ExcelWorkSheet.Cells[i + 2, 3]].Font.FontStyle = "Bold";
                        ExcelWorkSheet.Range[ExcelWorkSheet.Cells[i + 2, 1], ExcelWorkSheet.Cells[i + 2, 3]].Font.Size = 18;
                        // Only the two value columns of the total row are right-aligned, so its
                        // label stays left.
                        ExcelWorkSheet.Range[ExcelWorkSheet.Cells[i + 2, 2], ExcelWorkSheet.Cells[i + 2, 3]].HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;

                        // The tomato fill also covers only columns 2 and 3.
                        ExcelWorkSheet.Range[ExcelWorkSheet.Cells[i + 2, 2], ExcelWorkSheet.Cells[i + 2, 3]].Interior.Color = Excel.XlRgbColor.rgbTomato;
                    }
                    else if (dataGridView1.Rows[i].DefaultCellStyle.BackColor == Color.Wheat)
                    {
                        // For Each Row Include Cell Value
                        ExcelWorkSheet.Cells[i + 2, 1].Value = dataGridView1.Rows[i].Cells[0].Value.ToString();
                        ExcelWorkSheet.Cells[i + 2, 2].Value = dataGridView1.Rows[i].Cells[1].Value.ToString();
                        ExcelWorkSheet.Cells[i + 2, 3].Value = dataGridView1.Rows[i].Cells[2].Value.ToString();

                        ExcelWorkSheet.Range[ExcelWorkSheet.Cells[i + 2, 1], ExcelWorkSheet.Cells[i + 2, 3]].Font.FontStyle = "Bold";

                        ExcelWorkSheet.Range[ExcelWorkSheet.Cells[i + 2, 1], ExcelWorkSheet.Cells[i + 2, 3]].Font.Size = 18;


                        // This copies the grid's Wheat highlight into the sheet as a matching cell
                        // fill. These rows keep the default alignment.
                        ExcelWorkSheet.Range[ExcelWorkSheet.Cells[i + 2, 1], ExcelWorkSheet.Cells[i + 2, 3]].Interior.Color = Excel.XlRgbColor.rgbWheat;

                    }
                    else
                    {
                        // For Each Row Include Cell Value
                        ExcelWorkSheet.Cells[i + 2, 1].Value = dataGridView1.Rows[i].Cells[0].Value.ToString();
                        ExcelWorkSheet.Cells[i + 2, 2].Value = dataGridView1.Rows[i].Cells[1].Value.ToString();
                        ExcelWorkSheet.Cells[i + 2, 3].Value = dataGridView1.Rows[i].Cells[2].Value.ToString();

                        ExcelWorkSheet.Range[ExcelWorkSheet.Cells[i + 2, 1], ExcelWorkSheet.Cells[i + 2, 3]].Font.FontStyle = "Bold";

                        ExcelWorkSheet.Range[ExcelWorkSheet.Cells[i + 2, 1], ExcelWorkSheet.Cells[i + 2, 3]].Font.Size = 18;

                        // Ordinary rows get no fill, but all three columns are right-aligned.
                        ExcelWorkSheet.Range[ExcelWorkSheet.Cells[i + 2, 1], ExcelWorkSheet.Cells[i + 2, 3]].HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;

                    }

                    // Excel Process End

                }
                // Set Columns AutoFit
                ExcelWorkSheet.Cells.Columns.AutoFit();
                // Selecting all cells and then A1 leaves the saved sheet with the cursor at the
                // top-left.
                ExcelWorkSheet.Cells.Select();
                ExcelWorkSheet.Cells.EntireColumn.AutoFit();
                ExcelWorkSheet.Cells[1, 1].Select();

                ((Excel._Workbook)ExcelWorkBook).SaveAs(FileName, Excel.XlFileFormat.xlWorkbookNormal, Missing, Missing, Missing, Missing, Excel.XlSaveAsAccessMode.xlExclusive, Missing, Missing, Missing, Missing, Missing);
                ((Excel._Workbook)ExcelWorkBook).Close(Type.Missing, Type.Missing, Type.Missing);
                ExcelApp.Quit();

                // Display Successfull Information
                MessageBox.Show("File Created.");
                // The progress form belongs to another thread, so it is closed through Invoke
                // instead of directly.
                progress.Invoke(new Action(() => { progress.Close(); }));
                // If ReadExcel is the thread running this method, the abort raises a
                // ThreadAbortException, which the empty catch below takes so that the general
                // catch does not run.
                ReadExcel.Abort();

            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // On any other failure, the workbook is closed without saving and Excel is quit,
                // so no hidden Excel instance is left running.
                progress.Invoke(new Action(() => { progress.Close(); }));
                ((Excel._Workbook)ExcelWorkBook).Close(Type.Missing, Type.Missing, Type.Missing);
                ExcelApp.Quit();
                ReadExcel.Abort();
            }
        }
    }
}
