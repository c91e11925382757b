/*
 * Recomputes a sale line when the user edits grid column 4, 5 or 6. Cell 8 is rebuilt from cells
 * 4, 5 and 6, and then the per-line helpers and the invoice total run in order. Any exception is
 * appended to the log file instead of being shown.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class EditInvoiceSale : Form
    {
        /// <summary>
        /// Re-totals a filled line when its QTY, rate or discount is typed, through CalcCGST(e) to CalcTotal(e);
        /// the right-click adjustments set these cells themselves and are left alone.
        /// </summary>
        private void dataGridView3_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Values set from code, which happen outside edit mode, are skipped, as are rows
                // whose cell 17 is still empty.
                if (e.RowIndex >= 0 && e.ColumnIndex >= 4 && e.ColumnIndex <= 6 && dataGridView3.IsCurrentCellInEditMode && dataGridView3.Rows[e.RowIndex].Cells[17].Value != null)
                {
                    DataGridViewRow row = dataGridView3.Rows[e.RowIndex];
                    // Cell 8 is cell 4 times cell 5, minus cell 4 times cell 6. Example: 2 * 600 -
                    // 2 * 100 = 1000.
                    row.Cells[8].Value = Convert.ToDouble(row.Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(row.Cells[4].FormattedValue.ToString()) - Convert.ToDouble(row.Cells[4].FormattedValue.ToString()) * Convert.ToDouble(row.Cells[6].FormattedValue.ToString());
                    CalcCGST(e);
                    CalcSGST(e);
                    CalcIGST(e);
                    CalcCESS(e);
                    CalcTotal(e);
                    Calcinvoice();
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
