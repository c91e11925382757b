/*
 * Handles purchase invoice entry on the company form. When an item is picked in dataGridView4, the
 * row is filled from the item's stored tax percentages and purchase price. Which tax cells get a
 * rate depends on whether the selected vendor's state check matches. The amount is recomputed and
 * the Calc chain runs after every fill or edit. Link labels either open a single Add Contact form
 * or reload both vendor combo boxes. button4 saves the header, then the lines, then adds the grand
 * total to the vendor's Contact_Ledger balance and each item's summed quantity to its
 * Inventory_Ledger balance, writing matching Ledger and ILedger rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Company ID used as the company filter in every query here, and written as Ledger_ID,
        /// Inventory_ID, MLedger_ID and ILedger_ID.
        /// </summary>
        private long Company_ID;

        /// <summary>
        /// Paging state; this and itemcount1 are handed to the Contact form as plain long values,
        /// so changes made there do not come back here.
        /// </summary>
        internal long pagecounnterItem1 = 0;
        private DataSet Contact;
        private DataSet Purchase;
        private DataSet Contact_Ledger;
        private DataSet ILedger;

        private SQLiteDataAdapter sda1;
        public long itemcount1 = 0;
        /// <summary>
        /// Result of the last state check in dataGridView4_CellValueChanged: true sends the row
        /// down the CGST/SGST branch, false down the IGST branch.
        /// </summary>
        bool flage1 = false;
        private ComboBox comboBox1;
        private DateTimePicker dateTimePicker3;
        private TextBox PurchaseReference;
        private DateTimePicker dateTimePicker4;
        private TextBox PurchaseInvoiceID;
        private ComboBox comboBox3;
        private DataGridView dataGridView4;
        private Label PurchaseGST;
        private Label PurchaseTotalDiscount;
        private Label PurchaseTotal;
        private ComboBox comboBox4;
        private ToolStripTextBox toolStripTextBox2;
        internal ToolStripButton toolStripButton9;
        private ToolStripLabel toolStripLabel3;
        internal ToolStripButton toolStripButton17;
        private DataGridView dataGridView6;
        public ToolStripButton toolStripButton45;
        public ToolStripButton toolStripButton38;


        private ComboBox comboBox5;
        private ComboBox comboBox8;
        private ComboBox comboBox9;
        private ComboBox comboBox11;
        private TextBox PurchaseTotalGrand;
        private TextBox PurchaseTotalCESS;
        private TextBox PurchaseTotalCGST;
        private TextBox PurchaseTotalSGST;
        private TextBox PurchaseTotalIGST;
        private TextBox PurchaseTotalTaxable;
        /// <summary>
        /// Its Index is the column whose change triggers the full item fill in
        /// dataGridView4_CellValueChanged.
        /// </summary>
        private DataGridViewComboBoxColumn Combo2;
        private DataGridViewTextBoxColumn Discount;
        private DataGridViewTextBoxColumn CGST;
        private DataGridViewTextBoxColumn SGST;
        private DataGridViewTextBoxColumn IGST;
        private DataGridViewTextBoxColumn CESS;
        /// <summary>
        /// After a save, collects the invoice ID followed by the ledger and inventory outcome
        /// messages.
        /// </summary>
        private ToolStripStatusLabel toolStripStatusLabel1;

        /// <summary>
        /// Grid columns as this handler uses them: 0 item ID, 2 item type, 3 HSN/SAC, 4 quantity, 5
        /// rate, 6 and 7 discount, 8 amount, 9/11/13/15 CGST/SGST/IGST/CESS rates with 10/12/14/16
        /// beside them, 17 filled marker, 18 notes.
        /// </summary>
        private void dataGridView4_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == Combo2.Index && e.RowIndex >= 0)
                {
                    string z = dataGridView4.Rows[e.RowIndex].Cells[0].FormattedValue.ToString();

                    // A non-empty item value fills the row from the database; an empty one only
                    // zeroes the four rate cells.
                    if (z.ToString() != "" && z.ToString() != null)
                    {
                        // Picking an item always resets quantity to 1 and amount to 0, overwriting
                        // what the row held; cell 17 set to "0" marks the row as filled for the
                        // edit branch further down.
                        dataGridView4.Rows[e.RowIndex].Cells[4].Value = "1";
                        dataGridView4.Rows[e.RowIndex].Cells[8].Value = "0";
                        dataGridView4.Rows[e.RowIndex].Cells[17].Value = "0";
                        DataTable st = Database.CheckState(comboBox3.SelectedValue + "");
                        // flage1 is true only when CheckState returns a row whose first two
                        // columns match after trimming; no row or a mismatch gives false.
                        flage1 = st.Rows.Count > 0 && st.Rows[0][0].ToString().Trim() == st.Rows[0][1].ToString().Trim();

                        if (!flage1)
                        {
                            DataTable dt = new DataTable();

                            // IGST branch: only the IGST and CESS percentages are copied, and the
                            // CGST and SGST cells are zeroed.
                            dt = Database.GetPer(z.ToString(), Company_ID);
                            if (dt.Rows.Count > 0)
                            {
                                if (dt.Rows[0]["IGST"].ToString() != "" && dt.Rows[0]["IGST"].ToString() != null)
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[13].Value = dt.Rows[0]["IGST"].ToString();
                                }
                                else
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[13].Value = "0";
                                }
                                if (dt.Rows[0]["CESS"].ToString() != "" && dt.Rows[0]["CESS"].ToString() != null)
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[15].Value = dt.Rows[0]["CESS"].ToString();
                                }
                                else
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[15].Value = "0";
                                }
                                dataGridView4.Rows[e.RowIndex].Cells[9].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[11].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[10].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[12].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[14].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[16].Value = "0";
                            }
                            else
                            {
                                // With no percentage row only the four rate cells are zeroed;
                                // cells 10, 12, 14 and 16 keep whatever they held.
                                dataGridView4.Rows[e.RowIndex].Cells[15].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[9].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[11].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[13].Value = "0";
                            }

                            dt = new DataTable();

                            // Fills rate, both discount cells, item type, HSN/SAC and notes from
                            // the item's purchase price row.
                            dt = Database.GetPurchasePrice(z.ToString(), Company_ID);
                            if (dt.Rows.Count > 0)
                            {
                                if (dt.Rows[0]["Purchase_Price"].ToString() != "" && dt.Rows[0]["Purchase_Price"].ToString() != null)
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[5].Value = dt.Rows[0]["Purchase_Price"].ToString();
                                }
                                else
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[5].Value = "0";
                                }

                                if (dt.Rows[0]["Discount"].ToString() != "" && dt.Rows[0]["Discount"].ToString() != null)
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[6].Value = dt.Rows[0]["Discount"].ToString();
                                    dataGridView4.Rows[e.RowIndex].Cells[7].Value = dt.Rows[0]["Discount"].ToString();
                                }
                                else
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[6].Value = "0";
                                    dataGridView4.Rows[e.RowIndex].Cells[7].Value = "0";
                                }

                                dataGridView4.Rows[e.RowIndex].Cells[2].Value = dt.Rows[0]["Item_Type"].ToString();
                                dataGridView4.Rows[e.RowIndex].Cells[3].Value = dt.Rows[0]["HSN_SAC_Code"].ToString();

                                dataGridView4.Rows[e.RowIndex].Cells[18].Value = dt.Rows[0]["Item_Notes"].ToString();
                            }
                            else
                            {
                                // With no price row, cells 7 and 18 keep their old values while
                                // rate, discount, type and HSN/SAC become "0".
                                dataGridView4.Rows[e.RowIndex].Cells[5].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[6].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[2].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[3].Value = "0";
                            }
                        }
                        else
                        {
                            // CGST/SGST branch: mirrors the IGST branch, but copies SGST into cell
                            // 11 and CGST into cell 9 and zeroes IGST in cell 13.
                            DataTable dt = new DataTable();
                            dt = Database.GetPer(z.ToString(), Company_ID);
                            if (dt.Rows.Count > 0)
                            {
                                if (dt.Rows[0]["SGST"].ToString() != "" && dt.Rows[0]["SGST"].ToString() != null)
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[11].Value = dt.Rows[0]["SGST"].ToString();
                                }
                                else
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[11].Value = "0";
                                }
                                if (dt.Rows[0]["CGST"].ToString() != "" && dt.Rows[0]["CGST"].ToString() != null)
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[9].Value = dt.Rows[0]["CGST"].ToString();
                                }
                                else
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[9].Value = "0";
                                }

                                if (dt.Rows[0]["CESS"].ToString() != "" && dt.Rows[0]["CESS"].ToString() != null)
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[15].Value = dt.Rows[0]["CESS"].ToString();
                                }
                                else
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[15].Value = "0";
                                }

                                dataGridView4.Rows[e.RowIndex].Cells[10].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[12].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[13].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[16].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[14].Value = "0";
                            }
                            else
                            {
                                dataGridView4.Rows[e.RowIndex].Cells[15].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[9].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[11].Value = "0";

                                dataGridView4.Rows[e.RowIndex].Cells[13].Value = "0";
                            }

                            dt = new DataTable();

                            dt = Database.GetPurchasePrice(z.ToString(), Company_ID);
                            if (dt.Rows.Count > 0)
                            {
                                if (dt.Rows[0]["Purchase_Price"].ToString() != "" && dt.Rows[0]["Purchase_Price"].ToString() != null)
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[5].Value = dt.Rows[0]["Purchase_Price"].ToString();
                                }
                                else
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[5].Value = "0";
                                }

                                if (dt.Rows[0]["Discount"].ToString() != "" && dt.Rows[0]["Discount"].ToString() != null)
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[6].Value = dt.Rows[0]["Discount"].ToString();
                                    dataGridView4.Rows[e.RowIndex].Cells[7].Value = dt.Rows[0]["Discount"].ToString();
                                }
                                else
                                {
                                    dataGridView4.Rows[e.RowIndex].Cells[6].Value = "0";
                                    dataGridView4.Rows[e.RowIndex].Cells[7].Value = "0";
                                }

                                dataGridView4.Rows[e.RowIndex].Cells[2].Value = dt.Rows[0]["Item_Type"].ToString();
                                dataGridView4.Rows[e.RowIndex].Cells[3].Value = dt.Rows[0]["HSN_SAC_Code"].ToString();

                                dataGridView4.Rows[e.RowIndex].Cells[18].Value = dt.Rows[0]["Item_Notes"].ToString();
                            }
                            else
                            {
                                dataGridView4.Rows[e.RowIndex].Cells[5].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[6].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[2].Value = "0";
                                dataGridView4.Rows[e.RowIndex].Cells[3].Value = "0";

                            }
                        }

                        // Amount = rate × qty − qty × discount, so the discount is per unit; for
                        // example rate 100, qty 1 and discount 10 give 100 − 10 = 90. It is
                        // skipped when qty is "0" or blank.
                        if (dataGridView4.Rows[e.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[e.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                        {
                            dataGridView4.Rows[e.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView4.Rows[e.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[e.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView4.Rows[e.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView4.Rows[e.RowIndex].Cells[6].FormattedValue.ToString()));
                        }

                        // The same chain of Calc methods follows every path of this handler, each
                        // given the same event args, after the row's cells are written.
                        CalcCGST1(e);
                        CalcSGST1(e);
                        CalcIGST1(e);
                        CalcCESS1(e);
                        CalcTotal1(e);
                        Calcinvoice1(e);
                    }
                    else
                    {
                        // Cleared item: the four rate cells are zeroed, but quantity, rate and
                        // discount stay, so the amount is still recomputed from them.
                        dataGridView4.Rows[e.RowIndex].Cells[15].Value = "0";
                        dataGridView4.Rows[e.RowIndex].Cells[9].Value = "0";
                        dataGridView4.Rows[e.RowIndex].Cells[11].Value = "0";
                        dataGridView4.Rows[e.RowIndex].Cells[13].Value = "0";

                        if (dataGridView4.Rows[e.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "0" && dataGridView4.Rows[e.RowIndex].Cells[4].FormattedValue.ToString().Trim() != "")
                        {
                            dataGridView4.Rows[e.RowIndex].Cells[8].Value = (Convert.ToDouble(dataGridView4.Rows[e.RowIndex].Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[e.RowIndex].Cells[4].FormattedValue.ToString()) - Convert.ToDouble(dataGridView4.Rows[e.RowIndex].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(dataGridView4.Rows[e.RowIndex].Cells[6].FormattedValue.ToString()));
                        }

                        CalcCGST1(e);
                        CalcSGST1(e);
                        CalcIGST1(e);
                        CalcCESS1(e);
                        CalcTotal1(e);
                        Calcinvoice1(e);
                    }
                }
                else if (e.RowIndex >= 0 && e.ColumnIndex >= 4 && e.ColumnIndex <= 6 && dataGridView4.IsCurrentCellInEditMode && dataGridView4.Rows[e.RowIndex].Cells[17].Value != null)
                {
                    // A typed QTY, rate or discount of a filled line, as the sales grid does; the line
                    // adjustments of the right-click menu set these cells themselves and are left alone.
                    DataGridViewRow row = dataGridView4.Rows[e.RowIndex];
                    row.Cells[8].Value = Convert.ToDouble(row.Cells[5].FormattedValue.ToString().Trim()) * Convert.ToDouble(row.Cells[4].FormattedValue.ToString()) - Convert.ToDouble(row.Cells[4].FormattedValue.ToString()) * Convert.ToDouble(row.Cells[6].FormattedValue.ToString());
                    CalcCGST1(e);
                    CalcSGST1(e);
                    CalcIGST1(e);
                    CalcCESS1(e);
                    CalcTotal1(e);
                    Calcinvoice1(e);
                }
            }
            catch (Exception ex)
            {
                // Same log entry format as the other handlers: time, exception type, message and
                // the tail of the stack trace.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));

            }
        }

        /// <summary>
        /// Opens the contact form in "combo" mode, handing it both vendor combo boxes, the contact
        /// grid, adapter, paging values and this form, so the form can refresh them itself.
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                FormCollection fc = Application.OpenForms;
                bool valid = false;
                // Open forms are matched by their title, so a second Add Contact window is refused
                // while one is open.
                foreach (Form frm in fc)
                {
                    if (frm.Text == "Add Contact")
                    {
                        valid = true;
                    }

                }
                if (!valid)
                {
                    Contact frm2 = new Contact("combo", Company_ID.ToString(), comboBox1, comboBox3, dataGridView6, sda1, Contact, pagerecordItem1, pagecounnterItem1, toolStripLabel3, itemcount1, toolStripButton9.Text.ToString(), toolStripTextBox2, this, comboBox5, comboBox8, comboBox9, comboBox11);
                    frm2.Show();
                }
                else
                {
                    MessageBox.Show("Already Open");
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));

            }
        }

        /// <summary>
        /// Does exactly what linkLabel2_LinkClicked does, from a different link.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                FormCollection fc = Application.OpenForms;
                bool valid = false;
                foreach (Form frm in fc)
                {
                    if (frm.Text == "Add Contact")
                    {
                        valid = true;
                    }

                }
                if (!valid)
                {
                    Contact frm2 = new Contact("combo", Company_ID.ToString(), comboBox1, comboBox3, dataGridView6, sda1, Contact, pagerecordItem1, pagecounnterItem1, toolStripLabel3, itemcount1, toolStripButton9.Text.ToString(), toolStripTextBox2, this, comboBox5, comboBox8, comboBox9, comboBox11);
                    frm2.Show();
                }
                else
                {
                    MessageBox.Show("Already Open");
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));

            }

        }

        private void linkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Each combo box gets its own DataTable; bound to one shared table they would
                // share a binding position and move together.
                DataTable dt = new DataTable();
                dt = Database.SelectContactList(Company_ID);

                DataTable dt1 = new DataTable();
                dt1 = Database.SelectContactList(Company_ID);

                comboBox1.DataSource = dt;
                comboBox1.DisplayMember = "Business_Name";
                comboBox1.ValueMember = "ID";

                comboBox3.DataSource = dt1;
                comboBox3.DisplayMember = "Business_Name";
                comboBox3.ValueMember = "ID";
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Same reload as linkLabel3_LinkClicked.
        /// </summary>
        private void linkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                dt = Database.SelectContactList(Company_ID);

                DataTable dt1 = new DataTable();
                dt1 = Database.SelectContactList(Company_ID);

                comboBox1.DataSource = dt;
                comboBox1.DisplayMember = "Business_Name";
                comboBox1.ValueMember = "ID";

                comboBox3.DataSource = dt1;
                comboBox3.DisplayMember = "Business_Name";
                comboBox3.ValueMember = "ID";
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Save order: header, then lines; only if every line insert succeeds does it go on to the
        /// vendor ledger and then the inventory ledger. Each ledger step is in its own try, so a
        /// failure there only changes the status text.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                if (PurchaseInvoiceID.Text.ToString().Trim() != "")
                {
                    long PurchaseLedgerID = 0;

                    try
                    {
                        DataTable dtb = new DataTable();
                        // New ID is Max(ID) + 1, so 41 gives 42. On an empty table Max returns
                        // NULL, Convert.ToInt64("") throws, and the empty catch leaves the ID at
                        // 0.
                        dtb = Database.Select("Select Max(ID) from Invoice_Purchase");
                        if (dtb.Rows.Count > 0)
                        {
                            PurchaseLedgerID = Convert.ToInt64(dtb.Rows[0][0].ToString()) + 1;
                        }
                        else
                        {
                            PurchaseLedgerID = 1;
                        }
                    }
                    catch (Exception ex)
                    { }

                    // Overwrites the previous save's status; the later steps append to it.
                    toolStripStatusLabel1.Text = "Purchase Invoice ID : " + PurchaseInvoiceID.Text.ToString() + "  \t";

                    // Maps item ID to the quantity summed over all its rows; item 7 on two rows
                    // with 2 and 3 gives 5. This total is what gets added to inventory.
                    Dictionary<string, double> dct = new Dictionary<string, double>();

                    bool flag = false;
                    string Cid = "";

                    if (comboBox3.Text.ToString() != "" && dataGridView4.Rows.Count > 0 && PurchaseInvoiceID.Text.ToString() != "")
                    {
                        string id = PurchaseInvoiceID.Text.ToString();
                        Cid = comboBox3.SelectedValue.ToString();
                        string vtemp = PurchaseTotalGrand.Text.ToString();
                        DateTime date = dateTimePicker4.Value;
                        // Only the first row is checked for an item; later blank rows are skipped
                        // in the loop below.
                        if (dataGridView4.Rows[0].Cells[0].FormattedValue.ToString().ToString() != "")
                        {
                            // Totals are saved with thousands commas removed. When this insert
                            // returns 0 or less, the handler ends without a message.
                            if (Database.AddInvoicePurchase(PurchaseInvoiceID.Text.ToString(), Convert.ToInt64(Company_ID), dateTimePicker4.Value, PurchaseReference.Text.ToString(), dateTimePicker3.Value, comboBox3.SelectedValue.ToString(), PurchaseTotal.Text.ToString().Replace(",", ""), comboBox4.Text.ToString(), PurchaseTotalGrand.Text.ToString().Replace(",", ""), PurchaseTotalDiscount.Text.ToString().Replace(",", ""), PurchaseTotalTaxable.Text.ToString().Replace(",", ""), PurchaseTotalIGST.Text.ToString().Replace(",", ""), PurchaseTotalCGST.Text.ToString().Replace(",", ""), PurchaseTotalSGST.Text.ToString().Replace(",", ""), PurchaseTotalCESS.Text.ToString().Replace(",", ""), PurchaseGST.Text.ToString(), PurchaseLedgerID) > 0)
                            {

                                List<int> i = new List<int>();

                                // Stops one short of Rows.Count, so the last grid row is never
                                // saved.
                                for (int k = 0; k < dataGridView4.Rows.Count - 1; k++)
                                {
                                    long itemid = Convert.ToInt64(dataGridView4.Rows[k].Cells[0].Value);
                                    if (dataGridView4.Rows[k].Cells[0].FormattedValue.ToString().ToString() != "")
                                    {

                                        try
                                        {
                                            // A quantity that fails to convert throws inside this
                                            // try, so that item's total is left out or unchanged
                                            // while its line is still saved.
                                            if (!dct.ContainsKey(itemid.ToString()))
                                            {
                                                if (dataGridView4.Rows[k].Cells[4].FormattedValue.ToString().Trim() != "")
                                                {
                                                    dct.Add(itemid.ToString(), Convert.ToDouble(dataGridView4.Rows[k].Cells[4].FormattedValue.ToString()));
                                                }
                                                else
                                                {
                                                    dct.Add(itemid.ToString(), 0);
                                                }
                                            }
                                            else
                                            {
                                                if (dataGridView4.Rows[k].Cells[4].FormattedValue.ToString().Trim() != "")
                                                {
                                                    dct[itemid.ToString()] = dct[itemid.ToString()] + Convert.ToDouble(dataGridView4.Rows[k].Cells[4].FormattedValue.ToString());
                                                }
                                                else
                                                {
                                                    dct[itemid.ToString()] = dct[itemid.ToString()] + 0;
                                                }
                                            }
                                        }
                                        catch { }

                                        // Each line carries PurchaseLedgerID, linking it to the
                                        // header, Ledger and ILedger rows of this save.
                                        i.Add(Database.AddInvoicePurchaseList(PurchaseInvoiceID.Text.ToString(), itemid, dataGridView4.Rows[k].Cells[2].FormattedValue.ToString(), dataGridView4.Rows[k].Cells[3].FormattedValue.ToString().Replace(",", ""), dataGridView4.Rows[k].Cells[4].FormattedValue.ToString().Replace(",", ""), dataGridView4.Rows[k].Cells[5].FormattedValue.ToString().Replace(",", ""), dataGridView4.Rows[k].Cells[6].FormattedValue.ToString().Replace(",", ""), dataGridView4.Rows[k].Cells[8].FormattedValue.ToString().Replace(",", ""), dataGridView4.Rows[k].Cells[9].FormattedValue.ToString().Replace(",", ""), dataGridView4.Rows[k].Cells[10].FormattedValue.ToString().Replace(",", ""), dataGridView4.Rows[k].Cells[11].FormattedValue.ToString().Replace(",", ""), dataGridView4.Rows[k].Cells[12].FormattedValue.ToString().Replace(",", ""), dataGridView4.Rows[k].Cells[13].FormattedValue.ToString().Replace(",", ""), dataGridView4.Rows[k].Cells[14].FormattedValue.ToString().Replace(",", ""), dataGridView4.Rows[k].Cells[15].FormattedValue.ToString().Replace(",", ""), dataGridView4.Rows[k].Cells[16].FormattedValue.ToString().Replace(",", ""), dataGridView4.Rows[k].Cells[17].FormattedValue.ToString().Replace(",", ""), Company_ID.ToString(), dataGridView4.Rows[k].Cells[18].FormattedValue.ToString(), PurchaseLedgerID));
                                    }
                                }

                                for (int items = 0; items < i.Count; items++)
                                {
                                    // A single line insert returning 0 or less marks the whole
                                    // save as failed.
                                    if (i[items] <= 0)
                                    {
                                        flag = true;
                                    }
                                }

                                // After a successful save the form is cleared and summaries
                                // rebuilt; each list is reloaded only when its toolbar button
                                // reads "Search".
                                if (!flag)
                                {
                                    MessageBox.Show("Save Successfully");
                                    clearPurchaseInvoice();
                                    summaryPurchase();
                                    addPurchaseSearch();

                                    if (toolStripButton17.Text == "Search")
                                    {
                                        selectData7();
                                    }


                                }
                                else
                                {
                                    // Returns before any ledger change, while the header and any
                                    // saved lines stay in the database.
                                    MessageBox.Show("Fail");
                                    return;
                                }

                                try
                                {
                                    DataTable dt = new DataTable();
                                    // With no Contact_Ledger row for this company and vendor,
                                    // nothing is written and no ledger message is added.
                                    dt = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + Cid + "");
                                    if (dt.Rows.Count > 0)
                                    {
                                        // The grand total is added to the vendor's stored balance;
                                        // 1000 plus a 250 invoice gives 1250, which the new Ledger
                                        // row also records as its closing balance.
                                        double Balance = Convert.ToDouble(dt.Rows[0][0].ToString()) + Convert.ToDouble(vtemp.ToString());
                                        int i1 = Database.Select1("update Contact_Ledger set Balance = " + Balance + " where ID = " + dt.Rows[0][1].ToString() + "");

                                        // The @date parameter gets DateTime.Now, so the Ledger row
                                        // carries the save time rather than the invoice date.
                                        // Success needs both the insert and the balance update to
                                        // affect rows.
                                        if (Database.Select2("insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID,PurchaseLedgerID) values(" + Company_ID + ",'Purchase'," + Convert.ToDouble(vtemp.ToString()) + "," + Balance + ",'CR'," + Cid + ",@date,'" + id.ToString().Replace("'", "''") + "'," + PurchaseLedgerID + ")", DateTime.Now) > 0 && i1 > 0)
                                        {
                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text +" Add SuccessFully In Ledger And Account. ";

                                            if (toolStripButton38.Text == "Search")
                                            {
                                                selectData16();
                                            }
                                        }
                                        else
                                        {
                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text+ " Add Fail In Ledger And Account. ";
                                        }
                                    }
                                }
                                catch
                                {
                                    toolStripStatusLabel1.Text = toolStripStatusLabel1.Text+ " Add Fail In Ledger And Account. ";
                                }

                                try
                                {
                                    bool falg1 = false;

                                    List<int> i1 = new List<int>();
                                    List<int> j = new List<int>();
                                    bool flag2 = false, flag3 = false;

                                    foreach (KeyValuePair<string, double> keyValue in dct)
                                    {
                                        DataTable dt = new DataTable();
                                        // Items without an Inventory_Ledger row are skipped, with
                                        // no row written for them.
                                        dt = Database.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = " + Company_ID + " And Inventory_Ledger_ID = " + keyValue.Key + "");
                                        if (dt.Rows.Count > 0)
                                        {
                                            falg1 = true;
                                            // The stored balance plus the item's summed quantity
                                            // is saved both as the new balance and as the ILedger
                                            // closing balance.
                                            double Balance = Convert.ToDouble(dt.Rows[0][0].ToString()) + keyValue.Value;
                                            i1.Add(Database.Select1("update Inventory_Ledger set Balance = " + Balance + " where ID = " + dt.Rows[0][1].ToString() + ""));
                                            // Writes a 'DR' ILedger row whose unit is looked up
                                            // from ItemList for the item; its date is also the
                                            // save time.
                                            j.Add(Database.Select2("insert into ILedger (ILedger_ID,Type,Balance,Closing_Balance,Balance_Type,Item_ID,Date,Invoice_ID,Unit,PurchaseILedgerID) values(" + Company_ID + ",'Purchase'," + (keyValue.Value * 1.0) + "," + Balance + ",'DR'," + Convert.ToInt64(keyValue.Key) + ",@date,'" + id.ToString().Replace("'", "''") + "',(select Unit_Of_Measurement from ItemList where ID = " + keyValue.Key + ")," + PurchaseLedgerID + ")", DateTime.Now));
                                        }
                                    }

                                    // Any update or insert that affected fewer than one row sets
                                    // its failure flag.
                                    for (int y = 0; y < i1.Count; y++)
                                    {
                                        if (i1[y] < 1)
                                        {
                                            flag3 = true;
                                        }
                                    }

                                    for (int y = 0; y < j.Count; y++)
                                    {
                                        if (j[y] < 1)
                                        {
                                            flag2 = true;
                                        }
                                    }

                                    // No message is added when no item had an inventory row (falg1
                                    // false), even though the save succeeded.
                                    if (!flag3 && !flag2 && falg1 !=false)
                                    {
                                        toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add SuccessFully In Inventory Ledger And Inventory. ";

                                        if (toolStripButton45.Text == "Search")
                                        {
                                            selectData21();
                                            selectdata23();
                                        }
                                    }
                                    else if (flag3 || flag2)
                                    {
                                       
                                        // A failure message is shown only if some inventory row
                                        // was found; the lists are still reloaded so partial
                                        // changes appear.
                                        if (falg1)
                                        {
                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tAdd Fail In Inventory Ledger And Inventory. ";
                                            if (toolStripButton45.Text == "Search")
                                            {
                                                selectData21();
                                                selectdata23();
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                    toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tAdd Fail In Inventory Ledger And Inventory. ";
                                }

                            }
                        }
                        else
                        {
                            // Reached when the first grid row has no item.
                            MessageBox.Show("Please Enter Some Items.");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please Enter PurchaseID or select vendor name.");
                    }
                }
                else
                {
                    MessageBox.Show("Please Enter Invoice Purchase ID.");
                }

            }
            catch (Exception ex)
            {
                // Any unexpected exception during the save is only written to the log file, with
                // no message to the user.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }

        }
    }
}
