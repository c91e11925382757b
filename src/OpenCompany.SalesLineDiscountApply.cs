/*
 * Applies one of eight pricing adjustments to a single sales line in dataGridView3 when button5 is
 * clicked. textBox1 holds the input and button5's caption names the mode. The row comes from the
 * shared hittestinfo, and three modes also use its column, so hittestinfo must point at the
 * intended cell before the click. Each mode first rewrites quantity, rate or discount cells, then
 * recomputes the four percentage amounts from cell 8, sums them into cell 17, and calls
 * Calcinvoice for the invoice totals. The mode checks are separate ifs, but none of them assigns
 * button5.Text, so at most one mode runs per click. Failures are appended to the log at the path
 * held in file, and most of them also clear textBox1 and hide panel1.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Security.Cryptography;


namespace TalreFen
{
    public partial class OpenCompany : System.Windows.Forms.Form
    {
        /// <summary>
        /// Applies the value typed in textBox1 to the grid row under hittestinfo, using the mode
        /// named by button5's caption. Cells are read as follows: 4 is the quantity and 5 the rate.
        /// 6 is the discount per unit and 7 the discount for the whole line, so 7 = 4 × 6. 8 is the
        /// amount after discount, 5 × 4 − 4 × 6. Cells 9, 11, 13 and 15 hold percentages whose
        /// amounts go into 10, 12, 14 and 16, each as 8 × percentage / 100. 17 is the line total, 8
        /// + 10 + 12 + 14 + 16. Every mode first settles 4 to 8, then the amounts, then 17, because
        /// each later cell is built from the earlier ones.
        /// </summary>
        private void button5_Click(object sender, System.EventArgs e)
        {
            // Any exception not caught by an inner block lands in the catch at the end. Cells
            // already written by then keep their new values, and Calcinvoice is not called for
            // that click.
            try
            {
                // The mode is chosen by comparing the caption text exactly, so a caption that is
                // changed elsewhere without changing it here leaves its branch unreachable.
                if (button5.Text == "Apply Box")
                {
                    // Only the literal texts "" and "0" are refused. "0.0" or "00" pass this check
                    // and reach the arithmetic.
                    if (textBox1.Text.Trim() != "" && textBox1.Text.Trim() != "0")
                    {
                        // This inner try covers the rate and discount arithmetic as well as the
                        // lookup. A non-numeric rate in cell 5 also lands in the silent catch,
                        // which resets the quantity to 1 and then fails on the same rate, so
                        // control moves on to the outer catch.
                        try
                        {
                            // textBox1 holds a number of boxes here. ItemCount is read as the
                            // number of units in one box, and the quantity becomes their product.
                            DataTable dt = new DataTable();
                            // Cell 0 must hold a whole number, because it goes through
                            // Convert.ToInt64 before the query is built. Any other value throws
                            // and falls to the silent catch below, which sets the quantity to 1.
                            dt = Database.Select("Select ItemCount from ItemList where ID = " + Convert.ToInt64(dataGridView3.Rows[hittestinfo.RowIndex].Cells[0].Value.ToString()).ToString() + "");
                            // No ItemList row for this ID means no box size is known, so the
                            // quantity falls back to one unit.
                            if (dt.Rows.Count > 0)
                            {
                                // counting receives the parsed ItemCount when TryParse succeeds
                                // and stays 0 otherwise.
                                double counting = 0;
                                if (double.TryParse(dt.Rows[0][0].ToString(), out counting))
                                {
                                    // Quantity = units per box × boxes, e.g. ItemCount 12 and 3
                                    // boxes give 36. It is stored as a double, not a formatted
                                    // string.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value = (Convert.ToDouble(dt.Rows[0][0].ToString()) * Convert.ToDouble(textBox1.Text.ToString()));
                                    // The amount after discount is rebuilt for the new quantity.
                                    // For example, rate 50 and discount 2 per unit at quantity 36
                                    // give 36 × 50 − 36 × 2 = 1728. Cell 4 is read back through
                                    // FormattedValue, so any display format on that column applies
                                    // to the number used.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString()));
                                    // The line discount follows the quantity; in the example
                                    // above, 36 × 2 = 72.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim()));
                                }
                                else
                                {
                                    // ItemCount is present but not numeric, so the row is reset to
                                    // one unit and 8 and 7 are recomputed for that single unit.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value = "1";
                                    // With the quantity reset to the text "1", the amount after
                                    // discount reduces to rate − per-unit discount. For example,
                                    // rate 50 and discount 2 give 48. The "1" is read back through
                                    // FormattedValue like any other quantity.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString()));
                                    // At one unit the line discount equals the per-unit discount,
                                    // so the example gives 1 × 2 = 2.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim()));
                                }
                            }
                            else
                            {
                                // No item row matched cell 0, so the row gets the same one-unit
                                // reset.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value = "1";
                                // An ID with no ItemList row ends at the same one-unit figures as
                                // a non-numeric ItemCount. Rate 50 and discount 2 again give 48 in
                                // cell 8.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString()));
                                // Cell 7 is written last, after cell 8, so a failure on this line
                                // leaves cells 4 and 8 updated and cell 7 at its earlier value.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim()));
                            }
                        }
                        catch
                        {
                            // This catch writes nothing to the log. A failed query or a
                            // non-integer ID only shows up as the quantity becoming 1. If a line
                            // inside this catch throws, control goes to the outer catch and the
                            // steps after it are skipped.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value = "1";
                            // Cell 4 is already "1" when this line runs, so if the arithmetic
                            // throws here the row keeps the one-unit quantity while cells 8 and 7
                            // hold figures from before the click.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString()));
                            // Same one-unit line discount as the other fallbacks, e.g. 1 × 2 = 2,
                            // computed from the cell 6 value read through FormattedValue.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim()));
                        }
                        // From here on, each amount is recomputed from the new cell 8. Each step
                        // sits in its own try, so one bad percentage cell is logged and the others
                        // still run.
                        try
                        {
                            // A percentage of "0" or blank skips the step, so cell 14 keeps
                            // whatever value it held before the click, and 17 later adds that
                            // value.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                            {
                                // Amount = cell 8 × percentage / 100, e.g. 1728 at 9 gives 155.52.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // On failure the input and label56 are cleared and the panel is
                            // hidden, yet the method carries on with the next step. None of the
                            // remaining steps read textBox1, so clearing it here does not change
                            // their results.
                            textBox1.Text = "";
                            // label56 is set to the text "0", not emptied. This is the same value
                            // a successful apply leaves.
                            label56.Text = "0";
                            // The panel is hidden at once, but the remaining amount steps and
                            // Calcinvoice still run with it closed.
                            panel1.Visible = false;
                            // Each log entry is a blank line, the local time, the exception type,
                            // the message, and the stack trace text from its last space onward.
                            // The same format is repeated in every catch in this method.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // The cell 10 step runs even when the cell 14 step failed, because each
                        // amount step has its own try.
                        try
                        {
                            // Same rule as cell 14: a percentage of zero or blank in cell 9 leaves
                            // cell 10 untouched.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                            {
                                // With cell 8 at 1728 and 9 in cell 9, cell 10 becomes 1728 × 9 /
                                // 100 = 155.52. The result is stored as a double, not as formatted
                                // text.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // A non-numeric percentage in cell 9 ends up here. Cell 10 then keeps
                            // its earlier value, and the later total adds that value.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // If this log write itself throws, the exception leaves this catch and
                            // reaches the outer catch, so the remaining steps and Calcinvoice are
                            // skipped for this click.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // Cell 12 is worked from the same new cell 8 as cells 10 and 14, not from
                        // any earlier amount, so the order of the four amount steps does not
                        // change their results.
                        try
                        {
                            // Same rule for cell 11 and its amount in 12.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                            {
                                // At 2.5 in cell 11 and 1728 in cell 8, cell 12 becomes 43.2.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // A bad percentage in cell 11 leaves cell 12 as it was. The step for
                            // cell 16 still runs next.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // The entry has the same layout as the other entries, so entries from
                            // different steps are told apart only by the message and the end of
                            // the stack trace.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // Cell 16 is the last amount set before the total is rebuilt.
                        try
                        {
                            // Same rule for cell 15 and its amount in 16.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                            {
                                // At 1 in cell 15, cell 16 becomes 1728 × 1 / 100 = 17.28.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // The input is cleared before the total step runs. The total does not
                            // read textBox1, so its result is unaffected.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // Logged like the other steps, then control falls through to the total
                            // step.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // The total runs last because it reads all four amounts written above.
                        try
                        {
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                        }
                        catch (Exception Ex)
                        {
                            // A failed total still leads to Calcinvoice below, which then runs
                            // with cell 17 as it was before the click.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // After this entry, control continues to Calcinvoice and the reset,
                            // just as after a successful total.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // Calcinvoice runs after the row is settled. It also runs when one of the
                        // steps above failed and was only logged.
                        Calcinvoice();
                        // After a successful apply, the input, label56 and the panel are reset so
                        // the next edit starts empty.
                        textBox1.Text = "";
                        label56.Text = "0";
                        panel1.Visible = false;
                    }
                    else
                    {
                        // The panel stays open on this message, so the clerk can type a value
                        // again.
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }

                // A flat amount is taken off the tax-inclusive line total. The amount after
                // discount and the per-unit discount are then worked back from the reduced total.
                // Example used below: rate 100, quantity 10, no discount, percentages 9 and 9,
                // amounts 90 and 90, total 1180.
                if (button5.Text == "Discount RS")
                {
                    // Same check as the box mode: only "" and "0" are refused.
                    if (textBox1.Text.Trim() != "" && textBox1.Text.Trim() != "0")
                    {
                        // The discount is taken off the total that already includes the
                        // percentages, e.g. 1180 − 118 = 1062.
                        double assss = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value.ToString()) - Convert.ToDouble(textBox1.Text.ToString());
                        // "F" rounds to the culture's default number of decimals and stores text.
                        // The division below reads back this rounded text, not the unrounded
                        // double.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = assss.ToString("F");

                        // tottrg holds the amount after discount, recovered from the reduced total
                        // by taking the four percentages back out.
                        double tottrg = 0;
                        // The four percentages are added before dividing, 9 + 9 + 0 + 0 = 18, so
                        // the divisor is 1.18 and 1062 / 1.18 = 900. This line is outside any
                        // inner try, so a blank or non-numeric percentage throws to the outer
                        // catch after cell 17 already holds the reduced total.
                        tottrg = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value.ToString()) / (1 + (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString())) / 100);
                        // Cell 8 must hold the new amount before the amount steps below, because
                        // each of them multiplies it.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = tottrg.ToString("F");

                        // The per-unit discount is whatever closes the gap between rate × quantity
                        // and the new cell 8: (100 × 10 − 900) / 10 = 10. Any discount already on
                        // the row is folded into this figure. The quantity is read from Value
                        // here, not FormattedValue, and a zero quantity gives Infinity or NaN
                        // rather than an exception.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) - tottrg) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);

                        // With cell 8 at 900, each 9 percent amount becomes 81. The same
                        // zero-or-blank skip applies as in the box mode.
                        try
                        {
                            // The skip test compares text, so a percentage shown as "0.00" does
                            // not count as zero. Its amount is recomputed and comes out as 0.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                            {
                                // Cell 8 now reads back as 900, so cell 14 becomes 900 × 9 / 100 =
                                // 81.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // A failure here leaves cell 14 at its pre-discount value, e.g. 90 in
                            // the example, and the later total adds that older amount.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // The log entry is written before the next amount step runs.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // The cell 10 step does not depend on whether the cell 14 step succeeded,
                        // since both read only cell 8 and their own percentage.
                        try
                        {
                            // Cell 9 holds 9 in the example, so this step runs.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                            {
                                // Cell 10 becomes 900 × 9 / 100 = 81, replacing the 90 computed
                                // before the discount.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // Clearing textBox1 here has no effect on the later steps, which read
                            // only grid cells.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // The entry records the failing step for cell 10 through its message
                            // and the tail of the stack trace.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // Cell 11 holds 0 in the example, so the step is skipped without an
                        // exception.
                        try
                        {
                            // With 5 in cell 11 instead, the divisor above would have been 1.23,
                            // and this step would then run.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                            {
                                // In that case cell 12 would be 5 percent of the new cell 8, so
                                // the percentages stay consistent with the back-calculation.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // Failure only blocks cell 12. The cell 16 step and the total still
                            // follow.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // Logged with the same layout as every other catch.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // Cell 16 is the last of the four amounts written before the total is
                        // rebuilt.
                        try
                        {
                            // Cell 15 holds 0 in the example, so cell 16 is not rewritten.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                            {
                                // With a nonzero percentage in cell 15, cell 16 would be cell 8 ×
                                // that percentage / 100, using the reduced base of 900.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // A bad value in cell 15 is logged and skipped here. The earlier
                            // back-calculation would already have failed on the same text, so this
                            // catch is reached mainly through a failed write.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // Logged, then control moves on to the total.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // Rebuilding cell 17 replaces the "F" text written earlier with a double.
                        try
                        {
                            // Re-summing gives 900 + 81 + 81 = 1062. This matches the total typed
                            // in above, up to the rounding from "F".
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                        }
                        catch (Exception Ex)
                        {
                            // If the sum fails, cell 17 keeps the rounded reduced total written at
                            // the start of this mode.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // Logged, then Calcinvoice still runs below.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // As in the box mode, invoice totals are redone even if a step above was
                        // only logged.
                        Calcinvoice();
                        // Reached after Calcinvoice has finished, whether or not any amount step
                        // failed.
                        textBox1.Text = "";
                        // label56 goes back to "0", as in the box mode.
                        label56.Text = "0";
                        // Hiding the panel closes the discount entry until something else shows it
                        // again.
                        panel1.Visible = false;
                    }
                    else
                    {
                        // No cell has been changed when this message shows, and textBox1 keeps the
                        // text that was refused.
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }

                // Works like "Discount RS", except the typed amount applies per unit and is
                // multiplied by the quantity before it is taken off the total.
                if (button5.Text == "Discount RS/Item")
                {
                    // Here textBox1 is an amount per unit, so an input such as "0.00" passes the
                    // check and takes nothing off the total.
                    if (textBox1.Text.Trim() != "" && textBox1.Text.Trim() != "0")
                    {
                        // 11.8 per unit × quantity 10 = 118 off, so 1180 becomes 1062, the same
                        // result as the flat example.
                        double assss = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value.ToString()) - Convert.ToDouble(textBox1.Text.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString());
                        // The reduced total is stored as text with the culture's default decimals,
                        // e.g. "1062.00", before the division reads it back.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = assss.ToString("F");

                        // tottrg holds the pre-percentage amount for this mode.
                        double tottrg = 0;
                        // Same back-calculation as in the flat mode: 1062 / 1.18 = 900.
                        tottrg = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value.ToString()) / (1 + (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString())) / 100);
                        // Cell 8 becomes "900.00", and every amount below is worked from it.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = tottrg.ToString("F");

                        // Same derivation of the per-unit discount from the gap between rate ×
                        // quantity and cell 8.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) - tottrg) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                        // Line discount = 10 × 10 = 100, stored as "100.000000" with six decimals.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);

                        // The per-unit mode recomputes cells 14, 10, 12 and 16 in the same order
                        // as the flat mode.
                        try
                        {
                            // Percentage 9 in cell 13 passes the test, so the step runs.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                            {
                                // Cell 14 becomes 900 × 9 / 100 = 81 in the per-unit example.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // This catch resets the input, label56 and panel1, then logs.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // The step for cell 10 still follows this entry.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // Cell 10 is recomputed from the same reduced cell 8.
                        try
                        {
                            // With 9 in cell 9, the step runs.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                            {
                                // Cell 10 becomes 81, the same as in the flat example, since both
                                // reduce 1180 to 1062.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // On failure cell 10 keeps its earlier amount, and the total below
                            // adds it.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // Logged, then the cell 12 step runs.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // The cell 12 step has its own try, so it runs even when cell 10 failed.
                        try
                        {
                            // Cell 11 at 0 skips the step.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                            {
                                // With a nonzero cell 11, cell 12 becomes cell 8 × cell 11 / 100.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // The reset here matches the other catches of this mode.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // Logged, then control goes to the cell 16 step.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // Cell 16 is handled last among the amounts.
                        try
                        {
                            // Cell 15 at 0 skips the step.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                            {
                                // A nonzero cell 15 gives cell 16 = cell 8 × cell 15 / 100.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // On failure cell 16 keeps its earlier amount.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // Logged, then the total is rebuilt.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // The total is rebuilt from the amounts just written.
                        try
                        {
                            // 900 + 81 + 0 + 81 + 0 = 1062, the reduced total again.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                        }
                        catch (Exception Ex)
                        {
                            // A failed sum leaves the "F" text written at the start of this mode
                            // in cell 17.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // Logged, then Calcinvoice runs as usual.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // Invoice totals are redone after the row, even if an amount step was only
                        // logged.
                        Calcinvoice();
                        // The input is cleared only after Calcinvoice has finished.
                        textBox1.Text = "";
                        // label56 is reset to "0" here, as in the other flat modes.
                        label56.Text = "0";
                        // The panel closes after a completed apply.
                        panel1.Visible = false;
                    }
                    else
                    {
                        // Refused input leaves the row and textBox1 unchanged.
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }
                // Takes a percentage off the tax-inclusive line total, then works back cell 8 and
                // the discounts as the flat mode does.
                if (button5.Text == "Discount Per")
                {
                    // textBox1 here is a percentage of the whole tax-inclusive line total.
                    if (textBox1.Text.Trim() != "" && textBox1.Text.Trim() != "0")
                    {
                        double assss = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value.ToString()) - Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value) * Convert.ToDouble(textBox1.Text.ToString()) / 100;
                        // The reduced total is stored as text, e.g. "1062.00".
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = assss.ToString("F");
                        // tottrg holds the pre-percentage amount for this mode.
                        double tottrg = 0;
                        // Same removal of the four percentages: 1062 / 1.18 = 900.
                        tottrg = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value.ToString()) / (1 + (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString())) / 100);
                        // Cell 8 becomes "900.00" in the example.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = tottrg.ToString("F");

                        // With the example figures this again gives a per-unit discount of 10 and
                        // a line discount of 100.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) - tottrg) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                        // Line discount = 10 × 10 = 100, stored as "100.000000".
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);

                        // The amount steps below mirror those in the flat mode and start from the
                        // new cell 8.
                        try
                        {
                            // 9 in cell 13 passes the test.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                            {
                                // Cell 14 = 900 × 9 / 100 = 81.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // Failure leaves cell 14 at its pre-discount amount, e.g. 90.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // Logged, then control moves on to cell 10.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // Cell 10 is worked independently of cell 14.
                        try
                        {
                            // Cell 9 at 9 passes the test.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                            {
                                // Cell 10 = 81 in the percentage example.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // Cell 10 keeps its earlier amount on failure.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // Logged, then the cell 12 step runs.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // Cell 12 step follows even after a failure above.
                        try
                        {
                            // Cell 11 at 0 skips the step.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                            {
                                // Otherwise cell 12 = cell 8 × cell 11 / 100.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // The reset leaves the later steps unaffected, since they read only
                            // grid cells.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // Logged, then the cell 16 step runs.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // Cell 16 is recomputed last.
                        try
                        {
                            // Cell 15 at 0 skips the step.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                            {
                                // Otherwise cell 16 = cell 8 × cell 15 / 100.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // Cell 16 keeps its earlier amount on failure.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // Logged, then the total is rebuilt.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // The total reads all four amounts.
                        try
                        {
                            // 900 + 81 + 0 + 81 + 0 = 1062, matching 90 percent of 1180.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                        }
                        catch (Exception Ex)
                        {
                            // Cell 17 keeps the "1062.00" text if the sum fails.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // Logged, then Calcinvoice runs.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                        }
                        // Invoice totals follow the changed line.
                        Calcinvoice();
                        // Input is cleared after the invoice update.
                        textBox1.Text = "";
                        // label56 goes back to "0".
                        label56.Text = "0";
                        // The panel closes.
                        panel1.Visible = false;
                    }
                    else
                    {
                        // Nothing in the row has changed when this message shows.
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }
                // textBox1 is a target tax-inclusive line total. The rate in cell 5 is reworked so
                // that the line reaches that total while the per-unit discount in cell 6 is kept.
                if (button5.Text == "Apply Reverse")
                {
                    // Only an empty input is refused. An input of 0 is accepted and drives the
                    // amount after discount to zero.
                    if (textBox1.Text.ToString().Trim() != "")
                    {
                        // A zero or blank quantity leaves the row untouched, shows no message and
                        // keeps the panel open.
                        if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                        {
                            // Cell 17 holds the typed total only until it is re-summed below.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(textBox1.Text.ToString()).ToString("F");
                            // tottrg will hold the amount after discount implied by the typed
                            // total.
                            Double tottrg = 0.0;
                            // sr will hold the reworked rate.
                            Double sr = 0.0;

                            // Removes the percentages from the typed total, e.g. 1062 / 1.18 =
                            // 900.
                            tottrg = Convert.ToDouble(textBox1.Text.ToString()) / (1 + (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString())) / 100);
                            // New rate = (per-unit discount × quantity + amount after discount) /
                            // quantity. With discount 2 and quantity 10: (20 + 900) / 10 = 92, and
                            // then 92 × 10 − 20 = 900.
                            sr = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) + tottrg) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString());

                            // Cell 8 must be in place before the amount steps below read it.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = tottrg.ToString("F");
                            // The rate is written with plain ToString, so it keeps full double
                            // precision instead of a fixed number of decimals.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].Value = sr.ToString();
                            // The per-unit discount is unchanged in this mode, so the line
                            // discount only restates quantity × discount.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim()));
                            // Amount steps follow once cells 8, 5 and 7 hold the reverse figures.
                            try
                            {
                                // 9 in cell 13 passes the test.
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                {
                                    // Cell 14 = 900 × 9 / 100 = 81 in the reverse example.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Ex)
                            {
                                // On failure the input is cleared, but the rate and cell 8 already
                                // hold their reverse values.
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                // Logged, then the cell 10 step runs.
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                            }
                            // Cell 10 is worked from the same new cell 8.
                            try
                            {
                                // Cell 9 at 9 passes the test.
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                {
                                    // Cell 10 = 81 in the reverse example.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Ex)
                            {
                                // Cell 10 keeps its earlier amount on failure.
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                // Logged, then the cell 12 step runs.
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                            }
                            // Cell 12 step runs regardless of the steps above.
                            try
                            {
                                // Cell 11 at 0 skips the step.
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                {
                                    // Otherwise cell 12 = cell 8 × cell 11 / 100.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Ex)
                            {
                                // The reset here includes label56, as in the earlier flat modes.
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                // Logged, then the cell 16 step runs.
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                            }
                            // Cell 16 is recomputed last.
                            try
                            {
                                // Cell 15 at 0 skips the step.
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                {
                                    // Otherwise cell 16 = cell 8 × cell 15 / 100.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Ex)
                            {
                                // Cell 16 keeps its earlier amount on failure.
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                // Logged, then the total is rebuilt.
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                            }
                            // The total replaces the typed "F" text in cell 17 with a double.
                            try
                            {
                                // Summing the new amounts returns the typed total, e.g. 900 + 81 +
                                // 81 = 1062.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                            }
                            catch (Exception Ex)
                            {
                                // A failed sum leaves the typed total in cell 17.
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                // The entry is split over two source lines but has the same layout
                                // as the other log entries.
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine
                                    + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                            }
                            // This call sits inside the quantity check, so invoice totals are not
                            // redone for a zero or blank quantity.
                            Calcinvoice();

                            // Unlike the other modes, label56 is cleared before textBox1 here.
                            // Both are reset, so the final state is the same.
                            label56.Text = "0";
                            textBox1.Text = "";
                            // The panel closes only after a completed reverse apply.
                            panel1.Visible = false;
                        }
                    }
                    else
                    {
                        // The message omits the zero rule because zero is accepted in this mode.
                        MessageBox.Show("Please Enter some value.");
                    }
                }
                // textBox1 is a discount percentage of the rate. The clicked column decides
                // whether the result goes into the per-unit discount (6) or the line discount (7).
                if (button5.Text == "Apply Discount Forward")
                {
                    // Zero passes, so a zero percentage clears the discount and resets cell 8 to
                    // quantity × rate.
                    if (textBox1.Text.ToString().Trim() != "")
                    {
                        // A click on any column other than 6 or 7 does nothing, and the panel
                        // stays open.
                        if (hittestinfo.ColumnIndex == 6)
                        {
                            // A zero or blank quantity skips the whole branch without a message.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                // gg holds the per-unit discount for the column 6 branch.
                                Double gg = 0;

                                // Per-unit discount = rate × percentage / 100, e.g. 100 at 5 gives
                                // 5.
                                gg = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(textBox1.Text.ToString()) / 100;
                                // Stored with plain ToString, e.g. "5", while cell 7 below gets
                                // six decimals.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = gg.ToString();
                                // Amount after discount = quantity × rate − discount × quantity,
                                // e.g. 10 × 100 − 5 × 10 = 950.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())
                                    * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim())
                                    - gg * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString("F");
                                // Line discount = quantity × per-unit discount, e.g. 10 × 5 = 50.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                // The amounts are rebuilt from the new cell 8, e.g. 950.
                                try
                                {
                                    // 9 in cell 13 passes the test.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Cell 14 = 950 × 9 / 100 = 85.5 in the forward example.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // The catches in this mode reset only textBox1 and the panel,
                                    // except those around cells 16 and 17, which also reset
                                    // label56.
                                    textBox1.Text = "";
                                    // label56 keeps its value in this catch, and only textBox1 and
                                    // panel1 are reset.
                                    panel1.Visible = false;
                                    // Logged, then the cell 10 step runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Cell 10 is worked independently of cell 14.
                                try
                                {
                                    // Cell 9 at 9 passes the test.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Cell 10 = 85.5 in the forward example.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // The input is cleared, but cell 10 keeps its earlier amount.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    // Logged, then the cell 12 step runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Cell 12 step runs regardless of the steps above.
                                try
                                {
                                    // Cell 11 at 0 skips the step.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Otherwise cell 12 = cell 8 × cell 11 / 100.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // Only the input and the panel are reset here.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    // Logged, then the cell 16 step runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Cell 16 is recomputed last.
                                try
                                {
                                    // Cell 15 at 0 skips the step.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Otherwise cell 16 = cell 8 × cell 15 / 100.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    textBox1.Text = "";
                                    // This catch and the next one set label56 to "0", unlike the
                                    // three catches above.
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    // Logged, then the total is rebuilt.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // The total reads all four amounts.
                                try
                                {
                                    // 950 + 85.5 + 0 + 85.5 + 0 = 1121 in the forward example.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                                }
                                catch (Exception Ex)
                                {
                                    // Cell 17 keeps its earlier total on failure.
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    // Logged, then Calcinvoice runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Unlike the earlier modes, label56 is not reset after a
                                // successful apply here.
                                Calcinvoice();
                                // The input is cleared after the invoice update.
                                textBox1.Text = "";
                                // The panel closes after the forward apply.
                                panel1.Visible = false;
                            }
                        }
                        else if (hittestinfo.ColumnIndex == 7)
                        {
                            // This branch has no quantity check, unlike the column 6 branch.
                            Double gg = 0;

                            // gg is rate × percentage / 100 × quantity, the discount for the
                            // whole line.
                            gg = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(textBox1.Text.ToString()) / 100 * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim());
                            // In this branch gg goes into the line discount cell 7.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = gg.ToString();
                            // Amount after discount = rate × quantity − gg. The quantity here is
                            // read from Value.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString()) - gg).ToString("F");
                            // The per-unit discount is derived from the line discount as gg /
                            // quantity.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = (gg / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString("N" + 6);
                            // The amount steps below use the cell 8 just written, e.g. 950.00.
                            try
                            {
                                // 9 in cell 13 passes the test.
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                {
                                    // Cell 14 = 950 × 9 / 100 = 85.5, the same as in the column 6
                                    // branch with equal inputs.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Ex)
                            {
                                // Only the input and the panel are reset.
                                textBox1.Text = "";
                                panel1.Visible = false;
                                // Logged, then the cell 10 step runs.
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                            }
                            // Cell 10 is worked independently of cell 14.
                            try
                            {

                                // Cell 9 at 9 passes the test.
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                {
                                    // Cell 10 = 85.5.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Ex)
                            {
                                // Cell 10 keeps its earlier amount on failure.
                                textBox1.Text = "";
                                panel1.Visible = false;
                                // Logged, then the cell 12 step runs.
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                            }
                            // Cell 12 step runs regardless of the steps above.
                            try
                            {
                                // Cell 11 at 0 skips the step.
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                {
                                    // Otherwise cell 12 = cell 8 × cell 11 / 100.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Ex)
                            {
                                // Only the input and the panel are reset.
                                textBox1.Text = "";
                                panel1.Visible = false;
                                // Logged, then the cell 16 step runs.
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                            }
                            // Cell 16 is recomputed last.
                            try
                            {
                                // Cell 15 at 0 skips the step.
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                {
                                    // Otherwise cell 16 = cell 8 × cell 15 / 100.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Ex)
                            {
                                // label56 is reset here, as in the matching catch of the column 6
                                // branch.
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                // Logged, then the total is rebuilt.
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                            }
                            // The total reads all four amounts.
                            try
                            {
                                // 950 + 85.5 + 0 + 85.5 + 0 = 1121.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                            }
                            catch (Exception Ex)
                            {
                                // Cell 17 keeps its earlier total on failure.
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                // Logged, then Calcinvoice runs.
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                            }
                            // Invoice totals are redone even for a zero quantity, since this
                            // branch has no quantity check.
                            Calcinvoice();
                            // Input is cleared after the invoice update.
                            textBox1.Text = "";
                            // The panel closes, and label56 is left as it was.
                            panel1.Visible = false;
                        }
                    }
                    else
                    {
                        // Refused input leaves the row unchanged and textBox1 as typed.
                        MessageBox.Show("Please Enter some value.");
                    }
                }
                // textBox1 is a percentage, and cell 8 is kept as it is. A discount is split off
                // so that cell 8 exceeds the remainder by that percentage, and the rate is raised
                // so that rate × quantity − discount still equals cell 8.
                if (button5.Text == "Apply Discount Reverse (%)")
                {
                    // Zero passes: ad then equals cell 8, and the discount and rate come out as 0
                    // and cell 8 / quantity.
                    if (textBox1.Text.ToString().Trim() != "")
                    {
                        // As in the forward mode, only a click on column 6 or 7 does anything.
                        if (hittestinfo.ColumnIndex == 6)
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                // ad holds the part of cell 8 left once the percentage is taken
                                // out.
                                Double ad = 0;
                                // ad is the value that grows to cell 8 when raised by the
                                // percentage, e.g. 1000 / (1 + 25 / 100) = 800.
                                ad = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) / (1 + Convert.ToDouble(textBox1.Text.ToString()) / 100);
                                // Per-unit discount = (cell 8 − ad) / quantity, e.g. (1000 − 800)
                                // / 10 = 20.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) - ad) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString();
                                // Line discount = quantity × per-unit discount, e.g. 10 × 20 =
                                // 200.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                // Rate = (discount + cell 8) / quantity, e.g. (200 + 1000) / 10 =
                                // 120. This keeps 120 × 10 − 200 = 1000, so cell 8 and the amounts
                                // recomputed below stay as they were.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) - ad + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString())) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString();
                                // The amount steps follow the discount and rate changes.
                                try
                                {
                                    // 9 in cell 13 passes the test.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Cell 8 was not changed in this mode, so these amounts
                                        // come out the same as before unless a percentage cell
                                        // changed.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // Only the input and the panel are reset.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    // Logged, then the cell 10 step runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Cell 10 is worked independently of cell 14.
                                try
                                {
                                    // Cell 9 at 9 passes the test.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        // With cell 8 at 1000 and 9 percent, cell 10 = 90, the
                                        // same as before the click.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // Cell 10 keeps its earlier amount on failure.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    // Logged, then the cell 12 step runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Cell 12 step runs regardless of the steps above.
                                try
                                {
                                    // Cell 11 at 0 skips the step.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Otherwise cell 12 = cell 8 × cell 11 / 100.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // Only the input and the panel are reset.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    // Logged, then the cell 16 step runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Cell 16 is recomputed last.
                                try
                                {
                                    // Cell 15 at 0 skips the step.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Otherwise cell 16 = cell 8 × cell 15 / 100.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // label56 is reset only in this catch and the next one of this
                                    // branch.
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    // Logged, then the total is rebuilt.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // The total reads all four amounts.
                                try
                                {
                                    // With cell 8 unchanged at 1000 and two 9 percent amounts of
                                    // 90, the total stays 1180.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                                }
                                catch (Exception Ex)
                                {
                                    // Cell 17 keeps its earlier total on failure.
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    // Logged, then Calcinvoice runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Invoice totals are redone for the new rate and discount.
                                Calcinvoice();
                                // Input is cleared after the invoice update.
                                textBox1.Text = "";
                                // The panel closes, and label56 keeps its value.
                                panel1.Visible = false;
                            }
                        }
                        else if (hittestinfo.ColumnIndex == 7)
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                // ad holds the part of cell 8 left once the percentage is taken
                                // out.
                                Double ad = 0;
                                // Same ad as in the column 6 branch: 1000 at 25 gives 800.
                                ad = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) / (1 + Convert.ToDouble(textBox1.Text.ToString()) / 100);
                                // The split-off part goes straight into the line discount: 1000 −
                                // 800 = 200. It is written with plain ToString.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) - ad).ToString();
                                // Per-unit discount = line discount / quantity, e.g. 200 / 10 =
                                // 20.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value.ToString()) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                // Rate = (cell 8 + line discount) / quantity, e.g. 1200 / 10 =
                                // 120. The quantity here is read from Value.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value.ToString())) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                                // The amount steps follow, still based on cell 8, which this
                                // branch leaves unchanged.
                                try
                                {
                                    // 9 in cell 13 passes the test.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Cell 14 = 1000 × 9 / 100 = 90, unchanged from before the
                                        // click.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // Only the input and the panel are reset.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    // Logged, then the cell 10 step runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Cell 10 is worked independently of cell 14.
                                try
                                {
                                    // Cell 9 at 9 passes the test.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Cell 10 = 90.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // Cell 10 keeps its earlier amount on failure.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    // Logged, then the cell 12 step runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Cell 12 step runs regardless of the steps above.
                                try
                                {
                                    // Cell 11 at 0 skips the step.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Otherwise cell 12 = cell 8 × cell 11 / 100.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // Only the input and the panel are reset.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    // Logged, then the cell 16 step runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Cell 16 is recomputed last.
                                try
                                {
                                    // Cell 15 at 0 skips the step.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Otherwise cell 16 = cell 8 × cell 15 / 100.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // label56 is reset here and in the next catch.
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    // Logged, then the total is rebuilt.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // The total reads all four amounts.
                                try
                                {
                                    // 1000 + 90 + 0 + 90 + 0 = 1180, the same as before the click.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                                }
                                catch (Exception Ex)
                                {
                                    // Cell 17 keeps its earlier total on failure.
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    // Logged, then Calcinvoice runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Invoice totals are redone for the new rate and discounts.
                                Calcinvoice();

                                // Input is cleared after the invoice update.
                                textBox1.Text = "";
                                // The panel closes, and label56 keeps its value.
                                panel1.Visible = false;
                            }
                        }
                    }
                    else
                    {
                        // Refused input leaves the row unchanged.
                        MessageBox.Show("Please Enter some value.");
                    }
                }
                // textBox1 is a discount in money. Cell 8 is kept, and the rate is raised by
                // exactly enough that the discount leaves cell 8 unchanged.
                if (button5.Text == "Apply Discount Reverse (Rs)")
                {
                    // Zero passes: the discount becomes 0 and the rate becomes cell 8 / quantity.
                    if (textBox1.Text.ToString().Trim() != "")
                    {
                        // As in the other two-column modes, only a click on column 6 or 7 does
                        // anything.
                        if (hittestinfo.ColumnIndex == 6)
                        {
                            // A zero or blank quantity skips the branch without a message, and the
                            // panel stays open.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                // The typed amount becomes the per-unit discount as given.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = Convert.ToDouble(textBox1.Text.ToString()).ToString();
                                // Rate = cell 8 / quantity + per-unit discount, e.g. 1000 / 10 + 5
                                // = 105, so 105 × 10 − 5 × 10 = 1000.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString()) + Convert.ToDouble(textBox1.Text.ToString())).ToString();
                                // Line discount = quantity × per-unit discount, e.g. 10 × 5 = 50.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                // The amount steps follow the new rate and discount.
                                try
                                {
                                    // 9 in cell 13 passes the test.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Cell 8 was left as it was, so the amounts are recomputed
                                        // from the same base.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // Only the input and the panel are reset.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    // Logged, then the cell 10 step runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Cell 10 is worked independently of cell 14.
                                try
                                {
                                    // Cell 9 at 9 passes the test.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        // With cell 8 still 1000, cell 10 = 90.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // Cell 10 keeps its earlier amount on failure.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    // Logged, then the cell 12 step runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Cell 12 step runs regardless of the steps above.
                                try
                                {
                                    // Cell 11 at 0 skips the step.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Otherwise cell 12 = cell 8 × cell 11 / 100.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // Only the input and the panel are reset.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    // Logged, then the cell 16 step runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Cell 16 is recomputed last.
                                try
                                {
                                    // Cell 15 at 0 skips the step.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Otherwise cell 16 = cell 8 × cell 15 / 100.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // label56 is reset here and in the next catch.
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    // Logged, then the total is rebuilt.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // The total reads all four amounts.
                                try
                                {
                                    // 1000 + 90 + 0 + 90 + 0 = 1180, unchanged by the rate rework.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                                }
                                catch (Exception Ex)
                                {
                                    // Cell 17 keeps its earlier total on failure.
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    // Logged, then Calcinvoice runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Invoice totals are redone for the new rate.
                                Calcinvoice();
                                // Input is cleared after the invoice update.
                                textBox1.Text = "";
                                // The panel closes, and label56 keeps its value.
                                panel1.Visible = false;
                            }
                        }
                        else if (hittestinfo.ColumnIndex == 7)
                        {
                            // A zero or blank quantity skips the branch without a message.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                // The typed amount becomes the line discount as given.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = Convert.ToDouble(textBox1.Text.ToString()).ToString();
                                // Rate = (cell 8 + line discount) / quantity, e.g. (1000 + 50) /
                                // 10 = 105.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value.ToString())) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                                // Per-unit discount = line discount / quantity, e.g. 50 / 10 = 5.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].FormattedValue.ToString().Trim()) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                // The amount steps follow the new rate and discount.
                                try
                                {
                                    // 9 in cell 13 passes the test.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // With cell 8 still 1000, cell 14 = 90.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // Only the input and the panel are reset.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    // Logged, then the cell 10 step runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Cell 10 is worked independently of cell 14.
                                try
                                {
                                    // Cell 9 at 9 passes the test.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Cell 10 = 90.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // Cell 10 keeps its earlier amount on failure.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    // Logged, then the cell 12 step runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Cell 12 step runs regardless of the steps above.
                                try
                                {
                                    // Cell 11 at 0 skips the step.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Otherwise cell 12 = cell 8 × cell 11 / 100.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // Only the input and the panel are reset.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    // Logged, then the cell 16 step runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Cell 16 is recomputed last.
                                try
                                {
                                    // Cell 15 at 0 skips the step.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Otherwise cell 16 = cell 8 × cell 15 / 100.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // label56 is reset here and in the next catch.
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    // Logged, then the total is rebuilt.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // The total reads all four amounts.
                                try
                                {
                                    // 1000 + 90 + 0 + 90 + 0 = 1180.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                                }
                                catch (Exception Ex)
                                {
                                    // Cell 17 keeps its earlier total on failure.
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    // Logged, then Calcinvoice runs.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
                                }
                                // Invoice totals are redone for the new rate.
                                Calcinvoice();
                                // Input is cleared after the invoice update.
                                textBox1.Text = "";
                                // The panel closes, and label56 keeps its value.
                                panel1.Visible = false;
                            }
                        }
                    }
                    else
                    {
                        // Refused input leaves the row unchanged and textBox1 as typed.
                        MessageBox.Show("Please Enter some value.");
                    }
                }
            }
            catch (Exception Ex)
            {
                // Reached by failures outside the inner tries, such as input that is not numeric,
                // a blank percentage in the back-calculation, or a row with no value. label56 is
                // not reset here, and any cells written before the failure keep their new values.
                textBox1.Text = "";
                // The panel is hidden even when the failure came before any cell was written, for
                // example on non-numeric input.
                panel1.Visible = false;
                // The log entry uses the same format as the inner catches.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now
                 + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
