/*
 * Handles item entry on an invoice-editing form and keeps the line amounts and invoice totals in
 * dataGridView3 up to date. Pressing Enter in textBox2 looks an item up by SKU code or
 * description. A matching grid row gets its quantity raised; otherwise a new row is appended,
 * priced from the customer price list or the item's default selling price, with tax rates from
 * Database.GetPer. Each changed row then goes through the tax calculators and CalcTotal before
 * Calcinvoice re-sums every row into the summary labels. All methods share grid columns by
 * position: 4 quantity, 5 price, 6 discount, 7 its extended amount, 8 taxable value, 9/11/13/15
 * rates with amounts in 10/12/14/16, 17 line total and 18 notes.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Web;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.ApplicationServices;
using TalreFen;

namespace TalreFen
{
    public partial class EditInvoiceSale : Form
    {
        /// <summary>
        /// Runs only on Enter. The grid's Enabled state gates the lookup: while dataGridView3 is
        /// disabled nothing is searched and the user is asked to select a customer instead. An
        /// existing row with the same item gets its quantity raised by one; otherwise one new row
        /// is added with quantity 1. Either way only that single row is recalculated before
        /// Calcinvoice refreshes the invoice totals.
        /// </summary>
        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            // Any exception in the lookup, pricing or recalculation reaches the catch at the end
            // and is only logged, so a row that was already added can remain without its computed
            // amounts.
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    if (dataGridView3.Enabled == true)
                    {
                        // flag and indexrow record whether, and at which row, the matched item
                        // already sits in the grid.
                        bool flag = false;
                        int indexrow = 0;

                        System.Data.DataTable dt1 = new System.Data.DataTable();

                        // Matches the typed text against either the SKU code or the description,
                        // doubling single quotes so the text stays inside its SQL string literal.
                        // Only the first returned row is used below; an empty result ends the
                        // handler without any message.
                        dt1 = Database.Select("select * from ItemList where Item_ID = " + Company_ID + " and (Item_SKU_Code = '" + textBox2.Text.ToString().Replace("'", "''") + "' or Item_Description = '" + textBox2.Text.ToString().Replace("'", "''") + "')  ");

                        if (dt1.Rows.Count > 0)
                        {

                            // Stops one short of Rows.Count, so the grid's last row is never
                            // compared. Each row's column 0 is checked against the third column of
                            // the matched ItemList row, and the first hit wins.
                            for (int i = 0; i < dataGridView3.Rows.Count - 1; i++)
                            {

                                if (dataGridView3.Rows[i].Cells[0].FormattedValue.ToString() == dt1.Rows[0][2].ToString())
                                {

                                    indexrow = i;
                                    flag = true;
                                    break;

                                }

                            }

                            // An existing row is updated in place, so entering the same item twice
                            // raises its quantity instead of adding a duplicate row.
                            if (flag == true)
                            {

                                // The quantity is parsed as a whole number. A fractional quantity
                                // such as 1.5 already in the cell throws, and the keypress is then
                                // only logged. Example: 2 becomes 3.
                                dataGridView3.Rows[indexrow].Cells[4].Value = (Convert.ToInt64(dataGridView3.Rows[indexrow].Cells[4].FormattedValue.ToString()) + 1).ToString();

                                if (dataGridView3.Rows[indexrow].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[indexrow].Cells[4].FormattedValue.ToString().Trim() != "")
                                {

                                    // Column 7 becomes quantity times column 6, and column 8
                                    // becomes quantity times price minus that same amount.
                                    // Example: quantity 3, price 100 and column 6 of 5 give 15 and
                                    // 300 - 15 = 285.
                                    dataGridView3.Rows[indexrow].Cells[7].Value = Convert.ToDouble(dataGridView3.Rows[indexrow].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[indexrow].Cells[6].FormattedValue.ToString().Trim());

                                    dataGridView3.Rows[indexrow].Cells[8].Value = (Convert.ToDouble(dataGridView3.Rows[indexrow].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[indexrow].Cells[4].FormattedValue.ToString())) - Convert.ToDouble(dataGridView3.Rows[indexrow].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[indexrow].Cells[6].FormattedValue.ToString());

                                }

                                // Order matters here. Each tax amount is derived from column 8 set
                                // just above, and CalcTotal then adds those amounts, so the tax
                                // steps must run first and Calcinvoice last. The int overloads are
                                // used because there is no cell event to pass.
                                CalcCGST(indexrow);

                                CalcSGST(indexrow);

                                CalcIGST(indexrow);

                                CalcCESS(indexrow);

                                CalcTotal(indexrow);

                                Calcinvoice();

                            }
                            else
                            {

                                // flage chooses which rates the new row receives. When it is
                                // false, the IGST and CESS rates from GetPer are used and the CGST
                                // and SGST rate cells stay 0. Otherwise CGST, SGST and CESS are
                                // used and the IGST rate cell stays 0.
                                if (flage == false)
                                {

                                    // These "0" defaults survive whenever GetPer or
                                    // GetSellingPrice returns no row, so the item is still added,
                                    // with zero rates, price or discount.
                                    string igst = "0";
                                    string cess = "0";
                                    string sp = "0";
                                    string disc = "0";

                                    System.Data.DataTable dt2 = new System.Data.DataTable();
                                    // Tax rates are fetched with the same item key and company
                                    // that the grid search compared against.
                                    dt2 = Database.GetPer(dt1.Rows[0][2].ToString(), Convert.ToInt64(Company_ID));
                                    if (dt2.Rows.Count > 0)
                                    {
                                        // A DBNull cell turns into an empty string through
                                        // ToString, and that is treated as a rate of 0.
                                        if (dt2.Rows[0]["IGST"].ToString() != "" && dt2.Rows[0]["IGST"].ToString() != null)
                                        {
                                            igst = dt2.Rows[0]["IGST"].ToString();
                                        }
                                        else
                                        {
                                            igst = "0";
                                        }

                                        if (dt2.Rows[0]["CESS"].ToString() != "" && dt2.Rows[0]["CESS"].ToString() != null)
                                        {
                                            cess = dt2.Rows[0]["CESS"].ToString();
                                        }
                                        else
                                        {
                                            cess = "0";
                                        }
                                    }

                                    dt2 = new System.Data.DataTable();
                                    // The default price and the discount come from
                                    // GetSellingPrice; if it returns no row, both stay "0".
                                    dt2 = Database.GetSellingPrice(dt1.Rows[0][2].ToString(), Convert.ToInt64(Company_ID));
                                    if (dt2.Rows.Count > 0)
                                    {
                                        try
                                        {
                                            System.Data.DataTable dtset = new System.Data.DataTable();
                                            // Item_Price_Setting decides whether a
                                            // customer-specific price is tried. Only when its
                                            // Parameter_Name, trimmed, equals "1" is the
                                            // Item_Price_List entry for this item and the customer
                                            // selected in comboBox1 looked up.
                                            dtset = Database.Select("select * from Item_Price_Setting where Price_ID = " + Company_ID ?? "");
                                            if (dtset.Rows.Count > 0)
                                            {

                                                if (dtset.Rows[0]["Parameter_Name"].ToString().Trim() == "1")
                                                {
                                                    long itemlistid = 0;
                                                    // The item's ID must parse as a whole number before
                                                    // it goes into the price-list query; otherwise the
                                                    // default selling price is used.
                                                    if (long.TryParse(dt1.Rows[0]["ID"].ToString(), out itemlistid))
                                                    {
                                                        System.Data.DataTable dt3 = new System.Data.DataTable();
                                                        // long.Parse on comboBox1.SelectedValue throws if no
                                                        // customer value is selected or the value is not
                                                        // numeric; the catch below then falls back to the
                                                        // default price.
                                                        dt3 = Database.Select("select Selling_Price from Item_Price_List where Price_List_ID = " + Company_ID + " and Item_List_ID= " + dt1.Rows[0]["ID"].ToString() + " and Customer_List_ID = " + long.Parse(comboBox1.SelectedValue.ToString()) + " ");
                                                        // Resolution order is the customer price-list row
                                                        // first, then the GetSellingPrice value. A customer
                                                        // row whose price is blank gives 0 rather than
                                                        // falling back to the default price.
                                                        if (dt3.Rows.Count > 0)
                                                        {
                                                            if (dt3.Rows[0]["Selling_Price"].ToString() != "" && dt3.Rows[0]["Selling_Price"].ToString() != null)
                                                            {
                                                                sp = dt3.Rows[0]["Selling_Price"].ToString();
                                                            }
                                                            else
                                                            {
                                                                sp = "0";
                                                            }
                                                        }
                                                        else if (dt2.Rows[0]["Selling_Price"].ToString() != "" && dt2.Rows[0]["Selling_Price"].ToString() != null)
                                                        {
                                                            sp = dt2.Rows[0]["Selling_Price"].ToString();
                                                        }
                                                        else
                                                        {
                                                            sp = "0";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (dt2.Rows[0]["Selling_Price"].ToString() != "" && dt2.Rows[0]["Selling_Price"].ToString() != null)
                                                        {
                                                            sp = dt2.Rows[0]["Selling_Price"].ToString();
                                                        }
                                                        else
                                                        {
                                                            sp = "0";
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (dt2.Rows[0]["Selling_Price"].ToString() != "" && dt2.Rows[0]["Selling_Price"].ToString() != null)
                                                    {
                                                        sp = dt2.Rows[0]["Selling_Price"].ToString();
                                                    }
                                                    else
                                                    {
                                                        sp = "0";
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (dt2.Rows[0]["Selling_Price"].ToString() != "" && dt2.Rows[0]["Selling_Price"].ToString() != null)
                                                {
                                                    sp = dt2.Rows[0]["Selling_Price"].ToString();
                                                }
                                                else
                                                {
                                                    sp = "0";
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            // Any failure while reading the setting or the
                                            // customer price list lands here, and the default
                                            // selling price is used.
                                            if (dt2.Rows[0]["Selling_Price"].ToString() != "" && dt2.Rows[0]["Selling_Price"].ToString() != null)
                                            {
                                                sp = dt2.Rows[0]["Selling_Price"].ToString();
                                            }
                                            else
                                            {
                                                sp = "0";
                                            }
                                        }

                                        // The discount always comes from the GetSellingPrice row,
                                        // whichever price was chosen above.
                                        if (dt2.Rows[0]["Discount"].ToString() != "" && dt2.Rows[0]["Discount"].ToString() != null)
                                        {
                                            disc = dt2.Rows[0]["Discount"].ToString();
                                        }
                                        else
                                        {
                                            disc = "0";
                                        }
                                    }

                                    // The new row gets ItemList columns 0, 3 and 4, the text "Add"
                                    // in the notes button column and quantity 1. It also gets the
                                    // price, the discount in both columns 6 and 7, the IGST rate
                                    // in column 13, the CESS rate in column 15 and the item notes
                                    // in column 18. Columns 7 and 8 are recomputed below, so the
                                    // values placed here are only provisional.
                                    dataGridView3.Rows.Add(dt1.Rows[0][0].ToString(), "Add", dt1.Rows[0][3].ToString(), dt1.Rows[0][4].ToString(), "1", sp, disc, disc, "0", "0", "0", "0", "0", igst, "0", cess, "0", "0", dt1.Rows[0]["Item_Notes"].ToString());
                                }
                                else
                                {
                                    // Same lookups as the other branch, but the rates read are
                                    // SGST, CGST and CESS. The local named igst holds the SGST
                                    // rate and ends up in column 11.
                                    string cgst = "0";
                                    string igst = "0";
                                    string sp = "0";
                                    string cess = "0";
                                    string disc = "0";
                                    System.Data.DataTable dt2 = new System.Data.DataTable();
                                    dt2 = Database.GetPer(dt1.Rows[0][2].ToString(), Convert.ToInt64(Company_ID));
                                    if (dt2.Rows.Count > 0)
                                    {
                                        if (dt2.Rows[0]["SGST"].ToString() != "" && dt2.Rows[0]["SGST"].ToString() != null)
                                        {
                                            igst = dt2.Rows[0]["SGST"].ToString();
                                        }
                                        else
                                        {
                                            igst = "0";
                                        }

                                        if (dt2.Rows[0]["CGST"].ToString() != "" && dt2.Rows[0]["CGST"].ToString() != null)
                                        {
                                            cgst = dt2.Rows[0]["CGST"].ToString();
                                        }
                                        else
                                        {
                                            cgst = "0";
                                        }

                                        if (dt2.Rows[0]["CESS"].ToString() != "" && dt2.Rows[0]["CESS"].ToString() != null)
                                        {
                                            cess = dt2.Rows[0]["CESS"].ToString();
                                        }
                                        else
                                        {
                                            cess = "0";
                                        }
                                    }

                                    dt2 = new System.Data.DataTable();
                                    // Price and discount resolution repeats the other branch step
                                    // for step: customer price list when enabled, then the default
                                    // selling price, and the discount from the GetSellingPrice
                                    // row.
                                    dt2 = Database.GetSellingPrice(dt1.Rows[0][2].ToString(), Convert.ToInt64(Company_ID));
                                    if (dt2.Rows.Count > 0)
                                    {
                                        try
                                        {
                                            System.Data.DataTable dtset = new System.Data.DataTable();
                                            dtset = Database.Select("select * from Item_Price_Setting where Price_ID = " + Company_ID ?? "");
                                            if (dtset.Rows.Count > 0)
                                            {

                                                if (dtset.Rows[0]["Parameter_Name"].ToString().Trim() == "1")
                                                {
                                                    long itemlistid = 0;
                                                    if (long.TryParse(dt1.Rows[0]["ID"].ToString(), out itemlistid))
                                                    {
                                                        System.Data.DataTable dt3 = new System.Data.DataTable();
                                                        dt3 = Database.Select("select Selling_Price from Item_Price_List where Price_List_ID = " + Company_ID + " and Item_List_ID= " + dt1.Rows[0]["ID"].ToString() + " and Customer_List_ID = " + long.Parse(comboBox1.SelectedValue.ToString()) + " ");
                                                        if (dt3.Rows.Count > 0)
                                                        {
                                                            if (dt3.Rows[0]["Selling_Price"].ToString() != "" && dt3.Rows[0]["Selling_Price"].ToString() != null)
                                                            {
                                                                sp = dt3.Rows[0]["Selling_Price"].ToString();
                                                            }
                                                            else
                                                            {
                                                                sp = "0";
                                                            }
                                                        }
                                                        else if (dt2.Rows[0]["Selling_Price"].ToString() != "" && dt2.Rows[0]["Selling_Price"].ToString() != null)
                                                        {
                                                            sp = dt2.Rows[0]["Selling_Price"].ToString();
                                                        }
                                                        else
                                                        {
                                                            sp = "0";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (dt2.Rows[0]["Selling_Price"].ToString() != "" && dt2.Rows[0]["Selling_Price"].ToString() != null)
                                                        {
                                                            sp = dt2.Rows[0]["Selling_Price"].ToString();
                                                        }
                                                        else
                                                        {
                                                            sp = "0";
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (dt2.Rows[0]["Selling_Price"].ToString() != "" && dt2.Rows[0]["Selling_Price"].ToString() != null)
                                                    {
                                                        sp = dt2.Rows[0]["Selling_Price"].ToString();
                                                    }
                                                    else
                                                    {
                                                        sp = "0";
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (dt2.Rows[0]["Selling_Price"].ToString() != "" && dt2.Rows[0]["Selling_Price"].ToString() != null)
                                                {
                                                    sp = dt2.Rows[0]["Selling_Price"].ToString();
                                                }
                                                else
                                                {
                                                    sp = "0";
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            if (dt2.Rows[0]["Selling_Price"].ToString() != "" && dt2.Rows[0]["Selling_Price"].ToString() != null)
                                            {
                                                sp = dt2.Rows[0]["Selling_Price"].ToString();
                                            }
                                            else
                                            {
                                                sp = "0";
                                            }
                                        }

                                        if (dt2.Rows[0]["Discount"].ToString() != "" && dt2.Rows[0]["Discount"].ToString() != null)
                                        {
                                            disc = dt2.Rows[0]["Discount"].ToString();
                                        }
                                        else
                                        {
                                            disc = "0";
                                        }
                                    }

                                    // The CGST rate goes to column 9 and the SGST rate to column
                                    // 11. Column 13 is left at 0, so CalcIGST skips this row.
                                    dataGridView3.Rows.Add(dt1.Rows[0][0].ToString(), "Add", dt1.Rows[0][3].ToString(), dt1.Rows[0][4].ToString(), "1", sp, disc, disc, "0", cgst, "0", igst, "0", "0", "0", cess, "0", "0", dt1.Rows[0]["Item_Notes"].ToString());
                                    dataGridView3.Refresh();

                                }

                                // Rows.Count - 2 is taken as the row just added. This holds when
                                // the grid keeps a trailing entry row after it, the same last row
                                // the search loop leaves out. Example: with quantity 1, price 100
                                // and column 6 of 5, column 7 becomes 5 and column 8 becomes 95.
                                if (dataGridView3.Rows[dataGridView3.Rows.Count - 2].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[dataGridView3.Rows.Count - 2].Cells[4].FormattedValue.ToString().Trim() != "")
                                {

                                    dataGridView3.Rows[dataGridView3.Rows.Count - 2].Cells[7].Value = Convert.ToDouble(dataGridView3.Rows[dataGridView3.Rows.Count - 2].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[dataGridView3.Rows.Count - 2].Cells[6].FormattedValue.ToString().Trim());

                                    dataGridView3.Rows[dataGridView3.Rows.Count - 2].Cells[8].Value = (Convert.ToDouble(dataGridView3.Rows[dataGridView3.Rows.Count - 2].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[dataGridView3.Rows.Count - 2].Cells[4].FormattedValue.ToString())) - Convert.ToDouble(dataGridView3.Rows[dataGridView3.Rows.Count - 2].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView3.Rows[dataGridView3.Rows.Count - 2].Cells[6].FormattedValue.ToString());

                                }

                                // Same order as for an existing row: tax amounts from column 8
                                // first, then the line total, then the invoice totals.
                                CalcCGST(dataGridView3.Rows.Count - 2);

                                CalcSGST(dataGridView3.Rows.Count - 2);

                                CalcIGST(dataGridView3.Rows.Count - 2);

                                CalcCESS(dataGridView3.Rows.Count - 2);

                                CalcTotal(dataGridView3.Rows.Count - 2);

                                Calcinvoice();
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please select Customer");
                    }

                }
            }
            catch (Exception ex)
            {
                // Appends a blank line, the local time, the exception type, its message and the
                // stack-trace text after its last space to the path held in file. The user is not
                // told that the entry failed.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Recomputes the invoice totals from scratch on every call. It sums all rows except the
        /// last that have a non-empty column 0, then writes the results to the total labels.
        /// Nothing is written until the loop finishes, so one null or non-numeric cell in columns
        /// 7, 8, 10, 12, 14, 16 or 17 throws and leaves every label showing its previous figure.
        /// </summary>
        public void Calcinvoice()
        {
            try
            {
                double Invoiceval = 0;
                double totdisc = 0;
                double Totaltaval = 0;
                double TotaligstVal = 0;
                double TotalSGGSTVal = 0;
                double TotalCGGSTVal = 0;
                double TotaCessVal = 0;
                double Grand = 0;
                double IGST = 0;
                for (int i = 0; i < dataGridView3.Rows.Count - 1; i++)
                {
                    // A null column 0 makes Value.ToString throw, which also aborts the whole
                    // update.
                    if (dataGridView3.Rows[i].Cells[0].Value.ToString().ToString() != "")
                    {
                        // Invoiceval and Grand both sum the line totals in column 17, so
                        // TotalInvoce and TotalGrand always show the same figure.
                        Invoiceval = Invoiceval + (Convert.ToDouble(dataGridView3.Rows[i].Cells[17].Value.ToString()));

                        totdisc = totdisc + Convert.ToDouble(dataGridView3.Rows[i].Cells[7].Value.ToString());

                        Totaltaval = Totaltaval + Convert.ToDouble(dataGridView3.Rows[i].Cells[8].Value.ToString());

                        TotaligstVal = TotaligstVal + Convert.ToDouble(dataGridView3.Rows[i].Cells[14].Value.ToString());

                        TotalSGGSTVal = TotalSGGSTVal + Convert.ToDouble(dataGridView3.Rows[i].Cells[12].Value.ToString());

                        TotalCGGSTVal = TotalCGGSTVal + Convert.ToDouble(dataGridView3.Rows[i].Cells[10].Value.ToString());

                        TotaCessVal = TotaCessVal + Convert.ToDouble(dataGridView3.Rows[i].Cells[16].Value.ToString());

                        Grand = Grand + Convert.ToDouble(dataGridView3.Rows[i].Cells[17].Value.ToString());

                        // Rebuilt on each pass from the running totals, so after the loop it
                        // equals the IGST, SGST, CGST and CESS amounts combined. Example: totals
                        // of 0, 9, 9 and 2 give 20.
                        IGST = TotaligstVal + TotalSGGSTVal + TotalCGGSTVal + TotaCessVal;
                    }

                }
                // The "F" format prints fixed-point with the current culture's default number of
                // decimal places.
                TotalInvoce.Text = (Invoiceval).ToString("F");

                TotalDiscount.Text = (totdisc).ToString("F");


                TotalTaxable.Text = (Totaltaval).ToString("F");

                TotalIGST.Text = (TotaligstVal).ToString("F");

                TotalCGST.Text = (TotalCGGSTVal).ToString("F");

                TotalSGST.Text = (TotalSGGSTVal).ToString("F");

                TotalCESS.Text = (TotaCessVal).ToString("F");

                TotalGrand.Text = (Grand).ToString("F");

                // label65 receives the combined tax figure built in the loop.
                label65.Text = (IGST).ToString("F");
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Cell-event overload. When column 9's rate is neither "0" nor blank, it first refreshes
        /// column 7 as quantity times column 6, then sets column 10 to column 8 times the rate
        /// divided by 100. Column 8 is not recomputed here and must already be current. Example: a
        /// taxable value of 190 at rate 9 gives 17.1. A 0 or blank rate leaves whatever amount
        /// column 10 already holds.
        /// </summary>
        public void CalcCGST(DataGridViewCellEventArgs e)
        {
            try
            {
                if (dataGridView3.Rows[e.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[e.RowIndex].Cells[9].FormattedValue.ToString().Trim() != "")
                {

                    dataGridView3.Rows[e.RowIndex].Cells[7].Value = Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[6].FormattedValue.ToString().Trim());

                    dataGridView3.Rows[e.RowIndex].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[9].FormattedValue.ToString()) / 100;

                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Same as the cell-event CalcCGST, but for the SGST pair: rate in column 11, amount in
        /// column 12. It also refreshes column 7.
        /// </summary>
        public void CalcSGST(DataGridViewCellEventArgs e)
        {
            try
            {
                if (dataGridView3.Rows[e.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[e.RowIndex].Cells[11].FormattedValue.ToString().Trim() != "")
                {

                    dataGridView3.Rows[e.RowIndex].Cells[7].Value = Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[6].FormattedValue.ToString().Trim());

                    dataGridView3.Rows[e.RowIndex].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[11].FormattedValue.ToString()) / 100;

                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Sets column 14 to column 8 times the rate in column 13 divided by 100. Unlike the CGST
        /// and SGST event overloads, it leaves column 7 alone. Example: 190 at rate 18 gives 34.2.
        /// </summary>
        public void CalcIGST(DataGridViewCellEventArgs e)
        {
            try
            {
                if (dataGridView3.Rows[e.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[e.RowIndex].Cells[13].FormattedValue.ToString().Trim() != "")
                {

                    dataGridView3.Rows[e.RowIndex].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[13].FormattedValue.ToString()) / 100;

                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
        /// <summary>
        /// Sets the CESS amount in column 16 from column 8 and the rate in column 15; for example,
        /// 190 at rate 1 gives 1.9. A 0 or blank rate keeps the old amount.
        /// </summary>
        public void CalcCESS(DataGridViewCellEventArgs e)
        {
            try
            {
                if (dataGridView3.Rows[e.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[e.RowIndex].Cells[15].FormattedValue.ToString().Trim() != "")
                {

                    dataGridView3.Rows[e.RowIndex].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[15].FormattedValue.ToString()) / 100;

                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        public void CalcTotal(DataGridViewCellEventArgs e)
        {
            try
            {
                dataGridView3.Rows[e.RowIndex].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[e.RowIndex].Cells[16].FormattedValue.ToString().Trim());
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Row-index overload called from textBox2_KeyDown. It updates only the CGST amount in
        /// column 10, without the column 7 refresh the cell-event overload performs; the caller has
        /// already set columns 7 and 8.
        /// </summary>
        public void CalcCGST(int e)
        {
            try
            {
                // The rate is compared as text, so "0" or blank skips the update, while "0.00"
                // still runs it and yields 0.
                if (dataGridView3.Rows[e].Cells[9].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[e].Cells[9].FormattedValue.ToString().Trim() != "")
                {

                    dataGridView3.Rows[e].Cells[10].Value = Convert.ToDouble(dataGridView3.Rows[e].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[e].Cells[9].FormattedValue.ToString()) / 100;

                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Index-based SGST counterpart: column 8 times the column 11 rate divided by 100 goes into
        /// column 12, skipped for a "0" or blank rate.
        /// </summary>
        public void CalcSGST(int e)
        {
            try
            {
                if (dataGridView3.Rows[e].Cells[11].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[e].Cells[11].FormattedValue.ToString().Trim() != "")
                {

                    dataGridView3.Rows[e].Cells[12].Value = Convert.ToDouble(dataGridView3.Rows[e].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[e].Cells[11].FormattedValue.ToString()) / 100;

                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Index-based IGST calculation into column 14, identical to the cell-event overload.
        /// </summary>
        public void CalcIGST(int e)
        {
            try
            {
                if (dataGridView3.Rows[e].Cells[13].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[e].Cells[13].FormattedValue.ToString().Trim() != "")
                {

                    dataGridView3.Rows[e].Cells[14].Value = Convert.ToDouble(dataGridView3.Rows[e].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[e].Cells[13].FormattedValue.ToString()) / 100;

                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
        /// <summary>
        /// Index-based CESS calculation into column 16 from the column 15 rate, skipped for a "0"
        /// or blank rate.
        /// </summary>
        public void CalcCESS(int e)
        {
            try
            {
                if (dataGridView3.Rows[e].Cells[15].FormattedValue.ToString().Trim() != "0" && dataGridView3.Rows[e].Cells[15].FormattedValue.ToString().Trim() != "")
                {

                    dataGridView3.Rows[e].Cells[16].Value = Convert.ToDouble(dataGridView3.Rows[e].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView3.Rows[e].Cells[15].FormattedValue.ToString()) / 100;

                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Index-based line total with the same sum as the cell-event overload: columns 8, 10, 12,
        /// 14 and 16 go into column 17.
        /// </summary>
        public void CalcTotal(int e)
        {
            try
            {
                dataGridView3.Rows[e].Cells[17].Value = Convert.ToDouble(dataGridView3.Rows[e].Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[e].Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[e].Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[e].Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(dataGridView3.Rows[e].Cells[16].FormattedValue.ToString().Trim());
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Runs whenever the form moves. Cursor.Position is in screen coordinates, so subtracting
        /// the form's Left and Top turns it into an offset from the form's outer corner before
        /// panel1 is placed there, 17 pixels higher.
        /// </summary>
        private void EditInvoiceSale_LocationChanged(object sender, EventArgs e)
        {
            panel1.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17);
        }
        /// <summary>
        /// Saves the text from textBox7 into column 18 of the row stored in rowIndex1, so
        /// dataGridView3_CellClick must have set rowIndex1 first. Whether the save works or fails,
        /// the text box is cleared and panel4 is hidden.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
            try
            {
                dataGridView3.Rows[rowIndex1].Cells[18].Value = textBox7.Text.ToString();
                textBox7.Text = "";
                panel4.Visible = false;

            }
            catch (Exception ex)
            {
                textBox7.Text = "";
                panel4.Visible = false;
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
        /// <summary>
        /// A click on column 1 of an item row opens panel4 near the pointer. It stores the row in
        /// rowIndex1 for button13_Click and loads that row's current notes into textBox7. Header
        /// clicks have RowIndex -1 and are ignored.
        /// </summary>
        private void dataGridView3_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 1 && e.RowIndex >= 0)
                {
                    panel4.Visible = true;
                    // Same screen-to-form conversion as for panel1, placed a further 60 pixels
                    // higher.
                    panel4.Location
                        = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                    rowIndex1 = e.RowIndex;
                    textBox7.Text = dataGridView3.Rows[e.RowIndex].Cells[18].FormattedValue.ToString();
                }
            }
            catch (Exception ex)
            {
                // On failure the notes panel is closed and emptied, so no stale text carries over
                // to the next row that is clicked.
                textBox7.Text = "";
                panel4.Visible = false;
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
