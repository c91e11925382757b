/*
 * Builds a fixed 28-row, two-column summary of one invoice line in dataGridView11, working back
 * from the tax-inclusive total typed in textBox13 to a taxable value, a per-unit rate and per-tax
 * amounts. The click handler checks quantity, customer and item, lays out labelled rows, then
 * fills them from Database lookups in stages: client type and GSTIN, address, then item details
 * and tax percentages. The grid itself is the shared state: later steps read back the strings
 * earlier steps wrote into rows 10, 12 and 13–17, so the order of the steps matters. Each stage
 * has its own catch, so a failing lookup leaves its rows blank or defaulted while the remaining
 * stages still run.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Row map used throughout: 0 invoice ID, 1 date, 2 customer, 3 GSTIN, 4 client type, 5–6
        /// addresses, 7 item, 8 HSN/SAC, 9 item type, 10 QTY, 11 rate, 12 discount per item, 13
        /// taxable value, 14–17 tax percentages, 18–21 tax amounts, 22 total tax, 23 total, 24 item
        /// description, 25–26 hidden keys, 27 total discount. Column 0 holds the label and column 1
        /// the value.
        /// </summary>
        private void button16_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing first means a second click rebuilds the summary from scratch instead of
                // appending another 28 rows below the previous ones.
                dataGridView11.Rows.Clear();
                if (textBox12.Text.ToString().Trim() != "" && textBox12.Text.ToString().Trim() != "0")
                {
                    // The customer must have both a bound SelectedValue, used as the key for every
                    // customer lookup below, and visible text, shown as the name; each failing
                    // check shows the same prompt.
                    if (comboBox8.SelectedValue != null)
                    {
                        if (comboBox8.Text.ToString() != "")
                        {
                            // The item needs both text and SelectedValue: the text is the name
                            // passed to GetPer and GetSellingPrice, while the SelectedValue is
                            // only stored in a hidden row.
                            if (comboBox7.Text.ToString() != "" && comboBox7.SelectedValue != null)
                            {
                                // All rows are created up front because every later step writes by
                                // fixed index; the indexes used run from 0 to 27, so this count
                                // must grow if a row is added.
                                for (int i = 0; i < 28; i++)
                                {
                                    dataGridView11.Rows.Add();
                                }
                                try
                                {
                                    // Highlights the taxable value, total tax, total discount and
                                    // total rows, plus the customer and item name rows.
                                    dataGridView11.Rows[13].DefaultCellStyle.BackColor = Color.Bisque;
                                    dataGridView11.Rows[22].DefaultCellStyle.BackColor = Color.Bisque;
                                    dataGridView11.Rows[27].DefaultCellStyle.BackColor = Color.Bisque;
                                    dataGridView11.Rows[23].DefaultCellStyle.BackColor = Color.Bisque;
                                    dataGridView11.Rows[2].DefaultCellStyle.BackColor = Color.AliceBlue;
                                    dataGridView11.Rows[7].DefaultCellStyle.BackColor = Color.AliceBlue;
                                    // Rows 25 and 26 keep the combo SelectedValue keys next to the
                                    // displayed names in rows 2 and 7; they are hidden below so
                                    // only the readable names show, but they stay in the grid.
                                    dataGridView11.Rows[25].Cells[0].Value = "Customer Name";
                                    dataGridView11.Rows[25].Cells[1].Value = comboBox8.SelectedValue.ToString();
                                    dataGridView11.Rows[26].Cells[0].Value = "Item Name";
                                    dataGridView11.Rows[26].Cells[1].Value = comboBox7.SelectedValue.ToString();
                                    dataGridView11.Rows[2].Cells[0].Value = "Customer Name";
                                    dataGridView11.Rows[2].Cells[1].Value = comboBox8.Text.ToString();
                                    dataGridView11.Rows[7].Cells[0].Value = "Item Name";
                                    dataGridView11.Rows[7].Cells[1].Value = comboBox7.Text.ToString();
                                    dataGridView11.Rows[25].Visible = false;
                                    dataGridView11.Rows[26].Visible = false;
                                    dataGridView11.Rows[0].Cells[0].Value = "Invoice ID";
                                    dataGridView11.Rows[0].Cells[1].Value = Invoice_IDtxt.Text.ToString();
                                    DataTable dataTable = new DataTable();
                                    // The first cell of the first returned row is treated as the
                                    // GSTIN: blank gives B2C, anything else is shown trimmed as
                                    // B2B. If the lookup returns no rows, rows 3 and 4 stay empty
                                    // rather than defaulting.
                                    dataTable = Database.CheckB2B(comboBox8.SelectedValue.ToString());
                                    if (dataTable.Rows.Count > 0)
                                    {
                                        if (dataTable.Rows[0][0].ToString().Trim() == "" || dataTable.Rows[0][0].ToString().Trim() == null)
                                        {
                                            dataGridView11.Rows[3].Cells[0].Value = "GSTIN";
                                            dataGridView11.Rows[3].Cells[1].Value = "";
                                            dataGridView11.Rows[4].Cells[0].Value = "Client Type";
                                            dataGridView11.Rows[4].Cells[1].Value = "B2C";
                                        }
                                        else
                                        {
                                            dataGridView11.Rows[3].Cells[0].Value = "GSTIN";
                                            dataGridView11.Rows[3].Cells[1].Value = dataTable.Rows[0][0].ToString().Trim();
                                            dataGridView11.Rows[4].Cells[0].Value = "Client Type";
                                            dataGridView11.Rows[4].Cells[1].Value = "B2B";
                                        }
                                    }
                                }
                                catch
                                {
                                    // Any exception in this block, including one from CheckB2B,
                                    // falls back to an empty GSTIN and client type B2C.
                                    dataGridView11.Rows[3].Cells[0].Value = "GSTIN";
                                    dataGridView11.Rows[3].Cells[1].Value = "";
                                    dataGridView11.Rows[4].Cells[0].Value = "Client Type";
                                    dataGridView11.Rows[4].Cells[1].Value = "B2C";
                                }
                                try
                                {
                                    DataTable dataTable = new DataTable();
                                    // The same first column of the address result fills both
                                    // billing and shipping address; a failure or an empty result
                                    // leaves rows 5 and 6 blank.
                                    dataTable = Database.GetContactAddress(comboBox8.SelectedValue.ToString());
                                    if (dataTable.Rows.Count > 0)
                                    {
                                        dataGridView11.Rows[5].Cells[0].Value = "Billing Address";
                                        dataGridView11.Rows[5].Cells[1].Value = dataTable.Rows[0][0].ToString();
                                        dataGridView11.Rows[6].Cells[0].Value = "Shipping Address";
                                        dataGridView11.Rows[6].Cells[1].Value = dataTable.Rows[0][0].ToString();
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    DataTable dataTable = new DataTable();
                                    // The item and tax rows are filled only when CheckState
                                    // returns at least one row; otherwise, or if anything here
                                    // throws into the empty catch, the rows not yet reached and
                                    // the date row stay blank.
                                    dataTable = Database.CheckState(comboBox8.SelectedValue.ToString());
                                    if (dataTable.Rows.Count > 0)
                                    {
                                        DataTable per_Details = new DataTable();
                                        // Both item lookups go by the item's display text and
                                        // Company_ID. per_Details supplies the IGST, CGST, SGST
                                        // and CESS percentages; sellingPrice supplies HSN/SAC,
                                        // item type, discount and notes.
                                        per_Details = Database.GetPer(comboBox7.Text.ToString(), Company_ID);
                                        DataTable sellingPrice = new DataTable();
                                        sellingPrice = Database.GetSellingPrice(comboBox7.Text.ToString(), Company_ID);
                                        // Rate (row 11) and taxable value (row 13) get only their
                                        // labels here; their values are computed after the tax
                                        // branch is chosen.
                                        try
                                        {
                                            dataGridView11.Rows[8].Cells[0].Value = "HSN/SAC";
                                            dataGridView11.Rows[8].Cells[1].Value = sellingPrice.Rows[0]["HSN_SAC_Code"].ToString();
                                            dataGridView11.Rows[9].Cells[0].Value = "Item Type";
                                            dataGridView11.Rows[9].Cells[1].Value = sellingPrice.Rows[0]["Item_Type"].ToString();
                                            dataGridView11.Rows[10].Cells[0].Value = "QTY";
                                            dataGridView11.Rows[10].Cells[1].Value = textBox12.Text.ToString();
                                            dataGridView11.Rows[11].Cells[0].Value = "Rate";
                                            dataGridView11.Rows[12].Cells[0].Value = "Discount / Item";
                                            if (sellingPrice.Rows[0]["Discount"].ToString() != "" && sellingPrice.Rows[0]["Discount"].ToString() != null)
                                            {
                                                // The parsed value is discarded; the call makes a
                                                // non-numeric discount throw and drop into the catch
                                                // below, which zeroes rate, discount and taxable
                                                // value instead of storing text that the later
                                                // arithmetic cannot parse.
                                                Convert.ToDouble(sellingPrice.Rows[0]["Discount"].ToString());
                                                dataGridView11.Rows[12].Cells[1].Value = sellingPrice.Rows[0]["Discount"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[12].Cells[1].Value = "0";
                                            }
                                            dataGridView11.Rows[13].Cells[0].Value = "Taxable Value";
                                            dataGridView11.Rows[24].Cells[0].Value = "Item Description";
                                            dataGridView11.Rows[24].Cells[1].Value = sellingPrice.Rows[0]["Item_Notes"].ToString();
                                        }
                                        catch
                                        {
                                            // Reached when sellingPrice has no row or lacks a
                                            // column. The discount label is plain "Discount" here,
                                            // and rows the try had not reached stay unset. The
                                            // zero rate and taxable value are overwritten by the
                                            // tax calculation that follows.
                                            dataGridView11.Rows[10].Cells[0].Value = "QTY";
                                            dataGridView11.Rows[10].Cells[1].Value = textBox12.Text.ToString();
                                            dataGridView11.Rows[12].Cells[0].Value = "Discount";
                                            dataGridView11.Rows[11].Cells[0].Value = "Rate";
                                            dataGridView11.Rows[13].Cells[0].Value = "Taxable Value";
                                            dataGridView11.Rows[11].Cells[1].Value = "0";
                                            dataGridView11.Rows[12].Cells[1].Value = "0";
                                            dataGridView11.Rows[13].Cells[1].Value = "0";
                                        }
                                        // Compares the first two columns of the CheckState result
                                        // after trimming: when they differ only IGST and CESS
                                        // apply, and when they match CGST, SGST and CESS apply.
                                        // Either branch sets the unused percentages and amounts to
                                        // "0", so the shared formulas below can sum all four
                                        // rates.
                                        if (dataTable.Rows[0][0].ToString().Trim() != dataTable.Rows[0][1].ToString().Trim())
                                        {
                                            dataGridView11.Rows[14].Cells[0].Value = "IGST Per(%)";
                                            if (per_Details.Rows[0]["IGST"].ToString().Trim() != "" && per_Details.Rows[0]["IGST"].ToString() != null)
                                            {
                                                dataGridView11.Rows[14].Cells[1].Value = per_Details.Rows[0]["IGST"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[14].Cells[1].Value = "0";
                                            }
                                            dataGridView11.Rows[15].Cells[0].Value = "CGST Per(%)";
                                            dataGridView11.Rows[15].Cells[1].Value = "0";
                                            dataGridView11.Rows[16].Cells[0].Value = "SGST Per(%)";
                                            dataGridView11.Rows[16].Cells[1].Value = "0";
                                            dataGridView11.Rows[17].Cells[0].Value = "CESS Per(%)";
                                            if (per_Details.Rows[0]["CESS"].ToString().Trim() != "" && per_Details.Rows[0]["CESS"].ToString() != null)
                                            {
                                                dataGridView11.Rows[17].Cells[1].Value = per_Details.Rows[0]["CESS"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[17].Cells[1].Value = "0";
                                            }
                                            // Row 23 first shows the entered total. It is
                                            // overwritten with the recomputed total below, so it
                                            // only keeps this value if a later step throws.
                                            dataGridView11.Rows[23].Cells[1].Value = Convert.ToDouble(textBox13.Text.ToString()).ToString("F");
                                            double num = 0.0;
                                            double num2 = 0.0;
                                            // Backs out the pre-tax amount from the tax-inclusive
                                            // total by dividing by one plus the summed rates.
                                            // Example: a total of 1180 with IGST 18 and CESS 0
                                            // gives 1180 / 1.18 = 1000.
                                            num = Convert.ToDouble(textBox13.Text.ToString()) / (1.0 + (Convert.ToDouble(dataGridView11.Rows[14].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[15].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[16].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[17].Cells[1].Value.ToString())) / 100.0);
                                            // The rate is the per-unit price before discount, such
                                            // that QTY × rate − QTY × discount equals the taxable
                                            // value. Example: taxable 1000, QTY 4 and discount 5
                                            // give (5 × 4 + 1000) / 4 = 255.
                                            num2 = (Convert.ToDouble(dataGridView11.Rows[12].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value.ToString()) + num) / Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value.ToString());
                                            dataGridView11.Rows[11].Cells[1].Value = num2.ToString("F");
                                            dataGridView11.Rows[13].Cells[1].Value = num.ToString("F");
                                            dataGridView11.Rows[18].Cells[0].Value = "IGST Amt";
                                            // Tax amounts are computed from the taxable value as
                                            // already formatted with "F" and read back from row
                                            // 13, not from num, so they use the rounded figure.
                                            // Example: 1000 × 18 / 100 = 180.00.
                                            dataGridView11.Rows[18].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[14].Cells[1].Value) / 100.0).ToString("F");
                                            dataGridView11.Rows[19].Cells[0].Value = "CGST Amt";
                                            dataGridView11.Rows[19].Cells[1].Value = "0";
                                            dataGridView11.Rows[20].Cells[0].Value = "SGST Amt";
                                            dataGridView11.Rows[20].Cells[1].Value = "0";
                                            dataGridView11.Rows[21].Cells[0].Value = "CESS Amt";
                                            dataGridView11.Rows[21].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[17].Cells[1].Value) / 100.0).ToString("F");
                                            dataGridView11.Rows[22].Cells[0].Value = "Total TAX";
                                            // In this branch only IGST and CESS contribute; the
                                            // CGST and SGST amount cells hold "0" and are left out
                                            // of the sum.
                                            dataGridView11.Rows[22].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[18].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F");
                                            dataGridView11.Rows[23].Cells[0].Value = "Total";
                                            // The total is rebuilt from the rounded taxable value
                                            // and rounded tax amounts, so it can differ by a cent
                                            // from the amount in textBox13. Example: 1000.00 +
                                            // 180.00 + 0.00 = 1180.00.
                                            dataGridView11.Rows[23].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[18].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F");
                                            dataGridView11.Rows[1].Cells[0].Value = "Date";
                                            // The date is written only inside the tax branches, so
                                            // it stays blank whenever CheckState returns nothing
                                            // or an earlier step in this block throws.
                                            dataGridView11.Rows[1].Cells[1].Value = dateTimePicker6.Value.ToShortDateString();
                                            dataGridView11.Rows[27].Cells[0].Value = "Total Discount";
                                            // Total discount is QTY times the per-item discount,
                                            // formatted with "N2", which adds group separators
                                            // unlike the "F" used elsewhere. With QTY 4 and
                                            // discount 5 it shows 20.00.
                                            dataGridView11.Rows[27].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value) * Convert.ToDouble(dataGridView11.Rows[12].Cells[1].Value)).ToString("N" + 2);
                                        }
                                        else
                                        {
                                            dataGridView11.Rows[14].Cells[0].Value = "IGST Per(%)";
                                            dataGridView11.Rows[14].Cells[1].Value = "0";
                                            dataGridView11.Rows[15].Cells[0].Value = "CGST Per(%)";
                                            if (per_Details.Rows[0]["CGST"].ToString().Trim() != "" && per_Details.Rows[0]["CGST"].ToString() != null)
                                            {
                                                dataGridView11.Rows[15].Cells[1].Value = per_Details.Rows[0]["CGST"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[15].Cells[1].Value = "0";
                                            }
                                            dataGridView11.Rows[16].Cells[0].Value = "SGST Per(%)";
                                            if (per_Details.Rows[0]["SGST"].ToString().Trim() != "" && per_Details.Rows[0]["SGST"].ToString() != null)
                                            {
                                                dataGridView11.Rows[16].Cells[1].Value = per_Details.Rows[0]["SGST"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[16].Cells[1].Value = "0";
                                            }
                                            dataGridView11.Rows[17].Cells[0].Value = "CESS Per(%)";
                                            if (per_Details.Rows[0]["CESS"].ToString().Trim() != "" && per_Details.Rows[0]["CESS"].ToString() != null)
                                            {
                                                dataGridView11.Rows[17].Cells[1].Value = per_Details.Rows[0]["CESS"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[17].Cells[1].Value = "0";
                                            }
                                            dataGridView11.Rows[23].Cells[1].Value = Convert.ToDouble(textBox13.Text.ToString()).ToString("F");
                                            double num3 = 0.0;
                                            double num4 = 0.0;
                                            // Same back-calculation as the IGST branch, now with
                                            // CGST, SGST and CESS in the divisor. Example: a total
                                            // of 1180 with CGST 9, SGST 9 and CESS 0 gives 1180 /
                                            // 1.18 = 1000.
                                            num3 = Convert.ToDouble(textBox13.Text.ToString()) / (1.0 + (Convert.ToDouble(dataGridView11.Rows[14].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[15].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[16].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[17].Cells[1].Value.ToString())) / 100.0);
                                            // The rate per unit before discount works as in the
                                            // other branch: (discount × QTY + taxable) / QTY.
                                            num4 = (Convert.ToDouble(dataGridView11.Rows[12].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value.ToString()) + num3) / Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value.ToString());
                                            dataGridView11.Rows[11].Cells[1].Value = num4.ToString("F");
                                            dataGridView11.Rows[13].Cells[1].Value = num3.ToString("F");
                                            dataGridView11.Rows[18].Cells[0].Value = "IGST Amt";
                                            dataGridView11.Rows[18].Cells[1].Value = "0";
                                            dataGridView11.Rows[19].Cells[0].Value = "CGST Amt";
                                            // CGST and SGST each apply their own percentage to the
                                            // rounded taxable value; with 1000 and 9 percent each,
                                            // both come to 90.00.
                                            dataGridView11.Rows[19].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[15].Cells[1].Value) / 100.0).ToString("F");
                                            dataGridView11.Rows[20].Cells[0].Value = "SGST Amt";
                                            dataGridView11.Rows[20].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[16].Cells[1].Value) / 100.0).ToString("F");
                                            dataGridView11.Rows[21].Cells[0].Value = "CESS Amt";
                                            dataGridView11.Rows[21].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[17].Cells[1].Value) / 100.0).ToString("F");
                                            dataGridView11.Rows[22].Cells[0].Value = "Total TAX";
                                            // Total tax here sums the CGST, SGST and CESS amounts;
                                            // IGST is zero in this branch and is left out.
                                            // Example: 90 + 90 + 0 = 180.00.
                                            dataGridView11.Rows[22].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[19].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[20].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F");
                                            dataGridView11.Rows[23].Cells[0].Value = "Total";
                                            dataGridView11.Rows[23].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[19].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[20].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F");
                                            dataGridView11.Rows[1].Cells[0].Value = "Date";
                                            dataGridView11.Rows[1].Cells[1].Value = dateTimePicker6.Value.ToShortDateString();
                                            dataGridView11.Rows[27].Cells[0].Value = "Total Discount";
                                            dataGridView11.Rows[27].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value) * Convert.ToDouble(dataGridView11.Rows[12].Cells[1].Value)).ToString("N" + 2);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                MessageBox.Show("Please select item.");
                            }
                        }
                        else
                        {
                            MessageBox.Show("Please Select Customer.");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please Select Customer.");
                    }
                }
                else
                {
                    MessageBox.Show("Please enter QTY more than 0.");
                }
            }
            catch (Exception ex)
            {
                // Errors outside the inner catches, such as from clearing or adding rows or
                // showing a message, are appended to the log path held in file. Each entry has a
                // blank-line separator, a timestamp, the exception type and message, and only the
                // part of the stack trace after its last space.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
