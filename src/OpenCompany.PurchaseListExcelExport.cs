/*
 * Exports the purchase invoice list to an Excel workbook whose path is picked in a save dialog.
 * The sda2 adapter is refilled to get the invoice IDs. Each ID is then looked up again in
 * Invoice_Purchase for the current Company_ID, and its fields go one row per invoice onto the
 * first sheet under a fixed header. A second sheet gets the summary figures, which are read from
 * the form's total text boxes before Excel starts. Excel runs hidden through COM interop and is
 * quit after saving, and also when any workbook step throws.
 */
#pragma warning disable
using Newtonsoft.Json;
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Media;
using System.Linq;
using System.Data.SQLite;
using TalreFen;
using Excel=Microsoft.Office.Interop.Excel;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        #region Export To Excel
        /// <summary>
        /// Click handler for the export toolbar button; it returns without doing anything when the
        /// dialog is cancelled or the chosen name is empty.
        /// </summary>
        private void toolStripButton76_Click(object sender, EventArgs e)//Export
        {
            try
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";
                saveFileDialog1.DefaultExt = "xls";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK && saveFileDialog1 != null && saveFileDialog1.FileName != null && saveFileDialog1.FileName != "")
                {
                    DataTable DtExl = new DataTable();

                    // The adapter's existing select command is rerun, so the export reflects the
                    // database now, not the rows currently shown in the grid.
                    sda2.Fill(DtExl);

                    string TotalTranasction_1 = "";
                    string TotalValue_2 = "";
                    string TotalCGST_3 = "";
                    string TotalSGST_4 = "";
                    string TotalIGST_5 = "";
                    string TotalCESS_6 = "";
                    string TotalTax_7 = "";

                    // The summary strings are copied from the controls here, before Excel is
                    // started, so the second sheet shows what the form displayed when the button
                    // was clicked.
                    TotalTranasction_1 = PTT.Text.ToString();
                    TotalValue_2 = PTI.Text.ToString();
                    TotalCGST_3 = PTC.Text.ToString();
                    TotalSGST_4 = PTS.Text.ToString();
                    TotalIGST_5 = PTCE.Text.ToString();
                    TotalCESS_6 = PTTA.Text.ToString();
                    TotalTax_7 = PTV.Text.ToString();

                    Excel.Application xlexcel = new Excel.Application();
                    try
                    {
                        xlexcel.Visible = false;
                        // With alerts off, Excel raises no prompts while the workbook is built and
                        // saved, including on SaveAs.
                        xlexcel.DisplayAlerts = false;
                        // Missing.Value is passed wherever an optional interop argument should
                        // take Excel's default.
                        Object ccc = System.Reflection.Missing.Value;
                        Excel.Workbook xlWorkBook = xlexcel.Workbooks.Add(ccc);

                        // Worksheets is 1-based in interop, so index 1 is the first sheet of the
                        // new workbook.
                        Excel.Worksheet xlWorkSheet = xlWorkBook.Worksheets[1];
                        xlWorkSheet.Cells[1, 1].Value = "Invoice ID";
                        xlWorkSheet.Cells[1, 2].Value = "Invoice Date";
                        xlWorkSheet.Cells[1, 3].Value = "Reference";
                        xlWorkSheet.Cells[1, 4].Value = "Due Date";
                        xlWorkSheet.Cells[1, 5].Value = "Customer Name/Business_Name";
                        xlWorkSheet.Cells[1, 6].Value = "Customer's State";
                        xlWorkSheet.Cells[1, 7].Value = "GSTIN";
                        xlWorkSheet.Cells[1, 8].Value = "Total Discount";
                        xlWorkSheet.Cells[1, 9].Value = "Total Taxable";
                        xlWorkSheet.Cells[1, 10].Value = "Total IGST";
                        xlWorkSheet.Cells[1, 11].Value = "Total CGST";
                        xlWorkSheet.Cells[1, 12].Value = "Total SGST";
                        xlWorkSheet.Cells[1, 13].Value = "Total CESS";
                        xlWorkSheet.Cells[1, 14].Value = "Total";


                        // Sheet rows are tied to the source row index: source row i goes to sheet
                        // row i + 2 (row 1 is the header). If source row 1 has no match, sheet row
                        // 3 stays blank and later rows keep their positions.
                        for (int i = 0; i < DtExl.Rows.Count; i++)
                        {
                            try
                            {
                                DataTable dt = new DataTable();

                                // Doubling any single quote keeps the invoice ID inside its SQL
                                // string literal. The two subqueries treat Vendor_Name as a
                                // ContactList ID and return that contact's Business_Name and
                                // State.
                                dt = Database.Select("select Invoice_ID,(select Business_Name from ContactList where ID = Invoice_Purchase.Vendor_Name) as 'Business Name'," +
                                "(select State from ContactList where ID = Invoice_Purchase.Vendor_Name) as 'State Name',Invoice_Date,Due_Date," +
                                "Grand_Total,Reference,Vendor_Name,Total_Discount,Total_Taxable,Total_IGST,Total_CGST,Total_SGST,Total_CESS,GSTIN from Invoice_Purchase" +
                                " where Company_ID = " + Company_ID + " and Invoice_ID = '" + DtExl.Rows[i]["Invoice_ID"].ToString().Replace("'", "''") + "'");

                                // Only the first matching row is used, so duplicate invoice IDs
                                // within a company still give one sheet row.
                                if (dt.Rows.Count > 0)
                                {
                                    // Every value is written as its ToString text, so dates and
                                    // amounts reach Excel as text, and database nulls become empty
                                    // cells.
                                    xlWorkSheet.Cells[i + 2, 1].Value = dt.Rows[0]["Invoice_ID"].ToString();
                                    xlWorkSheet.Cells[i + 2, 2].Value = dt.Rows[0]["Invoice_Date"].ToString();
                                    xlWorkSheet.Cells[i + 2, 3].Value = dt.Rows[0]["Reference"].ToString();
                                    xlWorkSheet.Cells[i + 2, 4].Value = dt.Rows[0]["Due_Date"].ToString();
                                    xlWorkSheet.Cells[i + 2, 5].Value = dt.Rows[0]["Business Name"].ToString();
                                    xlWorkSheet.Cells[i + 2, 6].Value = dt.Rows[0]["State Name"].ToString();
                                    xlWorkSheet.Cells[i + 2, 7].Value = dt.Rows[0]["GSTIN"].ToString();
                                    xlWorkSheet.Cells[i + 2, 8].Value = dt.Rows[0]["Total_Discount"].ToString();
                                    xlWorkSheet.Cells[i + 2, 9].Value = dt.Rows[0]["Total_Taxable"].ToString();
                                    xlWorkSheet.Cells[i + 2, 10].Value = dt.Rows[0]["Total_IGST"].ToString();
                                    xlWorkSheet.Cells[i + 2, 11].Value = dt.Rows[0]["Total_CGST"].ToString();
                                    xlWorkSheet.Cells[i + 2, 12].Value = dt.Rows[0]["Total_SGST"].ToString();
                                    xlWorkSheet.Cells[i + 2, 13].Value = dt.Rows[0]["Total_CESS"].ToString();
                                    xlWorkSheet.Cells[i + 2, 14].Value = dt.Rows[0]["Grand_Total"].ToString();
                                }

                                // Any error for one invoice is swallowed by the empty catch, so
                                // the loop moves on to the next row and the export still
                                // completes.
                                dt.Dispose();
                            }
                            catch { }
                        }

                        // This needs the new workbook to have a second sheet, so one is added
                        // after the first when Excel created the workbook with only one.
                        if (xlWorkBook.Worksheets.Count < 2)
                            xlWorkBook.Worksheets.Add(ccc, xlWorkBook.Worksheets[xlWorkBook.Worksheets.Count], ccc, ccc);
                        // The second sheet is written through the same variable, which no longer
                        // points to the invoice sheet.
                        xlWorkSheet = xlWorkBook.Worksheets[2];
                        xlWorkSheet.Cells[1, 1].Value = "Total Transactions";
                        xlWorkSheet.Cells[1, 2].Value = "Total SGST";
                        xlWorkSheet.Cells[1, 3].Value = "Total CGST";
                        xlWorkSheet.Cells[1, 4].Value = "Total IGST";
                        xlWorkSheet.Cells[1, 5].Value = "Total CESS";
                        xlWorkSheet.Cells[1, 6].Value = "Total Tax";
                        xlWorkSheet.Cells[1, 7].Value = "Total Value";

                        // Cells in row 2 hold the text captured from the form earlier, placed
                        // under the headers written just above.
                        xlWorkSheet.Cells[2, 1].Value = TotalTranasction_1;
                        xlWorkSheet.Cells[2, 2].Value = TotalSGST_4;
                        xlWorkSheet.Cells[2, 3].Value = TotalCGST_3;
                        xlWorkSheet.Cells[2, 4].Value = TotalValue_2;
                        xlWorkSheet.Cells[2, 5].Value = TotalIGST_5;
                        xlWorkSheet.Cells[2, 6].Value = TotalCESS_6;
                        xlWorkSheet.Cells[2, 7].Value = TotalTax_7;

                        // The format follows the extension chosen in the dialog.
                        xlWorkBook.SaveAs(saveFileDialog1.FileName, Comman.ExcelFormatFor(saveFileDialog1.FileName),
                        ccc, ccc, ccc, ccc, Excel.XlSaveAsAccessMode.xlExclusive, ccc, ccc, ccc, ccc, ccc);
                        // The workbook is closed with default arguments after it has been saved,
                        // and Quit then ends the hidden Excel instance.
                        xlWorkBook.Close(Type.Missing, Type.Missing, Type.Missing);
                        xlexcel.Quit();
                        MessageBox.Show("File Created.");
                    }
                    catch (Exception)
                    {
                        // Quitting here stops a hidden Excel instance from staying open after a
                        // failed build or save. Because this catch handles the exception, the
                        // outer message box does not appear for these failures.
                        xlexcel.Quit();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures before Excel starts, such as in the dialog, the adapter fill or
                // creating the Excel application, are shown with the exception type and message.
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }
        #endregion
    }

}
