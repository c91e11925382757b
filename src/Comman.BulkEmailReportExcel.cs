/*
 * Writes a list of BulkReport records to a new Excel workbook through Office Interop and saves it
 * at the given path. A header row comes first, then one row per record in list order. The return
 * value is "1" on success; otherwise it is the exception type and message separated by a newline.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalreFen
{
    internal partial class Comman
    {
        public string BulkEmailReportExcel(List<BulkReport> Bulk, string File_name)
        {
            string str = "";
            try
            {
                int num = 0;
                int num1 = 0;
                Cursor.Current = Cursors.WaitCursor;
                // If Excel cannot be started, the outer catch sets the returned text and no
                // message box is shown.
                Microsoft.Office.Interop.Excel.Application application = new Microsoft.Office.Interop.Excel.Application();
                try
                {
                    try
                    {
                        // This is the last index. For an empty list it is -1, so the loop is
                        // skipped and a workbook with only the header row is saved. A null list
                        // throws here and is handled by the inner catch.
                        num = Bulk.Count - 1;
                        BulkReport item;
                        object value = Type.Missing;
                        Workbook workbook = application.Workbooks.Add(value);
                        Worksheet worksheet = (Worksheet)workbook.Worksheets[1];
                        application.Visible = false;
                        // With alerts off, Excel does not prompt, so SaveAs replaces an existing
                        // file at File_name without asking.
                        application.DisplayAlerts = false;
                        worksheet.Cells.Select();
                        worksheet.Cells.Delete(Type.Missing);
                        worksheet.Cells[1, 1].Value = "Invoice ID";
                        worksheet.Cells[1, 2].Value = "Business Name";
                        worksheet.Cells[1, 3].Value = "Invoice Date";
                        worksheet.Cells[1, 4].Value = "Invoice Due Date";
                        worksheet.Cells[1, 5].Value = "Grand Total";
                        worksheet.Cells[1, 6].Value = "Message / Status";
                        // The record at index num1 goes to sheet row num1 + 2 because row 1 holds
                        // the headers. For example, Bulk[0] lands in row 2 and Bulk[3] in row 5.
                        num1 = 0;
                        while (num1 <= num)
                        {
                            item = new BulkReport();
                            item = Bulk[num1];
                            worksheet.Cells[num1 + 2, 1].value = item.id;
                            worksheet.Cells[num1 + 2, 2].value = item.firstname;
                            worksheet.Cells[num1 + 2, 3].value = item.lastname;
                            worksheet.Cells[num1 + 2, 4].value = item.QTYReport;
                            worksheet.Cells[num1 + 2, 5].value = item.BillingPriceReport;
                            worksheet.Cells[num1 + 2, 6].value = item.error;
                            num1++;
                        }
                        worksheet.Rows["1:1", Type.Missing].Font.FontStyle = "Bold";
                        worksheet.Rows["1:1", Type.Missing].Font.Size = 12;
                        worksheet.Cells.Columns.AutoFit();
                        worksheet.Cells.Select();
                        worksheet.Cells.EntireColumn.AutoFit();
                        worksheet.Cells[2, 1].Select();
                        // Saves in the xlWorkbookNormal format with exclusive access, then closes
                        // the workbook and quits the hidden Excel instance.
                        workbook.SaveAs(File_name, XlFileFormat.xlWorkbookNormal, value, value, value, value, XlSaveAsAccessMode.xlExclusive, value, value, value, value, value);
                        workbook.Close(Type.Missing, Type.Missing, Type.Missing);
                        application.Quit();
                        str = "1";
                    }
                    catch (Exception exception1)
                    {
                        Exception exception = exception1;
                        str = string.Concat(new object[] { exception.GetType(), "\n", exception.Message.ToString() });
                        // Excel is quit before the dialog, so the hidden instance does not stay
                        // open while the error is shown.
                        application.Quit();
                        MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                finally
                {
                    // Restores the normal cursor whether or not the export succeeded.
                    Cursor.Current = Cursors.Default;
                    application = null;
                }
            }
            catch (Exception exception2)
            {
                str = string.Concat(new object[] { exception2.GetType(), "\n", exception2.Message.ToString() });
            }
            return str;
        }
    }
}
