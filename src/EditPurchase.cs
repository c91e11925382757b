/*
 * Applies one line-level edit, entered in a small input panel, to a row of a purchase grid. The
 * caption of button23 picks the mode, textBox20 supplies the number, and hittestinfo1 supplies the
 * row and, for some modes, the clicked column. Each mode rewrites some of the quantity, rate,
 * discount, taxable or total cells. RecalculateRowTaxes then derives the tax amounts and line
 * total from the taxable amount, and Calcinvoice1 is called. By their arithmetic, cells are
 * quantity (4), rate (5), per-unit discount (6), line discount (7), taxable (8), tax rates
 * (9/11/13/15) with amounts (10/12/14/16) and line total (17).
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class EditPurchase : Form
    {
        /// <summary>
        /// Each block runs only when button23's caption equals its mode string. On success it
        /// clears textBox20 and hides panel7, and the first four modes also reset label109. A
        /// non-numeric entry or an unparseable cell throws into the catch below.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            try
            {
                // Box mode multiplies the entered box count by the item's units per box, then
                // recomputes the amounts. Blank or "0" input is refused with a message.
                if (this.button23.Text == "Apply Box")
                {
                    if (this.textBox20.Text.Trim() != "" && this.textBox20.Text.Trim() != "0")
                    {
                        DataGridViewRow row = this.dataGridView4.Rows[this.hittestinfo1.RowIndex];
                        this.ApplyBoxQuantity(row);
                        this.RecalculateRowTaxes(row, true);
                        this.Calcinvoice1();
                        this.textBox20.Text = "";
                        this.label109.Text = "0";
                        this.panel7.Visible = false;
                    }
                    else
                    {
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }
                if (this.button23.Text == "Discount RS")
                {
                    if (this.textBox20.Text.Trim() != "" && this.textBox20.Text.Trim() != "0")
                    {
                        DataGridViewRow row = this.dataGridView4.Rows[this.hittestinfo1.RowIndex];
                        // The new line total is the old total in cell 17 minus the entered amount.
                        // ApplyDiscountedTotal then works the discount back out of it.
                        double total = Convert.ToDouble(row.Cells[17].Value.ToString()) - Convert.ToDouble(this.textBox20.Text.ToString());
                        this.ApplyDiscountedTotal(row, total);
                        this.RecalculateRowTaxes(row, true);
                        this.Calcinvoice1();
                        this.textBox20.Text = "";
                        this.label109.Text = "0";
                        this.panel7.Visible = false;
                    }
                    else
                    {
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }
                if (this.button23.Text == "Discount Per")
                {
                    if (this.textBox20.Text.Trim() != "" && this.textBox20.Text.Trim() != "0")
                    {
                        DataGridViewRow row = this.dataGridView4.Rows[this.hittestinfo1.RowIndex];
                        // Percent version: a total of 1180 with 10 entered gives 1180 − 118 = 1062
                        // as the new line total.
                        double total = Convert.ToDouble(row.Cells[17].Value.ToString()) - Convert.ToDouble(row.Cells[17].Value) * Convert.ToDouble(this.textBox20.Text.ToString()) / 100d;
                        this.ApplyDiscountedTotal(row, total);
                        this.RecalculateRowTaxes(row, true);
                        this.Calcinvoice1();
                        this.textBox20.Text = "";
                        this.label109.Text = "0";
                        this.panel7.Visible = false;
                    }
                    else
                    {
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }
                // Reverse pricing makes the entered value the line total including tax and solves
                // the rate so the existing per-unit discount still applies. Zero is accepted here,
                // and rows with "0" or blank quantity are skipped silently.
                if (this.button23.Text == "Apply Reverse")
                {
                    if (this.textBox20.Text.ToString().Trim() != "")
                    {
                        DataGridViewRow row = this.dataGridView4.Rows[this.hittestinfo1.RowIndex];
                        if (this.HasQuantity(row))
                        {
                            row.Cells[17].Value = Convert.ToDouble(this.textBox20.Text.ToString()).ToString("F");
                            // Removes the summed tax rate; a total of 1180 at 18% gives taxable
                            // 1000.
                            double taxable = Convert.ToDouble(this.textBox20.Text.ToString()) / (1d + this.RowTaxRate(row) / 100d);
                            // Rate = (per-unit discount × quantity + taxable) / quantity. With
                            // discount 2, quantity 10 and taxable 1000 this is (20 + 1000) / 10 =
                            // 102.
                            double rate = (Convert.ToDouble(row.Cells[6].FormattedValue.ToString()) * Convert.ToDouble(row.Cells[4].FormattedValue.ToString()) + taxable) / Convert.ToDouble(row.Cells[4].FormattedValue.ToString());
                            row.Cells[8].Value = taxable.ToString("F");
                            row.Cells[5].Value = rate.ToString();
                            // The line discount is stored here as a raw double, not formatted
                            // text.
                            row.Cells[7].Value = this.CellNumber(row, 4) * this.CellNumber(row, 6);
                            this.RecalculateRowTaxes(row, true);
                            this.Calcinvoice1();
                            this.label109.Text = "0";
                            this.textBox20.Text = "";
                            this.panel7.Visible = false;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please Enter some value.");
                    }
                }
                // Forward discount applies the entered percent to the rate. A click on column 6
                // stores the result per unit, a click on column 7 stores it for the whole line,
                // and clicks on other columns do nothing.
                if (this.button23.Text == "Apply Discount Forward")
                {
                    if (this.textBox20.Text.ToString().Trim() != "")
                    {
                        if (this.hittestinfo1.ColumnIndex == 6)
                        {
                            DataGridViewRow row = this.dataGridView4.Rows[this.hittestinfo1.RowIndex];
                            if (this.HasQuantity(row))
                            {
                                // The per-unit discount is that percent of the rate. Rate 100 at
                                // 5% gives 5, and with quantity 10 taxable becomes 1000 − 50 = 950
                                // with a line discount of 50.
                                double discount = this.CellNumber(row, 5) * Convert.ToDouble(this.textBox20.Text.ToString()) / 100d;
                                row.Cells[6].Value = discount.ToString();
                                row.Cells[8].Value = (this.CellNumber(row, 4) * this.CellNumber(row, 5) - discount * this.CellNumber(row, 4)).ToString("F");
                                row.Cells[7].Value = (this.CellNumber(row, 4) * this.CellNumber(row, 6)).ToString("N6");
                                this.RecalculateRowTaxes(row, false);
                                this.Calcinvoice1();
                                this.textBox20.Text = "";
                                this.panel7.Visible = false;
                            }
                        }
                        else if (this.hittestinfo1.ColumnIndex == 7)
                        {
                            DataGridViewRow row = this.dataGridView4.Rows[this.hittestinfo1.RowIndex];
                            // Here the percent of the rate is taken for every unit of the line.
                            // Example: rate 100 at 5% with quantity 10 gives total discount 50,
                            // taxable 950 and 5 per unit.
                            double discount = this.CellNumber(row, 5) * Convert.ToDouble(this.textBox20.Text.ToString()) / 100d * this.CellNumber(row, 4);
                            row.Cells[7].Value = discount.ToString();
                            row.Cells[8].Value = (this.CellNumber(row, 5) * Convert.ToDouble(row.Cells[4].Value.ToString()) - discount).ToString("F");
                            row.Cells[6].Value = (discount / this.CellNumber(row, 4)).ToString("N6");
                            this.RecalculateRowTaxes(row, false);
                            this.Calcinvoice1();
                            this.textBox20.Text = "";
                            this.panel7.Visible = false;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please Enter some value.");
                    }
                }
                // Reverse percent keeps taxable in cell 8 fixed and raises the rate instead. The
                // discount is then the share that dividing taxable by (1 + percent/100) would
                // remove.
                if (this.button23.Text == "Apply Discount Reverse (%)")
                {
                    if (this.textBox20.Text.ToString().Trim() != "")
                    {
                        if (this.hittestinfo1.ColumnIndex == 6)
                        {
                            DataGridViewRow row = this.dataGridView4.Rows[this.hittestinfo1.RowIndex];
                            if (this.HasQuantity(row))
                            {
                                // Taxable 1100 at 10% gives a net of 1000, so the discount for the
                                // line is 100.
                                double net = Convert.ToDouble(row.Cells[8].Value.ToString()) / (1d + Convert.ToDouble(this.textBox20.Text.ToString()) / 100d);
                                row.Cells[6].Value = ((Convert.ToDouble(row.Cells[8].Value.ToString()) - net) / this.CellNumber(row, 4)).ToString();
                                row.Cells[7].Value = (this.CellNumber(row, 4) * this.CellNumber(row, 6)).ToString("N6");
                                // Rate = (discount + taxable) / quantity. With quantity 10 that is
                                // (100 + 1100) / 10 = 120, and 120 × 10 − 100 still equals the
                                // unchanged taxable of 1100.
                                row.Cells[5].Value = ((Convert.ToDouble(row.Cells[8].Value.ToString()) - net + Convert.ToDouble(row.Cells[8].Value.ToString())) / this.CellNumber(row, 4)).ToString();
                                this.RecalculateRowTaxes(row, false);
                                this.Calcinvoice1();
                                this.textBox20.Text = "";
                                this.panel7.Visible = false;
                            }
                        }
                        else if (this.hittestinfo1.ColumnIndex == 7 && this.HasQuantity(this.dataGridView4.Rows[this.hittestinfo1.RowIndex]))
                        {
                            DataGridViewRow row = this.dataGridView4.Rows[this.hittestinfo1.RowIndex];
                            // Same derivation as the column 6 branch, except the line discount is
                            // written first and the per-unit value and rate are derived from it.
                            double net = Convert.ToDouble(row.Cells[8].Value.ToString()) / (1d + Convert.ToDouble(this.textBox20.Text.ToString()) / 100d);
                            row.Cells[7].Value = (Convert.ToDouble(row.Cells[8].Value.ToString()) - net).ToString();
                            row.Cells[6].Value = (Convert.ToDouble(row.Cells[7].Value.ToString()) / this.CellNumber(row, 4)).ToString("N6");
                            row.Cells[5].Value = ((Convert.ToDouble(row.Cells[8].Value.ToString()) + Convert.ToDouble(row.Cells[7].Value.ToString())) / Convert.ToDouble(row.Cells[4].Value.ToString())).ToString("N6");
                            this.RecalculateRowTaxes(row, false);
                            this.Calcinvoice1();
                            this.textBox20.Text = "";
                            this.panel7.Visible = false;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please Enter some value.");
                    }
                }
                // Reverse amount treats the entered figure as the discount itself: per unit for
                // column 6, for the whole line for column 7. The rate is raised so taxable in cell
                // 8 stays unchanged.
                if (this.button23.Text == "Apply Discount Reverse (Rs)")
                {
                    if (this.textBox20.Text.ToString().Trim() != "")
                    {
                        if (this.hittestinfo1.ColumnIndex == 6)
                        {
                            DataGridViewRow row = this.dataGridView4.Rows[this.hittestinfo1.RowIndex];
                            if (this.HasQuantity(row))
                            {
                                row.Cells[6].Value = Convert.ToDouble(this.textBox20.Text.ToString()).ToString();
                                // Rate = taxable / quantity + per-unit discount; taxable 1000,
                                // quantity 10 and 5 entered give 105.
                                row.Cells[5].Value = (Convert.ToDouble(row.Cells[8].Value.ToString()) / Convert.ToDouble(row.Cells[4].Value.ToString()) + Convert.ToDouble(this.textBox20.Text.ToString())).ToString();
                                row.Cells[7].Value = (this.CellNumber(row, 4) * this.CellNumber(row, 6)).ToString("N6");
                                this.RecalculateRowTaxes(row, false);
                                this.Calcinvoice1();
                                this.textBox20.Text = "";
                                this.panel7.Visible = false;
                            }
                        }
                        else if (this.hittestinfo1.ColumnIndex == 7 && this.HasQuantity(this.dataGridView4.Rows[this.hittestinfo1.RowIndex]))
                        {
                            DataGridViewRow row = this.dataGridView4.Rows[this.hittestinfo1.RowIndex];
                            row.Cells[7].Value = Convert.ToDouble(this.textBox20.Text.ToString()).ToString();
                            // Rate = (taxable + line discount) / quantity. Taxable 1000 with 50
                            // entered and quantity 10 gives 105, then a per-unit discount of 5.
                            row.Cells[5].Value = ((Convert.ToDouble(row.Cells[8].Value.ToString()) + Convert.ToDouble(row.Cells[7].Value.ToString())) / Convert.ToDouble(row.Cells[4].Value.ToString())).ToString("N6");
                            row.Cells[6].Value = (this.CellNumber(row, 7) / this.CellNumber(row, 4)).ToString("N6");
                            this.RecalculateRowTaxes(row, false);
                            this.Calcinvoice1();
                            this.textBox20.Text = "";
                            this.panel7.Visible = false;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please Enter some value.");
                    }
                }
            }
            catch (Exception ex)
            {
                // The log entry holds the time, exception type, message, and only the stack trace
                // text from its last space onward. It is appended to the path held in the form's
                // file field.
                this.textBox20.Text = "";
                this.panel7.Visible = false;
                File.AppendAllText(@file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType().ToString() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Sets quantity from the item's ItemCountPurchase in ItemList times the entered box count,
        /// so 12 per box with 3 entered gives 36. Quantity falls back to "1" when no row is found,
        /// the stored count doesn't parse, or anything throws, such as a non-numeric item ID in
        /// cell 0.
        /// </summary>
        private void ApplyBoxQuantity(DataGridViewRow row)
        {
            try
            {
                long itemId = Convert.ToInt64(row.Cells[0].Value.ToString().Trim());
                DataTable table = Database.Select("Select ItemCountPurchase from ItemList where ID = " + itemId.ToString());
                // The fallback is the string "1", while the computed quantity is a double; either
                // is put into the cell as is.
                object quantity = "1";
                double count = 0d;
                if (table.Rows.Count > 0 && double.TryParse(table.Rows[0][0].ToString(), out count))
                {
                    quantity = count * Convert.ToDouble(this.textBox20.Text.ToString());
                }
                row.Cells[4].Value = quantity;
                this.UpdateLineAmounts(row);
            }
            catch
            {
                row.Cells[4].Value = "1";
                this.UpdateLineAmounts(row);
            }
        }

        /// <summary>
        /// Taxable = rate × quantity − quantity × per-unit discount, and line discount = quantity ×
        /// per-unit discount. Rate 100, quantity 10 and discount 5 give 950 and 50, stored as raw
        /// doubles.
        /// </summary>
        private void UpdateLineAmounts(DataGridViewRow row)
        {
            row.Cells[8].Value = this.CellNumber(row, 5) * this.CellNumber(row, 4) - this.CellNumber(row, 4) * this.CellNumber(row, 6);
            row.Cells[7].Value = this.CellNumber(row, 4) * this.CellNumber(row, 6);
        }

        /// <summary>
        /// Given a new line total, removes the summed tax rate to get taxable. It then solves the
        /// per-unit discount so that rate × quantity − discount × quantity equals that taxable. A
        /// total of 1062 at 18% gives taxable 900, and with rate 100 and quantity 10 the discount
        /// is (1000 − 900) / 10 = 10, or 100 for the line. The total is rounded to two places by
        /// "F" before the division.
        /// </summary>
        private void ApplyDiscountedTotal(DataGridViewRow row, double total)
        {
            row.Cells[17].Value = total.ToString("F");
            double taxable = Convert.ToDouble(row.Cells[17].Value.ToString()) / (1d + this.RowTaxRate(row) / 100d);
            row.Cells[8].Value = taxable.ToString("F");
            row.Cells[6].Value = ((this.CellNumber(row, 5) * this.CellNumber(row, 4) - taxable) / Convert.ToDouble(row.Cells[4].Value.ToString())).ToString("N6");
            row.Cells[7].Value = (this.CellNumber(row, 4) * this.CellNumber(row, 6)).ToString("N6");
        }

        /// <summary>
        /// Sums the four tax rate cells as percentages, so 9 + 9 + 0 + 0 gives 18. A blank or
        /// non-numeric rate cell throws.
        /// </summary>
        private double RowTaxRate(DataGridViewRow row)
        {
            return Convert.ToDouble(row.Cells[15].FormattedValue.ToString()) + Convert.ToDouble(row.Cells[13].FormattedValue.ToString()) + Convert.ToDouble(row.Cells[11].FormattedValue.ToString()) + Convert.ToDouble(row.Cells[9].FormattedValue.ToString());
        }

        /// <summary>
        /// Only an exact "0" or blank counts as no quantity; text such as "0.00" passes.
        /// </summary>
        private bool HasQuantity(DataGridViewRow row)
        {
            string quantity = row.Cells[4].FormattedValue.ToString().Trim();
            return quantity != "0" && quantity != "";
        }

        private double CellNumber(DataGridViewRow row, int index)
        {
            return Convert.ToDouble(row.Cells[index].FormattedValue.ToString().Trim());
        }

        /// <summary>
        /// Recomputes each tax amount from taxable and its rate, then sets the line total to
        /// taxable plus the four amounts. The flag only decides whether label109 is reset when one
        /// of the first three rates fails; a failure on the cell 15 rate always resets it. A
        /// failing tax is logged and doesn't stop the remaining taxes or the total.
        /// </summary>
        private void RecalculateRowTaxes(DataGridViewRow row, bool resetLabelOnRateError)
        {
            this.SetTaxAmount(row, 13, 14, resetLabelOnRateError);
            this.SetTaxAmount(row, 9, 10, resetLabelOnRateError);
            this.SetTaxAmount(row, 11, 12, resetLabelOnRateError);
            this.SetTaxAmount(row, 15, 16, true);
            try
            {
                // Taxable 900 with 81 in cells 10 and 14 and 0 in cells 12 and 16 gives 1062.
                row.Cells[17].Value = this.CellNumber(row, 8) + this.CellNumber(row, 10) + this.CellNumber(row, 12) + this.CellNumber(row, 14) + this.CellNumber(row, 16);
            }
            catch (Exception ex)
            {
                this.ResetAfterError(ex, true);
            }
        }

        /// <summary>
        /// Writes taxable × rate / 100 into the amount cell only when the rate text is neither
        /// blank nor "0"; otherwise the amount cell keeps whatever it held. Exceptions are logged
        /// here rather than thrown to the caller.
        /// </summary>
        private void SetTaxAmount(DataGridViewRow row, int rateCell, int amountCell, bool resetLabel)
        {
            try
            {
                string rate = row.Cells[rateCell].FormattedValue.ToString().Trim();
                if (rate != "0" && rate != "")
                {
                    row.Cells[amountCell].Value = this.CellNumber(row, 8) * Convert.ToDouble(row.Cells[rateCell].FormattedValue.ToString()) / 100d;
                }
            }
            catch (Exception ex)
            {
                this.ResetAfterError(ex, resetLabel);
            }
        }

        /// <summary>
        /// Clears the input, hides panel7, resets label109 only when asked, and appends a log entry
        /// in the same format as the click handler's catch.
        /// </summary>
        private void ResetAfterError(Exception ex, bool resetLabel)
        {
            this.textBox20.Text = "";
            if (resetLabel)
            {
                this.label109.Text = "0";
            }
            this.panel7.Visible = false;
            File.AppendAllText(@file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType().ToString() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
        }
    }
}
