/*
 * Copies the rows of dataGridView2 into a new, hidden Excel workbook through COM interop and
 * styles each row by its kind. It then saves the workbook to FileName, closes the progress form
 * and calls Abort on ReadExcel. Grid row j lands on sheet row j + 2 because row 1 holds the column
 * headers. Total rows, rows with a Wheat back colour in the grid, and all other rows each get
 * their own formatting. Any other exception closes the progress form and the workbook, and quits
 * Excel.
 */
namespace TalreFen
{
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class CommonReportForProduct : Form
    {
        /// <summary>
        /// Reads only the first four cells of each grid row, so the grid needs at least four
        /// columns. A null cell value throws on ToString and goes to the generic handler.
        /// </summary>
        public void ReadExcel2()
        {
            Microsoft.Office.Interop.Excel.Application application = new Microsoft.Office.Interop.Excel.Application();
            // Excel runs hidden with alerts off, so it shows no prompts while the workbook is
            // built and saved.
            application.Visible = false;
            application.DisplayAlerts = false;
            // Type.Missing fills each optional COM argument that should keep Excel's default.
            object missing = Type.Missing;
            Workbook workbook = application.Workbooks.Add(missing);
            Worksheet worksheet = (Worksheet) workbook.Worksheets[1];
            Worksheet xlSheet = worksheet;
            try
            {
                int num = 0;
                for (int i = 0; i < dataGridView2.ColumnCount; i++)
                {
                    // Headers go across row 1 for every grid column, but the bold 18-point styling
                    // below covers only columns 1 to 4.
                    xlSheet.Cells[1, i + 1].Value = dataGridView2.Columns[i].HeaderText.ToString();
                }
                xlSheet.Range[xlSheet.Cells[1, 1], xlSheet.Cells[1, 4]].Font.FontStyle = "Bold";
                // 0x12 is 18 points.
                xlSheet.Range[xlSheet.Cells[1, 1], xlSheet.Cells[1, 4]].Font.Size = 0x12;
                for (int j = 0; j < dataGridView2.Rows.Count; j++)
                {
                    num++;
                    // A row whose first cell reads Total is bold, and its three value cells are
                    // right-aligned and tomato-filled. This test runs before the colour check, so
                    // a Wheat-coloured Total row still gets the Total styling.
                    if (dataGridView2.Rows[j].Cells[0].Value.ToString() == "Total")
                    {
                        // Sheet row is j + 2, so grid row 0 becomes sheet row 2, just under the
                        // headers.
                        xlSheet.Cells[j + 2, 1].Value = dataGridView2.Rows[j].Cells[0].Value.ToString();
                        xlSheet.Cells[j + 2, 2].Value = dataGridView2.Rows[j].Cells[1].Value.ToString();
                        xlSheet.Cells[j + 2, 3].Value = dataGridView2.Rows[j].Cells[2].Value.ToString();
                        xlSheet.Cells[j + 2, 4].Value = dataGridView2.Rows[j].Cells[3].Value.ToString();
                        xlSheet.Range[xlSheet.Cells[j + 2, 1], xlSheet.Cells[j + 2, 4]].Font.FontStyle = "Bold";
                        xlSheet.Range[xlSheet.Cells[j + 2, 1], xlSheet.Cells[j + 2, 4]].Font.Size = 0x12;
                        xlSheet.Range[xlSheet.Cells[j + 2, 2], xlSheet.Cells[j + 2, 4]].HorizontalAlignment = XlHAlign.xlHAlignRight;
                        xlSheet.Range[xlSheet.Cells[j + 2, 2], xlSheet.Cells[j + 2, 4]].Interior.Color = XlRgbColor.rgbTomato;
                    }
                    else if (dataGridView2.Rows[j].DefaultCellStyle.BackColor == Color.Wheat)
                    {
                        // Rows with a Wheat background in the grid keep that fill in Excel and are
                        // bold across all four cells.
                        xlSheet.Cells[j + 2, 1].Value = dataGridView2.Rows[j].Cells[0].Value.ToString();
                        xlSheet.Cells[j + 2, 2].Value = dataGridView2.Rows[j].Cells[1].Value.ToString();
                        xlSheet.Cells[j + 2, 3].Value = dataGridView2.Rows[j].Cells[2].Value.ToString();
                        xlSheet.Cells[j + 2, 4].Value = dataGridView2.Rows[j].Cells[3].Value.ToString();
                        xlSheet.Range[xlSheet.Cells[j + 2, 1], xlSheet.Cells[j + 2, 4]].Font.FontStyle = "Bold";
                        xlSheet.Range[xlSheet.Cells[j + 2, 1], xlSheet.Cells[j + 2, 4]].Font.Size = 0x12;
                        xlSheet.Range[xlSheet.Cells[j + 2, 1], xlSheet.Cells[j + 2, 4]].Interior.Color = XlRgbColor.rgbWheat;
                    }
                    else
                    {
                        // Ordinary rows are bold 18-point and right-aligned in all four columns,
                        // with no fill.
                        xlSheet.Cells[j + 2, 1].Value = dataGridView2.Rows[j].Cells[0].Value.ToString();
                        xlSheet.Cells[j + 2, 2].Value = dataGridView2.Rows[j].Cells[1].Value.ToString();
                        xlSheet.Cells[j + 2, 3].Value = dataGridView2.Rows[j].Cells[2].Value.ToString();
                        xlSheet.Cells[j + 2, 4].Value = dataGridView2.Rows[j].Cells[3].Value.ToString();
                        xlSheet.Range[xlSheet.Cells[j + 2, 1], xlSheet.Cells[j + 2, 4]].Font.FontStyle = "Bold";
                        xlSheet.Range[xlSheet.Cells[j + 2, 1], xlSheet.Cells[j + 2, 4]].Font.Size = 0x12;
                        xlSheet.Range[xlSheet.Cells[j + 2, 1], xlSheet.Cells[j + 2, 4]].HorizontalAlignment = XlHAlign.xlHAlignRight;
                    }
                }
                // Column widths are fitted after all values are written, so they allow for the
                // data rows as well as the headers. Selecting cell 1,1 afterwards leaves A1 as the
                // active selection.
                xlSheet.Cells.Columns.AutoFit();
                xlSheet.Cells.Select();
                xlSheet.Cells.EntireColumn.AutoFit();
                xlSheet.Cells[1, 1].Select();
                ((_Workbook)workbook).SaveAs(FileName, XlFileFormat.xlWorkbookNormal, missing, missing, missing, missing, XlSaveAsAccessMode.xlExclusive, missing, missing, missing, missing, missing);
                ((_Workbook)workbook).Close(Type.Missing, Type.Missing, Type.Missing);
                // Quit after Close ends the hidden Excel instance started above.
                application.Quit();
                MessageBox.Show("File Created.");
                // progress is closed through Invoke, so the close runs on the thread that owns
                // that form.
                progress.Invoke(new Action(() => progress.Close()));
                // Abort on ReadExcel is the last step, and the empty ThreadAbortException handler
                // lets that abort end the method quietly.
                ReadExcel.Abort();
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // On failure the progress form is closed first, then the workbook is closed and
                // Excel quits.
                progress.Invoke(new Action(() => progress.Close()));
               
                ((_Workbook)workbook).Close(Type.Missing, Type.Missing, Type.Missing);
                application.Quit();
                ReadExcel.Abort();

            }
        }
    }
}
