/*
 * Saves a sales invoice from the form's controls: the header and total fields, the customer in
 * comboBox1, the item grid dataGridView3 and the extraData details grid. Payment options come back
 * from the Collection dialog through the PaymentCheckSales object ap. The Database helper writes
 * them to SalesCollectionPayment, and the cash options also become Receipt rows. Item quantities
 * are gathered into a dictionary while the line items are saved, and are posted to the stock
 * ledger afterwards. The invoice ID, total and customer ID are copied into locals before the form
 * is cleared, because the later stages need them. Every query is scoped by the shared Company_ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Saves the sales invoice shown on the form, then writes its extra details, line items,
        /// customer ledger, cash receipt and stock ledger in that order. Each stage runs with its
        /// own connection or call and its own catch, so nothing is rolled back: a failure in a
        /// later stage leaves the earlier rows in place, and the status bar text built up along the
        /// way reports which stages worked.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // ap is handed to the Collection dialog, which fills in status and
                // paymentTypeOpetion. The receipt stage later reads both of them again.
                PaymentCheckSales ap = new PaymentCheckSales();
                // Becomes true only when the dialog was shown and confirmed, so
                // SalesCollectionPayment rows are written only in that case.
                bool paymentConfirmed = false;
                DataTable dtcon = new DataTable();
                // Looks up the company's 'allow case memo' row. Its value decides whether the
                // payment dialog appears before anything is saved.
                dtcon = Database.Select("Select Parameter_Value from Company_Parameter where Parameter_ID = " + Company_ID + " and Parameter_Name = 'allow case memo'");
                try
                {
                    // The parameter value is stored as text, so it is lowered and parsed. Only
                    // "true" or "false" parse; any other text throws and falls through to the
                    // catch below.
                    bool avilabal = Convert.ToBoolean(dtcon.Rows[0][0].ToString().ToLower());
                    if (avilabal)
                    {
                        // The Collection dialog sets status to true only when the user confirms
                        // the payment split. Resetting it here makes closing the dialog without
                        // confirming cancel the whole save.
                        ap.status = false;
                        Collection adf = new Collection("", Company_ID, Convert.ToDouble(TotalGrand.Text.ToString()), ap, Invoice_IDtxt.Text.ToString());
                        // ShowDialog blocks until the dialog closes, so status is read only after
                        // the user has finished with it.
                        adf.ShowDialog();
                        if (ap.status)
                        {
                            paymentConfirmed = true;
                        }
                    }
                    else
                    {
                        // When cash memo is switched off, no payment split is collected, but the
                        // save still goes ahead.
                        ap.status = true;
                    }
                }
                catch
                {
                    // If the 'allow case memo' parameter row is missing or its value is not a
                    // boolean, the payment dialog is skipped and the save goes ahead as if payment
                    // had been confirmed.
                    ap.status = true;
                }

                // status is false only when the payment dialog was shown and not confirmed.
                if (ap.status)
                {
                    // The status bar text starts with the invoice ID. The ledger, receipt and
                    // stock stages each append their outcome to it, so after the save it lists
                    // which of them worked.
                    toolStripStatusLabel1.Text = "Sales Invoice ID : " + Invoice_IDtxt.Text.ToString() + "  \t";
                    // Keyed by item ID as a string, with the total quantity sold across all grid
                    // rows for that item. It is used later to post one stock ledger entry per item
                    // instead of one per row.
                    Dictionary<string, double> pl = new Dictionary<string, double>();
                    // Holds the customer's contact ID, taken from comboBox1's selected value. The
                    // ledger and receipt queries below put it straight into SQL, so it must be
                    // numeric.
                    string lp = "";
                    // Set when any line item insert returns zero or less. It controls the "Save
                    // Successfully" or "Fail" message.
                    bool pq = false;
                    // A selected customer and at least one grid row are needed. Because the
                    // editable new row counts, an empty grid still has one row, so the first cell
                    // is checked next.
                    if (comboBox1.Text.ToString() != "" && dataGridView3.Rows.Count > 0)
                    {
                        String invoice_id = Invoice_IDtxt.Text.ToString();
                        // lp takes the customer's contact ID from SelectedValue. If no list item
                        // is selected and SelectedValue is null, ToString throws, and the outer
                        // catch only logs the error.
                        lp = comboBox1.SelectedValue.ToString();
                        String total = TotalGrand.Text.ToString();
                        DateTime date = dateTimePicker1.Value;
                        // Only the first row is checked for an item. If it is blank, the "Please
                        // Enter Some Items" message appears and nothing is written.
                        if (dataGridView3.Rows[0].Cells[0].FormattedValue.ToString().ToString() != "")
                        {
                            // All money totals have their commas removed before they are stored.
                            // The trailing "0" is a fixed argument whose meaning is not shown
                            // here. The other stages run only when the header insert returns a
                            // positive row count.
                            if (Database.AddInvoiceSales(Invoice_IDtxt.Text.ToString(), Convert.ToInt64(Company_ID), dateTimePicker1.Value, Referencetxt.Text.ToString(), dateTimePicker2.Value, comboBox1.SelectedValue.ToString(), Billingtxt.Text.ToString(), Shippingtxt.Text.ToString(), TotalInvoce.Text.ToString().Replace(",", ""), comboBox2.Text.ToString().Replace(",", ""), TotalGrand.Text.ToString().Replace(",", ""), TotalDiscount.Text.ToString().Replace(",", ""), TotalTaxable.Text.ToString().Replace(",", ""), TotalIGST.Text.ToString().Replace(",", ""), TotalCGST.Text.ToString().Replace(",", ""), TotalSGST.Text.ToString().Replace(",", ""), TotalCESS.Text.ToString().Replace(",", ""), EOGSTIN.Text.ToString(), EMID.Text.ToString(), GSTIN.Text.ToString(), B2B.Text.ToString(), "0") > 0)
                            {
                                // Reached only when the header row was written. If AddInvoiceSales
                                // returns zero, the method ends with no message, and the status
                                // bar shows only the invoice ID.
                                if (paymentConfirmed)
                                {
                                    // One SalesCollectionPayment row is written for each payment option
                                    // chosen in the dialog. A failed insert is swallowed, so a missing
                                    // payment row does not stop the invoice from saving.
                                    for (int i = 0; i < ap.paymentTypeOpetion.Length; i++)
                                    {
                                        try
                                        {
                                            // Company_ID goes into Payment_ID. The invoice ID and
                                            // each option's name, amount and description are
                                            // quoted, with single quotes doubled. The amount is
                                            // stored as text, and the result of the insert is not
                                            // checked.
                                            Database.Select1("Insert into SalesCollectionPayment (Payment_ID,Invoice_ID,Payment_Name,Payment_Amount,Payment_Des) values (" + Company_ID + ",'" + Invoice_IDtxt.Text.ToString().Replace("'", "''") + "','" + ap.paymentTypeOpetion[i].Name.ToString().Replace("'", "''") + "','" + ap.paymentTypeOpetion[i].Amount.ToString().Replace("'", "''") + "','" + ap.paymentTypeOpetion[i].Des.ToString().Replace("'", "''") + "')");
                                        }
                                        catch
                                        {

                                        }
                                    }
                                }
                                try
                                {
                                    // Each branch below opens its own connection from
                                    // connectionString and closes it after its single insert.
                                    SQLiteConnection conn;
                                    String t;
                                    // A row is always written to ExtraData for this invoice: it
                                    // holds the entered details when extraData has rows, and blank
                                    // values otherwise.
                                    if (extraData != null)
                                    {
                                        if (extraData.Rows.Count > 0)
                                        {
                                            conn = new SQLiteConnection(connectionString);
                                            // The command exists before its text so that each date
                                            // parameter can be added while the text is built.
                                            // CommandText is set only after the last group is
                                            // appended.
                                            using (SQLiteCommand s = new SQLiteCommand(conn))
                                            {
                                                conn.Open();
                                                t = "";
                                                // extraData is read by fixed position. Rows 0 to 40
                                                // of column 2 map in order onto the 42 columns after
                                                // Invoice_ID, and the EXTRA_ID column gets
                                                // Company_ID between row 29 and row 30. Adding,
                                                // removing or reordering grid rows shifts every
                                                // later column, and having fewer than 41 rows
                                                // throws.
                                                t = "Insert into ExtraData(Invoice_ID,TallyFormatExTerms_of_Delivery,TallyFormatExMode_Terms_of_Payment,TallyFormatExSuppliers_Ref,TallyFormatExOther_Reference,TallyFormatExPurchase_Order_No,TallyFormatExDated,TallyLRFormatSuppliers_Ref,TallyLRFormatMode_Terms_of_Payment,TallyLRFormatDelivery_Challan,TallyLRFormatDelivery_Date,TallyLRFormatPurchase_Order_No,TallyLRFormatPurchase_Order_Date,TallyLRFormatTransportation_Mode,TallyLRFormatTransport_Company,TallyLRFormatVehicle_No,TallyLRFormatDespatch_Date,TallyLRFormatL_R_No,Tally_FormatDelivery_Note,Tally_FormatMode_Terms_of_Payment,Tally_FormatSuppliers_Ref,Tally_FormatOther_Reference,Tally_FormatBuyer_Order_No,Tally_FormatDated,Tally_FormatDespatch_Document_No,Tally_FormatDelivery_Note_Date,Tally_FormatDespatched_Through,Tally_FormatTerms_of_Delivery,WithoutGSTPayment_Terms,Payment_Due_Date,EXTRA_ID,MultiChallan_No,MultiChallan_Date,MultiOrder_No,MultiOrder_Date,MultiDespatched_Through,Consignee_Name,Consignee_Address,State_Name,GSTIN,Contact_Person,Contact_Num,Email) values('" + invoice_id.Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[0].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[1].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[2].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[3].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[4].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                // Rows 5, 9, 11, 15, 22, 24, 28, 30 and 32 hold
                                                // dates. A blank date is stored as an empty string.
                                                // A filled one must be in MM-dd-yyyy format, or
                                                // ParseExact throws and the catch below drops the
                                                // whole ExtraData insert while the invoice itself
                                                // stays saved.
                                                if (extraData.Rows[5].Cells[2].Value.ToString().Trim() != "")
                                                {
                                                    // The placeholder @date stands where a quoted
                                                    // literal would otherwise go, and its parameter is
                                                    // added below. The placeholder and its
                                                    // Parameters.Add must stay in pairs, or the command
                                                    // fails. Row 5 fills TallyFormatExDated, and rows 6
                                                    // to 8 fill TallyLRFormatSuppliers_Ref,
                                                    // TallyLRFormatMode_Terms_of_Payment and
                                                    // TallyLRFormatDelivery_Challan. A cell whose Value
                                                    // is null makes ToString throw, and the catch then
                                                    // skips the whole ExtraData row.
                                                    t = t + "@date," +
                                                    "'" + extraData.Rows[6].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[7].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[8].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                    // The date is parsed to check its format and then
                                                    // turned back into the same MM-dd-yyyy text, so the
                                                    // stored value matches what was entered, for example
                                                    // "03-15-2024".
                                                    s.Parameters.Add("@date", DbType.Date).Value = DateTime.ParseExact(extraData.Rows[5].Cells[2].Value.ToString(), "MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                }
                                                else
                                                {
                                                    t = t + "''," +
                                                    "'" + extraData.Rows[6].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[7].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[8].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                }

                                                // Row 9 fills TallyLRFormatDelivery_Date as @date1
                                                // or a blank, and row 10 fills
                                                // TallyLRFormatPurchase_Order_No.
                                                if (extraData.Rows[9].Cells[2].Value.ToString().Trim() != "")
                                                {
                                                    t = t + "@date1," +
                                                        "'" + extraData.Rows[10].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                    s.Parameters.Add("@date1", DbType.Date).Value = DateTime.ParseExact(extraData.Rows[9].Cells[2].Value.ToString(), "MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                }
                                                else
                                                {
                                                    t = t +
                                                        "'',"
                                                    + "'" + extraData.Rows[10].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                }

                                                // Row 11 is TallyLRFormatPurchase_Order_Date. Rows
                                                // 12 to 14 fill TallyLRFormatTransportation_Mode,
                                                // TallyLRFormatTransport_Company and
                                                // TallyLRFormatVehicle_No.
                                                if (extraData.Rows[11].Cells[2].Value.ToString().Trim() != "")
                                                {
                                                    t = t + "@date2," +
                                                        "'" + extraData.Rows[12].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[13].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[14].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                    s.Parameters.Add("@date2", DbType.Date).Value = DateTime.ParseExact(extraData.Rows[11].Cells[2].Value.ToString(), "MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                }
                                                else
                                                {
                                                    t = t + "'',"
                                                        + "'" + extraData.Rows[12].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[13].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[14].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                }

                                                // Row 15 is TallyLRFormatDespatch_Date. Rows 16 to
                                                // 21 fill TallyLRFormatL_R_No, then the Tally_Format
                                                // fields from Delivery_Note through Buyer_Order_No.
                                                if (extraData.Rows[15].Cells[2].Value.ToString().Trim() != "")
                                                {
                                                    t = t + "@date3," +
                                                        "'" + extraData.Rows[16].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[17].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[18].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[19].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[20].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[21].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                    s.Parameters.Add("@date3", DbType.Date).Value = DateTime.ParseExact(extraData.Rows[15].Cells[2].Value.ToString(), "MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                }
                                                else
                                                {
                                                    t = t + "''," +
                                                        "'" + extraData.Rows[16].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[17].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[18].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[19].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[20].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[21].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                }

                                                // Row 22 is Tally_FormatDated, and row 23 fills
                                                // Tally_FormatDespatch_Document_No.
                                                if (extraData.Rows[22].Cells[2].Value.ToString().Trim() != "")
                                                {
                                                    t = t + "@date4," +
                                                        "'" + extraData.Rows[23].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                    s.Parameters.Add("@date4", DbType.Date).Value = DateTime.ParseExact(extraData.Rows[22].Cells[2].Value.ToString(), "MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                }
                                                else
                                                {
                                                    t = t + "''," +
                                                        "'" + extraData.Rows[23].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                }

                                                // Row 24 is Tally_FormatDelivery_Note_Date. Rows 25
                                                // to 27 fill Tally_FormatDespatched_Through,
                                                // Tally_FormatTerms_of_Delivery and
                                                // WithoutGSTPayment_Terms.
                                                if (extraData.Rows[24].Cells[2].Value.ToString().Trim() != "")
                                                {
                                                    t = t + "@date5," +
                                                        "'" + extraData.Rows[25].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[26].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[27].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                    s.Parameters.Add("@date5", DbType.Date).Value = DateTime.ParseExact(extraData.Rows[24].Cells[2].Value.ToString(), "MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                }
                                                else
                                                {
                                                    t = t + "''," +
                                                        "'" + extraData.Rows[25].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[26].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[27].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                }

                                                // Row 28 is Payment_Due_Date, the last date before
                                                // EXTRA_ID. Row 29 then fills MultiChallan_No, so
                                                // from here on the value for grid row n lands in
                                                // column n + 2 of the list.
                                                if (extraData.Rows[28].Cells[2].Value.ToString().Trim() != "")
                                                {
                                                    // Position 30 in the column list is EXTRA_ID, so
                                                    // Company_ID goes here between the Payment_Due_Date
                                                    // value and MultiChallan_No.
                                                    t = t + "@date6," +
                                                        "" + Company_ID + "," +
                                                        "'" + extraData.Rows[29].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                    s.Parameters.Add("@date6", DbType.Date).Value = DateTime.ParseExact(extraData.Rows[28].Cells[2].Value.ToString(), "MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                }
                                                else
                                                {
                                                    // In both branches Company_ID is written without
                                                    // quotes, so EXTRA_ID receives a number and not
                                                    // text.
                                                    t = t + "''," +
                                                        "" + Company_ID + "," +
                                                        "'" + extraData.Rows[29].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                }

                                                // Row 30 is MultiChallan_Date, and row 31 fills
                                                // MultiOrder_No.
                                                if (extraData.Rows[30].Cells[2].Value.ToString().Trim() != "")
                                                {
                                                    t = t + "@date7," +
                                                        "'" + extraData.Rows[31].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                    s.Parameters.Add("@date7", DbType.Date).Value = DateTime.ParseExact(extraData.Rows[30].Cells[2].Value.ToString(), "MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                }
                                                else
                                                {
                                                    t = t + "''," +
                                                        "'" + extraData.Rows[31].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "";
                                                }

                                                // Row 32 is MultiOrder_Date. Rows 33 to 40 fill
                                                // MultiDespatched_Through, Consignee_Name,
                                                // Consignee_Address, State_Name, GSTIN,
                                                // Contact_Person, Contact_Num and Email, in that
                                                // order.
                                                if (extraData.Rows[32].Cells[2].Value.ToString().Trim() != "")
                                                {
                                                    // This is the last group, and the closing
                                                    // parenthesis ends the VALUES list. Both branches
                                                    // must end with ")" or the statement will not parse.
                                                    t = t + "@date8," +
                                                        "'" + extraData.Rows[33].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[34].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[35].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[36].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[37].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[38].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[39].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[40].Cells[2].Value.ToString().Replace("'", "''") + "')";
                                                    s.Parameters.Add("@date8", DbType.Date).Value = DateTime.ParseExact(extraData.Rows[32].Cells[2].Value.ToString(), "MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                }
                                                else
                                                {
                                                    // With every date blank, the text holds only quoted
                                                    // literals and Company_ID, and no parameters are
                                                    // added.
                                                    t = t + "''," +
                                                        "'" + extraData.Rows[33].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[34].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[35].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[36].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[37].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[38].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[39].Cells[2].Value.ToString().Replace("'", "''") + "'," +
                                                        "'" + extraData.Rows[40].Cells[2].Value.ToString().Replace("'", "''") + "')";
                                                }
                                                // Assigned once the text is complete. Any
                                                // placeholder in it whose date was filled already
                                                // has its parameter, and a blank date left no
                                                // placeholder.
                                                s.CommandText = t;
                                                // The returned row count is not checked, so a
                                                // problem shows up here only if the statement
                                                // throws.
                                                s.ExecuteNonQuery();
                                                conn.Close();
                                                // The grid is cleared after a successful insert so
                                                // its entries do not carry over to the next invoice.
                                                if (extraData != null && extraData.Rows.Count > 0)
                                                {
                                                    extraData.Rows.Clear();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // An extraData with no rows still gets a placeholder
                                            // row, in which only Invoice_ID and EXTRA_ID are
                                            // filled.
                                            conn = new SQLiteConnection(connectionString);
                                            using (SQLiteCommand s = new SQLiteCommand(conn))
                                            {
                                                conn.Open();
                                                t = "";
                                                // The literals must match the column list:
                                                // Invoice_ID, then 29 blanks for the fields up to
                                                // Payment_Due_Date, then Company_ID for EXTRA_ID,
                                                // then 12 blanks from MultiChallan_No to Email. That
                                                // is 43 values.
                                                t = "Insert into ExtraData(Invoice_ID,TallyFormatExTerms_of_Delivery,TallyFormatExMode_Terms_of_Payment,TallyFormatExSuppliers_Ref,TallyFormatExOther_Reference,TallyFormatExPurchase_Order_No,TallyFormatExDated,TallyLRFormatSuppliers_Ref,TallyLRFormatMode_Terms_of_Payment,TallyLRFormatDelivery_Challan,TallyLRFormatDelivery_Date,TallyLRFormatPurchase_Order_No,TallyLRFormatPurchase_Order_Date,TallyLRFormatTransportation_Mode,TallyLRFormatTransport_Company,TallyLRFormatVehicle_No,TallyLRFormatDespatch_Date,TallyLRFormatL_R_No,Tally_FormatDelivery_Note,Tally_FormatMode_Terms_of_Payment,Tally_FormatSuppliers_Ref,Tally_FormatOther_Reference,Tally_FormatBuyer_Order_No,Tally_FormatDated,Tally_FormatDespatch_Document_No,Tally_FormatDelivery_Note_Date,Tally_FormatDespatched_Through,Tally_FormatTerms_of_Delivery,WithoutGSTPayment_Terms,Payment_Due_Date,EXTRA_ID,MultiChallan_No,MultiChallan_Date,MultiOrder_No,MultiOrder_Date,MultiDespatched_Through,Consignee_Name,Consignee_Address,State_Name,GSTIN,Contact_Person,Contact_Num,Email) values('" + invoice_id.Replace("'", "''") + "'," +
                                                        "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "" + Company_ID + "," +
                                                    "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'')";
                                                s.CommandText = t;
                                                s.ExecuteNonQuery();
                                                conn.Close();
                                                if (extraData != null && extraData.Rows.Count > 0)
                                                {
                                                    extraData.Rows.Clear();
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // extraData is null here. The same all-blank row is
                                        // written, so every saved invoice still gets an ExtraData
                                        // row.
                                        conn = new SQLiteConnection(connectionString);
                                        using (SQLiteCommand s = new SQLiteCommand(conn))
                                        {
                                            conn.Open();
                                            t = "";
                                            // Same 43-value layout as the no-rows branch:
                                            // Invoice_ID, 29 blanks, Company_ID, then 12 blanks.
                                            t = "Insert into ExtraData(Invoice_ID,TallyFormatExTerms_of_Delivery,TallyFormatExMode_Terms_of_Payment,TallyFormatExSuppliers_Ref,TallyFormatExOther_Reference,TallyFormatExPurchase_Order_No,TallyFormatExDated,TallyLRFormatSuppliers_Ref,TallyLRFormatMode_Terms_of_Payment,TallyLRFormatDelivery_Challan,TallyLRFormatDelivery_Date,TallyLRFormatPurchase_Order_No,TallyLRFormatPurchase_Order_Date,TallyLRFormatTransportation_Mode,TallyLRFormatTransport_Company,TallyLRFormatVehicle_No,TallyLRFormatDespatch_Date,TallyLRFormatL_R_No,Tally_FormatDelivery_Note,Tally_FormatMode_Terms_of_Payment,Tally_FormatSuppliers_Ref,Tally_FormatOther_Reference,Tally_FormatBuyer_Order_No,Tally_FormatDated,Tally_FormatDespatch_Document_No,Tally_FormatDelivery_Note_Date,Tally_FormatDespatched_Through,Tally_FormatTerms_of_Delivery,WithoutGSTPayment_Terms,Payment_Due_Date,EXTRA_ID,MultiChallan_No,MultiChallan_Date,MultiOrder_No,MultiOrder_Date,MultiDespatched_Through,Consignee_Name,Consignee_Address,State_Name,GSTIN,Contact_Person,Contact_Num,Email) values('" + invoice_id.Replace("'", "''") + "'," +
                                                    "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "" + Company_ID + "," +
                                                    "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'',"
                                                    + "'')";
                                            s.CommandText = t;
                                            s.ExecuteNonQuery();
                                            conn.Close();
                                            if (extraData != null && extraData.Rows.Count > 0)
                                            {
                                                extraData.Rows.Clear();
                                            }
                                        }
                                    }

                                }
                                catch (Exception exe)
                                {
                                    // Clearing the grid on failure as well means the entered
                                    // details are lost, not kept for a retry. The error is shown
                                    // and the save carries on.
                                    if (extraData != null && extraData.Rows.Count > 0)
                                    {
                                        extraData.Rows.Clear();
                                    }
                                    MessageBox.Show(exe.GetType() + "\n" + exe.Message);
                                }
                                // The line items are written only when UpdateLength reports a
                                // change for this company.
                                if (Database.UpdateLength(Convert.ToInt64(Company_ID)) > 0)
                                {
                                    // Holds each AddInvoiceList result in row order. Failures are
                                    // checked only after every row has been written.
                                    List<int> lhj = new List<int>();
                                    // Count - 1 skips the grid's trailing new row. Rows whose
                                    // first cell is blank are skipped as well.
                                    for (int df = 0; df < dataGridView3.Rows.Count - 1; df++)
                                    {
                                        if (dataGridView3.Rows[df].Cells[0].FormattedValue.ToString().ToString() != "")
                                        {
                                            // Cell 0's Value is taken as the item ID, while the
                                            // blank check above reads FormattedValue. This
                                            // conversion sits outside the try that follows, so a
                                            // non-numeric ID throws to the outer catch, which only
                                            // logs it, after the earlier line items are already
                                            // saved.
                                            long item_iddd = Convert.ToInt64(dataGridView3.Rows[df].Cells[0].Value);
                                            try
                                            {
                                                // Quantities from cell 4 are summed per item. For
                                                // example, two rows of item 7 with quantities 2 and
                                                // 3 give pl["7"] = 5. A blank quantity counts as 0.
                                                // A quantity that cannot be parsed is left out of
                                                // the total silently, but its line item is still
                                                // saved below.
                                                if (!pl.ContainsKey(item_iddd.ToString()))
                                                {
                                                    if (dataGridView3.Rows[df].Cells[4].FormattedValue.ToString().Trim() != "")
                                                    {
                                                        // The first row seen for an item creates its entry
                                                        // in pl. Later rows for the same item add to it in
                                                        // the branch below.
                                                        pl.Add(item_iddd.ToString(), Convert.ToDouble(dataGridView3.Rows[df].Cells[4].FormattedValue.ToString()));
                                                    }
                                                    else
                                                    {
                                                        pl.Add(item_iddd.ToString(), Convert.ToDouble(0));
                                                    }
                                                }
                                                else
                                                {
                                                    if (dataGridView3.Rows[df].Cells[4].FormattedValue.ToString().Trim() != "")
                                                    {
                                                        pl[item_iddd.ToString()] = pl[item_iddd.ToString()] + Convert.ToDouble(dataGridView3.Rows[df].Cells[4].FormattedValue.ToString());
                                                    }
                                                    else
                                                    {
                                                        pl[item_iddd.ToString()] = pl[item_iddd.ToString()] + Convert.ToDouble(0);
                                                    }
                                                }
                                            }
                                            catch
                                            {

                                            }

                                            // Each grid row is saved as its own line item, even
                                            // when the item repeats. Cells 7 and beyond 18 are not
                                            // stored, and numeric cells have their thousands
                                            // separators removed.
                                            lhj.Add(Database.AddInvoiceList(Invoice_IDtxt.Text.ToString(), item_iddd, dataGridView3.Rows[df].Cells[2].FormattedValue.ToString(), dataGridView3.Rows[df].Cells[3].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[df].Cells[4].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[df].Cells[5].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[df].Cells[6].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[df].Cells[8].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[df].Cells[9].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[df].Cells[10].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[df].Cells[11].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[df].Cells[12].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[df].Cells[13].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[df].Cells[14].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[df].Cells[15].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[df].Cells[16].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[df].Cells[17].FormattedValue.ToString().Replace(",", ""), Company_ID.ToString(), dataGridView3.Rows[df].Cells[18].FormattedValue.ToString()));
                                        }
                                    }
                                    // Any result of zero or less sets pq, so one failed row is
                                    // enough to take the "Fail" path.
                                    for (int var = 0; var < lhj.Count; var++)
                                    {
                                        // A single failed line item marks the whole save as
                                        // failed, but the rows already written are not removed.
                                        if (lhj[var] <= 0)
                                        {
                                            pq = true;
                                        }
                                    }
                                    // The refresh and clear steps run only after every line item
                                    // has saved. The form is reset here, but the ledger, receipt
                                    // and stock stages below still use the values captured earlier
                                    // in invoice_id, total and lp.
                                    if (!pq)
                                    {
                                        // The message is shown before the ledger, receipt and
                                        // stock stages run, so it covers only the header and the
                                        // line items.
                                        MessageBox.Show("Save Successfully");
                                        setprifix();
                                        summarySale();
                                        clearSalesInvoice();
                                        addSalesSearch();
                                        // The sales list is reloaded only when both
                                        // toolStripButton24 and toolStripButton52 read "Search".
                                        if (toolStripButton24.Text == "Search" && toolStripButton52.Text == "Search")
                                        {
                                            selectData11();
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show("Fail");
                                        // Returning here skips the ledger, receipt and stock
                                        // stages. Because clearSalesInvoice runs only on success,
                                        // the form keeps what was entered.
                                        return;
                                    }
                                }

                                // Reached after the line items saved, and also when UpdateLength
                                // returned zero. In that case no line items were written and the
                                // form was not cleared, but the ledger is still posted.
                                try
                                {
                                    DataTable cbc = new DataTable();
                                    // Contact_Ledger has one row per company and customer, and
                                    // Balance is the running balance. A sale lowers it by the
                                    // grand total, so a credit sale leaves it negative.
                                    cbc = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + lp + "");
                                    // A customer who already has a Contact_Ledger row is handled
                                    // here. The else branch creates the row first.
                                    if (cbc.Rows.Count > 0)
                                    {
                                        // For example, a balance of 500 and a total of 1,200 give
                                        // a new balance of -700. The same figure is stored as the
                                        // invoice's outstanding amount and as the ledger entry's
                                        // closing balance.
                                        double cbv = Convert.ToDouble(cbc.Rows[0][0].ToString()) - Convert.ToDouble(total.ToString());


                                        try
                                        {
                                            // The outstanding amount is written as quoted text. A
                                            // failure is ignored, and the balance update still
                                            // runs.
                                            Database.Select1("update Invoice_Sales set Total_outstanding = '" + cbv + "' where Invoice_ID = '" + invoice_id.Replace("'", "''") + "'");
                                        }
                                        catch
                                        {

                                        }

                                        // cbb is the row count from the update. It is checked
                                        // together with the ledger insert below, so both must
                                        // succeed for the success text.
                                        int cbb = Database.Select1("update Contact_Ledger set Balance = " + cbv + " where ID = " + cbc.Rows[0][1].ToString() + "");
                                        // The sale is posted as a negative amount marked 'CR',
                                        // with the new balance as the closing balance. Success is
                                        // reported only when both the ledger insert and the
                                        // balance update affect a row.
                                        if (Database.Select2("insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID) values(" + Company_ID + ",'Sales'," + (Convert.ToDouble(total.ToString()) * -1) + "," + cbv + ",'CR'," + lp + ",@date,'" + invoice_id.Replace("'", "''") + "')", System.DateTime.Now) > 0 && cbb > 0)
                                        {
                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add SuccessFully In Ledger And Account. ";
                                            // The customer ledger list is reloaded only while
                                            // toolStripButton38 reads "Search".
                                            if (toolStripButton38.Text == "Search")
                                            {
                                                selectData16();
                                            }
                                        }
                                        else
                                        {
                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";
                                        }
                                    }
                                    else
                                    {
                                        // A customer with no ledger row gets one here, but only
                                        // when cash memo is on, starting from a zero balance with
                                        // an 'Opening' entry. Otherwise nothing is posted to the
                                        // ledger.
                                        DataTable dtbz = new DataTable();
                                        // The 'allow case memo' row is read again here. A missing
                                        // row makes Rows[0] throw, which the catch below reports
                                        // with the "for New" status text.
                                        dtbz = Database.Select("Select Parameter_Value from Company_Parameter where Parameter_ID = " + Company_ID + " and Parameter_Name = 'allow case memo'");
                                        try
                                        {
                                            bool avilable = Convert.ToBoolean(dtbz.Rows[0][0].ToString().ToLower());
                                            if (avilable)
                                            {
                                                // Creates the customer's running balance at 0.00.
                                                // The result of the insert is not checked, and the
                                                // select below finds the row if it was made.
                                                Database.Select1("insert into Contact_Ledger (Contact_Ledger_ID,Ledger_ID,Balance) values(" + lp + "," + Company_ID + ",0.00)");
                                                // The opening entry is a zero amount with a 'CR'
                                                // type, a blank Account_Name and no Invoice_ID.
                                                Database.Select2("insert into Ledger (MLedger_ID,Type,Account_Name,Balance,Closing_Balance,Balance_Type,Con_ID,Date) values(" + Company_ID + ",'Opening','',0.00,0.00,'CR'," + lp + ",@date)", System.DateTime.Now);
                                                cbc = new DataTable();
                                                // The row is looked up again because its ID is
                                                // needed for the balance update. If it was not
                                                // created, nothing more is posted.
                                                cbc = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + lp + "");
                                                if (cbc.Rows.Count > 0)
                                                {
                                                    // The new ledger row starts at 0, so the closing
                                                    // balance is simply the negative total.
                                                    double cbv = Convert.ToDouble(0) - Convert.ToDouble(total.ToString());
                                                    try
                                                    {
                                                        Database.Select1("update Invoice_Sales set Total_outstanding = '" + cbv + "' where Invoice_ID = '" + invoice_id.Replace("'", "''") + "'");
                                                    }
                                                    catch
                                                    {

                                                    }
                                                    // From here the steps match the existing-customer
                                                    // path, using a starting balance of 0.
                                                    int cbb = Database.Select1("update Contact_Ledger set Balance = " + cbv + " where ID = " + cbc.Rows[0][1].ToString() + "");
                                                    if (Database.Select2("insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID) values(" + Company_ID + ",'Sales'," + (Convert.ToDouble(total.ToString()) * -1) + "," + cbv + ",'CR'," + lp + ",@date,'" + invoice_id.Replace("'", "''") + "')", System.DateTime.Now) > 0 && cbb > 0)
                                                    {
                                                        toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add SuccessFully In Ledger And Account. ";
                                                        if (toolStripButton38.Text == "Search")
                                                        {
                                                            selectData16();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // Reached when the parameter is missing or not a
                                            // boolean, or when one of the calls in the
                                            // new-customer path throws.
                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account for New. ";
                                        }
                                    }
                                }
                                catch
                                {
                                    // Any other exception in the ledger stage lands here, for
                                    // example when total cannot be converted to a number. The
                                    // receipt and stock stages still run.
                                    toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";
                                }

                                // All of the receipt stage sits in one try whose catch is empty,
                                // so any exception here stops the remaining receipts without a
                                // status message. ap.status is always true at this point, because
                                // the whole save runs inside the outer status check.
                                try
                                {

                                    // A receipt is made only for the payment option named "cash"
                                    // (any case). Other payment types are recorded only in
                                    // SalesCollectionPayment.
                                    if (ap.status)
                                    {

                                        // Each option named cash gives its own receipt. Because
                                        // the counter is read afresh on every pass, two cash
                                        // entries give two consecutive receipt numbers, as long as
                                        // each counter update succeeds.
                                        for (int i = 0; i < ap.paymentTypeOpetion.Length; i++)
                                        {
                                            if (ap.paymentTypeOpetion[i].Name.ToString().ToLower() == "cash")
                                            {
                                                String amt = ap.paymentTypeOpetion[i].Amount.ToString();
                                                String recpn = "";
                                                DataTable dt1 = new DataTable();
                                                // Parameter 4 holds the receipt number prefix.
                                                // Without that row, no receipt is created.
                                                dt1 = Database.Select("select Parameter_Value from Company_Parameter where Parameter_ID = " + Company_ID + " And Company_Parameter = 4 ");
                                                // Without the prefix row, this option is skipped and
                                                // no receipt, ledger entry or balance change is made
                                                // for it.
                                                if (dt1.Rows.Count > 0)
                                                {
                                                    recpn = dt1.Rows[0][0].ToString();
                                                    String collectiontype = "";
                                                    // The receipt is marked "Part" whenever more than
                                                    // one payment option was used, whatever the amounts
                                                    // are.
                                                    if (ap.paymentTypeOpetion.Length > 1)
                                                    {
                                                        collectiontype = "Part";
                                                    }
                                                    else
                                                    {
                                                        collectiontype = "Full";
                                                    }
                                                    DataTable dt = new DataTable();
                                                    // If the company row is missing, Rows[0] throws, and
                                                    // the catch at the end of this stage drops the
                                                    // receipt without a message.
                                                    dt = Database.Select("select Last_Receipt_No  from Company where Company_ID = " + Company_ID + "");
                                                    // The receipt number is the prefix followed by the
                                                    // next number, Last_Receipt_No + 1. For example, a
                                                    // prefix "RC" and a last number of 41 give "RC42".
                                                    // The counter is advanced only after the receipt
                                                    // insert succeeds.
                                                    recpn = recpn + (Convert.ToInt64(dt.Rows[0][0].ToString()) + 1);
                                                    // Received_From stores lp, the contact ID.
                                                    // Payment_Method is always "Cash", Account_Number is
                                                    // "-", Transcation_Reference_Number is blank and
                                                    // Invoice_Name holds the invoice ID. Amount goes in
                                                    // unquoted as a double, and the date is the time of
                                                    // saving.
                                                    if (Database.Select2("insert into Receipt (Receipt_ID,Receipt_Number,Received_From,Date,Amount,Payment_Method,Account_Name,Account_Number,Transcation_Reference_Number,Invoice_Name,Collection_Type) Values(" + Company_ID + ",'" + recpn.Replace("'", "''") + "','" + lp.Replace("'", "''") + "',@date," + Convert.ToDouble(amt.ToString()) + ",'" + "Cash".ToString() + "','','-','" +
                                                                 "" + "','" + invoice_id.Replace("'", "''") + "','" + collectiontype.ToString() + "')", DateTime.Now) > 0)
                                                    {
                                                        try
                                                        {
                                                            // Writes the same Last_Receipt_No + 1 that went into
                                                            // recpn, so afterwards the counter equals the number
                                                            // just used. A failed update is ignored.
                                                            Database.Select1("Update Company set Last_Receipt_No = " + (Convert.ToInt64(dt.Rows[0][0].ToString()) + 1) + " where Company_ID = " + Company_ID + "");
                                                        }
                                                        catch
                                                        {

                                                        }

                                                        DataTable cbc = new DataTable();
                                                        // The balance is read again here, so it already
                                                        // includes the sales posting from the ledger stage.
                                                        cbc = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + lp + "");
                                                        if (cbc.Rows.Count > 0)
                                                        {
                                                            // Cash received brings the customer's balance back
                                                            // up. For example, -700 plus 1,200 cash gives 500.
                                                            double cbv = Convert.ToDouble(cbc.Rows[0][0].ToString()) + Convert.ToDouble(amt.ToString());

                                                            DataTable dtb = new DataTable();
                                                            dtb = Database.Select("Select Parameter_Value from Company_Parameter where Parameter_ID = " + Company_ID + " and Parameter_Name = 'show outstanding'");
                                                            try
                                                            {
                                                                // Only when 'show outstanding' is "after" is the
                                                                // invoice's outstanding amount updated again to show
                                                                // the balance after payment. Otherwise it keeps the
                                                                // amount from before payment.
                                                                bool outst = dtb.Rows[0][0].ToString().ToLower() == "after" ? true : false;
                                                                if (outst)
                                                                {
                                                                    try
                                                                    {
                                                                        Database.Select1("update Invoice_Sales set Total_outstanding = '" + cbv + "' where Invoice_ID = '" + invoice_id.Replace("'", "''") + "'");
                                                                    }
                                                                    catch
                                                                    {

                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {

                                                            }
                                                            // As in the ledger stage, cbb must be positive
                                                            // together with the ledger insert for the success
                                                            // text.
                                                            int cbb = Database.Select1("update Contact_Ledger set Balance = " + cbv + " where ID = " + cbc.Rows[0][1].ToString() + "");
                                                            // The receipt's ledger entry stores the receipt
                                                            // number in Invoice_ID, so it links to the receipt
                                                            // rather than to the invoice.
                                                            if (Database.Select2("insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID) values(" + Company_ID + ",'Receipt'," + Convert.ToDouble(amt.ToString()) + "," + cbv + ",'CR'," + lp + ",@date,'" + recpn.Replace("'", "''") + "')", System.DateTime.Now) > 0 && cbb > 0)
                                                            {
                                                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add SuccessFully In Ledger And Account. ";
                                                                if (toolStripButton38.Text == "Search")
                                                                {
                                                                    selectData16();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";
                                                            }
                                                        }
                                                        // The receipt lists are reloaded after each cash
                                                        // receipt, and errors during the reload are ignored.
                                                        try
                                                        {
                                                            addReceipt();
                                                            selectData12();
                                                            selectData14();
                                                        }
                                                        catch
                                                        {

                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch
                                {

                                }

                                try
                                {
                                    // Becomes true once at least one sold item has an
                                    // Inventory_Ledger row. The status text below depends on it.
                                    bool cdt = false;

                                    // dbn collects the Inventory_Ledger update counts and dcf the
                                    // ILedger insert counts, one of each for every item posted.
                                    List<int> dbn = new List<int>();
                                    List<int> dcf = new List<int>();

                                    // avidbc marks an update that changed no row, and avibdz an
                                    // ILedger insert that added none.
                                    bool avidbc = false;
                                    bool avibdz = false;
                                    // Only items that already have an Inventory_Ledger row are
                                    // posted. Items without one are skipped without any message.
                                    foreach (KeyValuePair<string, double> keyValue in pl)
                                    {
                                        DataTable cbd = new DataTable();
                                        // The key is the item ID string from pl, placed unquoted
                                        // in the query. Only the first matching ledger row is
                                        // used.
                                        cbd = Database.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = " + Company_ID + " And Inventory_Ledger_ID = " + keyValue.Key + "");
                                        if (cbd.Rows.Count > 0)
                                        {
                                            cdt = true;
                                            // Stock goes down by the quantity sold. For example, a
                                            // stock of 40 less 5 sold gives 35, and this is posted
                                            // as -5 with a closing balance of 35.
                                            double cbv = Convert.ToDouble(cbd.Rows[0][0].ToString()) - keyValue.Value;
                                            // Each item is updated and posted separately. A
                                            // failure for one item does not stop the others, and
                                            // it only shows in the flags.
                                            dbn.Add(Database.Select1("update Inventory_Ledger set Balance = " + cbv + " where ID = " + cbd.Rows[0][1].ToString() + ""));
                                            // The unit is taken from ItemList inside the insert,
                                            // so the stock ledger entry shows the item's current
                                            // unit of measurement.
                                            dcf.Add(Database.Select2("insert into ILedger (ILedger_ID,Type,Balance,Closing_Balance,Balance_Type,Item_ID,Date,Invoice_ID,Unit) values(" + Company_ID + ",'Sales'," + (keyValue.Value * -1) + "," + cbv + ",'CR'," + Convert.ToInt64(keyValue.Key) + ",@date,'" + invoice_id.Replace("'", "''") + "',(select Unit_Of_Measurement from ItemList where ID = " + keyValue.Key + "))", System.DateTime.Now));
                                        }
                                    }
                                    // Any update count below 1 sets avidbc.
                                    for (int g = 0; g < dbn.Count; g++)
                                    {
                                        if (dbn[g] < 1)
                                        {
                                            avidbc = true;
                                        }
                                    }
                                    // Any insert count below 1 sets avibdz.
                                    for (int g = 0; g < dcf.Count; g++)
                                    {
                                        if (dcf[g] < 1)
                                        {
                                            avibdz = true;
                                        }
                                    }
                                    // When no sold item had an inventory ledger row, cdt stays
                                    // false and no stock status is added at all.
                                    if (!avidbc && !avibdz && cdt != false)
                                    {
                                        toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tAdd Successfully In Inventory Ledger And Inventory. ";
                                        if (toolStripButton45.Text == "Search")
                                        {
                                            // The inventory lists are reloaded only while
                                            // toolStripButton45 reads "Search", after both success
                                            // and failure.
                                            selectData21();
                                            selectdata23();
                                        }
                                    }
                                    else if (avidbc || avibdz)
                                    {
                                        if (cdt)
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
                                    // An exception in the stock stage reports failure, even if
                                    // some items were already posted.
                                    toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tAdd Fail In Inventory Ledger And Inventory. ";
                                }
                            }
                        }
                        else
                        {
                            // Shown when the first row of the item grid has no item. No header row
                            // is written.
                            MessageBox.Show("Please Enter Some Items");
                        }
                    }
                }
                else
                {
                    // Shown when the payment dialog closed without confirmation. Nothing has been
                    // written at this point.
                    MessageBox.Show("Operation Fail.");
                }
            }
            catch (Exception ex)
            {
                // Any error that is not caught above ends up here and is only written to the log
                // file, so the user sees no message. The log keeps the text after the last space
                // in the stack trace, which is usually the line number.
                File.AppendAllText(file, Environment.NewLine
                      + Environment.NewLine
                      + ""
                      + DateTime.Now + "     "
                      + ex.GetType() + Environment.NewLine
                      + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
