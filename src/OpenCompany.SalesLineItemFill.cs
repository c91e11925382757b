/*
 * Refreshes a sales line when its item is picked or, on a line already totalled, when its QTY,
 * rate or discount is typed. The handler compares the two columns CheckState returns for the
 * selected customer to choose between CGST/SGST and IGST. FillLine then writes the line's cells,
 * and Calcinvoice refreshes the invoice totals. FillLine is static and the Quotation form calls it
 * too, so both grids must keep the same layout: 0 item, 4 QTY, 5 rate, 6 discount per unit, 7
 * discount amount, 8 taxable value, 9 to 16 pairs of tax rate and amount, 17 line total.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// The sales counterpart of dataGridView4_CellValueChanged: picking an item fills the line from
        /// GetPer and GetSellingPrice (CGST/SGST when the customer's state is the company's, else IGST);
        /// a filled line is re-totalled when its QTY, rate or discount is typed (not when an adjustment sets them).
        /// </summary>
        private void dataGridView3_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Cell 17 is the line total that FillLine writes. A null there marks a line that
                // was never filled from an item, and typing into columns 4 to 6 of such a line is
                // ignored.
                if (e.RowIndex >= 0 && (e.ColumnIndex == Combo1.Index || e.ColumnIndex >= 4 && e.ColumnIndex <= 6 && dataGridView3.IsCurrentCellInEditMode && dataGridView3.Rows[e.RowIndex].Cells[17].Value != null))
                {
                    DataGridViewRow row = dataGridView3.Rows[e.RowIndex];
                    // A line with no item shown has nothing to look up, so nothing is filled or
                    // totalled.
                    if (row.Cells[0].FormattedValue.ToString() == "") return;
                    bool pick = e.ColumnIndex == Combo1.Index, flage = false;
                    if (pick)
                    {
                        DataTable st = Database.CheckState(comboBox1.SelectedValue + "");
                        // An empty CheckState result counts as another state, so the line gets
                        // IGST.
                        flage = st.Rows.Count > 0 && st.Rows[0][0].ToString().Trim() == st.Rows[0][1].ToString().Trim();
                    }
                    FillLine(row, pick, flage, Company_ID);
                    Calcinvoice();
                }
            }
            catch (Exception ex) { log(ex); }
        }

        /// <summary>Fills a sales-layout line: from the item on a pick (CGST/SGST when flage, else IGST), then its amounts.</summary>
        internal static void FillLine(DataGridViewRow row, bool pick, bool flage, long Company_ID)
        {
            string z = row.Cells[0].FormattedValue.ToString();
            if (pick)
            {
                DataTable dt = Database.GetPer(z, Company_ID), sp = Database.GetSellingPrice(z, Company_ID);
                row.Cells[4].Value = "1";
                row.Cells[9].Value = flage ? v(dt, "CGST") : "0";
                row.Cells[11].Value = flage ? v(dt, "SGST") : "0";
                row.Cells[13].Value = flage ? "0" : v(dt, "IGST");
                row.Cells[15].Value = v(dt, "CESS");
                // The loop below writes an amount only for a non-zero rate. Clearing the amounts
                // here keeps a tax the new item lacks from holding the old item's amount.
                row.Cells[10].Value = row.Cells[12].Value = row.Cells[14].Value = row.Cells[16].Value = "0";
                row.Cells[5].Value = v(sp, "Selling_Price");
                row.Cells[6].Value = v(sp, "Discount");
                if (sp.Rows.Count > 0)
                {
                    row.Cells[2].Value = sp.Rows[0]["Item_Type"].ToString();
                    row.Cells[3].Value = sp.Rows[0]["HSN_SAC_Code"].ToString();
                    row.Cells[18].Value = sp.Rows[0]["Item_Notes"].ToString();
                }
            }
            // Blank or non-numeric QTY or discount text throws here, and the caller logs it with
            // the cells above already written.
            double qty = Convert.ToDouble(row.Cells[4].FormattedValue.ToString().Trim()), disc = Convert.ToDouble(row.Cells[6].FormattedValue.ToString().Trim());
            // The discount is per unit: QTY 3, rate 100 and discount 5 give 15 here, and a taxable
            // value of 300 − 15 = 285 below.
            row.Cells[7].Value = qty * disc;
            row.Cells[8].Value = Convert.ToDouble(row.Cells[5].FormattedValue.ToString().Trim()) * qty - qty * disc;
            foreach (int c in new int[] { 9, 11, 13, 15 })
            {
                string rate = row.Cells[c].FormattedValue.ToString().Trim();
                // With CGST and SGST at 9, each amount is 285 × 9 / 100 = 25.65, and the total
                // below is 336.30.
                if (rate != "0" && rate != "") { row.Cells[c + 1].Value = Convert.ToDouble(row.Cells[8].Value) * Convert.ToDouble(rate) / 100; }
            }
            row.Cells[17].Value = Convert.ToDouble(row.Cells[8].Value) + Convert.ToDouble(row.Cells[10].Value) + Convert.ToDouble(row.Cells[12].Value) + Convert.ToDouble(row.Cells[14].Value) + Convert.ToDouble(row.Cells[16].Value);
        }

        /// <summary>
        /// Reads column c of the first row, giving "0" for an empty table or an empty value.
        /// </summary>
        static string v(DataTable dt, string c)
        {
            return dt.Rows.Count > 0 && dt.Rows[0][c].ToString() != "" ? dt.Rows[0][c].ToString() : "0";
        }
    }
}
