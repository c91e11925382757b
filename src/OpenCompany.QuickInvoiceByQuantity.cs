/*
 * Builds a one-item invoice preview in a 28-row grid, with labels in the first column and values
 * in the second. When the button is clicked, the code checks the quantity, customer and item
 * inputs. It then fills fixed row slots in index order from database lookups: the customer's GSTIN
 * and client type, the address, item details, a rate and a discount. The rate comes from a
 * customer price list or from the item's default price. Tax is split as IGST, or as CGST plus
 * SGST, depending on whether two state values from the customer lookup match. Later rows are
 * worked out by parsing values back from earlier cells, so the order of writes matters; most
 * failed lookups leave zeros or blanks, and other errors go to a message box or a log file.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Web.UI;
using System.Web.UI.WebControls;
using iTextSharp.text;
using iTextSharp.text.pdf;
namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Builds the grid only after every check passes. The quantity text must be neither blank
        /// nor the literal "0". The customer combo must have a selected value and non-empty text,
        /// and the item combo must have non-empty text and a selected value. If any check fails, a
        /// message box names the missing input and the grid stays empty. Only the exact text "0" is
        /// rejected, so inputs such as "0.0" or a negative number pass the check.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing first means a rejected click leaves an empty grid instead of the
                // previous invoice.
                dataGridView11.Rows.Clear();
                if (textBox11.Text.ToString().Trim() != "" && textBox11.Text.ToString().Trim() != "0")
                {
                    if (comboBox5.SelectedValue != null)
                    {
                        if (comboBox5.Text.ToString() != "")
                        {
                            if (comboBox6.Text.ToString() != "" && comboBox6.SelectedValue != null)
                            {
                                DataTable dt = new DataTable();
                                // The grid is a fixed layout addressed by row index: 0 invoice ID,
                                // 1 date, 2 customer, 3 GSTIN, 4 client type, 5–6 addresses, 7
                                // item, 8 HSN/SAC, 9 item type, 10 quantity, 11 rate, 12 discount,
                                // 13 taxable value, 14–17 tax percentages, 18–21 tax amounts, 22
                                // total tax, 23 total, 24 description, 25–26 keys, 27 total
                                // discount. All 28 rows must exist before any of these indexes is
                                // used.
                                for (int i = 0; i < 28; i++)
                                {
                                    dataGridView11.Rows.Add();
                                }
                                try
                                {
                                    // Rows 13, 22, 23 and 27 (the computed totals) get one
                                    // highlight colour, and rows 2 and 7 (customer and item) get
                                    // another.
                                    dataGridView11.Rows[13].DefaultCellStyle.BackColor = Color.Bisque;
                                    dataGridView11.Rows[22].DefaultCellStyle.BackColor = Color.Bisque;
                                    dataGridView11.Rows[23].DefaultCellStyle.BackColor = Color.Bisque;
                                    dataGridView11.Rows[27].DefaultCellStyle.BackColor = Color.Bisque;
                                    dataGridView11.Rows[2].DefaultCellStyle.BackColor = Color.AliceBlue;
                                    dataGridView11.Rows[7].DefaultCellStyle.BackColor = Color.AliceBlue;
                                    // Rows 25 and 26 hold the combos' selected values (the keys),
                                    // while rows 2 and 7 show the display text. The key rows are
                                    // hidden a few lines below, so the keys stay with the grid
                                    // without being shown.
                                    dataGridView11.Rows[25].Cells[0].Value = "Customer Name";
                                    dataGridView11.Rows[25].Cells[1].Value = comboBox5.SelectedValue.ToString();
                                    dataGridView11.Rows[26].Cells[0].Value = "Item Name";
                                    dataGridView11.Rows[26].Cells[1].Value = comboBox6.SelectedValue.ToString();

                                    dataGridView11.Rows[2].Cells[0].Value = "Customer Name";
                                    dataGridView11.Rows[2].Cells[1].Value = comboBox5.Text.ToString();
                                    dataGridView11.Rows[7].Cells[0].Value = "Item Name";
                                    dataGridView11.Rows[7].Cells[1].Value = comboBox6.Text.ToString();

                                    dataGridView11.Rows[25].Visible = false;
                                    dataGridView11.Rows[26].Visible = false;
                                    dataGridView11.Rows[0].Cells[0].Value = "Invoice ID";
                                    dataGridView11.Rows[0].Cells[1].Value = Invoice_IDtxt.Text.ToString();

                                    dt = new DataTable();
                                    // The customer key is passed to CheckB2B, and the first column
                                    // of its first row is read as the GSTIN. If the lookup returns
                                    // no rows, rows 3 and 4 are left empty.
                                    dt = Database.CheckB2B(comboBox5.SelectedValue.ToString());
                                    if (dt.Rows.Count > 0)
                                    {
                                        // A blank GSTIN marks the customer B2C with an empty GSTIN
                                        // cell; any other value is shown trimmed and marks the
                                        // customer B2B.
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
                                    // Any exception in the block above, including one from the
                                    // lookup, falls back to the same B2C defaults used for a blank
                                    // GSTIN.
                                    dataGridView11.Rows[3].Cells[0].Value = "GSTIN";
                                    dataGridView11.Rows[3].Cells[1].Value = "";
                                    dataGridView11.Rows[4].Cells[0].Value = "Client Type";
                                    dataGridView11.Rows[4].Cells[1].Value = "B2C";
                                }
                                try
                                {
                                    dt = new DataTable();
                                    // The address is the first column of the first row returned
                                    // for the customer key. With no rows, or on any exception,
                                    // both address rows stay blank and the click carries on
                                    // without a message.
                                    dt = Database.GetContactAddress(comboBox5.SelectedValue.ToString());
                                    if (dt.Rows.Count > 0)
                                    {
                                        dataGridView11.Rows[5].Cells[0].Value = "Billing Address";
                                        // The same value fills both the billing and the shipping
                                        // rows.
                                        dataGridView11.Rows[5].Cells[1].Value = dt.Rows[0][0].ToString();
                                        dataGridView11.Rows[6].Cells[0].Value = "Shipping Address";
                                        dataGridView11.Rows[6].Cells[1].Value = dt.Rows[0][0].ToString();
                                    }
                                }
                                catch { }
                                try
                                {
                                    dt = new DataTable();
                                    // CheckState decides whether the item and tax section is built
                                    // at all. If it returns no rows, rows 1, 8 to 24 and 27 stay
                                    // empty, and that includes the date. Its first two columns are
                                    // compared further down to choose the tax scheme.
                                    dt = Database.CheckState(comboBox5.SelectedValue.ToString());
                                    if (dt.Rows.Count > 0)
                                    {
                                        double res = 0;
                                        double dis = 0;
                                        DataTable dt1 = new DataTable();
                                        // dt1 supplies the tax percentages, read by the IGST,
                                        // CGST, SGST and CESS columns. dt2 supplies the item
                                        // details, default selling price and discount. Both are
                                        // looked up by the item's display text, not its selected
                                        // value, together with Company_ID.
                                        dt1 = Database.GetPer(comboBox6.Text.ToString(), Company_ID);
                                        DataTable dt2 = new DataTable();
                                        // `res` and `dis`, declared above, carry the numeric rate
                                        // and the per-unit discount into the taxable value
                                        // calculation.
                                        dt2 = Database.GetSellingPrice(comboBox6.Text.ToString(), Company_ID);
                                        try
                                        {
                                            dataGridView11.Rows[8].Cells[0].Value = "HSN/SAC";
                                            // If the item has no row in dt2, reading Rows[0]
                                            // throws. Control then jumps to the catch for this
                                            // block, which zeroes the rate, discount and taxable
                                            // value. Rows written before the throw keep their
                                            // values.
                                            dataGridView11.Rows[8].Cells[1].Value = dt2.Rows[0]["HSN_SAC_Code"].ToString();
                                            dataGridView11.Rows[9].Cells[0].Value = "Item Type";
                                            dataGridView11.Rows[9].Cells[1].Value = dt2.Rows[0]["Item_Type"].ToString();
                                            dataGridView11.Rows[10].Cells[0].Value = "QTY";
                                            // The quantity cell stores the raw text-box string,
                                            // and every later calculation parses it back from this
                                            // cell rather than from textBox11.
                                            dataGridView11.Rows[10].Cells[1].Value = textBox11.Text.ToString();
                                            dataGridView11.Rows[11].Cells[0].Value = "Rate";
                                            try
                                            {
                                                DataTable dtr = new DataTable();
                                                // Chooses where the rate comes from. If
                                                // Item_Price_Setting has a row for this company
                                                // whose Parameter_Name is "1", a customer-specific
                                                // price is tried first. Every other path falls back
                                                // to the item's default Selling_Price in dt2,
                                                // including a missing settings row, any other
                                                // setting value, or an exception in this block.
                                                dtr = Database.Select("select * from Item_Price_Setting where Price_ID = " + Company_ID + "");
                                                if (dtr.Rows.Count > 0)
                                                {
                                                    // Only the exact trimmed value "1" turns on
                                                    // customer-specific pricing.
                                                    if (dtr.Rows[0]["Parameter_Name"].ToString().Trim() == "1")
                                                    {
                                                        long Item_ID = 0;
                                                        long Customer_ID = 0;
                                                        // Customer-specific pricing needs both selected
                                                        // values to parse as long. If either one fails, the
                                                        // default price is used.
                                                        if (long.TryParse(comboBox6.SelectedValue.ToString(), out Item_ID) == true && long.TryParse(comboBox5.SelectedValue.ToString(), out Customer_ID) == true)
                                                        {
                                                            DataTable dt123 = new DataTable();
                                                            // Filters Item_Price_List by company, item and
                                                            // customer, and reads only the first matching row.
                                                            dt123 = Database.Select("select Selling_Price from Item_Price_List where Price_List_ID = " + Company_ID + " and Item_List_ID= " + Item_ID + " and Customer_List_ID = " + Customer_ID + " ");
                                                            if (dt123.Rows.Count > 0)
                                                            {
                                                                // If a matching row exists but its price is blank,
                                                                // the rate becomes 0 instead of falling back to the
                                                                // default price.
                                                                if (dt123.Rows[0]["Selling_Price"].ToString() != "" && dt123.Rows[0]["Selling_Price"].ToString() != null)
                                                                {
                                                                    dataGridView11.Rows[11].Cells[1].Value = dt123.Rows[0]["Selling_Price"].ToString();
                                                                    res = Convert.ToDouble(dt123.Rows[0]["Selling_Price"].ToString());
                                                                }
                                                                else
                                                                {
                                                                    res = 0.00;
                                                                    dataGridView11.Rows[11].Cells[1].Value = "0";
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // If no customer-specific row exists, the item's
                                                                // default price from dt2 is used; a blank default
                                                                // gives a rate of 0.
                                                                if (dt2.Rows[0]["Selling_Price"].ToString() != "" && dt2.Rows[0]["Selling_Price"].ToString() != null)
                                                                {
                                                                    dataGridView11.Rows[11].Cells[1].Value = dt2.Rows[0]["Selling_Price"].ToString();
                                                                    res = Convert.ToDouble(dt2.Rows[0]["Selling_Price"].ToString());
                                                                }
                                                                else
                                                                {
                                                                    res = 0.00;
                                                                    dataGridView11.Rows[11].Cells[1].Value = "0";
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Reached when a key is not numeric: the item's
                                                            // default price is used, with blank taken as 0.
                                                            if (dt2.Rows[0]["Selling_Price"].ToString() != "" && dt2.Rows[0]["Selling_Price"].ToString() != null)
                                                            {
                                                                dataGridView11.Rows[11].Cells[1].Value = dt2.Rows[0]["Selling_Price"].ToString();
                                                                res = Convert.ToDouble(dt2.Rows[0]["Selling_Price"].ToString());
                                                            }
                                                            else
                                                            {
                                                                res = 0.00;
                                                                dataGridView11.Rows[11].Cells[1].Value = "0";
                                                            }
                                                        }

                                                    }
                                                    else
                                                    {

                                                        // Reached when the setting is anything other than
                                                        // "1": the item's default price is used.
                                                        if (dt2.Rows[0]["Selling_Price"].ToString() != "" && dt2.Rows[0]["Selling_Price"].ToString() != null)
                                                        {
                                                            dataGridView11.Rows[11].Cells[1].Value = dt2.Rows[0]["Selling_Price"].ToString();
                                                            res = Convert.ToDouble(dt2.Rows[0]["Selling_Price"].ToString());
                                                        }
                                                        else
                                                        {
                                                            res = 0.00;
                                                            dataGridView11.Rows[11].Cells[1].Value = "0";
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Reached when there is no settings row for this
                                                    // company: the item's default price is used.
                                                    if (dt2.Rows[0]["Selling_Price"].ToString() != "" && dt2.Rows[0]["Selling_Price"].ToString() != null)
                                                    {
                                                        dataGridView11.Rows[11].Cells[1].Value = dt2.Rows[0]["Selling_Price"].ToString();
                                                        res = Convert.ToDouble(dt2.Rows[0]["Selling_Price"].ToString());
                                                    }
                                                    else
                                                    {
                                                        res = 0.00;
                                                        dataGridView11.Rows[11].Cells[1].Value = "0";
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                // Runs the same default-price fallback after any
                                                // error in the pricing lookups. If dt2 itself has no
                                                // rows, this throws again, and the outer catch below
                                                // zeroes the rate, discount and taxable value.
                                                if (dt2.Rows[0]["Selling_Price"].ToString() != "" && dt2.Rows[0]["Selling_Price"].ToString() != null)
                                                {
                                                    dataGridView11.Rows[11].Cells[1].Value = dt2.Rows[0]["Selling_Price"].ToString();
                                                    res = Convert.ToDouble(dt2.Rows[0]["Selling_Price"].ToString());
                                                }
                                                else
                                                {
                                                    res = 0.00;
                                                    dataGridView11.Rows[11].Cells[1].Value = "0";
                                                }
                                            }
                                            dataGridView11.Rows[12].Cells[0].Value = "Discount / Item";
                                            // The discount is a per-unit amount taken from dt2,
                                            // with a blank value treated as 0.
                                            if (dt2.Rows[0]["Discount"].ToString() != "" && dt2.Rows[0]["Discount"].ToString() != null)
                                            {
                                                dis = Convert.ToDouble(dt2.Rows[0]["Discount"].ToString());
                                                dataGridView11.Rows[12].Cells[1].Value = dt2.Rows[0]["Discount"].ToString();
                                            }
                                            else
                                            {
                                                dis = 0;
                                                dataGridView11.Rows[12].Cells[1].Value = "0";
                                            }
                                            dataGridView11.Rows[13].Cells[0].Value = "Taxable Value";
                                            // Taxable value = rate × quantity − discount ×
                                            // quantity, formatted with "F" (two decimals). For
                                            // example, rate 100, quantity 3 and discount 5 give
                                            // 300 − 15 = 285.00. If the quantity text does not
                                            // parse as a number, this line throws and the catch
                                            // below zeroes the rate, discount and taxable value.
                                            dataGridView11.Rows[13].Cells[1].Value = ((res * Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value.ToString())) - (dis * Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value.ToString()))).ToString("F");
                                            dataGridView11.Rows[24].Cells[0].Value = "Item Description";
                                            // The item notes fill the description row only when
                                            // everything above succeeded.
                                            dataGridView11.Rows[24].Cells[1].Value = dt2.Rows[0]["Item_Notes"].ToString();
                                        }
                                        catch
                                        {
                                            // Labels are written again here because the throw may
                                            // have happened before they were set; row 12 gets the
                                            // label "Discount" here instead of "Discount / Item".
                                            // The zeros keep the later parsing of rows 12 and 13
                                            // valid.
                                            dataGridView11.Rows[12].Cells[0].Value = "Discount";
                                            dataGridView11.Rows[11].Cells[0].Value = "Rate";
                                            dataGridView11.Rows[13].Cells[0].Value = "Taxable Value";
                                            dataGridView11.Rows[11].Cells[1].Value = "0";
                                            dataGridView11.Rows[12].Cells[1].Value = "0";
                                            dataGridView11.Rows[13].Cells[1].Value = "0";
                                        }
                                        // If the first two CheckState columns differ, the IGST
                                        // scheme applies and CGST and SGST are zero. If they are
                                        // equal, CGST plus SGST applies and IGST is zero. CESS
                                        // applies in both cases. dt1.Rows[0] is read outside the
                                        // inner try, so an item with no tax row ends in the
                                        // message box further down.
                                        if (dt.Rows[0][0].ToString().Trim() != dt.Rows[0][1].ToString().Trim())
                                        {
                                            dataGridView11.Rows[14].Cells[0].Value = "IGST Per(%)";
                                            // A blank IGST percentage is stored as "0" so that the
                                            // amount calculation can parse it.
                                            if (dt1.Rows[0]["IGST"].ToString().Trim() != "" && dt1.Rows[0]["IGST"].ToString() != null)
                                            {
                                                dataGridView11.Rows[14].Cells[1].Value = dt1.Rows[0]["IGST"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[14].Cells[1].Value = "0";
                                            }
                                            dataGridView11.Rows[15].Cells[0].Value = "CGST Per(%)";
                                            // CGST and SGST are fixed at zero in this scheme, for
                                            // both the percentages and, further down, the amounts.
                                            dataGridView11.Rows[15].Cells[1].Value = "0";
                                            dataGridView11.Rows[16].Cells[0].Value = "SGST Per(%)";
                                            dataGridView11.Rows[16].Cells[1].Value = "0";
                                            dataGridView11.Rows[17].Cells[0].Value = "CESS Per(%)";
                                            if (dt1.Rows[0]["CESS"].ToString().Trim() != "" && dt1.Rows[0]["CESS"].ToString() != null)
                                            {
                                                dataGridView11.Rows[17].Cells[1].Value = dt1.Rows[0]["CESS"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[17].Cells[1].Value = "0";
                                            }
                                            dataGridView11.Rows[18].Cells[0].Value = "IGST Amt";

                                            // The IGST amount is the taxable-value cell × IGST
                                            // percentage / 100, formatted to two decimals. For
                                            // example, 285.00 at 18 gives 51.30.
                                            dataGridView11.Rows[18].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[14].Cells[1].Value) / 100).ToString("F");
                                            dataGridView11.Rows[19].Cells[0].Value = "CGST Amt";
                                            dataGridView11.Rows[19].Cells[1].Value = "0";
                                            dataGridView11.Rows[20].Cells[0].Value = "SGST Amt";
                                            dataGridView11.Rows[20].Cells[1].Value = "0";
                                            dataGridView11.Rows[21].Cells[0].Value = "CESS Amt";
                                            // The CESS amount uses the same formula with the CESS
                                            // percentage; a blank CESS percentage was stored as
                                            // "0", so the result is 0.00.
                                            dataGridView11.Rows[21].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[17].Cells[1].Value) / 100).ToString("F");
                                            dataGridView11.Rows[22].Cells[0].Value = "Total TAX";
                                            // Total tax adds only the IGST and CESS amounts,
                                            // because CGST and SGST are zero here. In the running
                                            // example, 51.30 + 0.00 = 51.30.
                                            dataGridView11.Rows[22].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[18].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F");
                                            dataGridView11.Rows[23].Cells[0].Value = "Total";
                                            // Total = taxable value + IGST + CESS. In the running
                                            // example, 285.00 + 51.30 + 0.00 = 336.30.
                                            dataGridView11.Rows[23].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[18].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F");
                                            dataGridView11.Rows[1].Cells[0].Value = "Date";
                                            // The date is written only inside the two tax
                                            // branches, so it appears only when CheckState
                                            // returned a row. ToShortDateString uses the current
                                            // culture's date format.
                                            dataGridView11.Rows[1].Cells[1].Value = dateTimePicker5.Value.ToShortDateString();
                                            dataGridView11.Rows[27].Cells[0].Value = "Total Discount";

                                            // Total discount = quantity × per-unit discount,
                                            // formatted "N2" (two decimals with group separators).
                                            // For example, 3 × 5 gives 15.00. This line parses the
                                            // quantity cell again, so a non-numeric quantity that
                                            // the earlier catch absorbed throws here and reaches
                                            // the message box.
                                            dataGridView11.Rows[27].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value) * Convert.ToDouble(dataGridView11.Rows[12].Cells[1].Value)).ToString("N" + 2);
                                        }
                                        else
                                        {
                                            // This is the same-state scheme, so IGST is fixed at
                                            // zero for both the percentage and the amount.
                                            dataGridView11.Rows[14].Cells[0].Value = "IGST Per(%)";
                                            dataGridView11.Rows[14].Cells[1].Value = "0";
                                            dataGridView11.Rows[15].Cells[0].Value = "CGST Per(%)";
                                            // Blank CGST, SGST and CESS percentages are each
                                            // stored as "0" so that the amount lines can parse
                                            // them.
                                            if (dt1.Rows[0]["CGST"].ToString().Trim() != "" && dt1.Rows[0]["CGST"].ToString() != null)
                                            {
                                                dataGridView11.Rows[15].Cells[1].Value = dt1.Rows[0]["CGST"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[15].Cells[1].Value = "0";
                                            }
                                            dataGridView11.Rows[16].Cells[0].Value = "SGST Per(%)";
                                            if (dt1.Rows[0]["SGST"].ToString().Trim() != "" && dt1.Rows[0]["SGST"].ToString() != null)
                                            {
                                                dataGridView11.Rows[16].Cells[1].Value = dt1.Rows[0]["SGST"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[16].Cells[1].Value = "0";
                                            }
                                            dataGridView11.Rows[17].Cells[0].Value = "CESS Per(%)";
                                            if (dt1.Rows[0]["CESS"].ToString().Trim() != "" && dt1.Rows[0]["CESS"].ToString() != null)
                                            {
                                                dataGridView11.Rows[17].Cells[1].Value = dt1.Rows[0]["CESS"].ToString();
                                            }
                                            else
                                            {
                                                dataGridView11.Rows[17].Cells[1].Value = "0";
                                            }
                                            dataGridView11.Rows[18].Cells[0].Value = "IGST Amt";
                                            dataGridView11.Rows[18].Cells[1].Value = "0";
                                            dataGridView11.Rows[19].Cells[0].Value = "CGST Amt";
                                            // The CGST and SGST amounts each apply their own
                                            // percentage to the taxable value. For example, 285.00
                                            // at 9 and 9 gives 25.65 for each.
                                            dataGridView11.Rows[19].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[15].Cells[1].Value) / 100).ToString("F");
                                            dataGridView11.Rows[20].Cells[0].Value = "SGST Amt";
                                            dataGridView11.Rows[20].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[16].Cells[1].Value) / 100).ToString("F");
                                            dataGridView11.Rows[21].Cells[0].Value = "CESS Amt";
                                            dataGridView11.Rows[21].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) * Convert.ToDouble(dataGridView11.Rows[17].Cells[1].Value) / 100).ToString("F");
                                            dataGridView11.Rows[22].Cells[0].Value = "Total TAX";
                                            // Total tax adds CGST, SGST and CESS. In the example,
                                            // 25.65 + 25.65 + 0.00 = 51.30.
                                            dataGridView11.Rows[22].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[19].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[20].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F");
                                            dataGridView11.Rows[23].Cells[0].Value = "Total";
                                            // Total = taxable value + CGST + SGST + CESS, which
                                            // matches the IGST branch's 336.30 for the same rates.
                                            dataGridView11.Rows[23].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[13].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[19].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[20].Cells[1].Value.ToString()) + Convert.ToDouble(dataGridView11.Rows[21].Cells[1].Value.ToString())).ToString("F");

                                            dataGridView11.Rows[1].Cells[0].Value = "Date";
                                            dataGridView11.Rows[1].Cells[1].Value = dateTimePicker5.Value.ToShortDateString();
                                            dataGridView11.Rows[27].Cells[0].Value = "Total Discount";

                                            // This is the same quantity × per-unit discount
                                            // calculation as in the IGST branch, with the same
                                            // "N2" formatting.
                                            dataGridView11.Rows[27].Cells[1].Value = (Convert.ToDouble(dataGridView11.Rows[10].Cells[1].Value) * Convert.ToDouble(dataGridView11.Rows[12].Cells[1].Value)).ToString("N" + 2);

                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    // Any error not handled above shows the full exception text,
                                    // for example an item with no tax row or a cell that does not
                                    // parse. The grid keeps the rows already filled.
                                    MessageBox.Show(ex.ToString());
                                }
                            }
                            else
                            {
                                // No item was chosen, or its text is blank.
                                MessageBox.Show("Please select item.");
                            }
                        }
                        else
                        {
                            // The customer combo has a selected value but empty text.
                            MessageBox.Show("Please Select Customer.");
                        }
                    }
                    else
                    {
                        // The customer combo has no selected value.
                        MessageBox.Show("Please Select Customer.");
                    }
                }
                else
                {
                    // The quantity is blank or exactly "0".
                    MessageBox.Show("Please enter QTY more than 0.");
                }
            }
            catch (Exception ex)
            {
                // Exceptions that escape everything else are appended to the log file named by
                // `file`. Each entry is two blank lines, a timestamp, the exception type, the
                // message and the tail of the stack trace from its last space onward.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
