/*
 * Edits the row at hittestinfo1.RowIndex in dataGridView4 through two dialogs. One dialog is
 * panel9, with textBox24 and textBox25; it re-enters a quantity and an inclusive total. The other
 * is panel8, with textBox21, textBox22 and textBox23; it rewrites the row as a quantity of 1. Both
 * back out a base value into cell 8 by dividing the entered total by one plus the sum of the rate
 * cells 9, 11, 13 and 15 as percentages. They then write each rate's amount into the cell after it
 * and add everything into cell 17 before calling Calcinvoice1 and closing their panel. The Leave
 * handlers keep textBox22 equal to textBox23 plus textBox21 and show the two shares in label116
 * and label114. Every handler logs exceptions by appending them to the path in file instead of
 * rethrowing.
 */
using System;
using System.Windows.Forms;
using System.Data.SQLite;
using System.IO;
using System.Diagnostics;

namespace TalreFen
{
    public partial class EditPurchase : Form
    {
        /// <summary>
        /// Applies the panel9 entry to the selected row. textBox24 becomes the quantity in cell 4
        /// and textBox25 the inclusive total in cell 17, and cells 6, 7, 8 and the rate amounts are
        /// rederived from them. Cell 5 is only read, so its existing per-unit value drives the
        /// gross figure. hittestinfo1 must already point at a grid row; an invalid index throws
        /// into the outer catch, which resets and hides the dialog.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
            try
            {
                if (textBox24.Text.Trim() != "" && textBox25.Text.Trim() != "" && textBox24.Text.Trim() != "0" && textBox25.Text.Trim() != "0")
                {
                    // Gross figure is the new quantity times the unchanged cell 5. Example:
                    // quantity 2 with cell 5 at 60 gives 120.
                    double grossAmount = Convert.ToDouble(textBox24.Text.ToString()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].FormattedValue.ToString());
                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].Value = textBox24.Text.ToString().Trim();
                    // Cell 17 receives the entered total before anything is recomputed, so if the
                    // final re-summation below fails, the row still shows this value.
                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = Convert.ToDouble(textBox25.Text.ToString()).ToString("F");
                    // Backs the rates out of the entered total as total / (1 + rate sum / 100),
                    // with RateValue counting a blank rate as 0. Example: total 118 with rates 9,
                    // 9, 0 and blank sums to 18, giving 118 / 1.18 = 100, which is stored in cell
                    // 8 as "100.00".
                    double roundof = 0; roundof = Convert.ToDouble(textBox25.Text.ToString()) / (1 + ((RateValue(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15]) + RateValue(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13]) + RateValue(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11]) + RateValue(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9])) / 100));
                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value = roundof.ToString("F");
                    // Per-unit difference between gross and base, at six decimals. Continuing the
                    // example, (120 - 100) / 2 = 10 is stored as "10.000000".
                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].Value = ((grossAmount - (roundof)) / (Convert.ToDouble(textBox24.Text.ToString()))).ToString("N6");
                    // Multiplies the strings just stored in cells 4 and 6, read back through
                    // FormattedValue, rather than the unrounded doubles. In the example 2 * 10
                    // puts 20 into cell 7.
                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString().Trim()))).ToString("N6");
                    // Each rate cell (13, 9, 11, 15) gets its amount written to the following cell
                    // as cell 8 * rate / 100, but only when the rate is neither blank nor "0".
                    // Each step has its own try so one bad cell does not stop the rest. A failure
                    // clears and hides the dialog, yet the later steps and Calcinvoice1 still run
                    // because they read only grid cells.
                    try
                    {
                        if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                        {
                            // Example: base 100 at rate 9 writes 9 into cell 14.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                        }
                    }
                    catch (Exception ae)
                    {
                        textBox25.Text = "";
                        textBox24.Text = "";
                        panel9.Visible = false;
                        // The entry appended to the log is two line breaks, the timestamp, the
                        // exception type, a line break, then the message joined to the stack trace
                        // from its last space onward, that is, only the trace's final token.
                        File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
                    }
                    try
                    {
                        if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                        {
                            // Same rule for rate cell 9, writing its amount to cell 10.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                        }
                    }
                    catch (Exception ae)
                    {
                        textBox25.Text = "";
                        textBox24.Text = "";
                        panel9.Visible = false;
                        File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
                    }
                    try
                    {
                        if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                        {
                            // Same rule for rate cell 11, writing its amount to cell 12.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                        }
                    }
                    catch (Exception ae)
                    {
                        textBox25.Text = "";
                        textBox24.Text = "";
                        panel9.Visible = false;
                        File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
                    }
                    try
                    {
                        if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                        {
                            // Same rule for rate cell 15, writing its amount to cell 16.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                        }
                    }
                    catch (Exception ae)
                    {
                        textBox25.Text = "";
                        textBox24.Text = "";
                        panel9.Visible = false;
                        File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
                    }
                    try
                    {
                        // Rebuilds cell 17 as base plus the four rate amounts, so each of cells 8,
                        // 10, 12, 14 and 16 must parse. Any blank one throws here and leaves cell
                        // 17 at the entered total. In the example, with cells 12 and 16 at 0, 100
                        // + 9 + 0 + 9 + 0 = 118 reproduces the entered total.
                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                    }
                    catch (Exception  ae)
                                        {
                        textBox25.Text = "";
                        textBox24.Text = "";
                        panel9.Visible = false;
                        File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
                    }
                    // Calcinvoice1 is called only after the row is final, so whatever it derives
                    // from the grid sees the new values. The inputs are cleared and panel9 hidden
                    // afterwards.
                    Calcinvoice1();
                    textBox25.Text = "";
                    textBox24.Text = "";
                    panel9.Visible = false;
                }
                else
                {
                    // Nothing in the grid changes on this path, and panel9 stays open for a
                    // corrected entry.
                    MessageBox.Show("Please Enter some value or Zero not allow.");
                }
            }
            catch (Exception ae)
            {
                // Reached when parsing or the row index fails before the guarded steps, or when
                // Calcinvoice1 throws. Statements after the failure are skipped, but the dialog is
                // still reset and hidden.
                textBox25.Text = "";
                textBox24.Text = "";
                panel9.Visible = false;
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
            }
        }
        /// <summary>
        /// Acts only while button24's caption is exactly "Reverse With QTY 1"; with any other
        /// caption a click does nothing. It rewrites the selected row as a single unit, with
        /// textBox23 as the inclusive total and textBox22 as the per-unit value for cell 5. Cells
        /// 6, 7 and 8 and the rate amounts are then rederived in the same way as button11_Click.
        /// </summary>
        private void button24_Click(object sender, EventArgs e)
        {
            try
            {
                if (button24.Text == "Reverse With QTY 1")
                {
                    // textBox21 is not needed here; only textBox23 and textBox22 feed the row.
                    if (textBox23.Text.ToString().Trim() != "" && textBox22.Text.ToString().Trim() != "")
                    {
                        // A row whose quantity is blank or "0" is left untouched and the panel
                        // stays open, with no message shown.
                        if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                        {
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].Value = "1";
                            // Entered total is stored before recomputation and remains in cell 17
                            // if the final sum fails.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = Convert.ToDouble(textBox23.Text.ToString()).ToString("F");
                            double roundof = 0;
                            // Same back-out as button11_Click: total / (1 + rate sum / 100).
                            // Example: 118 with rates summing to 18 gives 100.
                            roundof = Convert.ToDouble(textBox23.Text.ToString()) / (1 + ((RateValue(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15]) + RateValue(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13]) + RateValue(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11]) + RateValue(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9])) / 100));
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value = roundof.ToString("F");
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].Value = Convert.ToDouble(textBox22.Text.ToString()).ToString("F");
                            // With quantity fixed at 1, the per-unit difference in cell 6 and the
                            // line difference in cell 7 are the same value: cell 5 minus cell 8,
                            // both read as formatted text. Example: "150.00" less "100.00" gives
                            // 50 in both cells.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].Value = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].FormattedValue.ToString().Trim()) - Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim());
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].FormattedValue.ToString().Trim()) - Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim());

                            // Per-rate amounts follow, each guarded separately as in
                            // button11_Click. A failure resets panel8's inputs and ratio labels
                            // and hides the panel, but the later steps still run.
                            try
                            {
                                if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                {
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ae)
                            {
                                textBox23.Text = "";
                                textBox22.Text = "";
                                textBox21.Text = "";
                                label116.Text = "0";
                                label114.Text = "0";
                                panel8.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                {
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ae)
                            {
                                textBox23.Text = "";
                                textBox22.Text = "";
                                textBox21.Text = "";
                                label116.Text = "0";
                                label114.Text = "0";
                                panel8.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                {
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ae)
                            {
                                textBox23.Text = "";
                                textBox22.Text = "";
                                textBox21.Text = "";
                                label116.Text = "0";
                                label114.Text = "0";
                                panel8.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                {
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ae)
                            {
                                textBox23.Text = "";
                                textBox22.Text = "";
                                textBox21.Text = "";
                                label116.Text = "0";
                                label114.Text = "0";
                                panel8.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                // Re-sums base and rate amounts into cell 17; a blank amount cell
                                // throws and leaves the entered total in place.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                            }
                            catch (Exception ae)
                            {
                                textBox23.Text = "";
                                textBox22.Text = "";
                                textBox21.Text = "";
                                label116.Text = "0";
                                label114.Text = "0";
                                panel8.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
                            }
                            // Grid is recalculated first; then panel8 is reset to the same state
                            // label119_Click leaves it in.
                            Calcinvoice1();
                            textBox23.Text = "";
                            textBox22.Text = "";
                            textBox21.Text = "";
                            label116.Text = "0";
                            label114.Text = "0";
                            panel8.Visible = false;
                        }
                    }
                    else
                    {
                        // Shown when textBox23 or textBox22 is blank; the grid is not touched.
                        MessageBox.Show("Please Enter some value.");
                    }
                }
            }
            catch(Exception ae)
            {
                // Failures here, including a bad row index or non-numeric input, are only logged.
                // Unlike the inner catches, this one leaves panel8 open with its entries.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
            }
        }        
        /// <summary>
        /// Cancels the panel9 dialog by clearing its two inputs and hiding it, without touching the
        /// grid.
        /// </summary>
        private void label123_Click(object sender, EventArgs e)
        {
            try
            {
                textBox24.Text = "";
                textBox25.Text = "";
                panel9.Visible = false;
            }
            catch (Exception ae)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
            }
        }
        /// <summary>
        /// Cancels panel8 by clearing its three inputs, resetting both ratio labels to "0" and
        /// hiding it, the same reset done after a successful button24_Click.
        /// </summary>
        private void label119_Click(object sender, EventArgs e)
        {
            try
            {
                textBox23.Text = "";
                textBox22.Text = "";
                textBox21.Text = "";
                label116.Text = "0";
                label114.Text = "0";
                panel8.Visible = false;
            }
            catch(Exception ae)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Resets textBox20 and label109 and hides panel7. No other handler in this class part
        /// reads them.
        /// </summary>
        private void label112_Click(object sender, EventArgs e)
        {
            try
            {
                textBox20.Text = "";
                label109.Text = "0";
                panel7.Visible = false;
            }
            catch(Exception ae)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Keeps textBox22 = textBox23 + textBox21 when focus leaves textBox22. If textBox23 has
        /// text it is treated as fixed and textBox21 is recomputed; otherwise textBox23 is derived
        /// from textBox21. Example: textBox22 150 and textBox23 118 give textBox21 "32.00".
        /// </summary>
        private void textBox22_Leave(object sender, EventArgs e)
        {
            try
            {
                if (textBox23.Text.ToString().Trim() != "")
                {
                    if (textBox22.Text.ToString().Trim() != "")
                    {
                        textBox21.Text = (Convert.ToDouble(textBox22.Text) - Convert.ToDouble(textBox23.Text)).ToString("F");
                        // label116 is textBox23 / textBox22 at two decimals, so 118 / 150 = 0.7867
                        // shows "0.79". label114 is computed from that rounded text, giving 1 -
                        // 0.79 = "0.21", so the two labels always add to 1.
                        label116.Text = (Convert.ToDouble(textBox23.Text) / Convert.ToDouble(textBox22.Text)).ToString("F");
                        label114.Text = (1 - Convert.ToDouble(label116.Text)).ToString("F");
                    }
                }
                else
                {
                    // With textBox23 blank, both textBox21 and textBox22 must be filled; if either
                    // is blank nothing changes.
                    if (textBox21.Text.ToString().Trim() != "" && textBox22.Text.ToString().Trim() != "")
                    {
                        // textBox23 is written before label116 reads it, so the ratio uses the
                        // newly derived value.
                        textBox23.Text = (Convert.ToDouble(textBox22.Text) - Convert.ToDouble(textBox21.Text)).ToString("F");
                        label116.Text = (Convert.ToDouble(textBox23.Text) / Convert.ToDouble(textBox22.Text)).ToString("F");
                        label114.Text = (1 - Convert.ToDouble(label116.Text)).ToString("F");
                    }
                }
            }
            catch (Exception ae)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Counterpart for leaving textBox21. With textBox23 filled, it rebuilds textBox22 as
        /// textBox21 + textBox23 instead of recomputing textBox21, so the field just edited is
        /// kept. Example: 32 and 118 give textBox22 "150.00".
        /// </summary>
        private void textBox21_Leave(object sender, EventArgs e)
        {
            try
            {
                if (textBox23.Text.ToString().Trim() != "")
                {
                    if (textBox21.Text.ToString().Trim() != "")
                    {
                        textBox22.Text = (Convert.ToDouble(textBox21.Text) + Convert.ToDouble(textBox23.Text)).ToString("F");
                        // Reads textBox22 right after it was rewritten, so the ratio uses the new
                        // sum, rounded to two decimals by the "F" format.
                        label116.Text = (Convert.ToDouble(textBox23.Text) / Convert.ToDouble(textBox22.Text)).ToString("F");
                        label114.Text = (1 - Convert.ToDouble(label116.Text)).ToString("F");
                    }
                }
                else
                {
                    // Same fallback as textBox22_Leave: when textBox23 is blank, it becomes
                    // textBox22 - textBox21, and both of those must be filled.
                    if (textBox21.Text.ToString().Trim() != "" && textBox22.Text.ToString().Trim() != "")
                    {
                        textBox23.Text = (Convert.ToDouble(textBox22.Text) - Convert.ToDouble(textBox21.Text)).ToString("F");
                        label116.Text = (Convert.ToDouble(textBox23.Text) / Convert.ToDouble(textBox22.Text)).ToString("F");
                        label114.Text = (1 - Convert.ToDouble(label116.Text)).ToString("F");
                    }
                }
            }
            catch(Exception ae)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ae.GetType() + Environment.NewLine + ae.Message.ToString() + ae.StackTrace.Substring(ae.StackTrace.LastIndexOf(' ')));
            }
        }

        private static double RateValue(DataGridViewCell cell)
        {
            string text = cell.FormattedValue.ToString().Trim();
            return text == "" ? 0 : Convert.ToDouble(text);
        }

        /// <summary>
        /// Disposes the designer's components container only when called with disposing true, then
        /// hands off to Form.Dispose for the rest of the cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
