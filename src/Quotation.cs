/*
 * Recalculates the amounts of one row of dataGridView3, the row recorded in hittestinfo, from the
 * value typed into textBox1. The caption of button5 selects one of seven modes. Each mode first
 * rewrites some mix of cells 4 through 8. Then every mode runs the same chain: it derives cells
 * 10, 12, 14 and 16 from cell 8 and the rates in cells 9, 11, 13 and 15, sums them into cell 17,
 * calls Calcinvoice, and resets textBox1 and panel1. Each step of that chain has its own try
 * block, so one failing cell does not stop the ones after it, and each failure appends a short
 * entry to the log path held in file.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class Quotation : Form
    {
        /// <summary>
        /// Handles a click on button5. It reads hittestinfo.RowIndex, and in some modes
        /// hittestinfo.ColumnIndex, so hittestinfo must already point at a valid row of
        /// dataGridView3 before this runs. Each mode is a separate if on button5.Text rather than
        /// an else-if chain. Nothing inside changes the caption, so at most one block runs. A
        /// caption that matches none of the seven strings does nothing: no cell changes, no message
        /// appears, and panel1 keeps its visibility.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            // This outer try catches any exception that the inner try blocks do not cover. That
            // includes failures in each mode's main formulas and in the cell-4 guards. When that
            // happens, the cells already written keep their new values, and Calcinvoice is not
            // called for this click.
            try
            {
                // Box mode sets cell 4 to the looked-up ItemCount times the entered number. It
                // then recomputes cells 8 and 7 from the per-unit cells 5 and 6, and runs the rate
                // chain.
                if (button5.Text == "Apply Box")
                {
                    // Only a blank entry or the exact text "0" is rejected here. Entries such as
                    // "0.0" or "abc" pass this test. A non-numeric entry then fails inside the
                    // next try block and takes the fallback path, which sets cell 4 to 1.
                    if (textBox1.Text.Trim() != "" && textBox1.Text.Trim() != "0")
                    {
                        // Any failure in the lookup or in the formulas below, whether from a bad
                        // cell 0, the database call, or a non-numeric entry, lands in the catch at
                        // the end of this block. That catch falls back to a count of 1.
                        try
                        {
                            DataTable de = new DataTable();
                            // The ID from cell 0 of the row goes through Convert.ToInt64 before it
                            // is concatenated into the query text. A null cell, or one that is not
                            // an integer, throws before the query is built.
                            de = Database.Select("Select ItemCount from ItemList where ID = " + Convert.ToInt64(dataGridView3.Rows[hittestinfo.RowIndex].Cells[0].Value.ToString()) + "");
                            // If no ItemList row matches the ID, the else branch below uses a
                            // count of 1 instead of a lookup result.
                            if (de.Rows.Count > 0)
                            {
                                double de1 = 0;
                                if (double.TryParse(de.Rows[0][0].ToString(), out de1))
                                {
                                    // Cell 4 becomes ItemCount times the entry. For example,
                                    // ItemCount 12 with an entry of 3 stores 36. The value is
                                    // stored as a double, and the following lines read it back
                                    // through FormattedValue.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value = Convert.ToDouble(de.Rows[0][0].ToString()) * Convert.ToDouble(textBox1.Text.ToString());
                                    // Cell 8 is cell5 × cell4 − cell4 × cell6, which equals cell4
                                    // × (cell5 − cell6). With cell 4 = 36, cell 5 = 50 and cell 6
                                    // = 2, this gives 1800 − 72 = 1728. Cell 4 must be written
                                    // before this line, because this line reads its new value.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString());
                                    // Cell 7 is cell 4 times cell 6: 36 × 2 = 72 in the example
                                    // above. It holds the total of the per-unit cell 6 across the
                                    // whole count.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim());
                                }
                                else
                                {
                                    // ItemCount exists but is not numeric, so cell 4 is set to the
                                    // string "1". Cells 8 and 7 then reduce to cell5 − cell6 and
                                    // cell 6.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value = "1";
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString());
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim());
                                }
                            }
                            else
                            {
                                // No matching ItemList row, so this branch uses the same
                                // count-of-1 fallback as the non-numeric case.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value = "1";
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString());
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim());
                            }
                        }
                        catch
                        {
                            // This catch repeats the count-of-1 fallback. If cell 5 or cell 6
                            // cannot be parsed, these lines throw again, and that failure goes to
                            // the outer catch, which skips the rate chain and Calcinvoice.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value = "1";
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString());
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim());
                        }
                        // The rate chain starts here and appears in every mode. Cell 14 is cell 8
                        // times the rate in cell 13, divided by 100. For example, cell 8 = 1728
                        // with a rate of 12 gives 207.36.
                        try
                        {
                            // A rate of "0" or blank skips the assignment. In that case cell 14
                            // keeps whatever it held before this click, and the total at the end
                            // of the chain still adds that value in.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                            {
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex)
                        {
                            // On failure this step clears the entry, sets label56 to "0" and hides
                            // panel1. The following steps of the chain still run, and Calcinvoice
                            // is still called afterwards.
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            // Each log entry is two blank lines, then the current time, the
                            // exception type, the message, and the tail of the stack trace from
                            // its last space onward. Only that final token of the trace is kept.
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
                        }
                        // Same rule as the cell 13/14 step, applied to the rate in cell 9 and the
                        // result in cell 10. With cell 8 = 100 and a rate of 5, cell 10 becomes 5.
                        try
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                            {
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex2)
                        {
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex2.GetType() + Environment.NewLine + ex2.Message.ToString() + ex2.StackTrace.Substring(ex2.StackTrace.LastIndexOf(' ')));
                        }
                        // Same rule for the rate in cell 11 and the result in cell 12.
                        try
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                            {
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex3)
                        {
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex3.GetType() + Environment.NewLine + ex3.Message.ToString() + ex3.StackTrace.Substring(ex3.StackTrace.LastIndexOf(' ')));
                        }
                        // Same rule for the rate in cell 15 and the result in cell 16. This is the
                        // last of the four rate steps before the total.
                        try
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                            {
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex4)
                        {
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex4.GetType() + Environment.NewLine + ex4.Message.ToString() + ex4.StackTrace.Substring(ex4.StackTrace.LastIndexOf(' ')));
                        }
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
                        // Calcinvoice runs only after the row's cells are final, so it sees the
                        // rewritten row. The entry is cleared, label56 is reset to "0" and panel1
                        // is hidden only after that call.
                        Calcinvoice();
                        textBox1.Text = "";
                        label56.Text = "0";
                        panel1.Visible = false;
                    }
                    else
                    {
                        // Shown for a blank entry or the text "0". In that case no cell is touched
                        // and panel1 stays visible, so the user can correct the value.
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }
                // Fixed-amount mode subtracts the entered amount from cell 17. It then works
                // backwards to a new cell 8 and cell 6, and rebuilds the derived cells and the
                // total from that cell 8.
                if (button5.Text == "Discount RS")
                {
                    if (textBox1.Text.Trim() != "" && textBox1.Text.Trim() != "0")
                    {
                        double de2 = 0;
                        // cell 17's Value is read here, not its FormattedValue. A null Value
                        // throws and falls to the outer catch before any cell changes. For
                        // example, 117 − 17 = 100.
                        de2 = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value.ToString()) - Convert.ToDouble(textBox1.Text.ToString());
                        // The "F" format uses the culture's default number of decimals, so the
                        // stored cell-17 text can be rounded compared with de2.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = de2.ToString("F");
                        double de3 = 0;
                        // Dividing cell 17 by 1 + (sum of the four rates) / 100 undoes the rate
                        // chain, because cell 17 = cell8 × (1 + sum/100). For example, with rates
                        // of 5 and 12, 100 / 1.17 = 85.4700854. All four rate cells must parse. A
                        // blank one throws here and goes to the outer catch.
                        de3 = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value.ToString()) / (1 + (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString())) / 100);
                        // Cell 8 receives de3 rounded by "F", for example "85.47". The
                        // full-precision de3 is still what the next line uses for cell 6.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = de3.ToString("F");
                        // Back-solves cell 6 so that cell4 × (cell5 − cell6) equals de3. For
                        // example, with cell 4 = 2 and cell 5 = 50, (100 − 85.4700854) / 2 =
                        // 7.2649573, stored with "N6" as "7.264957". A zero cell 4 divides by zero
                        // here.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) - de3) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                        // Cell 7 is rebuilt from the rounded cell 6: 2 × 7.264957 = 14.529914,
                        // also formatted with "N6".
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);
                        try
                        {
                            // From here on, the rates are applied to the rounded cell 8 text, not
                            // to de3. With cell 8 = "85.47", a rate of 12 gives 10.2564.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                            {
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex6)
                        {
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex6.GetType() + Environment.NewLine + ex6.Message.ToString() + ex6.StackTrace.Substring(ex6.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            // With the rounded cell 8 of 85.47, a rate of 5 in cell 9 gives 4.2735
                            // in cell 10.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                            {
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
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
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                            {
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
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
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
                            // Because cell 8 was rounded, the rebuilt total can differ slightly
                            // from the target set at the top of this mode. For example, 85.47 +
                            // 4.2735 + 10.2564 = 99.9999 rather than 100.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                        }
                        catch (Exception ex10)
                        {
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex10.GetType() + Environment.NewLine + ex10.Message.ToString() + ex10.StackTrace.Substring(ex10.StackTrace.LastIndexOf(' ')));
                        }
                        // The reset steps match Box mode: Calcinvoice first, then clearing the
                        // entry, label56 and panel1.
                        Calcinvoice();
                        textBox1.Text = "";
                        label56.Text = "0";
                        panel1.Visible = false;
                    }
                    else
                    {
                        // The same message as in the other two entry-checked modes. The row is
                        // left untouched.
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }
                // Percentage mode reduces cell 17 by the entered percent of itself. It then
                // follows the same back-calculation of cells 8, 6 and 7 as the fixed-amount mode.
                if (button5.Text == "Discount Per")
                {
                    if (textBox1.Text.Trim() != "" && textBox1.Text.Trim() != "0")
                    {
                        double de4 = 0;
                        // de4 = cell17 − cell17 × percent / 100. For example, 117 with 10 gives
                        // 105.3, stored as "105.30". An entry above 100 makes cell 17 negative,
                        // and nothing here stops that.
                        de4 = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value.ToString()) - Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value) * Convert.ToDouble(textBox1.Text.ToString()) / 100);
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = de4.ToString("F");
                        double de5 = 0;
                        // Removes the rates from the reduced total: 105.3 / 1.17 = 90 when the
                        // rates in cells 9, 11, 13 and 15 sum to 17.
                        de5 = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value.ToString()) / (1 + (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString())) / 100);
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = de5.ToString("F");
                        // Back-solves cell 6 against the unrounded de5. With cell 4 = 2 and cell 5
                        // = 50, (100 − 90) / 2 gives cell 6 = "5.000000", and the next line gives
                        // cell 7 = 10.
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) - de5) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);
                        try
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                            {
                                // Cell 8 here is the value just stored from de5. For example, 90
                                // with a rate of 12 gives 10.8 in cell 14.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex11)
                        {
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex11.GetType() + Environment.NewLine + ex11.Message.ToString() + ex11.StackTrace.Substring(ex11.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                            {
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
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
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                            {
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                            }
                        }
                        catch (Exception ex13)
                        {
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex13.GetType() + Environment.NewLine + ex13.Message.ToString() + ex13.StackTrace.Substring(ex13.StackTrace.LastIndexOf(' ')));
                        }
                        try
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                            {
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
                            // Continuing the example: 90 + 4.5 + 0 + 10.8 + 0 = 105.3, which
                            // matches the reduced total computed at the top of this mode.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                        }
                        catch (Exception ex15)
                        {
                            textBox1.Text = "";
                            label56.Text = "0";
                            panel1.Visible = false;
                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex15.GetType() + Environment.NewLine + ex15.Message.ToString() + ex15.StackTrace.Substring(ex15.StackTrace.LastIndexOf(' ')));
                        }
                        // Same ending as the other modes. Calcinvoice runs before the entry and
                        // panel are reset.
                        Calcinvoice();
                        textBox1.Text = "";
                        label56.Text = "0";
                        panel1.Visible = false;
                    }
                    else
                    {
                        MessageBox.Show("Please Enter some value or Zero not allow.");
                    }
                }
                // Target-total mode treats the entry as the new cell 17. It removes the rates to
                // get cell 8, then raises or lowers cell 5 so that the row formula reproduces that
                // cell 8. Cell 6 is left as it was.
                if (button5.Text == "Apply Reverse")
                {
                    // Unlike the first three modes, only a blank entry is refused here. An entry
                    // of 0 is accepted and produces a zero total.
                    if (textBox1.Text.ToString().Trim() != "")
                    {
                        // A count in cell 4 of "0" or blank skips the whole mode. No message
                        // appears, panel1 stays open and the entry is kept, because the later
                        // lines divide by cell 4.
                        if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                        {
                            // The entry is stored in cell 17 with the "F" format. A non-numeric
                            // entry throws here and goes to the outer catch, with nothing changed.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(textBox1.Text.ToString()).ToString("F");
                            double de6 = 0;
                            double de7 = 0;
                            // Same inversion as the discount modes: 117 / (1 + 17/100) = 100 when
                            // the rates sum to 17.
                            de6 = Convert.ToDouble(textBox1.Text.ToString()) / (1 + (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString())) / 100);
                            // de7 = (cell6 × cell4 + de6) / cell4, which equals cell6 + de6 /
                            // cell4. With cell 4 = 2 and cell 6 = 3, this gives (6 + 100) / 2 =
                            // 53. Then 53 × 2 − 2 × 3 = 100, which matches cell 8.
                            de7 = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()) + de6) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString()));
                            // Cell 8 takes the rounded de6, while cell 5 on the next line is built
                            // from the unrounded de6.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = de6.ToString("F");
                            // Cell 5 is stored with plain ToString, so it is not rounded to a
                            // fixed number of decimals.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].Value = de7.ToString();
                            // Cell 6 is unchanged in this mode, so cell 7 only reflects the
                            // current count: 2 × 3 = 6 in the example.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim());
                            try
                            {
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                {
                                    // Cell 14 is recomputed from the new cell 8. With 100 and a
                                    // rate of 12, this gives 12.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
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
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                {
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ex17)
                            {
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex17.GetType() + Environment.NewLine + ex17.Message.ToString() + ex17.StackTrace.Substring(ex17.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                {
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ex18)
                            {
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex18.GetType() + Environment.NewLine + ex18.Message.ToString() + ex18.StackTrace.Substring(ex18.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                {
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
                                // Rebuilding the total from the rounded cell 8 and the derived
                                // cells gives back the entered total, apart from rounding: 100 + 5
                                // + 12 = 117.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                            }
                            catch (Exception ex20)
                            {
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex20.GetType() + Environment.NewLine + ex20.Message.ToString() + ex20.StackTrace.Substring(ex20.StackTrace.LastIndexOf(' ')));
                            }
                            // This mode resets label56 before clearing the entry. The other modes
                            // clear the entry first, but both orders give the same final state.
                            Calcinvoice();
                            label56.Text = "0";
                            textBox1.Text = "";
                            panel1.Visible = false;
                        }
                    }
                    else
                    {
                        // Shown only for a blank entry, since zero is allowed in this mode.
                        MessageBox.Show("Please Enter some value.");
                    }
                }
                // Forward-discount mode treats the entry as a percent of cell 5. Which cell
                // receives the result depends on the clicked column: column 6 gets the per-unit
                // amount, and column 7 gets the amount for the whole count.
                if (button5.Text == "Apply Discount Forward")
                {
                    // Only a blank entry is refused. A zero percent is accepted and clears the
                    // discount.
                    if (textBox1.Text.ToString().Trim() != "")
                    {
                        // ColumnIndex comes from the same hit test as RowIndex. Any column other
                        // than 6 or 7 leaves the row unchanged, and panel1 stays visible.
                        if (hittestinfo.ColumnIndex == 6)
                        {
                            // A count of "0" or blank skips this branch without any message.
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                double de8 = 0;
                                // de8 is the per-unit amount: cell5 × percent / 100. For example,
                                // 50 with 10 gives 5, which is stored in cell 6.
                                de8 = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(textBox1.Text.ToString()) / 100;
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = de8.ToString();
                                // Cell 8 = cell4 × cell5 − de8 × cell4, using the same row formula
                                // as Box mode. With cell 4 = 2, this gives 100 − 10 = "90.00".
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) - de8 * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString("F");
                                // Cell 7 is the per-unit amount times the count: 2 × 5 gives
                                // "10.000000".
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                try
                                {
                                    // The rates now apply to the cell 8 written just above, so
                                    // cell 14 is 90 × 12 / 100 = 10.8 for a rate of 12.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex21)
                                {
                                    // In this mode, some of the step catches clear the entry and
                                    // hide panel1 but leave label56 unchanged. The cell 15 step
                                    // and the total step reset it to "0" as well.
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex21.GetType() + Environment.NewLine + ex21.Message.ToString() + ex21.StackTrace.Substring(ex21.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex22)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex22.GetType() + Environment.NewLine + ex22.Message.ToString() + ex22.StackTrace.Substring(ex22.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex23)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex23.GetType() + Environment.NewLine + ex23.Message.ToString() + ex23.StackTrace.Substring(ex23.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex24)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex24.GetType() + Environment.NewLine + ex24.Message.ToString() + ex24.StackTrace.Substring(ex24.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    // Continuing the column-6 example: 90 + 4.5 + 10.8 = 105.3
                                    // when the rates are 5 and 12.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                                }
                                catch (Exception ex25)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex25.GetType() + Environment.NewLine + ex25.Message.ToString() + ex25.StackTrace.Substring(ex25.StackTrace.LastIndexOf(' ')));
                                }
                                // The column-6 path ends without resetting label56, unlike the
                                // first four modes.
                                Calcinvoice();
                                textBox1.Text = "";
                                panel1.Visible = false;
                            }
                        }
                        else if (hittestinfo.ColumnIndex == 7)
                        {
                            double de9 = 0;
                            // de9 is the amount for the whole count: cell5 × percent / 100 ×
                            // cell4. With cell 5 = 50, 10 percent and cell 4 = 2, this gives 10,
                            // stored in cell 7.
                            de9 = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(textBox1.Text.ToString()) / 100) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim());
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = de9.ToString();
                            // Cell 8 = cell5 × cell4 − de9, so 100 − 10 = "90.00". This path reads
                            // cell 4 through Value rather than FormattedValue.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString()) - de9).ToString("F");
                            // Cell 6 is derived backwards as de9 / cell4: 10 / 2 gives "5.000000".
                            // The result matches the column-6 path for the same inputs.
                            dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = (de9 / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString("N" + 6);
                            try
                            {
                                // This column-7 path has no check on cell 4 before the formulas
                                // above. It reaches the rate chain with cell 8 as just written.
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                {
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ex26)
                            {
                                textBox1.Text = "";
                                panel1.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex26.GetType() + Environment.NewLine + ex26.Message.ToString() + ex26.StackTrace.Substring(ex26.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                {
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ex27)
                            {
                                textBox1.Text = "";
                                panel1.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex27.GetType() + Environment.NewLine + ex27.Message.ToString() + ex27.StackTrace.Substring(ex27.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                {
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ex28)
                            {
                                textBox1.Text = "";
                                panel1.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex28.GetType() + Environment.NewLine + ex28.Message.ToString() + ex28.StackTrace.Substring(ex28.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                {
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                                }
                            }
                            catch (Exception ex29)
                            {
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex29.GetType() + Environment.NewLine + ex29.Message.ToString() + ex29.StackTrace.Substring(ex29.StackTrace.LastIndexOf(' ')));
                            }
                            try
                            {
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                            }
                            catch (Exception ex30)
                            {
                                textBox1.Text = "";
                                label56.Text = "0";
                                panel1.Visible = false;
                                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex30.GetType() + Environment.NewLine + ex30.Message.ToString() + ex30.StackTrace.Substring(ex30.StackTrace.LastIndexOf(' ')));
                            }
                            // Same ending as the column-6 path: Calcinvoice, then clearing the
                            // entry and hiding panel1.
                            Calcinvoice();
                            textBox1.Text = "";
                            panel1.Visible = false;
                        }
                    }
                    else
                    {
                        // Shown only for a blank entry. A clicked column other than 6 or 7 gives
                        // no message at all.
                        MessageBox.Show("Please Enter some value.");
                    }
                }
                // Reverse-percent mode keeps cell 8 fixed. It treats the entry as a percent that
                // was added on top of a base amount, splits cell 8 into that base and the
                // discount, and rebuilds cells 5, 6 and 7 around it.
                if (button5.Text == "Apply Discount Reverse (%)")
                {
                    if (textBox1.Text.ToString().Trim() != "")
                    {
                        // As in forward mode, the clicked column decides the order of the steps
                        // and the formatting. For the same inputs, both columns produce the same
                        // amounts.
                        if (hittestinfo.ColumnIndex == 6)
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                double de10 = 0;
                                // de10 removes the entered percent from cell 8: 110 / (1 + 10/100)
                                // = 100. Cell 8 is read through Value, so a null Value throws into
                                // the outer catch.
                                de10 = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) / (1 + Convert.ToDouble(textBox1.Text.ToString()) / 100);
                                // Cell 6 is (cell8 − de10) / cell4, which spreads the difference
                                // over the count: (110 − 100) / 2 = 5. It is stored with plain
                                // ToString, with no fixed decimals.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) - de10) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString();
                                // Cell 7 becomes cell4 × cell6 = 10, formatted with "N6".
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                // Cell 5 = (cell8 − de10 + cell8) / cell4: (10 + 110) / 2 = 60.
                                // Then 60 × 2 − 2 × 5 = 110, so the row formula from Box mode
                                // still gives the unchanged cell 8.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) - de10 + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString())) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString();
                                try
                                {
                                    // Cell 8 was not changed by this mode, so the rate steps
                                    // recompute cells 10, 12, 14 and 16 from the same base as
                                    // before.
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex31)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex31.GetType() + Environment.NewLine + ex31.Message.ToString() + ex31.StackTrace.Substring(ex31.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex32)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex32.GetType() + Environment.NewLine + ex32.Message.ToString() + ex32.StackTrace.Substring(ex32.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex33)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex33.GetType() + Environment.NewLine + ex33.Message.ToString() + ex33.StackTrace.Substring(ex33.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex34)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex34.GetType() + Environment.NewLine + ex34.Message.ToString() + ex34.StackTrace.Substring(ex34.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                                }
                                catch (Exception ex35)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex35.GetType() + Environment.NewLine + ex35.Message.ToString() + ex35.StackTrace.Substring(ex35.StackTrace.LastIndexOf(' ')));
                                }
                                // After Calcinvoice, the entry is cleared and panel1 hidden, while
                                // label56 keeps its value.
                                Calcinvoice();
                                textBox1.Text = "";
                                panel1.Visible = false;
                            }
                        }
                        else if (hittestinfo.ColumnIndex == 7)
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                double de11 = 0;
                                // Same split as the column-6 path: 110 / 1.1 = 100 for an entry of
                                // 10.
                                de11 = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) / (1 + Convert.ToDouble(textBox1.Text.ToString()) / 100);
                                // Here the difference goes to cell 7 first: 110 − 100 = 10. It is
                                // stored with plain ToString.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) - de11).ToString();
                                // Cell 6 is derived from the new cell 7: 10 / 2 gives "5.000000".
                                // Cell 7 must be written before this line because this line reads
                                // it.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value.ToString()) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                // Cell 5 = (cell8 + cell7) / cell4: (110 + 10) / 2 gives
                                // "60.000000". This matches the column-6 result but is formatted
                                // with "N6".
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value.ToString())) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex36)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex36.GetType() + Environment.NewLine + ex36.Message.ToString() + ex36.StackTrace.Substring(ex36.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex37)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex37.GetType() + Environment.NewLine + ex37.Message.ToString() + ex37.StackTrace.Substring(ex37.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex38)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex38.GetType() + Environment.NewLine + ex38.Message.ToString() + ex38.StackTrace.Substring(ex38.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex39)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex39.GetType() + Environment.NewLine + ex39.Message.ToString() + ex39.StackTrace.Substring(ex39.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    // Cell 8 is unchanged, so the total only changes if one of the
                                    // rate steps had skipped or failed on an earlier click.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                                }
                                catch (Exception ex40)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex40.GetType() + Environment.NewLine + ex40.Message.ToString() + ex40.StackTrace.Substring(ex40.StackTrace.LastIndexOf(' ')));
                                }
                                // Same ending as the column-6 path of this mode.
                                Calcinvoice();
                                textBox1.Text = "";
                                panel1.Visible = false;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please Enter some value.");
                    }
                }
                // Reverse-amount mode also keeps cell 8 fixed. It takes the entry as a direct
                // amount: per unit for column 6, or for the whole count for column 7. It then sets
                // cell 5 so that the row formula still yields cell 8.
                if (button5.Text == "Apply Discount Reverse (Rs)")
                {
                    if (textBox1.Text.ToString().Trim() != "")
                    {
                        if (hittestinfo.ColumnIndex == 6)
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                // The entry becomes cell 6 as plain text. A non-numeric entry
                                // throws here and goes to the outer catch, with nothing changed.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = Convert.ToDouble(textBox1.Text.ToString()).ToString();
                                // Cell 5 = cell8 / cell4 + entry. With cell 8 = 90, cell 4 = 2 and
                                // an entry of 5, this gives 45 + 5 = 50. Then 50 × 2 − 2 × 5 = 90,
                                // matching cell 8.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString()) + Convert.ToDouble(textBox1.Text.ToString())).ToString();
                                // Cell 7 follows from the new cell 6: 2 × 5 gives "10.000000".
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // The rate steps again start from the unchanged cell 8, so
                                        // the total only changes through rounding or through
                                        // derived cells that had been left stale.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex41)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex41.GetType() + Environment.NewLine + ex41.Message.ToString() + ex41.StackTrace.Substring(ex41.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex42)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex42.GetType() + Environment.NewLine + ex42.Message.ToString() + ex42.StackTrace.Substring(ex42.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex43)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex43.GetType() + Environment.NewLine + ex43.Message.ToString() + ex43.StackTrace.Substring(ex43.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex44)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex44.GetType() + Environment.NewLine + ex44.Message.ToString() + ex44.StackTrace.Substring(ex44.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                                }
                                catch (Exception ex45)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex45.GetType() + Environment.NewLine + ex45.Message.ToString() + ex45.StackTrace.Substring(ex45.StackTrace.LastIndexOf(' ')));
                                }
                                // Calcinvoice runs once the rate chain and total are rebuilt, then
                                // the entry is cleared and panel1 hidden.
                                Calcinvoice();
                                textBox1.Text = "";
                                panel1.Visible = false;
                            }
                        }
                        else if (hittestinfo.ColumnIndex == 7)
                        {
                            if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                            {
                                // For column 7, the entry is the amount for the whole count and is
                                // stored directly in cell 7.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value = Convert.ToDouble(textBox1.Text.ToString()).ToString();
                                // Cell 5 = (cell8 + cell7) / cell4. With cell 8 = 90 and an entry
                                // of 10 over a count of 2, this gives (90 + 10) / 2 = "50.000000".
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[5].Value = ((Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].Value.ToString()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].Value.ToString())) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].Value.ToString())).ToString("N" + 6);
                                // Cell 6 = cell7 / cell4: 10 / 2 gives "5.000000". It reads the
                                // cell 7 written two lines above.
                                dataGridView3.Rows[hittestinfo.RowIndex].Cells[6].Value = (Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[7].FormattedValue.ToString().Trim()) / Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[4].FormattedValue.ToString().Trim())).ToString("N" + 6);
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                                    {
                                        // Same rate step as elsewhere, using the unchanged cell 8
                                        // as the base.
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[13].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex46)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex46.GetType() + Environment.NewLine + ex46.Message.ToString() + ex46.StackTrace.Substring(ex46.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[9].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex47)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex47.GetType() + Environment.NewLine + ex47.Message.ToString() + ex47.StackTrace.Substring(ex47.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[11].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex48)
                                {
                                    textBox1.Text = "";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex48.GetType() + Environment.NewLine + ex48.Message.ToString() + ex48.StackTrace.Substring(ex48.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    if (dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                                    {
                                        dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[15].FormattedValue.ToString()) / 100;
                                    }
                                }
                                catch (Exception ex49)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex49.GetType() + Environment.NewLine + ex49.Message.ToString() + ex49.StackTrace.Substring(ex49.StackTrace.LastIndexOf(' ')));
                                }
                                try
                                {
                                    // The rebuilt total uses the same cell 8 as before this click.
                                    dataGridView3.Rows[hittestinfo.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[hittestinfo.RowIndex].Cells[16].FormattedValue.ToString().Trim());
                                }
                                catch (Exception ex50)
                                {
                                    textBox1.Text = "";
                                    label56.Text = "0";
                                    panel1.Visible = false;
                                    File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex50.GetType() + Environment.NewLine + ex50.Message.ToString() + ex50.StackTrace.Substring(ex50.StackTrace.LastIndexOf(' ')));
                                }
                                // Ends like the column-6 path: Calcinvoice, then clearing the
                                // entry and hiding panel1.
                                Calcinvoice();
                                textBox1.Text = "";
                                panel1.Visible = false;
                            }
                        }
                    }
                    else
                    {
                        // Shown only for a blank entry. A clicked column other than 6 or 7 is
                        // ignored without any message.
                        MessageBox.Show("Please Enter some value.");
                    }
                }
            }
            catch (Exception ex51)
            {
                // The outer handler clears the entry and hides panel1 but leaves label56
                // unchanged. Cells written before the failure keep their new values, and
                // Calcinvoice is skipped.
                textBox1.Text = "";
                panel1.Visible = false;
                // Uses the same log layout as the step handlers, so every failure from this click
                // ends up in the same file.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex51.GetType() + Environment.NewLine + ex51.Message.ToString() + ex51.StackTrace.Substring(ex51.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
