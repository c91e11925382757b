/*
 * Builds a ledger report as an Excel workbook through Excel's COM automation and saves it to a
 * file. It writes six merged header rows across columns A to G, then the DataTable's column names
 * on row 7 and its values from row 8 down. After the data it leaves one blank row and adds a total
 * row holding the credit and debit strings passed in. On success it saves, closes the workbook and
 * quits Excel, returning true; on an exception it shows the message in a dialog and returns false.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Data;
using System.Windows.Forms;
namespace TalreFen
{
    public partial class ShowLedger : Form
    {

        public bool export_to_excel(DataTable DGRID, string excelFilename, String Comapny_name,string Company_Add, string Customer_Name, string Customer_Add,string date,string date1,string credit,string debit)
        {
            // totalRows and totalCols hold zero-based last indexes, so the loops below use <=
            // rather than <.
            int totalRows = 0;
            int totalCols = 0;
            int row = 0;
            int column = 0;
            // sno tracks how far the sheet has grown below row 6 and sets where the total row
            // goes.
            int sno = 1;
            // Starts a separate Excel process that the method drives through COM.
            Excel.Application excel = new Excel.Application();
            try
            {

                excel.Visible = false;
                // With alerts off, Excel does not prompt, so SaveAs overwrites an existing file
                // with the same name.
                excel.DisplayAlerts = false;
                // Missing.Value stands in for optional COM arguments so Excel applies its
                // defaults.
                object misValue = System.Reflection.Missing.Value;
                Excel.Workbook excel_workbook = excel.Workbooks.Add(misValue);
                // Excel worksheet collections are 1-based, so index 1 is the first sheet of the
                // new workbook.
                Excel.Worksheet Sheet = (Excel.Worksheet)excel_workbook.Worksheets[1];
                                                                              
                //header text
                (Sheet.Range[Sheet.Cells[1, 1], Sheet.Cells[1, 7]]).Merge();
                // Each header line is one merged A:G range; the text goes into its top-left cell,
                // then the whole range is styled.
                Sheet.Cells[1, 1].value = "Company Name : " + Comapny_name +"";
                (Sheet.Range[Sheet.Cells[1, 1], Sheet.Cells[1, 7]]).HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;
                (Sheet.Range[Sheet.Cells[1, 1], Sheet.Cells[1, 7]]).Font.Size = 18;
                (Sheet.Range[Sheet.Cells[1, 1], Sheet.Cells[1, 7]]).ShrinkToFit = true;

                (Sheet.Range[Sheet.Cells[1, 1], Sheet.Cells[1, 7]]).Font.FontStyle = "Bold";
                (Sheet.Range[Sheet.Cells[2, 1], Sheet.Cells[2, 7]]).Merge();
                Sheet.Cells[2, 1].value = "Comapny Address : "+ Company_Add +"";

                (Sheet.Range[Sheet.Cells[2, 1], Sheet.Cells[2, 7]]).HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;
               
                (Sheet.Range[Sheet.Cells[2, 1], Sheet.Cells[2, 7]]).Font.Size = 16;
                (Sheet.Range[Sheet.Cells[2, 1], Sheet.Cells[2, 7]]).ShrinkToFit = true;
               
                (Sheet.Range[Sheet.Cells[3, 1], Sheet.Cells[3, 7]]).Merge();

                Sheet.Cells[3, 1].value = "Leager With Customer";
                (Sheet.Range[Sheet.Cells[3, 1], Sheet.Cells[3, 7]]).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                (Sheet.Range[Sheet.Cells[3, 1], Sheet.Cells[3, 7]]).Font.Size = 20;
                (Sheet.Range[Sheet.Cells[3, 1], Sheet.Cells[3, 7]]).ShrinkToFit = true;
                
                (Sheet.Range[Sheet.Cells[3, 1], Sheet.Cells[3, 7]]).Font.FontStyle = "Bold";
                (Sheet.Range[Sheet.Cells[4, 1], Sheet.Cells[4, 7]]).Merge();

                // The two date strings are inserted as given, with no parsing or formatting.
                Sheet.Cells[4, 1].value = "From " + date + " To "+date1+"";
                (Sheet.Range[Sheet.Cells[4, 1], Sheet.Cells[4, 7]]).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                (Sheet.Range[Sheet.Cells[4, 1], Sheet.Cells[4, 7]]).Font.Size = 16;
                (Sheet.Range[Sheet.Cells[4, 1], Sheet.Cells[4, 7]]).ShrinkToFit = true;
                (Sheet.Range[Sheet.Cells[5, 1], Sheet.Cells[5, 7]]).Merge();


                Sheet.Cells[5, 1].value = "Business Name : " + Customer_Name+ "";
                (Sheet.Range[Sheet.Cells[5, 1], Sheet.Cells[5, 7]]).HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                (Sheet.Range[Sheet.Cells[5, 1], Sheet.Cells[5, 7]]).Cells.Font.Size = 18;
                (Sheet.Range[Sheet.Cells[5, 1], Sheet.Cells[5, 7]]).Font.FontStyle = "Bold";
                (Sheet.Range[Sheet.Cells[5, 1], Sheet.Cells[5, 7]]).ShrinkToFit = true;

                (Sheet.Range[Sheet.Cells[6, 1], Sheet.Cells[6, 7]]).Merge();

                Sheet.Cells[6, 1].value = "Business Address : "+ Customer_Add +"";
                (Sheet.Range[Sheet.Cells[6, 1], Sheet.Cells[6, 7]]).HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                
                (Sheet.Range[Sheet.Cells[6, 1], Sheet.Cells[6, 7]]).Cells.Font.Size = 16;
                (Sheet.Range[Sheet.Cells[6, 1], Sheet.Cells[6, 7]]).ShrinkToFit = true;

                // For an empty table totalRows is -1, so no data rows are written and the total
                // row lands on row 9.
                totalCols = DGRID.Columns.Count -1;
                totalRows = DGRID.Rows.Count - 1;
                for (int i = 0; i <= totalCols; i++)
                {
                    // Column names fill row 7, starting at column A.
                    Sheet.Cells[7, i + 1].Value = DGRID.Columns[i].ColumnName;
                }
                // This step accounts for the column-name row.
                sno++;
                Sheet.Rows["7:" + totalCols + ""].Font.FontStyle = "Bold";
                Sheet.Rows["7:" + totalCols + ""].Font.Size = 12;
                for (row = 0; row <= totalRows; row++)
                {
                    for (column = 0; column <= totalCols; column++)
                    {
                        // Each value is written as its string form, so a DBNull cell becomes an
                        // empty string.
                        Sheet.Cells[row + 8, column + 1].value = DGRID.Rows[row][column].ToString();
                    }
                    // One step per data row keeps sno in line with the rows written.
                    sno++;
                }
                // This extra step leaves one blank row between the data and the totals. With 3
                // data rows, sno goes 1, 2, 5, 6, so the data fills rows 8 to 10, row 11 stays
                // blank and the total row is row 12.
                sno++;
                (Sheet.Range[Sheet.Cells[6+sno,1], Sheet.Cells[6 + sno, 4]]).Merge();
                Sheet.Cells[6 + sno, 1].value = "Total  : ";
                (Sheet.Range[Sheet.Cells[6 + sno, 1], Sheet.Cells[6 + sno, 4]]).HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;
                (Sheet.Range[Sheet.Cells[6 + sno, 1], Sheet.Cells[6 + sno, 4]]).Font.Size = 15;
                (Sheet.Range[Sheet.Cells[6 + sno, 1], Sheet.Cells[6 + sno, 4]]).ShrinkToFit = true;
                (Sheet.Range[Sheet.Cells[6 + sno, 1], Sheet.Cells[6 + sno, 4]]).Font.FontStyle = "Bold";
                // Credit goes in column E beside the merged A:D label, as the caller's string, not
                // as a sum of the data.
                Sheet.Cells[6 + sno, 5].value = credit;
                Sheet.Cells[6 + sno, 5].HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;
                Sheet.Cells[6 + sno, 5].Font.Size = 15;
                Sheet.Cells[6 + sno, 5].ShrinkToFit = true;
                Sheet.Cells[6 + sno, 5].Font.FontStyle = "Bold";
                // Debit goes in column F, styled the same way as the credit cell.
                Sheet.Cells[6 + sno, 6].value = debit;
                Sheet.Cells[6 + sno, 6].HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;
                Sheet.Cells[6 + sno, 6].Font.Size = 15;
                Sheet.Cells[6 + sno, 6].ShrinkToFit = true;
                Sheet.Cells[6 + sno, 6].Font.FontStyle = "Bold";
               
                Sheet.Cells.Columns.AutoFit();
                Sheet.Cells.Select();
                Sheet.Cells.EntireColumn.AutoFit();
                // After everything is selected for autofit, selecting A1 again leaves the saved
                // workbook opening at the top.
                Sheet.Cells[1, 1].Select();
                // Saves in the xlWorkbookNormal format with exclusive access.
                excel_workbook.SaveAs(excelFilename, Excel.XlFileFormat.xlWorkbookNormal, misValue, misValue, misValue, misValue, Excel.XlSaveAsAccessMode.xlExclusive, misValue, misValue, misValue, misValue, misValue);
                excel_workbook.Close(Type.Missing, Type.Missing, Type.Missing);
                excel.Quit();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure from COM or file access ends up here; the dialog shows only the
                // exception message.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

    }
}
