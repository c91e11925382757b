/*
 * Builds a 28-row, two-column invoice preview in dataGridView11 for one customer and one item. It
 * starts from a tax-inclusive total and works back to the taxable value, and to the per-item
 * discount that brings quantity × rate down to that total. The steps run in a fixed order: check
 * the inputs, add customer details (GSTIN and B2B/B2C, address), add item details and pick a rate,
 * then split the tax by comparing the two columns that CheckState returns. Later rows are computed
 * by parsing the text of earlier cells, so their order matters. Most sections swallow their own
 * exceptions and leave blank rows; anything that escapes is appended to the log file.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        #region  ========================================= FUNCTION =========================================
        #region ======================= REARRANGE_INVOICE ===================
        /// <summary>
        /// Click handler that rebuilds the preview from scratch on every click. Rows are cleared
        /// before validation, so a failed check leaves an empty grid rather than the previous
        /// preview. textBox14 holds the gross total and textBox15 the quantity.
        /// </summary>
        private void button17_Click(object sender, EventArgs e)
        {
            try
            {
                dataGridView11.Rows.Clear();
                if (textBox14.Text.ToString().Trim() != "" && textBox14.Text.ToString().Trim() != "0")
                {
                    // The customer needs both a selected value, which is the ID passed to every
                    // lookup, and display text. If either is missing the user gets the same
                    // prompt.
                    if (comboBox9.SelectedValue != null)
                    {
                        if (comboBox9.Text.ToString() != "")
                        {
                            // The item is checked the same way: its display text is used for the
                            // tax-rate and price lookups, and its selected value for the customer
                            // price list.
                            if (comboBox10.Text.ToString() != "" && comboBox10.SelectedValue != null)
                            {
                                // Rows are fixed by index: 0 invoice ID, 1 date, 2 customer, 3
                                // GSTIN, 4 client type, 5–6 addresses, 7 item, 8 HSN/SAC, 9 item
                                // type, 10 QTY, 11 rate, 12 discount per item, 13 taxable, 14–17
                                // tax percentages, 18–21 tax amounts, 22 total tax, 23 total, 24
                                // description, 25–26 hidden IDs, 27 total discount. Every row must
                                // exist before any index below is used.
                                for (int i = 0; i < 28; i++)
                                {

                                    dataGridView11.Rows.Add();
                                }
                                try
                                {
                                    // Bisque marks the money results (taxable value, total tax,
                                    // total, total discount). AliceBlue marks the customer and
                                    // item name rows.
                                    dataGridView11.Rows[13].DefaultCellStyle.BackColor = System.Drawing.Color.Bisque;
                                    dataGridView11.Rows[22].DefaultCellStyle.BackColor = System.Drawing.Color.Bisque;
                                    dataGridView11.Rows[23].DefaultCellStyle.BackColor = System.Drawing.Color.Bisque;
                                    dataGridView11.Rows[27].DefaultCellStyle.BackColor = System.Drawing.Color.Bisque;

                                    dataGridView11.Rows[2].DefaultCellStyle.BackColor = System.Drawing.Color.AliceBlue;
                                    dataGridView11.Rows[7].DefaultCellStyle.BackColor = System.Drawing.Color.AliceBlue;


                                    // The customer and item IDs go into rows 25 and 26, which are
                                    // hidden just below. Rows 2 and 7 show the matching display
                                    // text.
                                    dataGridView11.Rows[25].Cells[0].Value = "Customer Name";
                                    dataGridView11.Rows[25].Cells[1].Value = comboBox9.SelectedValue.ToString();
                                    dataGridView11.Rows[26].Cells[0].Value = "Item Name";
                                    dataGridView11.Rows[26].Cells[1].Value = comboBox10.SelectedValue.ToString();

                                    dataGridView11.Rows[2].Cells[0].Value = "Customer Name";
                                    dataGridView11.Rows[2].Cells[1].Value = comboBox9.Text.ToString();
                                    dataGridView11.Rows[7].Cells[0].Value = "Item Name";
                                    dataGridView11.Rows[7].Cells[1].Value = comboBox10.Text.ToString();
                                    dataGridView11.Rows[25].Visible = false;
                                    dataGridView11.Rows[26].Visible = false;
                                    dataGridView11.Rows[0].Cells[0].Value = "Invoice ID";
                                    dataGridView11.Rows[0].Cells[1].Value = Invoice_IDtxt.Text.ToString();

                                    DataTable dt_check = new DataTable();
                                    // The first column of CheckB2B's first row is treated as the
                                    // GSTIN. A blank value means B2C and a non-blank one means
                                    // B2B. If no row comes back, rows 3 and 4 stay empty.
                                    dt_check = Database.CheckB2B(comboBox9.SelectedValue.ToString());
                                    if (dt_check.Rows.Count > 0)
                                    {
                                        if (dt_check.Rows[0][0].ToString().Trim() == "" || dt_check.Rows[0][0].ToString().Trim() == null)
                                        {

                                            dataGridView11.Rows[3].Cells[0].Value = "GSTIN";
                                            dataGridView11.Rows[3].Cells[1].Value = "";

                                            dataGridView11.Rows[4].Cells[0].Value = "Client Type";
                                            dataGridView11.Rows[4].Cells[1].Value = "B2C";
                                        }
                                        else
                                        {
                                            dataGridView11.Rows[3].Cells[0].Value = "GSTIN";
                                            dataGridView11.Rows[3].Cells[1].Value = dt_check.Rows[0][0].ToString().Trim();

                                            dataGridView11.Rows[4].Cells[0].Value = "Client Type";
                                            dataGridView11.Rows[4].Cells[1].Value = "B2B";
                                        }
                                    }
                                }
                                catch
                                {
                                    // Any exception in this block lands here, including one from
                                    // the row styling or label writes above. The customer is then
                                    // shown as B2C with a blank GSTIN.
                                    dataGridView11.Rows[3].Cells[0].Value = "GSTIN";
                                    dataGridView11.Rows[3].Cells[1].Value = "";

                                    dataGridView11.Rows[4].Cells[0].Value = "Client Type";
                                    dataGridView11.Rows[4].Cells[1].Value = "B2C";
                                }
                                try
                                {

                                    DataTable dt_GetAdd = new DataTable();
                                    // One address column fills both the billing and shipping rows.
                                    // If there are no rows or the lookup throws, rows 5 and 6 stay
                                    // blank without a message.
                                    dt_GetAdd = Database.GetContactAddress(comboBox9.SelectedValue.ToString());
                                    if (dt_GetAdd.Rows.Count > 0)
                                    {
                                        dataGridView11.Rows[5].Cells[0].Value = "Billing Address";
                                        dataGridView11.Rows[5].Cells[1].Value = dt_GetAdd.Rows[0][0].ToString();
                                        dataGridView11.Rows[6].Cells[0].Value = "Shipping Address";
                                        dataGridView11.Rows[6].Cells[1].Value = dt_GetAdd.Rows[0][0].ToString();
                                    }
                                }
                                catch
                                {

                                }

                                try
                                {
                                    DataTable dt_check = new DataTable();
                                    // Everything from here on runs only if CheckState returns at
                                    // least one row. Otherwise HSN, rate, tax, total, date and
                                    // discount rows all stay empty.
                                    dt_check = Database.CheckState(comboBox9.SelectedValue.ToString());
                                    if (dt_check.Rows.Count > 0)
                                    {
                                        DataTable dt_per = new DataTable();
                                        // dt_per supplies the IGST, CGST, SGST and CESS
                                        // percentages for the item name under Company_ID. It is
                                        // read only in the tax branches further down.
                                        dt_per = Database.GetPer(comboBox10.Text.ToString(), Company_ID);


                                        DataTable dt_price = new DataTable();
                                        // dt_price supplies HSN/SAC, item type, the default
                                        // selling price and the notes. If it has no row, the first
                                        // Rows[0] access throws and the catch after this block
                                        // zeroes rate, discount and taxable value.
                                        dt_price = Database.GetSellingPrice(comboBox10.Text.ToString(), Company_ID);
                                        try
                                        {
                                            dataGridView11.Rows[8].Cells[0].Value = "HSN/SAC";
                                            dataGridView11.Rows[8].Cells[1].Value = dt_price.Rows[0]["HSN_SAC_Code"].ToString();

                                            dataGridView11.Rows[9].Cells[0].Value = "Item Type";
                                            dataGridView11.Rows[9].Cells[1].Value = dt_price.Rows[0]["Item_Type"].ToString();

                                            dataGridView11.Rows[10].Cells[0].Value = "QTY";
                                            // Quantity is written untrimmed here and rewritten
                                            // trimmed in the tax branches.
                                            dataGridView11.Rows[10].Cells[1].Value = textBox15.Text.ToString(); ;

                                            dataGridView11.Rows[11].Cells[0].Value = "Rate";
                                            try
                                            {

                                                DataTable dt_set = new DataTable();
                                                // Decides where the rate comes from. The setting row
                                                // for Company_ID turns on customer-specific prices
                                                // when its Parameter_Name is "1"; every other path
                                                // falls back to the item's default price.
                                                dt_set = Database.Select(@"select * from Item_Price_Setting where Price_ID = " + Company_ID +"");
                                                if (dt_set.Rows.Count > 0)
                                                {
                                                    if (dt_set.Rows[0]["Parameter_Name"].ToString().Trim()=="1")
                                                    {
                                                        long number = 0;
                                                        // Customer pricing also needs comboBox6's selected
                                                        // value to parse as a long. Its value is only tested
                                                        // here and is not part of the lookup.
                                                        if (long.TryParse(comboBox6.SelectedValue.ToString(),out number))
                                                        {
                                                            DataTable dt_spew = new DataTable();
                                                            // The customer price is keyed by Company_ID plus the
                                                            // item and customer IDs. long.Parse throws on
                                                            // non-numeric IDs, which sends control to the catch
                                                            // that uses the default price.
                                                            dt_spew = Database.Select(@"select Selling_Price from Item_Price_List where Price_List_ID = " + Company_ID + " and Item_List_ID= " + long.Parse(comboBox10.SelectedValue.ToString()) + " and Customer_List_ID = " + long.Parse(comboBox9.SelectedValue.ToString()) + " ");
                                                            if (dt_spew.Rows.Count > 0)
                                                            {
                                                                // A matching row with a blank price gives a rate of
                                                                // "0"; it does not fall back to the default price.
                                                                if (dt_spew.Rows[0]["Selling_Price"].ToString() != "" && dt_spew.Rows[0]["Selling_Price"].ToString() != null)
                                                                {
                                                                    dataGridView11.Rows[11].Cells[1].Value = dt_spew.Rows[0]["Selling_Price"].ToString();
                                                                    // The conversion throws on non-numeric price text.
                                                                    // In that case the catch below overwrites the rate
                                                                    // already written with the default price.
                                                                    double dd = System.Convert.ToDouble(dt_spew.Rows[0]["Selling_Price"].ToString());

                                                                }
                                                                else
                                                                {
                                                                    dataGridView11.Rows[11].Cells[1].Value = "0";
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // No customer-specific row exists, so the item's
                                                                // default price is used.
                                                                if (dt_price.Rows[0]["Selling_Price"].ToString() != "" && dt_price.Rows[0]["Selling_Price"].ToString() != null)
                                                                {
                                                                    dataGridView11.Rows[11].Cells[1].Value = dt_price.Rows[0]["Selling_Price"].ToString();
                                                                    double dd = System.Convert.ToDouble(dt_price.Rows[0]["Selling_Price"].ToString());

                                                                }
                                                                else
                                                                {
                                                                    dataGridView11.Rows[11].Cells[1].Value = "0";
                                                                }

                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (dt_price.Rows[0]["Selling_Price"].ToString() != "" && dt_price.Rows[0]["Selling_Price"].ToString() != null)
                                                            {
                                                                dataGridView11.Rows[11].Cells[1].Value = dt_price.Rows[0]["Selling_Price"].ToString();
                                                                double dd = System.Convert.ToDouble(dt_price.Rows[0]["Selling_Price"].ToString());

                                                            }
                                                            else
                                                            {
                                                                dataGridView11.Rows[11].Cells[1].Value = "0";
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (dt_price.Rows[0]["Selling_Price"].ToString() != "" && dt_price.Rows[0]["Selling_Price"].ToString() != null)
                                                        {
                                                            dataGridView11.Rows[11].Cells[1].Value = dt_price.Rows[0]["Selling_Price"].ToString();
                                                            double dd = System.Convert.ToDouble(dt_price.Rows[0]["Selling_Price"].ToString());

                                                        }
                                                        else
                                                        {
                                                            dataGridView11.Rows[11].Cells[1].Value = "0";
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // No setting row exists for Company_ID, so the
                                                    // default price applies.
                                                    if (dt_price.Rows[0]["Selling_Price"].ToString() != "" && dt_price.Rows[0]["Selling_Price"].ToString() != null)
                                                    {
                                                        dataGridView11.Rows[11].Cells[1].Value = dt_price.Rows[0]["Selling_Price"].ToString();
                                                        double dd = System.Convert.ToDouble(dt_price.Rows[0]["Selling_Price"].ToString());

                                                    }
                                                    else
                                                    {
                                                        dataGridView11.Rows[11].Cells[1].Value = "0";
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                // Fallback after any failure in the rate selection.
                                                // If this conversion throws too, the exception
                                                // escapes to the catch that sets rate, discount and
                                                // taxable value to "0".
                                                if (dt_price.Rows[0]["Selling_Price"].ToString() != "" && dt_price.Rows[0]["Selling_Price"].ToString() != null)
                                                {
                                                    dataGridView11.Rows[11].Cells[1].Value = dt_price.Rows[0]["Selling_Price"].ToString();
                                                    double dd = System.Convert.ToDouble(dt_price.Rows[0]["Selling_Price"].ToString());

                                                }
                                                else
                                                {
                                                    dataGridView11.Rows[11].Cells[1].Value = "0";
                                                }
                                            }

                                            // Only the label is set here. The discount value is
                                            // derived later from the entered total in the tax
                                            // branch.
                                            dataGridView11.Rows[12].Cells[0].Value = "Discount / Item";

                                            dataGridView11.Rows[13].Cells[0].Value = "Taxable Value";

                                            dataGridView11.Rows[24].Cells[0].Value = "Item Description";
                                            // The description row is filled only when the whole
                                            // item block succeeds.
                                            dataGridView11.Rows[24].Cells[1].Value = dt_price.Rows[0]["Item_Notes"].ToString();




                                        }
                                        catch
                                        {
                                            // Reached when dt_price has no row or a conversion
                                            // here fails. The zeros keep the later parsing of rows
                                            // 11 to 13 from throwing, although those zeros are
                                            // recomputed from the entered total.
                                            dataGridView11.Rows[12].Cells[0].Value = "Discount";

                                            dataGridView11.Rows[11].Cells[0].Value = "Rate";

                                            dataGridView11.Rows[13].Cells[0].Value = "Taxable Value";
                                            dataGridView11.Rows[11].Cells[1].Value = "0";
                                            dataGridView11.Rows[12].Cells[1].Value = "0";
                                            dataGridView11.Rows[13].Cells[1].Value = "0";
                                        }


                                        // If the two CheckState columns differ, only IGST and CESS
                                        // are charged and CGST and SGST are forced to 0. If they
                                        // match, IGST is 0 and CGST, SGST and CESS apply.
                                        if (dt_check.Rows[0][0].ToString().Trim() != dt_check.Rows[0][1].ToString().Trim())
                                        {
                                            dataGridView11.Rows[14].Cells[0].Value = "IGST Per(%)";
                                            // A blank percentage becomes "0" so the sum of rows 14
                                            // to 17 always parses. If dt_per has no row, this
                                            // access throws into the empty catch and the grid
                                            // stops here.
                                            if (dt_per.Rows[0]["IGST"].ToString().Trim() != "" && dt_per.Rows[0]["IGST"].ToString() != null)
                                            {
                                                dataGridView11.Rows[14].Cells[1].Value = dt_per.Rows[0]["IGST"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[14].Cells[1].Value = "0";
                                            }

                                            dataGridView11.Rows[15].Cells[0].Value = "CGST Per(%)";
                                            // CGST and SGST are written as "0" so the shared
                                            // taxable formula can add all four percentages in
                                            // either branch.
                                            dataGridView11.Rows[15].Cells[1].Value = "0";

                                            dataGridView11.Rows[16].Cells[0].Value = "SGST Per(%)";
                                            dataGridView11.Rows[16].Cells[1].Value = "0";

                                            dataGridView11.Rows[17].Cells[0].Value = "CESS Per(%)";
                                            if (dt_per.Rows[0]["CESS"].ToString().Trim() != "" && dt_per.Rows[0]["CESS"].ToString() != null)
                                            {
                                                dataGridView11.Rows[17].Cells[1].Value = dt_per.Rows[0]["CESS"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[17].Cells[1].Value = "0";
                                            }

                                            // List value before discount: quantity times the rate
                                            // text from row 11. For example, 2 × 100 gives 200.
                                            Double Tot = System.Convert.ToDouble(textBox15.Text.ToString()) * System.Convert.ToDouble(dataGridView11.Rows[11].Cells[1].Value.ToString());
                                            dataGridView11.Rows[10].Cells[1].Value = textBox15.Text.ToString().Trim();
                                            // Temporary value; the Total row is recomputed from
                                            // the rounded tax amounts further down.
                                            dataGridView11.Rows[23].Cells[1].Value = System.Convert.ToDouble(textBox14.Text.ToString()).ToString("F");
                                            Double Taxable = 0;
                                            // The entered total is divided by 1 + (IGST + CGST +
                                            // SGST + CESS)/100. For example, 200 with 18% IGST
                                            // gives 200 / 1.18 = 169.4915…, shown as "169.49".
                                            Taxable = (System.Convert.ToDouble(textBox14.Text.ToString())) / (1 + (System.Convert.ToDouble(System.Convert.ToDouble(dataGridView11.Rows[14].Cells[1].Value.ToString()) + System.Convert.ToDouble(dataGridView11.Rows[15].Cells[1].Value.ToString()) + System.Convert.ToDouble(dataGridView11.Rows[16].Cells[1].Value.ToString()) + System.Convert.ToDouble(dataGridView11.Rows[17].Cells[1].Value.ToString())) / 100));
                                            dataGridView11.Rows[13].Cells[1].Value = Taxable.ToString("F");
                                            // Per-item discount = (list value − unrounded taxable)
                                            // / quantity. Example: (200 − 169.4915…) / 2 =
                                            // 15.254237. A total above quantity × rate gives a
                                            // negative discount. textBox15 is not tested for zero,
                                            // so a zero quantity produces an infinity in this
                                            // double division rather than an exception.
                                            dataGridView11.Rows[12].Cells[1].Value = ((Tot - Taxable) / System.Convert.ToDouble(textBox15.Text.ToString())).ToString("N" + 6 + "");

                                            dataGridView11.Rows[18].Cells[0].Value = "IGST Amt";
                                            // Tax amounts use the rounded taxable text, not the
                                            // unrounded double. Example: 169.49 × 18 / 100 =
                                            // 30.5082, shown as "30.51".
                                            dataGridView11.Rows[18].Cells[1].Value = ((System.Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * System.Convert.ToDouble(dataGridView11.Rows[14].Cells[1].Value)) / 100).ToString("F");

                                            dataGridView11.Rows[19].Cells[0].Value = "CGST Amt";
                                            dataGridView11.Rows[19].Cells[1].Value = "0";

                                            dataGridView11.Rows[20].Cells[0].Value = "SGST Amt";
                                            dataGridView11.Rows[20].Cells[1].Value = "0";

                                            dataGridView11.Rows[21].Cells[0].Value = "CESS Amt";
                                            dataGridView11.Rows[21].Cells[1].Value = ((System.Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * System.Convert.ToDouble(dataGridView11.Rows[17].Cells[1].Value)) / 100).ToString("F");

                                            dataGridView11.Rows[22].Cells[0].Value = "Total TAX";
                                            // In this branch the total tax is IGST plus CESS,
                                            // since CGST and SGST are zero. Example: 30.51 + 0.00
                                            // = 30.51.
                                            dataGridView11.Rows[22].Cells[1].Value = (System.Convert.ToDouble(dataGridView11.Rows[18].Cells[1].Value.ToString()) + System.Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F");

                                            dataGridView11.Rows[23].Cells[0].Value = "Total";
                                            // Rebuilt from the rounded parts, so it can differ
                                            // from the entered total by a cent. Example: 169.49 +
                                            // 30.51 + 0.00 = 200.00.
                                            dataGridView11.Rows[23].Cells[1].Value = (System.Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) + System.Convert.ToDouble(dataGridView11.Rows[18].Cells[1].Value.ToString()) + System.Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F");

                                            dataGridView11.Rows[1].Cells[0].Value = "Date";
                                            // The date is written only inside the tax branches, so
                                            // it stays blank whenever an earlier step stops the
                                            // grid.
                                            dataGridView11.Rows[1].Cells[1].Value = dateTimePicker7.Value.ToShortDateString();

                                            dataGridView11.Rows[27].Cells[0].Value = "Total Discount";
                                            // Total discount = quantity × per-item discount,
                                            // rounded with "N2". Example: 2 × 15.254237 =
                                            // 30.508474, shown as "30.51".
                                            dataGridView11.Rows[27].Cells[1].Value = (System.Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value) * System.Convert.ToDouble(dataGridView11.Rows[12].Cells[1].Value)).ToString("N" + 2 + "");
                                        }
                                        else
                                        {
                                            dataGridView11.Rows[14].Cells[0].Value = "IGST Per(%)";
                                            // IGST is "0" here so the shared taxable formula sums
                                            // only CGST, SGST and CESS.
                                            dataGridView11.Rows[14].Cells[1].Value = "0";

                                            dataGridView11.Rows[15].Cells[0].Value = "CGST Per(%)";
                                            if (dt_per.Rows[0]["CGST"].ToString().Trim() != "" && dt_per.Rows[0]["CGST"].ToString() != null)
                                            {
                                                dataGridView11.Rows[15].Cells[1].Value = dt_per.Rows[0]["CGST"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[15].Cells[1].Value = "0";
                                            }

                                            dataGridView11.Rows[16].Cells[0].Value = "SGST Per(%)";
                                            if (dt_per.Rows[0]["SGST"].ToString().Trim() != "" && dt_per.Rows[0]["SGST"].ToString() != null)
                                            {
                                                dataGridView11.Rows[16].Cells[1].Value = dt_per.Rows[0]["SGST"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[16].Cells[1].Value = "0";
                                            }

                                            dataGridView11.Rows[17].Cells[0].Value = "CESS Per(%)";
                                            if (dt_per.Rows[0]["CESS"].ToString().Trim() != "" && dt_per.Rows[0]["CESS"].ToString() != null)
                                            {
                                                dataGridView11.Rows[17].Cells[1].Value = dt_per.Rows[0]["CESS"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[17].Cells[1].Value = "0";
                                            }

                                            // Same list value as in the other branch: quantity
                                            // times the rate text in row 11.
                                            Double Tot = System.Convert.ToDouble(textBox15.Text.ToString()) * System.Convert.ToDouble(dataGridView11.Rows[11].Cells[1].Value.ToString());
                                            dataGridView11.Rows[10].Cells[1].Value = textBox15.Text.ToString().Trim();
                                            dataGridView11.Rows[23].Cells[1].Value = System.Convert.ToDouble(textBox14.Text.ToString()).ToString("F");
                                            Double Taxable = 0;
                                            // Example: a total of 200 with CGST 9 and SGST 9 gives
                                            // 200 / 1.18 = 169.4915…, shown as "169.49". A total
                                            // of 236 at quantity 2 and rate 100 gives exactly
                                            // 200.00 and a zero discount.
                                            Taxable = (System.Convert.ToDouble(textBox14.Text.ToString())) / (1 + (System.Convert.ToDouble(System.Convert.ToDouble(dataGridView11.Rows[14].Cells[1].Value.ToString()) + System.Convert.ToDouble(dataGridView11.Rows[15].Cells[1].Value.ToString()) + System.Convert.ToDouble(dataGridView11.Rows[16].Cells[1].Value.ToString()) + System.Convert.ToDouble(dataGridView11.Rows[17].Cells[1].Value.ToString())) / 100));
                                            dataGridView11.Rows[13].Cells[1].Value = Taxable.ToString("F");
                                            // Same discount rule as the other branch. For the 200
                                            // example: (200 − 169.4915…) / 2 = 15.254237.
                                            dataGridView11.Rows[12].Cells[1].Value = ((Tot - Taxable) / System.Convert.ToDouble(textBox15.Text.ToString())).ToString("N" + 6 + "");

                                            dataGridView11.Rows[18].Cells[0].Value = "IGST Amt";
                                            dataGridView11.Rows[18].Cells[1].Value = "0";

                                            dataGridView11.Rows[19].Cells[0].Value = "CGST Amt";
                                            // Each half is worked out separately from the rounded
                                            // taxable text. Example: 169.49 × 9 / 100 = 15.2541,
                                            // shown as "15.25"; SGST gives the same.
                                            dataGridView11.Rows[19].Cells[1].Value = ((System.Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * System.Convert.ToDouble(dataGridView11.Rows[15].Cells[1].Value)) / 100).ToString("F");

                                            dataGridView11.Rows[20].Cells[0].Value = "SGST Amt";
                                            dataGridView11.Rows[20].Cells[1].Value = ((System.Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * System.Convert.ToDouble(dataGridView11.Rows[16].Cells[1].Value)) / 100).ToString("F");

                                            dataGridView11.Rows[21].Cells[0].Value = "CESS Amt";
                                            dataGridView11.Rows[21].Cells[1].Value = ((System.Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * System.Convert.ToDouble(dataGridView11.Rows[17].Cells[1].Value)) / 100).ToString("F");

                                            dataGridView11.Rows[22].Cells[0].Value = "Total TAX";
                                            // Sum of the rounded CGST, SGST and CESS texts.
                                            // Example: 15.25 + 15.25 + 0.00 = 30.50.
                                            dataGridView11.Rows[22].Cells[1].Value = (System.Convert.ToDouble(dataGridView11.Rows[19].Cells[1].Value.ToString()) + System.Convert.ToDouble(dataGridView11.Rows[20].Cells[1].Value.ToString()) + System.Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F");

                                            dataGridView11.Rows[23].Cells[0].Value = "Total";
                                            // Built from the rounded parts, so it can fall short
                                            // of the entered total. Example: 169.49 + 30.50 =
                                            // 199.99 against an entered 200.
                                            dataGridView11.Rows[23].Cells[1].Value = (System.Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) + System.Convert.ToDouble(dataGridView11.Rows[19].Cells[1].Value.ToString()) + System.Convert.ToDouble(dataGridView11.Rows[20].Cells[1].Value.ToString()) + System.Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F");

                                            dataGridView11.Rows[1].Cells[0].Value = "Date";
                                            dataGridView11.Rows[1].Cells[1].Value = dateTimePicker7.Value.ToShortDateString();

                                            dataGridView11.Rows[27].Cells[0].Value = "Total Discount";
                                            // Same rule as the other branch. Example: 2 ×
                                            // 15.254237, shown as "30.51".
                                            dataGridView11.Rows[27].Cells[1].Value = (System.Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value) * System.Convert.ToDouble(dataGridView11.Rows[12].Cells[1].Value)).ToString("N" + 2 + "");
                                        }
                                    }
                                }
                                catch
                                { }
                            }
                            else
                            {
                                // The item combo has empty text or no selected value.
                                MessageBox.Show("Please select item.");
                            }
                        }
                        else
                        {
                            // The customer has a selected value but its display text is empty.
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
                    // Shown when textBox14 is empty or exactly "0" after trimming.
                    MessageBox.Show("Please enter QTY more than 0.");
                }
            }
            catch (Exception Ex) { File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + Ex.GetType() + Environment.NewLine + Ex.Message.ToString() + Ex.StackTrace.Substring(Ex.StackTrace.LastIndexOf(' '))); }
        }
        #endregion
        #endregion
    }
}
