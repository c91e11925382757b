/*
 * Builds a single-item invoice preview in dataGridView11 from a selected customer and item, a rate
 * and a tax-inclusive billing price. After validating those inputs it lays out 28 label/value rows
 * and fills them from Database lookups: CheckB2B for GSTIN and client type, GetContactAddress for
 * addresses, CheckState to choose IGST or CGST plus SGST, GetPer for tax percentages and
 * GetSellingPrice for item details. Figures are stored as grid text and read back by row index for
 * later steps. Lookup failures fall back to defaults or blanks, a failed tax calculation clears
 * the grid, and other exceptions are appended to file.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Data.SQLite;
using System.Data;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.IO.Compression;


namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Row positions are fixed: 0 invoice ID, 1 date, 2 to 7 customer, GSTIN, client type,
        /// addresses and item name, 8 to 13 item and price lines, 14 to 17 tax percentages, 18 to
        /// 21 tax amounts, 22 total tax, 23 total, 24 description, 25 and 26 hidden values, 27
        /// total discount. Later steps in this method read earlier results back by these indices,
        /// so moving a row means updating every index that refers to it.
        /// </summary>
        private void button18_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid is cleared before validation, so any rejected input leaves it empty
                // instead of showing a stale preview.
                dataGridView11.Rows.Clear();
                if (textBox16.Text.ToString().Trim() != "")
                {
                    // textBox17 is the billing price, which the calculation below treats as a
                    // tax-inclusive total.
                    if (textBox17.Text.ToString().Trim() != "")
                    {
                        // Both a selected value and non-empty text are required for the customer,
                        // and either failure shows the same message.
                        if (comboBox11.SelectedValue != null)
                        {
                            if (comboBox11.Text.ToString() != "")
                            {
                                // The item needs both display text and a selected value. The text
                                // is the key for GetPer and GetSellingPrice, and the value goes
                                // into hidden row 26.
                                if (comboBox12.Text.ToString() != "" & comboBox12.SelectedValue != null)
                                {
                                    // These 28 rows are what every index-based write below relies
                                    // on, so writing to a row beyond this count would throw.
                                    for (var i = 0; i < 28; i++)
                                    {
                                        dataGridView11.Rows.Add();
                                    }
                                    try
                                    {
                                        // The taxable value, total tax, total and total discount
                                        // rows are highlighted in Bisque, and the customer and
                                        // item name rows in AliceBlue.
                                        dataGridView11.Rows[13].DefaultCellStyle.BackColor = Color.Bisque;
                                        dataGridView11.Rows[22].DefaultCellStyle.BackColor = Color.Bisque;
                                        dataGridView11.Rows[23].DefaultCellStyle.BackColor = Color.Bisque;
                                        dataGridView11.Rows[27].DefaultCellStyle.BackColor = Color.Bisque;
                                        dataGridView11.Rows[2].DefaultCellStyle.BackColor = Color.AliceBlue;
                                        dataGridView11.Rows[7].DefaultCellStyle.BackColor = Color.AliceBlue;

                                        // Rows 25 and 26 keep the combo boxes' SelectedValue and
                                        // are hidden. Rows 2 and 7 show the visible text of the
                                        // same selections.
                                        dataGridView11.Rows[25].Cells[0].Value = "Customer Name";
                                        dataGridView11.Rows[25].Cells[1].Value = comboBox11.SelectedValue.ToString();
                                        dataGridView11.Rows[26].Cells[0].Value = "Item Name";
                                        dataGridView11.Rows[26].Cells[1].Value = comboBox12.SelectedValue.ToString();

                                        dataGridView11.Rows[2].Cells[0].Value = "Customer Name";
                                        dataGridView11.Rows[2].Cells[1].Value = comboBox11.Text.ToString();
                                        dataGridView11.Rows[7].Cells[0].Value = "Item Name";
                                        dataGridView11.Rows[7].Cells[1].Value = comboBox12.Text.ToString();
                                        dataGridView11.Rows[25].Visible = false;
                                        dataGridView11.Rows[26].Visible = false;
                                        dataGridView11.Rows[0].Cells[0].Value = "Invoice ID";
                                        // The invoice ID is copied as typed from Invoice_IDtxt and
                                        // is not checked here.
                                        dataGridView11.Rows[0].Cells[1].Value = Invoice_IDtxt.Text.ToString();

                                        DataTable dt = new DataTable();
                                        
                                        // CheckB2B is queried with the customer's SelectedValue. A
                                        // non-blank first column is shown as the GSTIN and marks
                                        // the client B2B, and a blank one marks B2C. If no row
                                        // comes back, rows 3 and 4 stay empty.
                                        dt = Database.CheckB2B(comboBox11.SelectedValue.ToString());
                                        if (dt.Rows.Count > 0)
                                        {
                                            if (dt.Rows[0][0].ToString().Trim() == "" || dt.Rows[0][0].ToString().Trim() == null)
                                            {
                                                dataGridView11.Rows[3].Cells[0].Value = "GSTIN";
                                                dataGridView11.Rows[3].Cells[1].Value = "";
                                                dataGridView11.Rows[4].Cells[0].Value = "Client Type";
                                                dataGridView11.Rows[4].Cells[1].Value = "B2C";
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[3].Cells[0].Value = "GSTIN";
                                                dataGridView11.Rows[3].Cells[1].Value = dt.Rows[0][0].ToString().Trim();
                                                dataGridView11.Rows[4].Cells[0].Value = "Client Type";
                                                dataGridView11.Rows[4].Cells[1].Value = "B2B";
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // Any exception in this block, such as one from the
                                        // CheckB2B lookup, falls back to the B2C defaults with an
                                        // empty GSTIN.
                                        dataGridView11.Rows[3].Cells[0].Value = "GSTIN";
                                        dataGridView11.Rows[3].Cells[1].Value = "";
                                        dataGridView11.Rows[4].Cells[0].Value = "Client Type";
                                        dataGridView11.Rows[4].Cells[1].Value = "B2C";
                                    }
                                    try
                                    {
                                        DataTable dt = new DataTable();
                                        // The first column of the first row is used for both the
                                        // billing and the shipping address. An exception here is
                                        // swallowed, and rows 5 and 6 stay blank.
                                        dt = Database.GetContactAddress(comboBox11.SelectedValue.ToString());
                                        if (dt.Rows.Count > 0)
                                        {
                                            dataGridView11.Rows[5].Cells[0].Value = "Billing Address";
                                            dataGridView11.Rows[5].Cells[1].Value = dt.Rows[0][0].ToString();
                                            dataGridView11.Rows[6].Cells[0].Value = "Shipping Address";
                                            dataGridView11.Rows[6].Cells[1].Value = dt.Rows[0][0].ToString();

                                        }
                                    }
                                    catch
                                    {
                                    }
                                    // Everything from the tax lookup on sits in one try. A missing
                                    // row in person, a non-numeric percentage or price, or any
                                    // other failure clears the whole grid and reports the error
                                    // instead of leaving a half-built preview.
                                    try
                                    {
                                        DataTable dt = new DataTable();
                                        // CheckState returns two values for the customer, and
                                        // comparing them below chooses the tax scheme. If it
                                        // returns no rows, nothing below is filled, so the date,
                                        // price, tax and total rows stay empty and no message is
                                        // shown.
                                        dt = Database.CheckState(comboBox11.SelectedValue.ToString());
                                        if (dt.Rows.Count > 0)
                                        {
                                            DataTable person = new DataTable();
                                            // Both lookups key on the item's display text rather
                                            // than its SelectedValue, plus Company_ID. person
                                            // supplies the IGST, CGST, SGST and CESS percentages,
                                            // and item supplies the HSN/SAC code, type and notes.
                                            person = Database.GetPer(comboBox12.Text.ToString(), Company_ID);
                                            DataTable item = new DataTable();
                                            item = Database.GetSellingPrice(comboBox12.Text.ToString(), Company_ID);

                                            try
                                            {
                                                dataGridView11.Rows[8].Cells[0].Value = "HSN/SAC";
                                                dataGridView11.Rows[8].Cells[1].Value = item.Rows[0]["HSN_SAC_Code"].ToString();
                                                dataGridView11.Rows[9].Cells[0].Value = "Item Type";
                                                dataGridView11.Rows[9].Cells[1].Value = item.Rows[0]["Item_Type"].ToString();
                                                dataGridView11.Rows[10].Cells[0].Value = "QTY";
                                                // Quantity is fixed at 1, and the total discount in
                                                // row 27 is multiplied by it.
                                                dataGridView11.Rows[10].Cells[1].Value = "1";
                                                dataGridView11.Rows[11].Cells[0].Value = "Rate";
                                                dataGridView11.Rows[12].Cells[0].Value = "Discount / Item";
                                                dataGridView11.Rows[13].Cells[0].Value = "Taxable Value";
                                                dataGridView11.Rows[24].Cells[0].Value = "Item Description";
                                                dataGridView11.Rows[24].Cells[1].Value = item.Rows[0]["Item_Notes"].ToString();
                                            }
                                            catch
                                            {
                                                // This is reached when item has no row or lacks one
                                                // of the columns read above. Placeholders are
                                                // written, but rows 11 to 13 are overwritten by the
                                                // price calculation that follows, and rows 8, 9 and
                                                // 24 may stay blank.
                                                dataGridView11.Rows[12].Cells[0].Value = "Discount";
                                                dataGridView11.Rows[11].Cells[0].Value = "Rate";
                                                dataGridView11.Rows[13].Cells[0].Value = "Taxable Value";
                                                dataGridView11.Rows[11].Cells[1].Value = "0";
                                                dataGridView11.Rows[12].Cells[1].Value = "0";
                                                dataGridView11.Rows[13].Cells[1].Value = "0";
                                            }
                                            // Differing values take the IGST path with CGST and
                                            // SGST forced to 0. Equal values take the CGST plus
                                            // SGST path with IGST forced to 0. CESS applies on
                                            // both paths.
                                            if (dt.Rows[0][0].ToString().Trim() != dt.Rows[0][1].ToString().Trim())
                                            {
                                                dataGridView11.Rows[14].Cells[0].Value = "IGST Per(%)";
                                                if (person.Rows[0]["IGST"].ToString().Trim() != "" && person.Rows[0]["IGST"].ToString() != null)
                                                {
                                                    dataGridView11.Rows[14].Cells[1].Value = person.Rows[0]["IGST"].ToString();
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
                                                if (person.Rows[0]["CESS"].ToString().Trim() != "" && person.Rows[0]["CESS"].ToString() != null)
                                                {
                                                    dataGridView11.Rows[17].Cells[1].Value = person.Rows[0]["CESS"].ToString();
                                                }
                                                else
                                                {
                                                    dataGridView11.Rows[17].Cells[1].Value = "0";
                                                }

                                                // Row 23 first holds the entered billing price, but
                                                // further down it is overwritten with the recomputed
                                                // total.
                                                dataGridView11.Rows[23].Cells[1].Value = Convert.ToDouble(textBox17.Text.ToString()).ToString("F");
                                                double taxable = 0.00;
                                                // The taxable value is backed out of the
                                                // tax-inclusive billing price as price / (1 + sum of
                                                // the four percentages / 100). With billing 1180,
                                                // IGST 18 and CESS 0 this gives 1180 / 1.18 =
                                                // 1000.00. The percentages are read back from the
                                                // grid cells just written, so those cells must be
                                                // filled first.
                                                taxable = Convert.ToDouble(textBox17.Text.ToString()) / (1 + (Convert.ToDouble(Convert.ToDouble(dataGridView11.Rows[14].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[15].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[16].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[17].Cells[1].Value.ToString())) / 100.00));
                                                // The value is rounded to two decimals as text, and
                                                // every later amount is computed from this rounded
                                                // value.
                                                dataGridView11.Rows[13].Cells[1].Value = taxable.ToString("F");
                                                dataGridView11.Rows[11].Cells[1].Value = Convert.ToDouble(textBox16.Text.ToString()).ToString("F");
                                                // The discount is the rate minus the taxable value,
                                                // so rate 1100 and taxable 1000.00 give 100. Unlike
                                                // the surrounding cells, it is stored as an
                                                // unformatted double. A rate below the taxable value
                                                // gives a negative discount.
                                                dataGridView11.Rows[12].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[11].Cells[1].Value.ToString()) - Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString().Trim()));
                                                dataGridView11.Rows[18].Cells[0].Value = "IGST Amt";
                                                // Tax amount = taxable × percentage / 100, so
                                                // 1000.00 at 18% gives 180.00.
                                                dataGridView11.Rows[18].Cells[1].Value = ((Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[14].Cells[1].Value) / 100.000).ToString("F"));
                                                dataGridView11.Rows[19].Cells[0].Value = "CGST Amt";
                                                dataGridView11.Rows[19].Cells[1].Value = "0";
                                                dataGridView11.Rows[20].Cells[0].Value = "SGST Amt";
                                                dataGridView11.Rows[20].Cells[1].Value = "0";
                                                dataGridView11.Rows[21].Cells[0].Value = "CESS Amt";
                                                dataGridView11.Rows[21].Cells[1].Value = ((Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[17].Cells[1].Value) / 100.000).ToString("F"));
                                                dataGridView11.Rows[22].Cells[0].Value = "Total TAX";
                                                // On this path the total tax is IGST plus CESS only,
                                                // because CGST and SGST are 0. The example gives
                                                // 180.00.
                                                dataGridView11.Rows[22].Cells[1].Value = ((Convert.ToDouble(dataGridView11.Rows[18].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F"));
                                                dataGridView11.Rows[23].Cells[0].Value = "Total";
                                                // The total is rebuilt from the rounded taxable
                                                // value and the rounded tax amounts, so it can
                                                // differ from the entered billing price by a cent.
                                                // For example, billing 1001 at 18% gives taxable
                                                // 848.31 and IGST 152.70, so the total shows
                                                // 1001.01.
                                                dataGridView11.Rows[23].Cells[1].Value = ((Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[18].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F"));
                                                dataGridView11.Rows[1].Cells[0].Value = "Date";
                                                // The date is written inside each branch, so it only
                                                // appears when the tax calculation runs.
                                                dataGridView11.Rows[1].Cells[1].Value = dateTimePicker8.Value.ToShortDateString();
                                                dataGridView11.Rows[27].Cells[0].Value = "Total Discount";
                                                // This is quantity times the per-item discount,
                                                // formatted with "N2" for group separators and two
                                                // decimals. For example, 1 × 100 gives 100.00 and 1
                                                // × 1234.5 gives 1,234.50.
                                                dataGridView11.Rows[27].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value) * Convert.ToDouble(dataGridView11.Rows[12].Cells[1].Value)).ToString("N" + 2);
                                            }
                                            else
                                            {
                                                // When the CheckState values are equal, IGST is zero
                                                // and the CGST and SGST percentages come from
                                                // person.
                                                dataGridView11.Rows[14].Cells[0].Value = "IGST Per(%)";
                                                dataGridView11.Rows[14].Cells[1].Value = "0";
                                                dataGridView11.Rows[15].Cells[0].Value = "CGST Per(%)";
                                                if (person.Rows[0]["CGST"].ToString().Trim() != "" && person.Rows[0]["CGST"].ToString() != null)
                                                {
                                                    dataGridView11.Rows[15].Cells[1].Value = person.Rows[0]["CGST"].ToString();
                                                }
                                                else
                                                {
                                                    dataGridView11.Rows[15].Cells[1].Value = "0";
                                                }
                                                dataGridView11.Rows[16].Cells[0].Value = "SGST Per(%)";
                                                if (person.Rows[0]["SGST"].ToString().Trim() != "" && person.Rows[0]["SGST"].ToString() != null)
                                                    {
                                                    dataGridView11.Rows[16].Cells[1].Value = person.Rows[0]["SGST"].ToString();
                                                }
                                                else
                                                {
                                                    dataGridView11.Rows[16].Cells[1].Value = "0";
                                                }
                                                dataGridView11.Rows[17].Cells[0].Value = "CESS Per(%)";
                                                if (person.Rows[0]["CESS"].ToString().Trim() != "" && person.Rows[0]["CESS"].ToString() != null)
                                                {
                                                    dataGridView11.Rows[17].Cells[1].Value = person.Rows[0]["CESS"].ToString();
                                                }
                                                else
                                                {
                                                    dataGridView11.Rows[17].Cells[1].Value = "0";
                                                }
                                                dataGridView11.Rows[23].Cells[1].Value = Convert.ToDouble(textBox17.Text.ToString()).ToString("F");
                                                double taxable = 0.00;
                                                // This is the same back-calculation as in the other
                                                // branch, but here CGST, SGST and CESS make up the
                                                // sum. With billing 1180, CGST 9 and SGST 9 it gives
                                                // 1180 / 1.18 = 1000.00.
                                                taxable = Convert.ToDouble(textBox17.Text.ToString()) / (1 + (Convert.ToDouble(Convert.ToDouble(dataGridView11.Rows[14].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[15].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[16].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[17].Cells[1].Value.ToString())) / 100.00));
                                                dataGridView11.Rows[13].Cells[1].Value = taxable.ToString("F");
                                                dataGridView11.Rows[11].Cells[1].Value = Convert.ToDouble(textBox16.Text.ToString()).ToString("F");
                                                dataGridView11.Rows[12].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[11].Cells[1].Value.ToString()) - Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString().Trim()));
                                                dataGridView11.Rows[18].Cells[0].Value = "IGST Amt";
                                                dataGridView11.Rows[18].Cells[1].Value = "0";
                                                dataGridView11.Rows[19].Cells[0].Value = "CGST Amt";
                                                // With taxable 1000.00 and 9%, CGST and SGST are
                                                // each 90.00.
                                                dataGridView11.Rows[19].Cells[1].Value = ((Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[15].Cells[1].Value) / 100.000).ToString("F"));
                                                dataGridView11.Rows[20].Cells[0].Value = "SGST Amt";
                                                dataGridView11.Rows[20].Cells[1].Value = ((Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[16].Cells[1].Value) / 100.000).ToString("F"));
                                                dataGridView11.Rows[21].Cells[0].Value = "CESS Amt";
                                                dataGridView11.Rows[21].Cells[1].Value = ((Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[17].Cells[1].Value) / 100.000).ToString("F"));
                                                dataGridView11.Rows[22].Cells[0].Value = "Total TAX";
                                                // Total tax sums CGST, SGST and CESS and skips the
                                                // IGST row, which is 0 on this path. The example
                                                // gives 180.00.
                                                dataGridView11.Rows[22].Cells[1].Value = ((Convert.ToDouble(dataGridView11.Rows[19].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[20].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F"));
                                                dataGridView11.Rows[23].Cells[0].Value = "Total";
                                                // As in the other branch, the total is rebuilt from
                                                // the rounded parts, so it can differ from the
                                                // billing price by a cent.
                                                dataGridView11.Rows[23].Cells[1].Value = ((Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[19].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[20].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F"));
                                                dataGridView11.Rows[1].Cells[0].Value = "Date";
                                                dataGridView11.Rows[1].Cells[1].Value = dateTimePicker8.Value.ToShortDateString();
                                                dataGridView11.Rows[27].Cells[0].Value = "Total Discount";
                                                // This is the same total discount as in the other
                                                // branch: fixed quantity 1 times the per-item
                                                // discount.
                                                dataGridView11.Rows[27].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value) * Convert.ToDouble(dataGridView11.Rows[12].Cells[1].Value)).ToString("N" + 2);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Clearing removes every row, including the header rows
                                        // filled earlier, so the user sees only the error message.
                                        dataGridView11.Rows.Clear();
                                        MessageBox.Show("Unable to calculate tax: " + ex.Message);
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
                        MessageBox.Show("Please enter billing price.");
                    }
                }
                else
                    {
                        // The rate check comes first, so a form with both prices blank reports
                        // only the missing rate.
                        MessageBox.Show("Please enter rate price.");
                    }
                

            }
            catch (Exception ex)
            {
                File.AppendAllText(file, System.Environment.NewLine + System.Environment.NewLine + DateTime.Now + "     " + ex.GetType() + System.Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));

            }

        }
    }
}
