/*
 * Recalculates one line of the purchase grid dataGridView4 from a figure typed into a small entry
 * panel, then refreshes the invoice through Calcinvoice1. button23_Click picks one of seven modes
 * by its caption: box quantity, a rupee or percent discount off the line total, a target total,
 * and forward or reverse discounts keyed to the clicked column 6 or 7. Every mode works in the
 * same order: quantity, rate or discount first, then column 8, then the four tax amounts from
 * column 8, then column 17, and only then Calcinvoice1, because each step reads cells written by
 * the step before. button24_Click and button25_Click feed reverse1, which backs a taxable value
 * out of a bill amount, while textBox21_Leave keeps price, discount and bill amount in step on
 * panel8. All handlers act on the row at hittestinfo1.RowIndex, so it must point at a live row
 * first, and failures are appended to the path held in file.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Web;
using Microsoft.Win32;
using System.IO;
using System.Security.Cryptography;

using System.Drawing.Printing;
using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Net.NetworkInformation;
using System.Diagnostics;
using Newtonsoft.Json.Linq;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Applies the adjustment named by button23's caption to the grid row at
        /// hittestinfo1.RowIndex, taking the entered figure from textBox20. The formulas below use
        /// the columns this way: 4 is quantity and 5 is rate. 6 is discount per unit and 7 is
        /// discount for the whole line. 8 is 5 × 4 − 4 × 6. The pairs 9/10, 11/12, 13/14 and 15/16
        /// each hold a percentage and the amount that percentage gives on column 8. 17 is 8 + 10 +
        /// 12 + 14 + 16.
        /// </summary>
        private void button23_Click(object sender, EventArgs e)
        {
            // The outer try catches whatever the per-step handlers do not: non-numeric entries,
            // null cell values in unguarded reads and a bad row index. Cells are written one at a
            // time, so a throw part way through leaves the earlier cells changed. In the rupee
            // branch, for instance, columns 17 and 8 may already be new while column 6 still holds
            // its old value.
            try
            {
                // The mode is chosen by exact caption text, so a renamed button caption silently
                // disables its branch. No branch changes button23.Text, so at most one branch runs
                // per click.
                if (button23.Text == "Apply Box")
                {
                    // Only an exact "0" is rejected, so "0.0" gets through. A non-numeric entry is
                    // handled by the catch below.
                    if (textBox20.Text.Trim() != "" && textBox20.Text.Trim() != "0")
                    {
                        // This inner try covers only the quantity lookup and the writes of columns
                        // 4, 8 and 7. The tax steps after it run whether it succeeds or falls
                        // back. If the repricing in its own catch throws, for example on a
                        // non-numeric rate cell, that throw goes to the outer handler, and the
                        // taxes, the total and Calcinvoice1 are all skipped.
                        try
                        {
                            // dt10 starts as an empty table and is replaced by the query result on
                            // the next statement.
                            DataTable dt10 = new DataTable();
                            // Convert.ToInt64 turns column 0 into a whole number before it goes
                            // into the SQL text. An ID that does not parse as an integer throws,
                            // and the catch below then sets quantity to 1.
                            dt10 = Database.Select("Select ItemCountPurchase from ItemList where ID = " + Convert.ToInt64(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[0].Value.ToString()).ToString() + "");
                            // Only the first returned row is read, so further rows for the same ID
                            // have no effect.
                            if (dt10.Rows.Count > 0)
                            {
                                double N = 0;
                                // If ItemCountPurchase is NULL (DBNull prints as an empty string)
                                // or not numeric, TryParse fails and the line falls back to a
                                // quantity of 1.
                                if (Double.TryParse(dt10.Rows[0][0].ToString(), out N) == false)
                                {
                                    // Quantity is stored as the string "1" here but as a double in
                                    // the other path. Later reads go through FormattedValue or
                                    // ToString, so either form works.
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].Value = "1";
                                    // Column 8 is read after column 4 is set, so it uses the new
                                    // quantity. Reversing these lines would price the old
                                    // quantity.
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString()));
                                    // Fallback example: rate 50 and per-unit discount 2 at
                                    // quantity 1 give column 8 = 50 − 2 = 48 and column 7 = 1 × 2
                                    // = 2.
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString().Trim()));
                                }
                                else
                                {
                                    // Quantity = units per box × boxes entered. Example: 12 per
                                    // box and 3 boxes give 36. With rate 50 and discount 2, column
                                    // 8 = 1800 − 72 = 1728 and column 7 = 72. A non-numeric entry
                                    // throws, and the catch below sets quantity to 1.
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].Value = (Convert.ToDouble(dt10.Rows[0][0].ToString()) * Convert.ToDouble(textBox20.Text.ToString()));
                                    // Column 4 now holds a double, and this formula reads it back
                                    // through FormattedValue. It therefore parses the text the
                                    // column displays under its cell style, not the raw double.
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString()));
                                    // Box mode never touches column 6, so the per-unit discount
                                    // already on the line is kept and only multiplied by the new
                                    // quantity.
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString().Trim()));
                                }
                            }
                            else
                            {
                                // No ItemList row for this ID: the line is priced for one unit.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].Value = "1";
                                // This is the same quantity-of-one repricing as the parse
                                // fallback. The rate and discount cells must still parse.
                                // Otherwise the throw reaches the catch below, which repeats the
                                // same writes, throws again and ends in the outer handler.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString()));
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString().Trim()));
                            }
                        }
                        catch
                        {
                            // Any failure in the lookup or in the quantity arithmetic ends with a
                            // quantity of 1 and a repriced line, not a skipped one.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].Value = "1";
                            // Rate and discount are read again here, so this path needs numeric
                            // rate and discount cells just as the others do.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString()));
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString().Trim()));
                        }

                        // Each tax step sits in its own try. A bad percentage cell logs and the
                        // remaining steps still run. Its catch clears textBox20 and hides panel7,
                        // but the entry has already been read, so later steps are unaffected.
                        try
                        {
                            // Only an exact "0" or an empty percentage skips the step, so "0.00"
                            // still runs and writes 0. A skipped step leaves the amount cell
                            // holding whatever it had before.
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                            {
                                // Amount = column 8 × percentage / 100. Example: 1728 at 9 % gives
                                // 155.52.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Je1)
                        {
                            // Clearing the entry here does not end the method. The remaining tax
                            // steps, the total and Calcinvoice1 still run, and the closing steps
                            // clear it again.
                            textBox20.Text = "";
                            // label109 is reset to "0" in each failure handler of this branch, the
                            // same value the closing steps give it.
                            label109.Text = "0";
                            // Hiding panel7 inside a handler only changes what is shown. The later
                            // steps still write to the row.
                            panel7.Visible = false;
                            // Each log entry is a blank line, the time, the exception type and its
                            // message. It ends with the stack trace from its last space onward.
                            // When symbols are present, that is the line number of this handler's
                            // frame.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je1.GetType() + Environment.NewLine + Je1.Message.ToString() + Je1.StackTrace.Substring(Je1.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            // Second tax pair, 9 into 10. The steps are independent: each reads
                            // only column 8 and its own percentage, so their order does not change
                            // any result.
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                            {
                                // Example: 1728 at 6 % gives 103.68. The amount is stored as a
                                // double, not as formatted text.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Je2)
                        {
                            textBox20.Text = "";
                            label109.Text = "0";
                            panel7.Visible = false;
                            // Each tax step is a single assignment, so when one throws, its amount
                            // cell is left exactly as it was before the click.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je2.GetType() + Environment.NewLine + Je2.Message.ToString() + Je2.StackTrace.Substring(Je2.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            // Third pair, 11 into 12, behind the same guard on an exact "0" or
                            // empty percentage.
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                            {
                                // Example: 1728 at 12 % gives 207.36.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Je3)
                        {
                            textBox20.Text = "";
                            label109.Text = "0";
                            panel7.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je3.GetType() + Environment.NewLine + Je3.Message.ToString() + Je3.StackTrace.Substring(Je3.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            // Fourth pair, 15 into 16, behind the same guard.
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                            {
                                // Example: 1728 at 1.5 % gives 25.92.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Je4)
                        {
                            textBox20.Text = "";
                            label109.Text = "0";
                            panel7.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je4.GetType() + Environment.NewLine + Je4.Message.ToString() + Je4.StackTrace.Substring(Je4.StackTrace.LastIndexOf(' ')));
                        }

                        // The sum reads all four amount cells, including any left from a skipped
                        // step, and each must parse as a number. An empty amount cell throws into
                        // the handler below, and column 17 then keeps its old value.
                        try
                        {
                            // The total adds column 8 and the four amount columns only, never the
                            // percentage columns. Example: 1728 + 155.52 + 155.52 with columns 14
                            // and 16 at 0 gives 2039.04.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                        }
                        catch (Exception Je5)
                        {
                            // When this runs, only the total failed. The tax amounts above are
                            // already written, and Calcinvoice1 still follows.
                            textBox20.Text = "";
                            label109.Text = "0";
                            panel7.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je5.GetType() + Environment.NewLine + Je5.Message.ToString() + Je5.StackTrace.Substring(Je5.StackTrace.LastIndexOf(' ')));
                        }
                        // Every branch calls this only after the row's columns are rewritten. A
                        // failure in a single tax step above still reaches it.
                        Calcinvoice1();
                        // Closing steps on success: clear the entry, reset label109 and hide the
                        // entry panel.
                        textBox20.Text = "";
                        label109.Text = "0";
                        panel7.Visible = false;
                    }
                    else
                    {
                        // After this message the entry and panel7 stay as they were, so the user
                        // can correct the figure and click again. The row is unchanged.
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }
                // Takes a rupee amount off the line total (column 17), then works backwards to the
                // taxable amount, the per-unit discount and the taxes.
                if (button23.Text == "Discount RS")
                {
                    // Same entry rule as the box branch: empty or exactly "0" is refused.
                    if (textBox20.Text.Trim() != "" && textBox20.Text.Trim() != "0")
                    {
                        // Column 17's Value must be non-null and numeric. Otherwise this throws to
                        // the outer handler before anything is written.
                        double Apply_discount = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value.ToString()) - Convert.ToDouble(textBox20.Text.ToString());

                        // ttt receives the taxable amount for the line after the rupee discount.
                        // It is set on the next statement before anything reads it.
                        double ttt = 0;
                        // Backs the taxable amount out of the new total by dividing by 1 plus the
                        // sum of all four percentages. Example: total 1180 less 100 gives 1080.
                        // With percentages 9, 9, 0 and 0 this yields 1080 / 1.18 = 915.25. All
                        // four percentage cells must parse as numbers here, because unlike the
                        // steps below this one has no guard. An empty cell throws to the handler
                        // at the end of the method.
                        ttt = Convert.ToDouble(Apply_discount.ToString("F")) / (1 + (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString())) / 100);
                        // Apply_discount goes through "F" twice: once above to feed the division
                        // and again here for the stored total. Both therefore hold the same
                        // two-decimal figure. Example: 1079.996 becomes "1080.00".
                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = Apply_discount.ToString("F");

                        // Stored as two-decimal text. With the earlier example, 915.2542… becomes
                        // "915.25", and the tax steps below read this rounded figure.
                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value = ttt.ToString("F");
                        // The per-unit discount is recomputed so that rate × quantity − quantity ×
                        // discount reproduces ttt. Example: rate 100 and quantity 10 give (1000 −
                        // 915.25) / 10 = 8.474576. The divisor is read from Value, not
                        // FormattedValue, so an empty Value throws to the outer handler.
                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].Value = ((Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim()) - ttt) / Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);


                        // Taxes are rebuilt from the new column 8 with the same per-step guards as
                        // the box branch.
                        try
                        {
                            // These steps read column 8 through FormattedValue, so they work from
                            // the two-decimal text written above, not from ttt itself.
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                            {
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Je1)
                        {
                            // A failure here clears the entry and hides the panel, but the
                            // remaining steps, Calcinvoice1 and the closing steps still run.
                            textBox20.Text = "";
                            label109.Text = "0";
                            panel7.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je1.GetType() + Environment.NewLine + Je1.Message.ToString() + Je1.StackTrace.Substring(Je1.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                            {
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Je2)
                        {
                            textBox20.Text = "";
                            label109.Text = "0";
                            panel7.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je2.GetType() + Environment.NewLine + Je2.Message.ToString() + Je2.StackTrace.Substring(Je2.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                            {
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Je3)
                        {
                            textBox20.Text = "";
                            label109.Text = "0";
                            panel7.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je3.GetType() + Environment.NewLine + Je3.Message.ToString() + Je3.StackTrace.Substring(Je3.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                            {
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Je4)
                        {
                            textBox20.Text = "";
                            label109.Text = "0";
                            panel7.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je4.GetType() + Environment.NewLine + Je4.Message.ToString() + Je4.StackTrace.Substring(Je4.StackTrace.LastIndexOf(' ')));
                        }

                        try
                        {
                            // The rebuilt total can differ from the target by rounding, because
                            // column 8 was stored with "F". Example: 915.25 + 2 × 82.3725 =
                            // 1079.995 instead of 1080.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                        }
                        catch (Exception Je5)
                        {
                            textBox20.Text = "";
                            label109.Text = "0";
                            panel7.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je5.GetType() + Environment.NewLine + Je5.Message.ToString() + Je5.StackTrace.Substring(Je5.StackTrace.LastIndexOf(' ')));
                        }
                        Calcinvoice1();
                        textBox20.Text = "";
                        label109.Text = "0";
                        panel7.Visible = false;
                    }
                    else
                    {
                        // Same message as the box branch. Nothing in the row has changed and the
                        // panel stays open.
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }
                // Takes a percentage off the line total (column 17), then works backwards to the
                // taxable amount, the per-unit discount and the taxes.
                if (button23.Text == "Discount Per")
                {
                    // Here the entry is a percentage of the current total. Empty and exactly "0"
                    // are refused, but any other number is used as it stands: 100 brings the total
                    // to 0, and larger entries make it negative.
                    if (textBox20.Text.Trim() != "" && textBox20.Text.Trim() != "0")
                    {
                        // Example: total 1180 at 10 % becomes 1062.00. With percentages summing to
                        // 18, the taxable amount becomes 1062 / 1.18 = 900.
                        double Apply_discount = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value.ToString()) - ((Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value) * Convert.ToDouble(textBox20.Text.ToString())) / 100);

                        double ttt = 0;
                        // Same back-out as the rupee branch: new total / (1 + sum of the four
                        // percentages / 100). All four cells must hold numbers.
                        ttt = Convert.ToDouble(Apply_discount.ToString("F")) / (1 + (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString())) / 100);
                        // Stored as two-decimal text and overwritten by the rebuilt sum further
                        // down. With the 10 % example both come to 1062, because 900 is exact.
                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = Apply_discount.ToString("F");

                        // In the example this stores "900.00", which the tax steps below read.
                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value = ttt.ToString("F");
                        // The per-unit discount is solved as in the rupee branch. Example: rate
                        // 100, quantity 10 and ttt 900 give (1000 − 900) / 10 = "10.000000".
                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].Value = ((Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim()) - ttt) / Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                        // Column 7 then becomes 10 × 10 = "100.000000".
                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);


                        // Taxes follow from the new column 8 with the same per-step guards as
                        // above.
                        try
                        {
                            // Percent example: 900 at 9 % gives 81 for column 14.
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                            {
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Je1)
                        {
                            textBox20.Text = "";
                            label109.Text = "0";
                            panel7.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je1.GetType() + Environment.NewLine + Je1.Message.ToString() + Je1.StackTrace.Substring(Je1.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                            {
                                // Column 10 at 9 % also gives 81. Steps with 0 in columns 11 and
                                // 15 are skipped, leaving 12 and 16 as they were.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Je2)
                        {
                            textBox20.Text = "";
                            label109.Text = "0";
                            panel7.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je2.GetType() + Environment.NewLine + Je2.Message.ToString() + Je2.StackTrace.Substring(Je2.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                            {
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Je3)
                        {
                            textBox20.Text = "";
                            label109.Text = "0";
                            panel7.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je3.GetType() + Environment.NewLine + Je3.Message.ToString() + Je3.StackTrace.Substring(Je3.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                            {
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                            }
                        }
                        catch (Exception Je4)
                        {
                            textBox20.Text = "";
                            label109.Text = "0";
                            panel7.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je4.GetType() + Environment.NewLine + Je4.Message.ToString() + Je4.StackTrace.Substring(Je4.StackTrace.LastIndexOf(' ')));
                        }

                        try
                        {
                            // With 12 and 16 holding 0, the sum is 900 + 81 + 81 = 1062, the same
                            // as the discounted total stored above.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                        }
                        catch (Exception Je5)
                        {
                            textBox20.Text = "";
                            label109.Text = "0";
                            panel7.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je5.GetType() + Environment.NewLine + Je5.Message.ToString() + Je5.StackTrace.Substring(Je5.StackTrace.LastIndexOf(' ')));
                        }
                        // Calcinvoice1 sees the row only after column 17 holds its final value.
                        Calcinvoice1();
                        textBox20.Text = "";
                        label109.Text = "0";
                        panel7.Visible = false;
                    }
                    else
                    {
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }
                // Sets the line total to the entered figure and solves for the rate that produces
                // it, keeping the quantity and the per-unit discount.
                if (button23.Text == "Apply Reverse")
                {
                    // Only an empty entry is rejected here, so 0 is accepted as a target total. A
                    // non-numeric entry throws to the outer handler.
                    if (textBox20.Text.ToString().Trim() != "")
                    {
                        // Quantity is the divisor in the reverse formulas. When it is 0 or empty,
                        // nothing changes, no message is shown and panel7 stays open.
                        if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                        {

                            // Column 17 holds the entered total until the sum below replaces it.
                            // If that sum throws, the entered value stays.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = Convert.ToDouble(textBox20.Text.ToString()).ToString("F");
                            // ttt receives the taxable amount backed out of the target, and dd1
                            // the rate that yields it.
                            double ttt = 0, dd1 = 0;
                            // The entered figure is the target total. The taxable amount is the
                            // target divided by 1 plus the summed percentages. Example: 1180 with
                            // percentages summing to 18 gives 1000.00.
                            ttt = Convert.ToDouble(textBox20.Text.ToString()) / (1 + (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString())) / 100);
                            // New rate = (per-unit discount × quantity + taxable) / quantity, so
                            // that 5 × 4 − 4 × 6 equals ttt. Example: quantity 10 and discount 2
                            // give (20 + 1000) / 10 = 102.
                            dd1 = ((Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString())) + ttt) / Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString());

                            // In the example this stores "1000.00". The tax steps read this text.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value = Convert.ToDouble(ttt).ToString("F");
                            // The rate is stored with ToString(), keeping full precision, whereas
                            // other branches round with "N6".
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].Value = Convert.ToDouble(dd1).ToString();
                            // Column 7 keeps the old per-unit discount times quantity. In the
                            // example that is 10 × 2 = 20, stored as a double. Column 6 itself is
                            // not touched in this mode.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString().Trim()));


                            // Taxes are rebuilt from the new column 8 with the same per-step
                            // guards as above.
                            try
                            {
                                if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                {
                                    // Reverse example: 1000.00 at 9 % gives 90 for column 14.
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Je1)
                            {
                                textBox20.Text = "";
                                label109.Text = "0";
                                panel7.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je1.GetType() + Environment.NewLine + Je1.Message.ToString() + Je1.StackTrace.Substring(Je1.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                {
                                    // Column 10 at 9 % likewise gives 90.
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Je2)
                            {
                                textBox20.Text = "";
                                label109.Text = "0";
                                panel7.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je2.GetType() + Environment.NewLine + Je2.Message.ToString() + Je2.StackTrace.Substring(Je2.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                {
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Je3)
                            {
                                textBox20.Text = "";
                                label109.Text = "0";
                                panel7.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je3.GetType() + Environment.NewLine + Je3.Message.ToString() + Je3.StackTrace.Substring(Je3.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                {
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Je4)
                            {
                                textBox20.Text = "";
                                label109.Text = "0";
                                panel7.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je4.GetType() + Environment.NewLine + Je4.Message.ToString() + Je4.StackTrace.Substring(Je4.StackTrace.LastIndexOf(' ')));
                            }

                            try
                            {
                                // With 12 and 16 holding 0, the rebuilt total is 1000 + 90 + 90 =
                                // 1180, matching the target entered.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                            }
                            catch (Exception Je5)
                            {
                                textBox20.Text = "";
                                label109.Text = "0";
                                panel7.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je5.GetType() + Environment.NewLine + Je5.Message.ToString() + Je5.StackTrace.Substring(Je5.StackTrace.LastIndexOf(' ')));
                            }
                            // Calcinvoice1 and the closing steps are reached only when the
                            // quantity guard passed. This mode resets label109 as well as the
                            // entry.
                            Calcinvoice1();
                            label109.Text = "0";
                            textBox20.Text = "";
                            panel7.Visible = false;
                        }

                    }
                    else
                    {
                        // Only an empty entry produces this message. The row is unchanged.
                        MessageBox.Show("Please Enter some value.");
                    }
                }

                // Turns a percentage of the rate into a discount, then reprices column 8 and the
                // taxes.
                if (button23.Text == "Apply Discount Forward")
                {
                    // As in Apply Reverse, only an empty entry is refused. An entry of 0 is
                    // accepted and gives a discount of 0, so column 8 becomes rate × quantity.
                    if (textBox20.Text.ToString().Trim() != "")
                    {
                        // The meaning of the entered percentage depends on which cell was hit.
                        // Column 6 applies it per unit, and column 7 applies it once for the whole
                        // line. A hit on any other column changes nothing, shows no message and
                        // leaves panel7 open.
                        if (hittestinfo1.ColumnIndex == 6)
                        {
                            // The quantity guard covers the column 6 case only. When it fails,
                            // nothing is written and no message appears.
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                // dd receives the per-unit discount.
                                double dd = 0;
                                // Per-unit discount = rate × percentage / 100. Column 8 then takes
                                // it off every unit. Example: rate 200, 5 %, quantity 3 give 10
                                // per unit, column 8 = 600 − 30 = 570.00 and column 7 = 30.000000.
                                dd = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(textBox20.Text.ToString()) / 100);
                                // Stored with ToString() at full precision. Column 7 below reads
                                // it back through FormattedValue.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].Value = dd.ToString();
                                // Column 8 uses dd directly rather than the cell just written,
                                // then rounds the result to two places with "F".
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value = ((Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].FormattedValue.ToString().Trim())) - ((dd * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim())))).ToString("F");
                                // This reads column 6 after it is written, so any display format
                                // on that column carries into column 7.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);


                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Forward example: 570 at 9 % gives 51.3 for column 14.
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je1)
                                {
                                    // Like every tax step, this is a single assignment, so a throw
                                    // leaves column 14 as it was before the click.
                                    textBox20.Text = "";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je1.GetType() + Environment.NewLine + Je1.Message.ToString() + Je1.StackTrace.Substring(Je1.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je2)
                                {
                                    textBox20.Text = "";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je2.GetType() + Environment.NewLine + Je2.Message.ToString() + Je2.StackTrace.Substring(Je2.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je3)
                                {
                                    textBox20.Text = "";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je3.GetType() + Environment.NewLine + Je3.Message.ToString() + Je3.StackTrace.Substring(Je3.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je4)
                                {
                                    textBox20.Text = "";
                                    label109.Text = "0";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je4.GetType() + Environment.NewLine + Je4.Message.ToString() + Je4.StackTrace.Substring(Je4.StackTrace.LastIndexOf(' ')));
                                }

                                try
                                {
                                    // With columns 10 and 14 at 51.3 and columns 12 and 16 at 0,
                                    // the total is 570 + 51.3 + 51.3 = 672.6.
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                                }
                                catch (Exception Je5)
                                {
                                    textBox20.Text = "";
                                    label109.Text = "0";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je5.GetType() + Environment.NewLine + Je5.Message.ToString() + Je5.StackTrace.Substring(Je5.StackTrace.LastIndexOf(' ')));
                                }
                                // Closing in this mode clears the entry and hides panel7. label109
                                // keeps its value unless the 15/16 handler or the total handler
                                // reset it.
                                Calcinvoice1();
                                textBox20.Text = "";
                                panel7.Visible = false;
                            }
                        }
                        else if (hittestinfo1.ColumnIndex == 7)
                        {
                            // dd receives the discount for the whole line.
                            double dd = 0;
                            // The percentage is taken of the rate times the quantity, the discount
                            // for the whole line. Example: rate 200, 5 %, quantity 3 give column
                            // 7 = 30, column 8 = 600 − 30 = 570.00 and column 6 = 30 / 3 = 10.000000.
                            dd = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(textBox20.Text.ToString()) / 100) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim());
                            // Stored with ToString() at full precision, so a discount of 30 is
                            // kept as "30".
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value = dd.ToString();
                            // Quantity is read from Value here but from FormattedValue when dd was
                            // computed. A null Value throws to the outer handler after column 7
                            // has already changed.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value = ((Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].Value.ToString())) - dd).ToString("F");
                            // This path has no quantity check. Quantity is the divisor here, and a
                            // double division by 0 gives Infinity or NaN instead of throwing.
                            dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].Value = (dd / Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString("N" + 6);

                            try
                            {
                                if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                {
                                    // Same tax steps as the column 6 case. With the same rate,
                                    // percentage and quantity, column 8 is again 570, so the
                                    // amounts match that case.
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Je1)
                            {
                                textBox20.Text = "";
                                panel7.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je1.GetType() + Environment.NewLine + Je1.Message.ToString() + Je1.StackTrace.Substring(Je1.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                {
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Je2)
                            {
                                textBox20.Text = "";
                                panel7.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je2.GetType() + Environment.NewLine + Je2.Message.ToString() + Je2.StackTrace.Substring(Je2.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                {
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Je3)
                            {
                                textBox20.Text = "";
                                panel7.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je3.GetType() + Environment.NewLine + Je3.Message.ToString() + Je3.StackTrace.Substring(Je3.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                {
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                                }
                            }
                            catch (Exception Je4)
                            {
                                textBox20.Text = "";
                                label109.Text = "0";
                                panel7.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je4.GetType() + Environment.NewLine + Je4.Message.ToString() + Je4.StackTrace.Substring(Je4.StackTrace.LastIndexOf(' ')));
                            }

                            try
                            {
                                // Same sum as the column 6 case. With the example figures it again
                                // comes to 672.6.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                            }
                            catch (Exception Je5)
                            {
                                textBox20.Text = "";
                                label109.Text = "0";
                                panel7.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je5.GetType() + Environment.NewLine + Je5.Message.ToString() + Je5.StackTrace.Substring(Je5.StackTrace.LastIndexOf(' ')));
                            }
                            // Same closing as the column 6 case.
                            Calcinvoice1();
                            textBox20.Text = "";
                            panel7.Visible = false;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please Enter some value.");
                    }
                }

                // Adds a percentage discount on top of the current taxable amount by raising the
                // rate, leaving column 8 as it is.
                if (button23.Text == "Apply Discount Reverse (%)")
                {
                    // Only empty is refused. An entry of 0 makes d1 equal column 8, so both
                    // discount columns become 0 and the rate becomes column 8 / quantity.
                    if (textBox20.Text.ToString().Trim() != "")
                    {
                        // As in the forward mode, the clicked column decides what the entry means,
                        // and any other column leaves the row as it is.
                        if (hittestinfo1.ColumnIndex == 6)
                        {
                            // Same quantity guard as the other reverse branches. When it fails,
                            // the row is untouched and the panel stays open.
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                double d1 = 0;
                                // d1 is the amount that, raised by the entered percentage, gives
                                // the current column 8. The discount is the difference between
                                // them. Example: column 8 1100 and 10 % give d1 = 1100 / 1.10 =
                                // 1000, so the discount is 100. That is 10 % of d1, not 10 % of
                                // 1100.
                                d1 = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value.ToString()) / (1 + (Convert.ToDouble(textBox20.Text.ToString()) / 100));
                                // Per-unit discount = (column 8 − d1) / quantity, stored with
                                // ToString(). In the example that is (1100 − 1000) / 4 = 25.
                                // Column 8 is read from Value, so it must be non-null or the outer
                                // handler is reached.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].Value = ((Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value.ToString()) - d1) / Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString();
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                // The rate is raised to (discount for the line + column 8) /
                                // quantity, so that 5 × 4 − 4 × 6 still equals the old column 8.
                                // Example: column 8 1100 at 10 % gives d1 1000 and a discount of
                                // 100. With quantity 4, column 6 becomes 25, column 7 becomes 100
                                // and the rate becomes (100 + 1100) / 4 = 300.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].Value = ((Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value.ToString()) - d1 + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value.ToString())) / Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString();

                                // Column 8 is never written in this branch. The taxes and total
                                // below are therefore rebuilt from the same taxable amount, and
                                // only the split between rate and discount changes.
                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Tax example: column 8 is still 1100, so at 9 % column 14
                                        // is 99. With unchanged percentages, that is what the cell
                                        // held before the click.
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je1)
                                {
                                    textBox20.Text = "";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je1.GetType() + Environment.NewLine + Je1.Message.ToString() + Je1.StackTrace.Substring(Je1.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je2)
                                {
                                    textBox20.Text = "";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je2.GetType() + Environment.NewLine + Je2.Message.ToString() + Je2.StackTrace.Substring(Je2.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je3)
                                {
                                    textBox20.Text = "";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je3.GetType() + Environment.NewLine + Je3.Message.ToString() + Je3.StackTrace.Substring(Je3.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je4)
                                {
                                    textBox20.Text = "";
                                    label109.Text = "0";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je4.GetType() + Environment.NewLine + Je4.Message.ToString() + Je4.StackTrace.Substring(Je4.StackTrace.LastIndexOf(' ')));
                                }

                                try
                                {
                                    // Total: 1100 + 99 + 99 = 1298 with 9 % in columns 9 and 13
                                    // and zeros in 12 and 16.
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                                }
                                catch (Exception Je5)
                                {
                                    textBox20.Text = "";
                                    label109.Text = "0";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je5.GetType() + Environment.NewLine + Je5.Message.ToString() + Je5.StackTrace.Substring(Je5.StackTrace.LastIndexOf(' ')));
                                }
                                // Calcinvoice1 runs only inside the quantity guard.
                                Calcinvoice1();
                                textBox20.Text = "";
                                panel7.Visible = false;
                            }
                        }
                        else if (hittestinfo1.ColumnIndex == 7)
                        {
                            // Same guard on quantity. When it fails, the row and the panel stay as
                            // they were.
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {

                                double d1 = 0;
                                // Same split as the column 6 case: d1 = column 8 / (1 + percentage
                                // / 100). Here the difference goes to column 7 as the whole-line
                                // discount, and the per-unit value is derived from it.
                                d1 = Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value.ToString()) / (1 + (Convert.ToDouble(textBox20.Text.ToString()) / 100));
                                // Column 7 is stored with ToString(), which keeps full precision.
                                // The next line divides it by quantity.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value.ToString()) - d1).ToString();
                                // Per-unit discount = column 7 / quantity, reading column 7 from
                                // the full-precision Value just written.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value.ToString()) / Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                // Rate = (column 8 + column 7) / quantity. Column 8 stays as it
                                // was, so taxes and total come out unchanged. Example: 1100 at 10
                                // % with quantity 4 gives column 7 = 100, column 6 = 25.000000 and
                                // rate = 300.000000.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].Value = ((Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value.ToString()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value.ToString())) / Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);

                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Column 8 is never written in this case either, so these
                                        // amounts are rebuilt from the unchanged taxable value.
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je1)
                                {
                                    textBox20.Text = "";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je1.GetType() + Environment.NewLine + Je1.Message.ToString() + Je1.StackTrace.Substring(Je1.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je2)
                                {
                                    textBox20.Text = "";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je2.GetType() + Environment.NewLine + Je2.Message.ToString() + Je2.StackTrace.Substring(Je2.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je3)
                                {
                                    textBox20.Text = "";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je3.GetType() + Environment.NewLine + Je3.Message.ToString() + Je3.StackTrace.Substring(Je3.StackTrace.LastIndexOf(' ')));
                                }

                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je4)
                                {
                                    textBox20.Text = "";
                                    label109.Text = "0";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je4.GetType() + Environment.NewLine + Je4.Message.ToString() + Je4.StackTrace.Substring(Je4.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                                }
                                catch (Exception Je5)
                                {
                                    textBox20.Text = "";
                                    label109.Text = "0";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je5.GetType() + Environment.NewLine + Je5.Message.ToString() + Je5.StackTrace.Substring(Je5.StackTrace.LastIndexOf(' ')));
                                }
                                // Same closing as the column 6 case: recalculate, clear the entry
                                // and hide panel7.
                                Calcinvoice1();
                                textBox20.Text = "";
                                panel7.Visible = false;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please Enter some value.");
                    }
                }

                // Sets a rupee discount while keeping column 8, by solving for the rate.
                if (button23.Text == "Apply Discount Reverse (Rs)")
                {
                    // Only empty is refused. An entry of 0 sets a discount of 0 and a rate of
                    // column 8 / quantity, in both the column 6 and column 7 cases.
                    if (textBox20.Text.ToString().Trim() != "")
                    {
                        // Column 6 treats the entry as per unit and column 7 as for the whole
                        // line. Any other column leaves the row as it is.
                        if (hittestinfo1.ColumnIndex == 6)
                        {
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                // The entered figure is stored as the per-unit discount without
                                // rounding.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].Value = Convert.ToDouble(textBox20.Text.ToString()).ToString();
                                // The entered value is the discount per unit. The rate is rebuilt
                                // as column 8 / quantity + discount, so column 8 is kept. Example:
                                // column 8 1000, quantity 4, discount 5 give rate 255 and column 7
                                // = 20. The rate is stored with ToString(), which keeps full
                                // precision.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].Value = ((Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value.ToString()) / Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].Value.ToString())) + Convert.ToDouble(textBox20.Text.ToString())).ToString();
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);

                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // As in the percentage variant, column 8 is read
                                        // unchanged, so with unchanged percentages these steps
                                        // rewrite the same amounts.
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je1)
                                {
                                    textBox20.Text = "";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je1.GetType() + Environment.NewLine + Je1.Message.ToString() + Je1.StackTrace.Substring(Je1.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je2)
                                {
                                    textBox20.Text = "";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je2.GetType() + Environment.NewLine + Je2.Message.ToString() + Je2.StackTrace.Substring(Je2.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je3)
                                {
                                    textBox20.Text = "";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je3.GetType() + Environment.NewLine + Je3.Message.ToString() + Je3.StackTrace.Substring(Je3.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je4)
                                {
                                    textBox20.Text = "";
                                    label109.Text = "0";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je4.GetType() + Environment.NewLine + Je4.Message.ToString() + Je4.StackTrace.Substring(Je4.StackTrace.LastIndexOf(' ')));
                                }

                                try
                                {
                                    // Column 8 and the tax amounts are unchanged, so the rebuilt
                                    // total matches the old one. Only rate and discount differ.
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                                }
                                catch (Exception Je5)
                                {
                                    textBox20.Text = "";
                                    label109.Text = "0";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je5.GetType() + Environment.NewLine + Je5.Message.ToString() + Je5.StackTrace.Substring(Je5.StackTrace.LastIndexOf(' ')));
                                }
                                // Recalculation and closing run only when the quantity guard
                                // passed.
                                Calcinvoice1();
                                textBox20.Text = "";
                                panel7.Visible = false;
                            }
                        }
                        else if (hittestinfo1.ColumnIndex == 7)
                        {
                            if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {


                                // The entered figure is stored as the whole-line discount without
                                // rounding.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value = Convert.ToDouble(textBox20.Text.ToString()).ToString();
                                // The entered value is the discount for the whole line. The rate
                                // becomes (column 8 + discount) / quantity and the per-unit
                                // discount becomes discount / quantity. Example: column 8 1000,
                                // discount 20, quantity 4 give rate 255.000000 and column 6
                                // 5.000000.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[5].Value = ((Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].Value.ToString()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].Value.ToString())) / Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                                // Divides the displayed whole-line discount by the displayed
                                // quantity. The rate above used Value for both, so a null Value
                                // there would already have reached the outer handler.
                                dataGridView4.Rows[hittestinfo1.RowIndex].Cells[6].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[7].FormattedValue.ToString().Trim()) / Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString("N" + 6);


                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Column 8 is not written in this case, so these tax
                                        // amounts come from the same taxable value as before the
                                        // click.
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[13].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je1)
                                {
                                    textBox20.Text = "";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je1.GetType() + Environment.NewLine + Je1.Message.ToString() + Je1.StackTrace.Substring(Je1.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[9].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je2)
                                {
                                    textBox20.Text = "";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je2.GetType() + Environment.NewLine + Je2.Message.ToString() + Je2.StackTrace.Substring(Je2.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[11].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je3)
                                {
                                    textBox20.Text = "";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je3.GetType() + Environment.NewLine + Je3.Message.ToString() + Je3.StackTrace.Substring(Je3.StackTrace.LastIndexOf(' ')));
                                }

                                try
                                {
                                    if (dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[15].FormattedValue.ToString()) / 100);
                                    }
                                }
                                catch (Exception Je4)
                                {
                                    textBox20.Text = "";
                                    label109.Text = "0";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je4.GetType() + Environment.NewLine + Je4.Message.ToString() + Je4.StackTrace.Substring(Je4.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[17].Value = (Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView4.Rows[hittestinfo1.RowIndex].Cells[16].FormattedValue.ToString().Trim()));
                                }
                                catch (Exception Je5)
                                {
                                    textBox20.Text = "";
                                    label109.Text = "0";
                                    panel7.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Je5.GetType() + Environment.NewLine + Je5.Message.ToString() + Je5.StackTrace.Substring(Je5.StackTrace.LastIndexOf(' ')));
                                }
                                Calcinvoice1();
                                textBox20.Text = "";
                                panel7.Visible = false;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please Enter some value.");
                    }
                }
            }
            catch (Exception Jr3)
            {
                // Reached by any throw not caught above, such as a non-numeric entry, a null cell
                // Value or an invalid row index. The entry is cleared and the panel hidden.
                // Calcinvoice1 is not called on this path, so any columns already written stay as
                // they are.
                textBox20.Text = "";
                // label109 is not reset on this path, although most branches' closing steps reset
                // it.
                panel7.Visible = false;
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Jr3.GetType() + Environment.NewLine + Jr3.Message.ToString() + Jr3.StackTrace.Substring(Jr3.StackTrace.LastIndexOf(' ')));
            }
        }

        // panel8 (Reverse With QTY 1: price, discount, bill amount) and panel9 (Reverse With Fix QTY: QTY, bill amount), as EditPurchase's.
        private TextBox textBox21, textBox22, textBox23, textBox24, textBox25;
        /// <summary>
        /// label114 and label116 are reset to "0" whenever the two panels close.
        /// </summary>
        private Label label114, label116, label119, label123;
        private Button button24;

        /// <summary>Reverse With Fix QTY, as EditPurchase.button11_Click: the line takes QTY textBox24, and its discount is solved for bill amount textBox25.</summary>
        private void button25_Click(object sender, EventArgs e)
        {
            // Any throw, such as non-numeric text in either box, is passed to log. Both panels are
            // then closed and emptied through label119_Click.
            try
            {
                // Both boxes are refused when empty or exactly "0". A value such as "0.0" gets
                // through.
                if (textBox24.Text.Trim() != "" && textBox25.Text.Trim() != "" && textBox24.Text.Trim() != "0" && textBox25.Text.Trim() != "0")
                {
                    // The quantity is written as trimmed text before reverse1 reads it back.
                    // Non-numeric text makes reverse1 throw after this cell has already changed.
                    dataGridView4.Rows[hittestinfo1.RowIndex].Cells[4].Value = textBox24.Text.Trim();
                    // Example: quantity 10, rate 120, percentages 9 and 9 and bill amount 1180
                    // give column 8 = 1000.00 and a per-unit discount of 20.000000.
                    reverse1(dataGridView4.Rows[hittestinfo1.RowIndex], Convert.ToDouble(textBox25.Text));
                }
                else
                {
                    // The panel stays open with its text, so the figures can be corrected.
                    MessageBox.Show("Please Enter some value or Zero not allow.");
                }
            }
            catch (Exception ex) { log(ex); label119_Click(null, null); }
        }

        /// <summary>Reverse With QTY 1, as EditPurchase.button24_Click: the line takes QTY 1 at price textBox22, and its discount is solved for bill amount textBox23.</summary>
        private void button24_Click(object sender, EventArgs e)
        {
            // Failures are handled as in button25_Click: logged, then both panels closed and
            // emptied.
            try
            {
                // The discount box textBox21 is not required. Only bill amount and price must be
                // filled, and 0 in either is accepted.
                if (textBox23.Text.Trim() != "" && textBox22.Text.Trim() != "")
                {
                    // The row is held in a local, so every write below goes to the same row.
                    DataGridViewRow row = dataGridView4.Rows[hittestinfo1.RowIndex];
                    // The row's existing quantity must be non-blank and not "0" before it is
                    // replaced. Otherwise nothing is written, no message appears and the panel
                    // stays open.
                    if (row.Cells[4].FormattedValue.ToString().Trim() != "0" && row.Cells[4].FormattedValue.ToString().Trim() != "")
                    {
                        // With quantity 1, the per-unit and whole-line discounts that reverse1
                        // computes come out equal.
                        row.Cells[4].Value = "1";
                        // The price is stored rounded to two places. Example: 99.999 becomes
                        // "100.00".
                        row.Cells[5].Value = Convert.ToDouble(textBox22.Text).ToString("F");
                        // Example: price 100 and bill amount 106.2 with percentages 9 and 9 give
                        // column 8 = 90.00 and a discount of 10.000000.
                        reverse1(row, Convert.ToDouble(textBox23.Text));
                    }
                }
                else
                {
                    MessageBox.Show("Please Enter some value.");
                }
            }
            catch (Exception ex) { log(ex); label119_Click(null, null); }
        }

        /// <summary>
        /// Taxable value = bill amount / (1 + the line's tax rates / 100, a blank rate counting as 0); the discount per unit closes the gap
        /// from rate x QTY; then the taxes, the line total and the invoice totals, and the panel closes.
        /// </summary>
        void reverse1(DataGridViewRow row, double total)
        {
            // a carries column 17 and this row's index. The same object is handed to rate1,
            // taxAmount1 and CalcTotal1.
            DataGridViewCellEventArgs a = new DataGridViewCellEventArgs(17, row.Index);
            // rates accumulates the percentage points of the tax columns that pass rate1.
            double rates = 0;
            // Only columns for which rate1 returns true add to the sum. Example: 9 in columns 9
            // and 13 and nothing counted elsewhere give 18.
            foreach (int c in new int[] { 9, 11, 13, 15 }) { if (rate1(a, c)) { rates += Convert.ToDouble(row.Cells[c].FormattedValue.ToString()); } }
            // Taxable value = bill amount / (1 + rates / 100), rounded to two places. Example:
            // 1180 with rates 18 gives "1000.00".
            row.Cells[8].Value = (total / (1 + rates / 100)).ToString("F");
            // Quantity is parsed from the displayed text of column 4. It is the divisor in the
            // next statement.
            double qty = Convert.ToDouble(row.Cells[4].FormattedValue.ToString().Trim());
            // Per-unit discount = (rate × quantity − column 8) / quantity, using the rounded text
            // just stored in column 8. Example: rate 120 and quantity 10 give (1200 − 1000) / 10 =
            // "20.000000".
            row.Cells[6].Value = ((Convert.ToDouble(row.Cells[5].FormattedValue.ToString().Trim()) * qty - Convert.ToDouble(row.Cells[8].Value)) / qty).ToString("N6");
            // Column 7 = quantity × the displayed per-unit discount: 10 × 20 = "200.000000".
            row.Cells[7].Value = (qty * Convert.ToDouble(row.Cells[6].FormattedValue.ToString().Trim())).ToString("N6");
            // Runs only after column 8 holds the new taxable value. The same rate1 test as above
            // chooses the columns.
            foreach (int c in new int[] { 9, 11, 13, 15 }) { if (rate1(a, c)) { taxAmount1(a, c); } }
            // CalcTotal1 runs after the tax amounts are set, and Calcinvoice1 after that, so the
            // invoice sees the finished line.
            CalcTotal1(a);
            Calcinvoice1();
            // On success the panels close and their boxes are emptied. The button handlers call
            // the same method on failure.
            label119_Click(null, null);
        }

        /// <summary>Closes panel8 and panel9 (their X, or after a reverse) with their boxes emptied.</summary>
        private void label119_Click(object sender, EventArgs e)
        {
            // The chained assignment empties all five boxes of both panels at once.
            textBox21.Text = textBox22.Text = textBox23.Text = textBox24.Text = textBox25.Text = "";
            // Both labels go back to "0".
            label114.Text = label116.Text = "0";
            // Both panels are hidden whichever one was open.
            panel8.Visible = panel9.Visible = false;
        }

        /// <summary>
        /// panel8's price (textBox22) and discount (textBox21), as EditPurchase's textBox22_Leave and textBox21_Leave:
        /// with a bill amount (textBox23) the other of the two follows from it, else the bill amount is price - discount;
        /// label116 shows bill / price and label114 the rest.
        /// </summary>
        private void textBox21_Leave(object sender, EventArgs e)
        {
            // Any parse failure is logged. The boxes keep whatever they held when the failing
            // conversion ran, and the labels are left unchanged.
            try
            {
                // This handler serves both the price and the discount box. It acts on the bill
                // amount when one is present and the box just left is not empty.
                if (textBox23.Text.Trim() != "" && ((TextBox)sender).Text.Trim() != "")
                {
                    // Leaving the price sets discount = price − bill, and leaving the discount
                    // sets price = discount + bill. Example: price 500 and bill 450 give discount
                    // "50.00", and discount 50 with bill 450 gives price "500.00".
                    if (sender == textBox22) { textBox21.Text = (Convert.ToDouble(textBox22.Text) - Convert.ToDouble(textBox23.Text)).ToString("F"); }
                    else { textBox22.Text = (Convert.ToDouble(textBox21.Text) + Convert.ToDouble(textBox23.Text)).ToString("F"); }
                }
                else if (textBox23.Text.Trim() == "" && textBox21.Text.Trim() != "" && textBox22.Text.Trim() != "")
                {
                    // Without a bill amount, it is taken as price − discount: 500 − 50 gives
                    // "450.00". If neither case applies, the method returns before the labels are
                    // touched.
                    textBox23.Text = (Convert.ToDouble(textBox22.Text) - Convert.ToDouble(textBox21.Text)).ToString("F");
                }
                else return;
                // label116 shows bill / price to two places: 450 / 500 gives "0.90".
                label116.Text = (Convert.ToDouble(textBox23.Text) / Convert.ToDouble(textBox22.Text)).ToString("F");
                // label114 shows the rest, computed from label116's rounded text: 1 − 0.90 gives
                // "0.10".
                label114.Text = (1 - Convert.ToDouble(label116.Text)).ToString("F");
            }
            catch (Exception ex) { log(ex); }
        }
    }
}
