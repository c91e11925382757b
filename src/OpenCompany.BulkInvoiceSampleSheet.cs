/*
 * Lets the user pick a spreadsheet for the bulk invoice import and writes a header-only sample
 * sheet for that import. The link handler keeps the picked dialog and its result on the form in
 * BrowseFile and BrowseFileResult, which ReadExcel1 checks before it opens the file.
 * export_to_excel starts a hidden Excel instance, fills row 1 and saves the workbook under the
 * chosen name.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Chooses the bulk invoice sheet that button20_Click reads. button22_Click sets BrowseFile to
        /// null, so a new dialog is made then.
        /// </summary>
        private void linkLabel9_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (BrowseFile == null)
                {
                    BrowseFile = new OpenFileDialog();
                }
                BrowseFile.Filter = "Excel Files|*.xls;*.xlsx";
                // The result is stored even when cancelled. ReadExcel1 then reads nothing,
                // although BrowseFile.FileName may still hold an earlier pick.
                BrowseFileResult = BrowseFile.ShowDialog();
                if (BrowseFileResult == DialogResult.OK)
                {
                    textBox19.Text = BrowseFile.FileName;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Writes the sample sheet of a bulk invoice operation with the columns ReadExcel1 reads: 1 serial
        /// number, 2 business name, 3 user ID, 4 QTY (Rate for "Reverse With Fix 1"), 5 billing price.
        /// </summary>
        public void export_to_excel(string type)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";
            sfd.DefaultExt = "xls";
            // A cancelled dialog or an empty name skips everything, so no Excel instance is
            // started.
            if (sfd.ShowDialog() == DialogResult.OK && sfd.FileName != "")
            {
                Excel.Application excel = new Excel.Application();
                try
                {
                    object missing = System.Reflection.Missing.Value;
                    Excel.Workbook workbook = excel.Workbooks.Add(missing);
                    Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Worksheets[1];
                    excel.Visible = false;
                    string[] header = { "Sr No", "Business Name", "User ID", type == "Reverse With Fix 1" ? "Rate" : "QTY", "Billing Price" };
                    for (int i = 0; i < header.Length; i++)
                    {
                        // Excel cells are 1-based, so header[0] lands in row 1, column 1.
                        worksheet.Cells[1, i + 1].Value = header[i];
                    }
                    worksheet.Rows["1:1", Type.Missing].Font.FontStyle = "Bold";
                    worksheet.Cells.Columns.AutoFit();
                    // The save format comes from Comman.ExcelFormatFor given the chosen name, not
                    // from DefaultExt.
                    workbook.SaveAs(sfd.FileName, Comman.ExcelFormatFor(sfd.FileName), missing, missing, missing, missing, Excel.XlSaveAsAccessMode.xlExclusive, missing, missing, missing, missing, missing);
                    workbook.Close();
                    MessageBox.Show("File Download of your location.");
                }
                finally
                {
                    // Quit runs even if SaveAs throws. With no catch block, that exception still
                    // reaches the caller.
                    excel.Quit();
                }
            }
        }
    }
}
