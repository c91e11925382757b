/*
 * Exports one company's GSTR-3B figures for one month into an Excel workbook. exportExcel asks the
 * user for a save path and opens the template GSTSHEET1.xlsx from the program's folder through
 * Excel interop. It then fills the first three worksheets in order from SQLite queries: company
 * details, summed sales and purchase totals, and inter-state B2C sales per state. Finally it saves
 * the workbook to the chosen path in the format ExcelFormatFor picks from the extension. Failures
 * inside the export are appended to the log path held in file, and failures outside it are shown
 * in a message box.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using System.Diagnostics;
using s = System.String;
using System.Net.NetworkInformation;
using System.Data.SQLite;
using iTextSharp.text;
using iTextSharp.text.pdf;
using TalreFen;
using Excel = Microsoft.Office.Interop.Excel;

namespace TalreFen
{
    partial class Comman
    {
        /// <summary>
        /// The queries compare date with strftime("%m-%Y", Invoice_Date), so date must be a
        /// two-digit month, a dash and a four-digit year, or no invoice matches. Company_ID is
        /// inserted into every query as a number.
        /// </summary>
        public void exportExcel(string date, long Company_ID)
        {
            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";
                dialog.DefaultExt = "xls";
                dialog.FileName = "GSTR-3B_" + date + ".xls";
                // The export runs only when the user confirms a non-empty file name; cancelling
                // the dialog does nothing.
                if (dialog.ShowDialog() == DialogResult.OK && dialog != null && dialog.FileName != null && dialog.FileName != "")
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Excel is started before the inner try so that its catch can call Quit;
                    // otherwise a failed export would leave a hidden Excel process running.
                    Excel.Application xlApp = new Excel.Application();
                    try
                    {
                        // Doubling single quotes keeps a quote in date from ending the SQL string
                        // literal early. A null date becomes empty text, which matches no invoice
                        // month.
                        string sqlDate = (date ?? "").Replace("'", "''");
                        xlApp.Visible = false;
                        xlApp.DisplayAlerts = false;
                        object misValue = System.Reflection.Missing.Value;
                        // The fifteen Missing arguments leave every Open option at its default. If
                        // the template is absent, Open throws and the inner catch logs the error.
                        Excel.Workbook xlWorkBook = xlApp.Workbooks.Open(Application.StartupPath + @"\GSTSHEET1.xlsx", misValue, misValue, misValue, misValue,
                        misValue, misValue, misValue, misValue, misValue, misValue, misValue, misValue, misValue, misValue);
                        Excel.Worksheet xlWorkSheet = (Excel.Worksheet)xlWorkBook.Worksheets[1];
                        xlApp.Visible = false;
                        xlApp.DisplayAlerts = false;
                        Excel.Range xlRange = xlWorkSheet.UsedRange;
                        int xlRow = xlRange.Columns.Count;
                        int xlCol = xlRange.Rows.Count;

                        DataTable count = new DataTable();
                        // States is joined by state name to get the TIN. If no row comes back, for
                        // example when the company's state name is not in States, the header cells
                        // keep the template's text.
                        count = Database.Select("select a.Company_Name,a.GSTIN,a.Company_State,b.TIN from Company a join States b on a.Company_State = b.State_Name where Company_ID = " + Company_ID + "");
                        if (count.Rows.Count > 0)
                        {
                            // Sheet 1, column 2, rows 2 to 4 receive the name, the GSTIN and
                            // "State - TIN".
                            xlWorkSheet.Cells[2, 2].value = count.Rows[0][0].ToString();
                            xlWorkSheet.Cells[3, 2].value = count.Rows[0][1].ToString();
                            xlWorkSheet.Cells[4, 2].value = count.Rows[0][2].ToString() + " - " + count.Rows[0][3].ToString();
                        }

                        count = new DataTable();
                        count = Database.Select("SELECT Total(a.Total_Taxable),Total(a.Total_IGST),Total(a.Total_CGST),Total(a.Total_SGST),Total(a.Total_CESS),Total(a.Grand_Total) from Invoice_Sales a join ContactList b  on b.ID = a.Customer_Name join Company c on c.Company_State = b.State where strftime(\"%m-%Y\", a.Invoice_Date) = '" + sqlDate + "' and a.Company_ID = " + Company_ID + " And c.Company_ID = "+Company_ID+"");
                        Excel.Worksheet xlWorkSheet1 = (Excel.Worksheet)xlWorkBook.Worksheets[2];
                        if (count.Rows.Count > 0)
                        {
                            // 3.1(a)
                            xlWorkSheet1.Cells[3,3].value = Convert.ToDouble(count.Rows[0][0].ToString()).ToString("F");
                            // Columns 3 and 4 both receive the taxable total; columns 5 to 8
                            // receive IGST, CGST, SGST and CESS. "F" formats to two decimals in
                            // the current culture, e.g. 1234.5 becomes "1234.50", and the cell is
                            // given text.
                            xlWorkSheet1.Cells[3,4].value = Convert.ToDouble(count.Rows[0][0].ToString()).ToString("F");
                            xlWorkSheet1.Cells[3,5].value = Convert.ToDouble(count.Rows[0][1].ToString()).ToString("F");
                            xlWorkSheet1.Cells[3,6].value = Convert.ToDouble(count.Rows[0][2].ToString()).ToString("F");
                            xlWorkSheet1.Cells[3,7].value = Convert.ToDouble(count.Rows[0][3].ToString()).ToString("F");
                            xlWorkSheet1.Cells[3,8].value = Convert.ToDouble(count.Rows[0][4].ToString()).ToString("F");
                        }

                        // 3.2
                        count = new DataTable();
                        // Row 4 holds inter-state sales, meaning the customer's state differs from
                        // the company's, that are flagged B2C.
                        count = Database.Select("SELECT Total(a.Total_Taxable),Total(a.Total_IGST),Total(a.Total_CGST),Total(a.Total_SGST),Total(a.Total_CESS),Total(a.Grand_Total) from Invoice_Sales a join ContactList b  on b.ID = a.Customer_Name join Company c on c.Company_State != b.State where strftime(\"%m-%Y\", a.Invoice_Date) = '" + sqlDate + "' and a.Company_ID = " + Company_ID + " and a.B2B = 'B2C' And c.Company_ID = " + Company_ID + "");
                        if (count.Rows.Count > 0)
                        {
                            xlWorkSheet1.Cells[4, 3].value = Convert.ToDouble(count.Rows[0][0].ToString()).ToString("F");
                            xlWorkSheet1.Cells[4, 4].value = Convert.ToDouble(count.Rows[0][0].ToString()).ToString("F");
                            xlWorkSheet1.Cells[4, 5].value = Convert.ToDouble(count.Rows[0][1].ToString()).ToString("F");
                            xlWorkSheet1.Cells[4, 6].value = Convert.ToDouble(count.Rows[0][2].ToString()).ToString("F");
                            xlWorkSheet1.Cells[4, 7].value = Convert.ToDouble(count.Rows[0][3].ToString()).ToString("F");
                            xlWorkSheet1.Cells[4, 8].value = Convert.ToDouble(count.Rows[0][4].ToString()).ToString("F");
                        }

                        count = new DataTable();
                        // Row 5 is the same inter-state total as row 4, but for invoices flagged
                        // B2B.
                        count = Database.Select("SELECT Total(a.Total_Taxable),Total(a.Total_IGST),Total(a.Total_CGST),Total(a.Total_SGST),Total(a.Total_CESS),Total(a.Grand_Total) from Invoice_Sales a join ContactList b  on b.ID = a.Customer_Name join Company c on c.Company_State != b.State where strftime(\"%m-%Y\", a.Invoice_Date) = '" + sqlDate + "' and a.Company_ID = " + Company_ID + " and a.B2B = 'B2B' And c.Company_ID = " + Company_ID + "");
                        if (count.Rows.Count > 0)
                        {
                            xlWorkSheet1.Cells[5, 3].value = Convert.ToDouble(count.Rows[0][0].ToString()).ToString("F");
                            xlWorkSheet1.Cells[5, 4].value = Convert.ToDouble(count.Rows[0][0].ToString()).ToString("F");
                            xlWorkSheet1.Cells[5, 5].value = Convert.ToDouble(count.Rows[0][1].ToString()).ToString("F");
                            xlWorkSheet1.Cells[5, 6].value = Convert.ToDouble(count.Rows[0][2].ToString()).ToString("F");
                            xlWorkSheet1.Cells[5, 7].value = Convert.ToDouble(count.Rows[0][3].ToString()).ToString("F");
                            xlWorkSheet1.Cells[5, 8].value = Convert.ToDouble(count.Rows[0][4].ToString()).ToString("F");
                        }

                        // ITC 
                        count = new DataTable();
                        // Row 11 holds the month's purchase totals, with no split by state or
                        // invoice type.
                        count = Database.Select("SELECT Total(a.Total_Taxable),Total(a.Total_IGST),Total(a.Total_CGST),Total(a.Total_SGST),Total(a.Total_CESS),Total(a.Grand_Total) from Invoice_Purchase a  where strftime(\"%m-%Y\", a.Invoice_Date) = '" + sqlDate + "' and a.Company_ID = " + Company_ID + " ");
                        if (count.Rows.Count > 0)
                        {
                            xlWorkSheet1.Cells[11, 3].value = Convert.ToDouble(count.Rows[0][0].ToString()).ToString("F");
                            xlWorkSheet1.Cells[11, 4].value = Convert.ToDouble(count.Rows[0][0].ToString()).ToString("F");
                            xlWorkSheet1.Cells[11, 5].value = Convert.ToDouble(count.Rows[0][1].ToString()).ToString("F");
                            xlWorkSheet1.Cells[11, 6].value = Convert.ToDouble(count.Rows[0][2].ToString()).ToString("F");
                            xlWorkSheet1.Cells[11, 7].value = Convert.ToDouble(count.Rows[0][3].ToString()).ToString("F");
                            xlWorkSheet1.Cells[11, 8].value = Convert.ToDouble(count.Rows[0][4].ToString()).ToString("F");
                        }

                        // The variable is reused for the third worksheet, so later writes no
                        // longer touch sheet 2.
                        xlWorkSheet1 = (Excel.Worksheet)xlWorkBook.Worksheets[3];
                        // B2C
                        count = new DataTable();
                        // Gives one row per customer state. The label joins the state name and its
                        // TIN; if the state has no TIN, || with NULL yields NULL, and DBNull's
                        // ToString gives an empty label.
                        count = Database.Select("SELECT b.State || ' - ' || (select TIN from States where State_Name = b.State) ,Total(a.Total_Taxable),Total(a.Total_IGST) from Invoice_Sales a join ContactList b  on b.ID = a.Customer_Name join Company c on c.Company_State != b.State where strftime(\"%m-%Y\", a.Invoice_Date) = '" + sqlDate + "' and a.Company_ID = " + Company_ID + " and a.B2B = 'B2C' And c.Company_ID = " + Company_ID + " group by b.State ");
                        if (count.Rows.Count > 0)
                        {
                            for (int i = 0; i < count.Rows.Count; i++)
                            {
                                // Output starts at row 3, so the third state lands on row 5. Each
                                // state is labelled Unregistered Person, with taxable value in
                                // column 3 and IGST in column 4.
                                xlWorkSheet1.Cells[i + 3, 1].value = count.Rows[i][0].ToString();
                                xlWorkSheet1.Cells[i + 3, 2].value = "Unregistered Person";
                                xlWorkSheet1.Cells[i + 3, 3].value = Convert.ToDouble(count.Rows[i][1].ToString()).ToString("F");
                                xlWorkSheet1.Cells[i + 3, 4].value = Convert.ToDouble(count.Rows[i][2].ToString()).ToString("F");
                            }
                        }
                        // The save format follows the extension (ExcelFormatFor). xlExclusive
                        // opens the saved file in exclusive access mode.
                        xlWorkBook.SaveAs(dialog.FileName, ExcelFormatFor(dialog.FileName), misValue, misValue, misValue, misValue, Excel.XlSaveAsAccessMode.xlExclusive, misValue, misValue, misValue, misValue, misValue);
                        // The workbook is closed after SaveAs, and Quit then ends the Excel
                        // process that was started above.
                        xlWorkBook.Close(Type.Missing, Type.Missing, Type.Missing);
                        xlApp.Quit();
                        MessageBox.Show("File created successfully.");
                    }
                    catch (Exception oex)
                    {
                        // On failure nothing is saved. Excel is closed before the error is
                        // reported, so no hidden instance remains.
                        xlApp.Quit();
                        xlApp = null;
                        MessageBox.Show("File created fail.");
                        // Only the text after the last space of the stack trace is logged, after
                        // the time, exception type and message.
                        File.AppendAllText(@file, System.Environment.NewLine + System.Environment.NewLine + System.DateTime.Now + "     " + oex.GetType() + "" + System.Environment.NewLine + "" + oex.Message.ToString() + "" + oex.StackTrace.Substring(oex.StackTrace.LastIndexOf(' ')));
                    }
                }
            }
            catch (Exception eto)
            {
                // Catches failures outside the export itself, such as Excel failing to start, and
                // shows the full exception text.
                MessageBox.Show(eto.ToString());
            }
        }

        /// <summary>
        /// The workbook format for a file name the user chose: the Open XML formats for .xlsx and
        /// .xlsm, and the legacy .xls format for anything else.
        /// </summary>
        public static Excel.XlFileFormat ExcelFormatFor(string fileName)
        {
            // GetExtension includes the dot, and lowercasing lets ".XLSX" match. A name without an
            // extension, or the default ".xls" name, falls through to the legacy format.
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            if (ext == ".xlsx") return Excel.XlFileFormat.xlOpenXMLWorkbook;
            if (ext == ".xlsm") return Excel.XlFileFormat.xlOpenXMLWorkbookMacroEnabled;
            return Excel.XlFileFormat.xlWorkbookNormal;
        }
    }
}
