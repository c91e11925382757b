/*
 * Recalculates one row of dataGridView3 when button5 is clicked, choosing one of eight modes by
 * its caption: a box count turned into a quantity, three discounts taken off the line total, a
 * target total worked back into a rate, and forward and reverse discounts applied through the
 * clicked discount column. hittestinfo must already name the selected row and, for the column
 * modes, the clicked column. Each mode settles quantity, rate, discounts and taxable value first,
 * then the four tax amounts, then their sum, and only then calls Calcinvoice. Failures are
 * appended to the path in file, and textBox1, label56 and panel1 are reset.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Web;
using System.Diagnostics;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Globalization;
using System.Data.SQLite;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using iTextSharp.text;
using iTextSharp.text.pdf;
namespace TalreFen
{
    public partial class EditInvoiceSale : Form
    {
        /// <summary>
        /// Applies the mode shown on button5 to the grid row at hittestinfo.RowIndex. Each mode
        /// rewrites quantity (4), unit rate (5), per-unit discount (6), discount total (7) or
        /// taxable value (8). It then rebuilds the tax amounts 10, 12, 14 and 16 from the
        /// percentages in 9, 11, 13 and 15, sums them into the line total (17) and calls
        /// Calcinvoice. The branches are separate ifs rather than else-ifs, so dispatch works only
        /// because button5.Text matches at most one label; changing a label string elsewhere
        /// silently disables its branch.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {

            // Anything not caught by an inner block lands in the catch at the end, for example a
            // non-numeric entry in textBox1 in the discount and reverse modes. That catch hides
            // the panel and logs the error, but it skips Calcinvoice. Any cells already written
            // before the throw stay as they are.
            try
            {
                
                // Box mode: textBox1 holds a number of boxes. Quantity becomes boxes times the
                // item's ItemCount from ItemList, and the discount total and taxable value follow
                // from the new quantity.
                if (button5.Text == "Apply Box" )
                {
                    // Only an empty entry or the exact text "0" is rejected here. "0.0", "00" or a
                    // non-numeric entry pass this check and are handled by the parse further down.
                    if (textBox1.Text.Trim() != "" && textBox1.Text.Trim() != "0")
                    {
                        // The inner try wraps the ItemList lookup and the box multiplication. Its
                        // catch turns any exception inside it into the one-unit fallback. That
                        // includes a box entry such as "abc", which fails to parse once the item's
                        // count is numeric. So in box mode a bad entry never reaches the outer
                        // catch from this step.
                        try
                        {
                            // dt starts as an empty table rather than null. When the ID does not
                            // parse and no query runs, the Rows.Count test below still has a table
                            // to read, and it sees zero rows.
                            DataTable dt = new DataTable();
                            // Column 0 of the selected row holds the item ID used for the ItemList
                            // lookup.
                            string itemId = dataGridView3.Rows[hittestinfo.RowIndex].Cells[0].Value.ToString();
                            // parsedId is filled only by a successful TryParse. An ID such as
                            // "12a", or an empty cell text, skips the query entirely.
                            long parsedId;
                            // Only a value that parses as a long is placed into the query text,
                            // written back in invariant culture. If the ID does not parse, dt
                            // stays an empty table and the quantity falls back to 1 below.
                            if (long.TryParse(itemId, out parsedId))
                            {
                                // Only the first column of the first result row, ItemCount, is
                                // read below, so if several ItemList rows share the ID, whichever
                                // comes first decides the count. An exception from Database.Select
                                // is caught by the inner catch and gives the one-unit fallback.
                                dt = (Database.Select("Select ItemCount from ItemList where ID = " + parsedId.ToString(CultureInfo.InvariantCulture)));
                            }
                            // No matching ItemList row means no per-box count is known. The else
                            // branch then sets quantity to 1 rather than leaving the old quantity.
                            if (dt.Rows.Count > 0)
                            {
                                double cou = 0;

                                // ItemCount may be stored as text or be null. Only a numeric count
                                // is multiplied; anything else takes the quantity-1 path.
                                if (double.TryParse(dt.Rows[0][0].ToString(), out cou) == true)
                                {
                                    // Example: an ItemCount of 12 and an entry of 3 give 36, and a
                                    // fractional entry such as 1.5 gives 18. The box entry is
                                    // parsed only after ItemCount. A non-numeric entry throws
                                    // here, and the inner catch sets one unit instead.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value = Convert.ToDouble(dt.Rows[0][0].ToString()) * Convert.ToDouble(textBox1.Text.ToString());

                                    // Taxable value = rate × quantity − quantity × per-unit
                                    // discount. Example: rate 50, quantity 36, discount 2 per unit
                                    // gives 1800 − 72 = 1728. It reads column 4 through
                                    // FormattedValue, so it sees the quantity just written above.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString());
                                    // Discount total = quantity × per-unit discount. With 36 units
                                    // at 2 it is 72. It is stored as a raw double here, while the
                                    // discount modes store an N6 string.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim());

                                }
                                else
                                {
                                    // Fallback when ItemCount is not numeric: one unit, with
                                    // taxable value and discount total recomputed for that single
                                    // unit.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value = "1";
                                    // Example for one unit: rate 50 and per-unit discount 2 give
                                    // 50 × 1 − 1 × 2 = 48. The box count typed into textBox1 plays
                                    // no part in this path; it is never parsed.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString());
                                    // For a single unit the discount total equals the per-unit
                                    // discount, for example 1 × 2 = 2.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim());
                                }
                            }
                            else
                            {
                                // Fallback when the item has no ItemList row or its ID did not
                                // parse. The result is the same as the non-numeric ItemCount case.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value = "1";
                                // A blank rate or per-unit discount makes this parse throw. The
                                // inner catch then repeats the same one-unit formula on the same
                                // cells and throws again. The outer catch ends the click without
                                // the tax steps or Calcinvoice.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString());
                                // After this line, an item with no ItemList row ends with the same
                                // figures as an item whose ItemCount is 1 with one box entered.
                                // For rate 50 and discount 2 that is taxable 48 and discount total
                                // 2.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim());

                            }
                        }
                        catch
                        {
                            // Any failure in the lookup or the box multiplication ends here
                            // without a log entry. The row is reset to one unit and the flow
                            // continues to the tax step as if the lookup had succeeded.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value = "1";
                            // This statement runs inside a catch, so an exception here is not
                            // handled by that catch. It goes to the outer catch, which skips the
                            // tax steps and Calcinvoice while column 4 already shows one unit.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString());
                            // Written only if the taxable value above succeeded. Both one-unit
                            // figures are stored as raw doubles, as in the box path.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim());

                        }

                        // The tax amounts must be computed after column 8 is final, because each
                        // one reads the taxable value. The line total must come after all four
                        // amounts. Each component has its own try, so one bad percentage only
                        // skips that component and is logged, while the others and Calcinvoice
                        // still run.
                        try
                        {
                            // A blank or "0" percentage skips the write, so the matching amount
                            // cell keeps whatever it already held.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                            {
                                // Tax amount = taxable value × percentage / 100. Example: 1728 at
                                // 9 gives 155.52.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex2)
                        {
                            // Clearing textBox1 and hiding panel1 in a catch does not stop the
                            // method. The remaining components and Calcinvoice still run with
                            // whatever is in the row.
                            textBox1.Text = "";
                            // The statements that remain in box mode within this method do not
                            // read textBox1. The components below therefore compute exactly as
                            // they would without this reset.
                            label56.Text = "0";
                            // Hiding panel1 here only affects the display. The method keeps going
                            // and hides it again after Calcinvoice. The user sees no message for a
                            // failed component, so the log entry is the only trace of it.
                            panel1.Visible = false;
                            // The entry has the same shape as in the outer catch. It holds
                            // DateTime.Now in the current culture's default format and the full
                            // exception type name, such as System.FormatException. The message
                            // follows, then the stack-trace tail directly after it with no line
                            // break between them.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex2.GetType() + Environment.NewLine + ex2.Message.ToString() + ex2.StackTrace.Substring(ex2.StackTrace.LastIndexOf(' ')));
                        }
                        // The components run in the order 13 to 14, 9 to 10, 11 to 12, 15 to 16.
                        // That order carries no meaning, because each reads only column 8 and its
                        // own percentage, but all four must finish before the total.
                        try
                        {
                            // The test compares text, so a percentage shown as "0.00" is not equal
                            // to "0". It passes and writes an amount of zero. Only a blank cell or
                            // the exact text "0" skips the write.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                            {
                                // Example: taxable 1000 at 2.5 gives 25. The amount is stored as
                                // an unrounded double, so 957.63 at 9 stores 86.1867 with all four
                                // decimals.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex2)
                        {
                            // As with the first component, this catch does not end the method.
                            // Column 10 keeps the value it had before the click, and the line
                            // total below adds that earlier figure.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // If the log write itself throws, that exception leaves this catch and
                            // reaches the outer catch. The click then stops before the line total
                            // and Calcinvoice.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex2.GetType() + Environment.NewLine + ex2.Message.ToString() + ex2.StackTrace.Substring(ex2.StackTrace.LastIndexOf(' ')));
                        }
                        // Third component: it reads its percentage from column 11 and writes
                        // column 12. Like the others, it depends only on column 8.
                        try
                        {
                            // Only blank and "0" are filtered out. A non-numeric percentage passes
                            // this test, throws in the multiplication and is logged by the catch
                            // below.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                            {
                                // Example: taxable 1728 with 0.5 in column 11 stores 8.64.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex2)
                        {
                            // Clearing textBox1 a second time has no effect on the figures, since
                            // box mode read the entry only during the lookup step.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // The exception type is written before the message. The stack-trace
                            // tail starts at its last space, so that space is the first character
                            // of the tail.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex2.GetType() + Environment.NewLine + ex2.Message.ToString() + ex2.StackTrace.Substring(ex2.StackTrace.LastIndexOf(' ')));
                        }
                        // Fourth component, with its percentage in column 15 and its amount in
                        // column 16. It is last only by position.
                        try
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                            {
                                // Example: taxable 1000 at 1 stores 10. When column 15 is "0" this
                                // line is skipped and column 16 keeps whatever it held before the
                                // click, and the total below still adds it.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex2)
                        {
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // A failure here means only column 16 kept its earlier value. Columns
                            // 10, 12 and 14 written above remain as computed.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex2.GetType() + Environment.NewLine + ex2.Message.ToString() + ex2.StackTrace.Substring(ex2.StackTrace.LastIndexOf(' ')));
                        }
                        // Line total = taxable value plus the four tax amounts. Example: 1728 +
                        // 155.52 + 155.52 + 0 + 0 = 2039.04. Every amount cell must hold something
                        // numeric, or this throws and the total keeps its previous value.
                        try
                        {
                            // The total is stored as a raw double. Example with one non-zero
                            // component: 1000 + 25 + 0 + 0 + 0 = 1025.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                        }
                        catch (Exception ex2)
                        {
                            // Calcinvoice still runs after a failed sum, with column 17 left as it
                            // was before this click.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // This is the last guarded step of box mode. After it the success path
                            // runs, whatever happened in the five guarded steps.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex2.GetType() + Environment.NewLine + ex2.Message.ToString() + ex2.StackTrace.Substring(ex2.StackTrace.LastIndexOf(' ')));
                        }
                        // Calcinvoice runs only after the row is fully rebuilt, so the invoice
                        // totals pick up the new line total.
                        Calcinvoice();
                        // Resets the entry box, label56 and the input panel so the next action
                        // starts from an empty entry.
                        textBox1.Text = "";
                        // On the success path label56 is reset here, in the three line-total
                        // discount modes and in the reverse mode. The forward and reverse
                        // discount-column modes leave it alone.
                        label56.Text = "0";
                        // Hiding panel1 closes the entry panel. The message path below leaves it
                        // open with the entry in place, so the value can be corrected.
                        panel1.Visible = false;
                    }
                    else
                    {
                        // Reached for a blank entry or exactly "0". The row, textBox1 and panel1
                        // stay as they were, and Calcinvoice is not called.
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }
                // Flat rupee discount taken off the line total. The taxable value is then worked
                // backwards from the reduced total, so the discount is spread across the tax as
                // well.
                if (button5.Text == "Discount RS")
                {
                    // As in box mode, only empty and the exact "0" are rejected. A non-numeric
                    // entry throws at the next line, before the row is touched, and the outer
                    // catch handles it.
                    if (textBox1.Text.Trim() != "" && textBox1.Text.Trim() != "0")
                    {
                        // Example: a line total of 1180 less 100 gives 1080.
                        double discountamount = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value.ToString()) - Convert.ToDouble(textBox1.Text.ToString());
                        // The reduced total is stored with two decimals ("F"), and the
                        // back-calculation below works from that rounded figure.
                        double total_tax = 0;
                        // The divisor is 1 plus the sum of the four percentages divided by 100,
                        // which strips the tax from the reduced total. Example: 1080 / 1.18 =
                        // 915.2542…. Every percentage cell is parsed here without a blank check. A
                        // blank one therefore throws before any cell of the row is written, and
                        // the outer catch ends the click.
                        total_tax = Convert.ToDouble(discountamount.ToString("F")) / (1 + (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString())) / 100);
                        // The reduced total is stored here as text with two decimals. The rebuilt
                        // total at the end of this mode is stored as a double instead.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = discountamount.ToString("F");
                        // Column 8 gets the taxable value rounded by "F", for example 915.25.
                        // total_tax keeps the unrounded 915.2542… for the per-unit discount on the
                        // next line.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = total_tax.ToString("F");
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) - total_tax) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                        // Discount total = quantity × the per-unit discount just written. Example:
                        // 10 × 8.474576 = 84.745760.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);
                        // The tax steps start only after columns 6 and 7 are written. Had either
                        // write thrown, the outer catch would already have ended the click.
                        try
                        {
                            // The tax amounts and total below repeat the shared sequence from box
                            // mode. They read the taxable value from column 8, which is already
                            // rounded to two decimals.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                            {
                                // This reads the rounded 915.25 from column 8, not total_tax. At 9
                                // percent it therefore stores 82.3725 rather than 82.3729.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex3)
                        {
                            // The components that follow do not read textBox1, which was already
                            // used to compute discountamount. Clearing it here changes none of
                            // their results.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // Logged in the same shape as every other catch in this method. The
                            // click carries on to the next component.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex3.GetType() + Environment.NewLine + ex3.Message.ToString() + ex3.StackTrace.Substring(ex3.StackTrace.LastIndexOf(' ')));
                        }
                        // Component for columns 9 and 10. It also reads the two-decimal column 8.
                        try
                        {
                            // As in box mode, "0.0" or "0.00" pass this text test and write an
                            // amount of zero.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                            {
                                // Example at 9: 915.25 × 9 / 100 = 82.3725, equal to column 14
                                // when both percentages match.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex4)
                        {
                            // Each catch repeats the same resets, so whichever component fails
                            // first leaves the panel hidden and the entry cleared.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // The exception variables have different names across these catches,
                            // but every catch writes the same entry shape to the path in file.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex4.GetType() + Environment.NewLine + ex4.Message.ToString() + ex4.StackTrace.Substring(ex4.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                            {
                                // Example with 0 in column 11: the write is skipped, and column 12
                                // keeps whatever it held before the click. That figure then counts
                                // in the rebuilt total.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex5)
                        {
                            // A failed third component does not block the fourth or the total.
                            // Only column 12 keeps its earlier value.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex5.GetType() + Environment.NewLine + ex5.Message.ToString() + ex5.StackTrace.Substring(ex5.StackTrace.LastIndexOf(' ')));
                        }
                        // Component for columns 15 and 16, last in the fixed order.
                        try
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                            {
                                // Example at 1: 915.25 × 1 / 100 = 9.1525.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex6)
                        {
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // After this catch the total is still rebuilt, from whatever mix of
                            // new and earlier amounts the row now holds.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex6.GetType() + Environment.NewLine + ex6.Message.ToString() + ex6.StackTrace.Substring(ex6.StackTrace.LastIndexOf(' ')));
                        }
                        // Only the sum is guarded here. If it throws, column 17 keeps the
                        // two-decimal reduced total written earlier in this mode, so the row still
                        // shows the discounted figure.
                        try
                        {
                            // Rebuilding the total from the parts replaces the typed-down total
                            // set above. Because of rounding it can differ from it by a few paise.
                            // Example: 915.25 + 2 × 82.3725 = 1079.995.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                        }
                        catch (Exception ex7)
                        {
                            // If the sum fails, the row keeps the text total from the discount
                            // step, and Calcinvoice still runs.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex7.GetType() + Environment.NewLine + ex7.Message.ToString() + ex7.StackTrace.Substring(ex7.StackTrace.LastIndexOf(' ')));
                        }
                        // Reached even when some tax steps failed, because each of those catches
                        // only logged and continued. Only an exception before the tax steps, or a
                        // failed log write, reaches the outer catch and skips this call.
                        Calcinvoice();
                        textBox1.Text = "";
                        label56.Text = "0";
                        panel1.Visible = false;
                    }
                    else
                    {
                        // Shown for a blank entry or exactly "0". Nothing in the row has changed.
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }
                // Rupee discount per unit. The flat amount taken off the line total is the entered
                // value times the quantity.
                if (button5.Text == "Discount RS/Item")
                {
                    // This is the same blank and exact-"0" test as the flat mode. A negative entry
                    // passes, and the subtraction below then raises the total instead of lowering
                    // it.
                    if (textBox1.Text.Trim() != "" && textBox1.Text.Trim() != "0")
                    {
                        // Example: 5 per item on a quantity of 10 takes 50 off, so 1180 becomes
                        // 1130.
                        double discountamount = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value.ToString()) - Convert.ToDouble(textBox1.Text.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString());
                        // The reduced total goes into column 17 before the back-calculation. That
                        // calculation reads it back from the cell rather than from discountamount,
                        // so the division starts from the two-decimal figure.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = discountamount.ToString("F");
                        // total_tax is overwritten on the next line. If that line throws, the
                        // outer catch ends the click with column 17 already holding the reduced
                        // total and every other cell unchanged.
                        double total_tax = 0;
                        // Same back-calculation as the flat rupee mode. Example: 1130 / 1.18 =
                        // 957.627…, stored as 957.63.
                        total_tax = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value.ToString()) / (1 + (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString())) / 100);
                        // total_tax keeps its full digits for the per-unit discount below.
                        // Quantity times column 6 therefore need not match rate × quantity −
                        // column 8 exactly.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = total_tax.ToString("F");
                        // Per-unit discount is again derived from the gap between rate × quantity
                        // and the new taxable value. It is not simply the entered per-item figure,
                        // because the tax portion of the discount is also folded in.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) - total_tax) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                        // Example: rate 100, quantity 10 and total_tax 957.6271 give a per-unit
                        // discount of (1000 − 957.6271) / 10 = 4.237288 and a discount total of
                        // 42.372880. That is less than the 50 taken off the line total, because
                        // the 50 also included tax.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);
                        // From here the sequence matches the flat mode, working on column 8 =
                        // 957.63 in the example.
                        try
                        {
                            // The tax amounts and total that follow repeat the shared sequence and
                            // depend on column 8 having just been rewritten.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                            {
                                // Example at 9: 957.63 × 9 / 100 = 86.1867.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex8)
                        {
                            // The reset does not stop the remaining components, and none of them
                            // read textBox1.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;

                            // Only the log shows that this component failed. Column 14 keeps its
                            // earlier figure.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex8.GetType() + Environment.NewLine + ex8.Message.ToString() + ex8.StackTrace.Substring(ex8.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                            {
                                // Example at 9: again 86.1867, so two 9 percent components
                                // together add 172.3734.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex7)
                        {
                            // A failure here leaves column 10 as it was before the click. The
                            // rebuilt total then mixes an old amount with the new taxable value.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex7.GetType() + Environment.NewLine + ex7.Message.ToString() + ex7.StackTrace.Substring(ex7.StackTrace.LastIndexOf(' ')));
                        }
                        // Third component, columns 11 and 12, also computed from the two-decimal
                        // column 8.
                        try
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                            {
                                // Example at 0.5: 957.63 × 0.5 / 100 = 4.78815.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex7)
                        {
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex7.GetType() + Environment.NewLine + ex7.Message.ToString() + ex7.StackTrace.Substring(ex7.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                            {
                                // Example at 1: 957.63 × 1 / 100 = 9.5763.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex6)
                        {
                            // Every catch in this mode resets label56 as well as the entry and the
                            // panel.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex6.GetType() + Environment.NewLine + ex6.Message.ToString() + ex6.StackTrace.Substring(ex6.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            // Example: 957.63 + 86.1867 + 86.1867 = 1130.0034. That is a little
                            // above the typed-down 1130, because column 8 was rounded up from
                            // 957.6271.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                        }
                        catch (Exception ex5)
                        {
                            // A failed sum leaves the row showing the text total from the discount
                            // step, 1130.00 in the example above.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex5.GetType() + Environment.NewLine + ex5.Message.ToString() + ex5.StackTrace.Substring(ex5.StackTrace.LastIndexOf(' ')));
                        }
                        // At this point column 17 holds the rebuilt sum, for example 1130.0034,
                        // not the typed-down 1130.00.
                        Calcinvoice();
                        textBox1.Text = "";
                        label56.Text = "0";
                        panel1.Visible = false;
                    }
                    else
                    {
                        // As in the other discount modes, the row is untouched and the panel stays
                        // open.
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }
                // Percentage discount on the line total. The taxable value and per-unit discount
                // are then derived the same way as in the rupee modes.
                if (button5.Text == "Discount Per")
                {
                    // Only blank and exactly "0" are refused. An entry of 100 brings the total to
                    // zero, and anything above 100 makes it negative.
                    if (textBox1.Text.Trim() != "" && textBox1.Text.Trim() != "0")
                    {
                        // Example: 10 percent off 1180 takes off 118 and leaves 1062.00.
                        double discountamount = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value.ToString()) - Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value) * Convert.ToDouble(textBox1.Text.ToString()) / 100;
                        // Example: 10 percent off 1179.99 gives 1061.991, stored as 1061.99. The
                        // back-calculation then starts from that text.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = discountamount.ToString("F");
                        double total_tax = 0;
                        // Example: 1062 / 1.18 = 900.00 with 18 percent of combined tax.
                        total_tax = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value.ToString()) / (1 + (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString())) / 100);
                        // Column 8 holds the two-decimal taxable value, while total_tax keeps the
                        // unrounded quotient for the per-unit discount.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = total_tax.ToString("F");
                        // Example: rate 100, quantity 10, taxable 900 gives a per-unit discount of
                        // (1000 − 900) / 10 = 10.000000.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) - total_tax) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                        // Column 6 is measured from the undiscounted rate × quantity, so it covers
                        // any earlier discount plus the new one. Example: rate 100, quantity 10,
                        // an earlier 5 per unit (taxable 950, total 1121), then 10 percent off.
                        // That gives total 1008.90, taxable 855, per-unit (1000 − 855) / 10 =
                        // 14.5, and column 7 = 145.000000.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);
                        try
                        {
                            // From here the shared tax and total sequence runs on the new taxable
                            // value.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                            {
                                // Example continued: 855 × 9 / 100 = 76.95.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex13)
                        {
                            // The remaining steps of this mode do not read textBox1, so the
                            // cleared entry does not affect them.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;

                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex13.GetType() + Environment.NewLine + ex13.Message.ToString() + ex13.StackTrace.Substring(ex13.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                            {
                                // Example continued at 9: 76.95 in column 10 as well.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex12)
                        {
                            // Only this component is lost. The third and fourth still run on the
                            // same column 8.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex12.GetType() + Environment.NewLine + ex12.Message.ToString() + ex12.StackTrace.Substring(ex12.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                            {
                                // Example at 2.5: 855 × 2.5 / 100 = 21.375.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex11)
                        {
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex11.GetType() + Environment.NewLine + ex11.Message.ToString() + ex11.StackTrace.Substring(ex11.StackTrace.LastIndexOf(' ')));
                        }
                        // Fourth component, columns 15 and 16. With "0" in column 15 it is
                        // skipped.
                        try
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                            {
                                // Example at 1: 855 × 1 / 100 = 8.55.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex8)
                        {
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex8.GetType() + Environment.NewLine + ex8.Message.ToString() + ex8.StackTrace.Substring(ex8.StackTrace.LastIndexOf(' ')));
                        }
                        // Example continued: 855 + 76.95 + 76.95 = 1008.9, equal to the discounted
                        // total because 855 needed no rounding.
                        try
                        {
                            // Example: 900 + 81 + 81 = 1062, which matches the discounted total
                            // when the percentages divide evenly.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                        }
                        catch (Exception ex4)
                        {
                            // If the sum throws, column 17 keeps the two-decimal discounted total
                            // written at the start of this mode.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex4.GetType() + Environment.NewLine + ex4.Message.ToString() + ex4.StackTrace.Substring(ex4.StackTrace.LastIndexOf(' ')));
                        }
                        // Runs once per click in this mode, after the row is rebuilt, whether or
                        // not any component was logged as failed.
                        Calcinvoice();
                        textBox1.Text = "";
                        label56.Text = "0";
                        panel1.Visible = false;
                    }
                    else
                    {
                        // Blank entry or exactly "0": the row, the entry and the panel stay as
                        // they were.
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }
                // Reverse mode: textBox1 holds the wanted line total. The per-unit discount is
                // kept and the rate is raised or lowered to reach that total.
                if (button5.Text == "Apply Reverse")
                {
                    // Only a blank entry is rejected here. "0" is accepted and sets a target total
                    // of zero.
                    if (textBox1.Text.ToString().Trim() != "")
                    {
                        // A blank or zero quantity skips the whole mode without a message, and the
                        // input panel stays open.
                        if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                        {
                            // Every value in this mode is computed before the first write to
                            // column 17. A non-numeric target, a blank percentage or a blank
                            // per-unit discount therefore throws with the row untouched, and the
                            // outer catch ends the click.
                            double total_tax = 0;
                            // rate is derived from total_tax, the per-unit discount and the
                            // quantity, so it must come after total_tax.
                            double rate = 0;
                            // Taxable value backed out of the target total. Example: 1180 with 9 +
                            // 9 gives 1180 / 1.18 = 1000.
                            total_tax = Convert.ToDouble(textBox1.Text.ToString()) / (1 + (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString())) / 100);
                            // Rate = (per-unit discount × quantity + taxable value) / quantity, so
                            // that rate × quantity − discount lands on the taxable value. Example:
                            // discount 2, quantity 10, taxable 1000 gives (20 + 1000) / 10 = 102.
                            rate = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString())*Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString())+total_tax )/ Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString());
                            // The target total is written as two decimals once the taxable value
                            // and rate are known. The sum at the end replaces it.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(textBox1.Text.ToString()).ToString("F");
                            // Column 8 gets the two-decimal taxable value, while the rate was
                            // derived from the unrounded total_tax. Example: a target of 1000 at 9
                            // + 9 gives 847.457627…, stored as 847.46. With discount 2 and
                            // quantity 10 the rate becomes (20 + 847.4576) / 10 = 86.74576….
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = total_tax.ToString("F");                          
                            // The rate is stored with default double formatting, unrounded, unlike
                            // the "F" and "N6" strings used elsewhere.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].Value = rate.ToString();
                            // Discount total is recomputed from the unchanged per-unit discount.
                            // Example: 10 × 2 = 20.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim());
                            // The tax steps read column 8, so they use 847.46 rather than the
                            // unrounded quotient.
                            try
                            {
                                // The shared tax sequence runs on the taxable value derived from
                                // the target.
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                {
                                    // Example at 9: 847.46 × 9 / 100 = 76.2714.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ex10)
                            {
                                // The components that follow do not read textBox1, so clearing it
                                // here changes none of their results.
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex10.GetType() + Environment.NewLine + ex10.Message.ToString() + ex10.StackTrace.Substring(ex10.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                {
                                    // Example at 9: again 76.2714, matching column 14.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ex9)
                            {
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex9.GetType() + Environment.NewLine + ex9.Message.ToString() + ex9.StackTrace.Substring(ex9.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                {
                                    // Example at 2.5: 847.46 × 2.5 / 100 = 21.1865.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ex8)
                            {
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex8.GetType() + Environment.NewLine + ex8.Message.ToString() + ex8.StackTrace.Substring(ex8.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                {
                                    // Example at 1: 847.46 × 1 / 100 = 8.4746.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ex7)
                            {
                                // Every catch in this mode also resets label56.
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;

                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex7.GetType() + Environment.NewLine + ex7.Message.ToString() + ex7.StackTrace.Substring(ex7.StackTrace.LastIndexOf(' ')));
                            }
                            // Example: 847.46 + 76.2714 + 76.2714 = 1000.0028. That is a little
                            // above the target of 1000, because column 8 was rounded up.
                            try
                            {
                                // With percentages that divide evenly, the rebuilt total equals
                                // the entered target. Otherwise it can differ by rounding.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                            }
                            catch (Exception ex6)
                            {
                                // If the sum throws, column 17 keeps the two-decimal target
                                // written earlier in this mode.
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;

                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex6.GetType() + Environment.NewLine + ex6.Message.ToString() + ex6.StackTrace.Substring(ex6.StackTrace.LastIndexOf(' ')));
                            }
                            // This mode resets label56 before textBox1. The order has no effect on
                            // the result.
                            Calcinvoice();
                            // Reached only when the quantity was neither blank nor "0". Otherwise
                            // neither Calcinvoice nor these resets run.
                            label56.Text = "0";
                            textBox1.Text = "";
                            panel1.Visible = false;
                        }
                    }
                    else
                    {
                        // The row is untouched and the panel stays open with its empty entry.
                        MessageBox.Show("Please Enter some value.");
                    }
                }
                // Forward discount: textBox1 holds a percentage of the unit rate. The column that
                // was clicked, per-unit (6) or total (7), decides how it is applied.
                if (button5.Text == "Apply Discount Forward")
                {
                    // Only a blank entry is refused. A non-numeric one passes and throws at the
                    // first parse in the chosen column path, before that path writes any cell.
                    // When the clicked column is neither 6 nor 7, the entry is never parsed.
                    if (textBox1.Text.ToString().Trim() != "")
                    {
                        // ColumnIndex comes from the earlier hit test. Any column other than 6 or
                        // 7 does nothing in this mode, and no message is shown.
                        if (hittestinfo.ColumnIndex == 6)
                        {
                            // A blank or zero quantity skips the per-unit path without a message.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                // The percentage is taken of the rate alone, not of rate minus any
                                // earlier discount. The result therefore replaces the old per-unit
                                // discount instead of adding to it.
                                double discountrate = 0;
                                // Per-unit discount = rate × percentage / 100. Example: rate 200
                                // at 5 percent gives 10.
                                discountrate = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(textBox1.Text.ToString()) / 100;
                                // Stored with default double formatting rather than "N6". Example:
                                // rate 150 at 12 percent gives 18.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = discountrate.ToString();
                                // Taxable value = quantity × rate − per-unit discount × quantity.
                                // Example: 4 × 200 − 10 × 4 = 760.00.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) - discountrate * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString("F");
                                // Discount total = quantity × per-unit discount. Example: 4 × 10 =
                                // 40.000000.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                try
                                {
                                    // The tax amounts read the taxable value set just above, so
                                    // they must stay after it.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example continued from taxable 760.00 at 9: 68.4.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex11)
                                {
                                    // In this path the first three component catches clear
                                    // textBox1 and hide panel1 but leave label56 alone. The fourth
                                    // component's catch and the total's catch also reset it.
                                    textBox1.Text = "";
                                    panel1.Visible = false;

                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex11.GetType() + Environment.NewLine + ex11.Message.ToString() + ex11.StackTrace.Substring(ex11.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example at 9: 68.4 again, in column 10.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex10)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex10.GetType() + Environment.NewLine + ex10.Message.ToString() + ex10.StackTrace.Substring(ex10.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example at 2.5: 760 × 2.5 / 100 = 19.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex9)
                                {
                                    // A failure here leaves column 12 as it was before the click.
                                    // The fourth component and the total still run.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex9.GetType() + Environment.NewLine + ex9.Message.ToString() + ex9.StackTrace.Substring(ex9.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example at 1: 760 × 1 / 100 = 7.6.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex8)
                                {
                                    // Unlike the three catches above it in this path, this one
                                    // also resets label56.
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;

                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex8.GetType() + Environment.NewLine + ex8.Message.ToString() + ex8.StackTrace.Substring(ex8.StackTrace.LastIndexOf(' ')));
                                }
                                // Example with two 9 percent components and the others at zero:
                                // 760 + 68.4 + 68.4 + 0 + 0 = 896.8.
                                try
                                {
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                                }
                                catch (Exception ex5)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;

                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex5.GetType() + Environment.NewLine + ex5.Message.ToString() + ex5.StackTrace.Substring(ex5.StackTrace.LastIndexOf(' ')));
                                }
                                // This mode resets textBox1 and the panel but leaves label56
                                // unchanged on success.
                                Calcinvoice();
                                textBox1.Text = "";
                                panel1.Visible = false;
                            }
                        }
                        else if (hittestinfo.ColumnIndex == 7)
                        {

                            // This path has no quantity test. A blank quantity throws while
                            // discountrate is computed, before any cell is written, and the outer
                            // catch ends the click.
                            double discountrate = 0;
                            // Here the percentage of the rate, times the quantity, is written as
                            // the discount total. Example: rate 200 at 5 percent, quantity 4, gives 40.
                            discountrate = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(textBox1.Text.ToString()) / 100 * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim());
                            // Here discountrate is the discount total for the line, not a per-unit
                            // figure as in the column 6 path. It is stored with default double
                            // formatting.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = discountrate.ToString();
                            // Taxable value = rate × quantity − discount total. Example: 200 × 4 −
                            // 40 = 760.00.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString()) - discountrate).ToString("F");
                            // Per-unit discount = discount total / quantity. Example: 40 / 4 =
                            // 10.000000.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = (discountrate / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString("N" + 6);
                            // With a zero quantity the lines above give a discount total and
                            // taxable value of zero. Column 6 divides zero by zero, which yields
                            // NaN rather than an exception, and the tax amounts that follow are
                            // zero.
                            try
                            {
                                // The shared tax and total sequence follows and reads column 8
                                // from above.
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                {
                                    // Example: taxable 760.00 at 6 gives 45.6.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ex11)
                            {
                                // As in the column 6 path, the first three catches here leave
                                // label56 untouched.
                                textBox1.Text = "";
                                panel1.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex11.GetType() + Environment.NewLine + ex11.Message.ToString() + ex11.StackTrace.Substring(ex11.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                {
                                    // Example at 6: 45.6 in column 10 as well.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ex10)
                            {
                                textBox1.Text = "";
                                panel1.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex10.GetType() + Environment.NewLine + ex10.Message.ToString() + ex10.StackTrace.Substring(ex10.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                {
                                    // Example at 9: 760 × 9 / 100 = 68.4.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ex9)
                            {
                                textBox1.Text = "";
                                panel1.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex9.GetType() + Environment.NewLine + ex9.Message.ToString() + ex9.StackTrace.Substring(ex9.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                {
                                    // Example at 1: 760 × 1 / 100 = 7.6.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ex8)
                            {
                                // In this path only this catch and the total's catch reset
                                // label56.
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;

                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex8.GetType() + Environment.NewLine + ex8.Message.ToString() + ex8.StackTrace.Substring(ex8.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                // Example with two 6 percent components: 760 + 45.6 + 45.6 =
                                // 851.2.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                            }
                            catch (Exception ex4)
                            {
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex4.GetType() + Environment.NewLine + ex4.Message.ToString() + ex4.StackTrace.Substring(ex4.StackTrace.LastIndexOf(' ')));
                            }
                            // As in the column 6 path, success resets textBox1 and the panel but
                            // leaves label56 as it was.
                            Calcinvoice();
                            textBox1.Text = "";
                            panel1.Visible = false;
                        }
                    }
                    else
                    {
                        // Shown only for a blank entry. The row and the panel stay as they were.
                        MessageBox.Show("Please Enter some value.");
                    }
                }
                // Reverse percentage discount: the taxable value in column 8 is kept fixed. The
                // rate and discount are chosen so that the discount equals the entered percentage
                // of the undiscounted base.
                if (button5.Text == "Apply Discount Reverse (%)")
                {
                    // A non-numeric entry passes and throws at the base calculation, before any
                    // cell is written. A blank or zero quantity, or a clicked column other than 6
                    // or 7, leaves everything unchanged and shows no message.
                    if (textBox1.Text.ToString().Trim() != "")
                    {
                        if (hittestinfo.ColumnIndex == 6)
                        {
                            // A blank or zero quantity skips the per-unit path without a message.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                // rate holds the base, taxable value / (1 + percentage / 100), not
                                // a unit rate. The cells below turn it into the per-unit discount,
                                // the discount total and a new rate.
                                double rate = 0;
                                // Base = taxable value / (1 + percentage / 100). Example: taxable
                                // 1100 at 10 percent gives 1000.
                                rate = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) / (1 + Convert.ToDouble(textBox1.Text.ToString()) / 100);

                                // Per-unit discount = (taxable − base) / quantity. Example: (1100
                                // − 1000) / 4 = 25.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) - rate) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString();
                                // Discount total follows from the per-unit discount. Example: 4 ×
                                // 25 = 100.000000.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                // Rate = (2 × taxable − base) / quantity, which equals (taxable +
                                // discount total) / quantity. Example: (1100 − 1000 + 1100) / 4 =
                                // 300. In this path it is stored with default double formatting,
                                // like the per-unit discount, while the column 7 path stores both
                                // with "N6".
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) - rate + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString())) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString(); ;
                                try
                                {
                                    // The taxable value is not rewritten in this mode, so the tax
                                    // amounts come out the same as before unless the percentages
                                    // changed.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example: taxable 1100 at 9 stores 99, the same as before
                                        // the click unless the percentage changed.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex22)
                                {
                                    // The steps that follow do not read textBox1, which was
                                    // already used for the base, so clearing it does not affect
                                    // them.
                                    textBox1.Text = "";
                                    panel1.Visible = false;

                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex22.GetType() + Environment.NewLine + ex22.Message.ToString() + ex22.StackTrace.Substring(ex22.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example at 9: 1100 × 9 / 100 = 99, in column 10 too.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex21)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex21.GetType() + Environment.NewLine + ex21.Message.ToString() + ex21.StackTrace.Substring(ex21.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example at 2.5: 1100 × 2.5 / 100 = 27.5.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex20)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex20.GetType() + Environment.NewLine + ex20.Message.ToString() + ex20.StackTrace.Substring(ex20.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example at 1: 1100 × 1 / 100 = 11.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex19)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;

                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex19.GetType() + Environment.NewLine + ex19.Message.ToString() + ex19.StackTrace.Substring(ex19.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    // Example: 1100 + 99 + 99 = 1298. This matches the earlier
                                    // total whenever the amounts were already consistent with
                                    // column 8.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                                }
                                catch (Exception ex16)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex16.GetType() + Environment.NewLine + ex16.Message.ToString() + ex16.StackTrace.Substring(ex16.StackTrace.LastIndexOf(' ')));
                                }
                                // In this mode the line total passed on here moves only if the tax
                                // amounts were out of step with column 8 before the click.
                                Calcinvoice();
                                textBox1.Text = "";
                                // These resets run only when the quantity test above passed. A
                                // blank or zero quantity leaves the entry and the panel as they
                                // were.
                                panel1.Visible = false;
                            }
                        }
                        else if (hittestinfo.ColumnIndex == 7)
                        {
                            // A blank or zero quantity skips the total-discount path without a
                            // message.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                // As in the per-unit path, rate holds the base. A non-numeric
                                // entry throws here, before any cell is written.
                                double rate = 0;
                                // Same base as the per-unit branch. Example: 1100 / 1.10 = 1000.
                                rate = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) / (1 + Convert.ToDouble(textBox1.Text.ToString()) / 100);


                                // Discount total = taxable − base. Example: 1100 − 1000 = 100.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) - rate).ToString();
                                // Per-unit discount = discount total / quantity. Example: 100 / 4
                                // = 25.000000.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value.ToString()) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                // Rate = (taxable + discount total) / quantity, so rate × quantity
                                // − discount gives back the unchanged taxable value. Example:
                                // (1100 + 100) / 4 = 300.000000.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value.ToString())) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6); ;
                                try
                                {
                                    // Column 8 is unchanged, so the tax sequence below mostly
                                    // repeats the existing figures.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example: taxable 1100 at 6 gives 66.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex14)
                                {
                                    // The first three catches in this path leave label56 alone, as
                                    // in the per-unit path of this mode.
                                    textBox1.Text = "";
                                    panel1.Visible = false;

                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex14.GetType() + Environment.NewLine + ex14.Message.ToString() + ex14.StackTrace.Substring(ex14.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example at 9: 1100 × 9 / 100 = 99.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex14)
                                {
                                    // The name ex14 also appears in the catch above. That is
                                    // allowed because each catch variable is scoped to its own
                                    // block.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex14.GetType() + Environment.NewLine + ex14.Message.ToString() + ex14.StackTrace.Substring(ex14.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example at 0.5: 1100 × 0.5 / 100 = 5.5.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex13)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex13.GetType() + Environment.NewLine + ex13.Message.ToString() + ex13.StackTrace.Substring(ex13.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example at 1: 1100 × 1 / 100 = 11.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex12)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;

                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex12.GetType() + Environment.NewLine + ex12.Message.ToString() + ex12.StackTrace.Substring(ex12.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    // Example with two 6 percent components: 1100 + 66 + 66 =
                                    // 1232.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                                }
                                catch (Exception ex12)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex12.GetType() + Environment.NewLine + ex12.Message.ToString() + ex12.StackTrace.Substring(ex12.StackTrace.LastIndexOf(' ')));
                                }
                                // Success resets textBox1 and panel1 only, matching the per-unit
                                // path.
                                Calcinvoice();
                                textBox1.Text = "";
                                panel1.Visible = false;
                            }
                        }
                    }
                    else
                    {
                        // Shown only for a blank entry. Nothing in the row changes.
                        MessageBox.Show("Please Enter some value.");
                    }
                }
                // Reverse rupee discount: the taxable value stays fixed and the entered discount
                // is added back into the rate.
                if (button5.Text == "Apply Discount Reverse (Rs)")
                {
                    // Only a blank entry is refused. A non-numeric one throws at the first parse
                    // in the chosen column path, before that path writes any cell, and the outer
                    // catch ends the click.
                    if (textBox1.Text.ToString().Trim() != "")
                    {
                        if (hittestinfo.ColumnIndex == 6)
                        {
                            // A blank or zero quantity skips the per-unit path without a message.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                // The entered figure becomes the per-unit discount, stored with
                                // default double formatting.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = Convert.ToDouble(textBox1.Text.ToString()).ToString();
                                // Rate = taxable / quantity + per-unit discount. Example: 760 / 4
                                // + 10 = 200.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString()) + Convert.ToDouble(textBox1.Text.ToString())).ToString();
                                // Discount total = quantity × per-unit discount. Example: 4 × 10 =
                                // 40.000000.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                // Columns 5, 6 and 7 are all written before the tax steps, and
                                // column 8 is only read. The tax amounts therefore reflect the
                                // taxable value as it stood before the click.
                                try
                                {
                                    // The tax amounts are recomputed from the unchanged taxable
                                    // value.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example: taxable 760 at 9 gives 68.4, unchanged by the
                                        // new discount.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex15)
                                {
                                    // A failed component here is logged and skipped. The rate and
                                    // discounts written above stay in place.
                                    textBox1.Text = "";
                                    panel1.Visible = false;

                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex15.GetType() + Environment.NewLine + ex15.Message.ToString() + ex15.StackTrace.Substring(ex15.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example at 9: 68.4 in column 10 as well.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex15)
                                {
                                    // The resets match the first catch in this path, and label56
                                    // is left alone.
                                    textBox1.Text = "";
                                    panel1.Visible = false;

                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex15.GetType() + Environment.NewLine + ex15.Message.ToString() + ex15.StackTrace.Substring(ex15.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example at 2.5: 760 × 2.5 / 100 = 19.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex15)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex15.GetType() + Environment.NewLine + ex15.Message.ToString() + ex15.StackTrace.Substring(ex15.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example at 1: 760 × 1 / 100 = 7.6.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex16)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex16.GetType() + Environment.NewLine + ex16.Message.ToString() + ex16.StackTrace.Substring(ex16.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    // Example: 760 + 68.4 + 68.4 = 896.8, the same total as before
                                    // the click when the amounts already matched column 8.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                                }
                                catch (Exception ex16)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;

                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex16.GetType() + Environment.NewLine + ex16.Message.ToString() + ex16.StackTrace.Substring(ex16.StackTrace.LastIndexOf(' ')));
                                }
                                // Reached only when the quantity was neither blank nor "0";
                                // otherwise the panel stays open without a message.
                                Calcinvoice();
                                textBox1.Text = "";
                                panel1.Visible = false;
                            }
                        }
                        else if (hittestinfo.ColumnIndex == 7)
                        {
                            // A blank or zero quantity skips the total-discount path without a
                            // message.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                // The entered figure becomes the discount total for the line.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = Convert.ToDouble(textBox1.Text.ToString()).ToString();
                                // Rate = (taxable + discount total) / quantity. Example: (760 +
                                // 40) / 4 = 200.000000.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value.ToString())) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                                // Per-unit discount = discount total / quantity. Example: 40 / 4 =
                                // 10.000000.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].FormattedValue.ToString().Trim()) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                try
                                {
                                    // The shared tax and total sequence runs on the unchanged
                                    // taxable value.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example: taxable 760 at 2.5 gives 19.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex18)
                                {
                                    // The first three catches in this path leave label56 as it is,
                                    // like those in the per-unit path.
                                    textBox1.Text = "";
                                    panel1.Visible = false;

                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex18.GetType() + Environment.NewLine + ex18.Message.ToString() + ex18.StackTrace.Substring(ex18.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example at 9: 760 × 9 / 100 = 68.4.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex17)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    // A failure leaves column 10 as it was before the click. The
                                    // remaining components still run.
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex17.GetType() + Environment.NewLine + ex17.Message.ToString() + ex17.StackTrace.Substring(ex17.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example at 0.5: 760 × 0.5 / 100 = 3.8.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex16)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex16.GetType() + Environment.NewLine + ex16.Message.ToString() + ex16.StackTrace.Substring(ex16.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Example at 1: 760 × 1 / 100 = 7.6.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex14)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex14.GetType() + Environment.NewLine + ex14.Message.ToString() + ex14.StackTrace.Substring(ex14.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    // Example: 760 + 68.4 + 68.4 = 896.8 again, since the rate and
                                    // discount changed but column 8 did not.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                                }
                                catch (Exception ex4)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex4.GetType() + Environment.NewLine + ex4.Message.ToString() + ex4.StackTrace.Substring(ex4.StackTrace.LastIndexOf(' ')));
                                }
                                // This mode, like the other discount-column modes, leaves label56
                                // unchanged on success.
                                Calcinvoice();
                                textBox1.Text = "";
                                panel1.Visible = false;
                            }
                        }
                    }
                    else
                    {
                        // Shown only for a blank entry. The row and the panel stay as they were.
                        MessageBox.Show("Please Enter some value.");
                    }
                }

            }
            catch (Exception ex3)
            {
                // A failure here can leave the row half updated. Cells written before the
                // exception keep their new values, and Calcinvoice is not called, so the invoice
                // totals can disagree with the row until the next recalculation.
                textBox1.Text = "";
                // The outer catch, unlike most inner ones, leaves label56 as it is, so a failed
                // click can leave its previous value in place.
                panel1.Visible = false;

                // The log entry is two blank lines, the timestamp, the exception type, the message
                // and only the stack trace text after its last space. It is appended to the path
                // held in file, so the file grows with every logged failure.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex3.GetType() + Environment.NewLine + ex3.Message.ToString() + ex3.StackTrace.Substring(ex3.StackTrace.LastIndexOf(' ')));
            }



        }
    }
}
