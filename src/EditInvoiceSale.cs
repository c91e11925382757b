/*
 * Saves edits to an existing sales invoice and then carries the change in totals and quantities
 * into the customer and inventory ledgers of the SQLite database. The click handler may first ask
 * for a password and may open a Collection dialog for payments. It then writes the invoice header
 * through Database.UpdateInvoiceSales, updates or inserts the invoice's ExtraData row from the
 * extraData grid, and rewrites the line items from dataGridView3. Next it moves Contact_Ledger,
 * Ledger and Invoice_Sales by the difference between the new grand total and GrandTotalForLedger,
 * and moves Inventory_Ledger and ILedger by the difference between the grid's per-item quantities
 * and those in dis. AddExtraDataParameter binds grid values as named parameters, and
 * DeleteCollectionPayments with AddCollectionPayment replace the invoice's SalesCollectionPayment
 * rows; each stage adds its outcome to the two status labels.
 */
using TalreFen;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Media;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class EditInvoiceSale : Form
    {
        /// <summary>
        /// Handles the save click. Both top-level branches run the same sequence: the first runs it
        /// only after the password dialog has set checklogin, and the second runs it directly. The
        /// sequence is the optional payment dialog, the header write, the ExtraData write, the
        /// line-item rewrite, customer ledger posting, inventory posting and then closing the form.
        /// Two early returns, after a failed header write or a failed line-item write, skip every
        /// ledger step and leave the form open.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // The outermost handler closes the form and writes to the log file any exception the
            // inner handlers did not catch. Database writes that ran before the exception are not
            // undone here.
            try
            {
                // checklogin is cleared first so that the check after the password dialog cannot
                // see a true value left over from an earlier click.
                Global.f.checklogin = false;

                // When editenadispass is true the save is gated behind PasswordForm. Otherwise the
                // final else branch of this method runs the same save without asking.
                if (Global.f.editenadispass)
                {

                    // The password form is shown modally, so execution waits here until the user
                    // closes it. Its constructor argument is passed through unchanged.
                    PasswordForm fr = new PasswordForm("1");
                    fr.ShowDialog();

                    // Only a true checklogin lets the save continue. If it stays false the method
                    // ends with no message of its own, nothing saved and the form still open.
                    if (Global.f.checklogin)
                    {
                        // ff carries state both ways. status is set before the Collection dialog
                        // and read after it, and paymentTypeOpetion holds the payment entries read
                        // back once the dialog has closed.
                        PaymentCheckSales ff = new PaymentCheckSales();

                        DataTable dt37 = new DataTable();
                        // Reads the company's 'allow case memo' setting, which decides whether the
                        // Collection dialog is shown at all. Only the first column of the first
                        // row is used.
                        dt37 = Database.Select("Select Parameter_Value from Company_Parameter where Parameter_ID = " + Company_ID + " and Parameter_Name = 'allow case memo'");

                        // Any failure in this block ends in the catch, which lets the save go on.
                        // That covers a missing setting row (Rows[0] throws), a value that is not
                        // a Boolean string, and exceptions from the payment steps inside.
                        try
                        {
                            // Convert.ToBoolean accepts only "true" or "false" in any letter case,
                            // so a stored "1" or "yes" throws and the catch treats the save as
                            // allowed without showing the dialog.
                            if (Convert.ToBoolean(dt37.Rows[0][0].ToString().ToLower()))
                            {
                                // status is forced false before the dialog, so the save continues
                                // only if the dialog leaves it true. Otherwise the method shows
                                // "Operation Fail." and the form stays open.
                                ff.status = false;
                                // The dialog gets the mode text "Edit", the company ID, the grand
                                // total parsed from TotalGrand and the invoice ID. If TotalGrand
                                // does not parse as a double, the catch below lets the save
                                // continue with no payment dialog.
                                Collection r1 = new Collection("Edit", Convert.ToInt64(Company_ID), Convert.ToDouble(TotalGrand.Text.ToString()), ff, Invoice_IDtxt.Text.ToString());
                                // ShowDialog blocks until the Collection dialog closes, so
                                // ff.status and ff.paymentTypeOpetion are read only after the user
                                // has finished with it.
                                r1.ShowDialog();

                                // A true status after the dialog means the entries in
                                // paymentTypeOpetion replace all payment rows the invoice had
                                // before.
                                if (ff.status)
                                {
                                    // The invoice's existing payment rows for this company are
                                    // deleted before the new ones are added, so saving the same
                                    // invoice again does not stack duplicate payment lines.
                                    DeleteCollectionPayments(Invoice_IDtxt.Text.ToString());


                                    // One SalesCollectionPayment row is written per entry. An
                                    // empty array leaves the invoice with no payment rows after
                                    // the delete. A null array throws into the surrounding catch,
                                    // which still sets status true.
                                    for (int i = 0; i < ff.paymentTypeOpetion.Length; i++)
                                    {
                                        // Each insert stands alone. A failure on one entry,
                                        // including a null Name, Amount or Des, is swallowed and
                                        // the loop moves on, so the stored payments can be fewer
                                        // than the dialog returned.
                                        try
                                        {
                                            // Amount and Des are passed as text, so the stored
                                            // amount is whatever the entry's ToString produced.
                                            AddCollectionPayment(Invoice_IDtxt.Text.ToString(), ff.paymentTypeOpetion[i].Name.ToString(), ff.paymentTypeOpetion[i].Amount.ToString(), ff.paymentTypeOpetion[i].Des.ToString());
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }


                            else
                            {
                                // When the setting reads false, no payment dialog is shown and the
                                // save always proceeds.
                                ff.status = true;
                            }
                        }
                        catch
                        {
                            // A missing or unreadable setting, or a failure anywhere in the
                            // payment steps, also lets the save proceed. At worst the payment rows
                            // are left part-way replaced.
                            ff.status = true;
                        }

                        // A false status here can come only from the Collection dialog path. It
                        // leads to the "Operation Fail." message instead of any database write.
                        if (ff.status)
                        {
                            // Both status labels restart with the invoice ID on each save. Every
                            // ledger and inventory step then adds its own success or failure text,
                            // so the final label reads as a record of this save.
                            toolStripStatusLabel1.Text = "Edit Sales Invoice ID : " + Invoice_IDtxt.Text.ToString() + "  " + "\t";
                            toolStripStatusLabel2.Text = "Edit Sales Invoice ID : " + Invoice_IDtxt.Text.ToString() + "  " + "\t";

                            // dictionary22 maps an item ID, as text, to the total quantity of that
                            // item across all grid rows. The line-item loop fills it, and the
                            // inventory stage compares it against dis.
                            Dictionary<string, double> dictionary22 = new Dictionary<string, double>();
                            // ct will hold the selected customer's key. It is assigned only after
                            // both guards below pass, and without it no ledger step runs.
                            string ct = "";
                            // ko is the invoice ID, he the new grand total as displayed text and
                            // dd the invoice date. They are assigned only inside the guards below,
                            // which is why every use of them sits inside those guards.
                            string he; DateTime dd; string ko;
                            // error becomes true if any line-item write returns zero or less.
                            bool error = false;

                            // Both guards fail silently. With no customer text or an empty grid
                            // nothing is saved, yet the form still closes at the end of this
                            // branch.
                            if (comboBox1.Text.ToString() != "")
                            {
                                // This is the only row-count guard. The line-item loop below stops
                                // one row short of Rows.Count.
                                if (dataGridView3.Rows.Count > 0)
                                {
                                    // ko keeps the invoice ID exactly as typed. Quote doubling for
                                    // SQL literals is applied only after the parameter-bound
                                    // ExtraData commands have run.
                                    ko = Invoice_IDtxt.Text.ToString();
                                    // SelectedValue is null when the combo shows text but has no
                                    // selection. ToString then throws, the outermost catch handles
                                    // it and the form closes with nothing written.
                                    ct = comboBox1.SelectedValue.ToString();
                                    he = TotalGrand.Text.ToString();
                                    // dd becomes the date on any new ILedger rows for this
                                    // invoice. New Ledger rows are dated with DateTime.Now
                                    // instead.
                                    dd = dateTimePicker1.Value;

                                    // The save needs the first grid row's first cell to show
                                    // non-blank text. Otherwise the user is asked to enter items
                                    // and the form still closes.
                                    if (dataGridView3.Rows[0].Cells[0].FormattedValue.ToString().ToString() != "")
                                    {

                                        // Writes the header from the form controls: both dates,
                                        // the customer key, billing and shipping text, the totals
                                        // and tax totals with commas removed ("1,250.00" becomes
                                        // "1250.00"), and the GSTIN-related text boxes. A result
                                        // of zero or less counts as failure and stops the save
                                        // before any ExtraData, line-item or ledger work.
                                        if (Database.UpdateInvoiceSales(Invoice_IDtxt.Text.ToString(), Convert.ToInt64(Company_ID), dateTimePicker1.Value, Referencetxt.Text.ToString(), dateTimePicker2.Value, comboBox1.SelectedValue.ToString(), Billingtxt.Text.ToString(), Shippingtxt.Text.ToString(), TotalInvoce.Text.ToString().Replace(",", ""),
                                        comboBox2.Text.ToString().Replace(",", ""), TotalGrand.Text.ToString().Replace(",", ""), TotalDiscount.Text.ToString().Replace(",", ""), TotalTaxable.Text.ToString().Replace(",", ""), TotalIGST.Text.ToString().Replace(",", ""), TotalCGST.Text.ToString().Replace(",", ""), TotalSGST.Text.ToString().Replace(",", ""), TotalCESS.Text.ToString().Replace(",", ""), EOGSTIN.Text.ToString(), EMID.Text.ToString(), GSTIN.Text.ToString(), B2B.Text.ToString()) > 0)
                                        {

                                            // The ExtraData write has its own handler. A failure
                                            // such as an unparsable date cell or too few extraData
                                            // rows is shown to the user, but the line items and
                                            // ledgers are still processed afterwards.
                                            try
                                            {
                                                // Only the row count of this query is used. One or
                                                // more rows for this invoice under this company
                                                // (EXTRA_ID) means the existing row is updated, and
                                                // none means a new row is inserted. The formatted
                                                // date columns it selects are never read.
                                                if (Database.Select("select ID,Invoice_ID,TallyFormatExTerms_of_Delivery,TallyFormatExMode_Terms_of_Payment,TallyFormatExSuppliers_Ref,TallyFormatExOther_Reference,TallyFormatExPurchase_Order_No,strftime(\"%d-%m-%Y\", TallyFormatExDated),TallyLRFormatSuppliers_Ref,TallyLRFormatMode_Terms_of_Payment,TallyLRFormatDelivery_Challan,strftime(\"%d-%m-%Y\", TallyLRFormatDelivery_Date),TallyLRFormatPurchase_Order_No,strftime(\"%d-%m-%Y\", TallyLRFormatPurchase_Order_Date),TallyLRFormatTransportation_Mode,TallyLRFormatTransport_Company,TallyLRFormatVehicle_No,strftime(\"%d-%m-%Y\", TallyLRFormatDespatch_Date),TallyLRFormatL_R_No,Tally_FormatDelivery_Note,Tally_FormatMode_Terms_of_Payment,Tally_FormatSuppliers_Ref,Tally_FormatOther_Reference,Tally_FormatBuyer_Order_No,strftime(\"%d-%m-%Y\", Tally_FormatDated),Tally_FormatDespatch_Document_No,strftime(\"%d-%m-%Y\", Tally_FormatDelivery_Note_Date),Tally_FormatDespatched_Through,Tally_FormatTerms_of_Delivery,WithoutGSTPayment_Terms,strftime(\"%d-%m-%Y\", Payment_Due_Date),EXTRA_ID from ExtraData where Invoice_ID = '" + ko + "' and EXTRA_ID = " + Convert.ToInt64(Company_ID) + "").Rows.Count > 0)
                                                {
                                                    // extraData is read as a grid in which row k's third
                                                    // cell holds the value for the k-th ExtraData field.
                                                    // Rows 0 through 40 are all read, so a non-empty
                                                    // grid must have at least 41 rows.
                                                    if (extraData != null)
                                                    {
                                                        // A non-empty grid sends its values into the UPDATE.
                                                        // An empty grid takes the branch that blanks every
                                                        // field.
                                                        if (extraData.Rows.Count > 0)
                                                        {

                                                            // A dedicated connection is opened so the statement
                                                            // can carry named parameters. Only the command sits
                                                            // in a using block, and the connection is closed
                                                            // explicitly after the write.
                                                            SQLiteConnection oCon2 = new SQLiteConnection(connectionString);
                                                            // The command is built on oCon2, so each
                                                            // AddExtraDataParameter call below adds its
                                                            // parameter to this command's collection.
                                                            using (SQLiteCommand oCmd = new SQLiteCommand(oCon2))
                                                            {
                                                                // Open is called inside the using block, so an open
                                                                // failure still disposes the command before the
                                                                // ExtraData handler takes over.
                                                                oCon2.Open();
                                                                String query;
                                                                query = "";

                                                                // The UPDATE text is built in pieces. Each
                                                                // AddExtraDataParameter call adds @extraN for grid
                                                                // row N and returns that name, so the SQL and the
                                                                // parameter collection grow together. Rows 0 to 4
                                                                // fill the first five Ex-format text columns.
                                                                query = "update ExtraData set TallyFormatExTerms_of_Delivery=" + AddExtraDataParameter(oCmd, 0) + ",TallyFormatExMode_Terms_of_Payment=" + AddExtraDataParameter(oCmd, 1) + ",TallyFormatExSuppliers_Ref=" + AddExtraDataParameter(oCmd, 2) + ",TallyFormatExOther_Reference=" + AddExtraDataParameter(oCmd, 3) + ",TallyFormatExPurchase_Order_No=" + AddExtraDataParameter(oCmd, 4) + ",";

                                                                // Row 5 is the Ex-format dated column. A non-blank
                                                                // cell is bound as a typed date through @date, while
                                                                // a blank cell writes an empty-string literal and
                                                                // adds no parameter.
                                                                if (extraData.Rows[5].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    // Both branches append the same three text columns
                                                                    // from rows 6 to 8; only the date assignment differs
                                                                    // between them.
                                                                    query = query + "TallyFormatExDated=@date,TallyLRFormatSuppliers_Ref=" + AddExtraDataParameter(oCmd, 6) + ",TallyLRFormatMode_Terms_of_Payment=" + AddExtraDataParameter(oCmd, 7) + ",TallyLRFormatDelivery_Challan=" + AddExtraDataParameter(oCmd, 8) + ",";

                                                                    // The parameter is created with DbType.Date and its
                                                                    // value is set two statements later, after parsing.
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date", DbType.Date);
                                                                    // ParseExact requires month, day and four-digit year
                                                                    // separated by hyphens, using invariant culture. A
                                                                    // day-first or slash-separated value throws
                                                                    // FormatException, ExecuteNonQuery is never reached,
                                                                    // and the ExtraData row keeps its old contents.
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[5].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    // The parsed DateTime is stored as the value of the
                                                                    // @date parameter created just before.
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }


                                                                else
                                                                {
                                                                    // A blank date cell stores '' in the date column
                                                                    // rather than NULL, so readers of this column have
                                                                    // to cope with empty text.
                                                                    query = query + "TallyFormatExDated='',TallyLRFormatSuppliers_Ref=" + AddExtraDataParameter(oCmd, 6) + ",TallyLRFormatMode_Terms_of_Payment=" + AddExtraDataParameter(oCmd, 7) + ",TallyLRFormatDelivery_Challan=" + AddExtraDataParameter(oCmd, 8) + ",";

                                                                }


                                                                // Row 9 is the LR-format delivery date, bound as
                                                                // @date1. Row 10, the LR purchase order number,
                                                                // follows in both branches.
                                                                if (extraData.Rows[9].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    // Each date slot has its own parameter name, @date
                                                                    // up to @date8, so several dates can be bound in the
                                                                    // same command without clashing.
                                                                    query = query + "TallyLRFormatDelivery_Date=@date1,TallyLRFormatPurchase_Order_No=" + AddExtraDataParameter(oCmd, 10) + ",";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date1", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[9].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    // Same parse rule as for row 5: month-first with
                                                                    // hyphens, or the whole ExtraData write is
                                                                    // abandoned.
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }


                                                                else
                                                                {
                                                                    // With a blank delivery date only the empty literal
                                                                    // and row 10's text are appended.
                                                                    query = query + "TallyLRFormatDelivery_Date='',TallyLRFormatPurchase_Order_No=" + AddExtraDataParameter(oCmd, 10) + ",";
                                                                }


                                                                // Row 11 is the LR purchase order date, bound as
                                                                // @date2. Rows 12 to 14 are transport mode,
                                                                // transport company and vehicle number.
                                                                if (extraData.Rows[11].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    // The trailing comma on every piece is needed
                                                                    // because the next piece starts straight with a
                                                                    // column assignment.
                                                                    query = query + "TallyLRFormatPurchase_Order_Date=@date2,TallyLRFormatTransportation_Mode=" + AddExtraDataParameter(oCmd, 12) + ",TallyLRFormatTransport_Company=" + AddExtraDataParameter(oCmd, 13) + ",TallyLRFormatVehicle_No=" + AddExtraDataParameter(oCmd, 14) + ",";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date2", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[11].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }


                                                                else
                                                                {
                                                                    // Blank order date: the three transport fields from
                                                                    // rows 12 to 14 are still bound as parameters.
                                                                    query = query + "TallyLRFormatPurchase_Order_Date='',TallyLRFormatTransportation_Mode=" + AddExtraDataParameter(oCmd, 12) + ",TallyLRFormatTransport_Company=" + AddExtraDataParameter(oCmd, 13) + ",TallyLRFormatVehicle_No=" + AddExtraDataParameter(oCmd, 14) + ",";

                                                                }


                                                                // Row 15 is the despatch date, bound as @date3. Rows
                                                                // 16 to 21 carry the LR number and the delivery
                                                                // note, payment terms, supplier reference, other
                                                                // reference and buyer order fields.
                                                                if (extraData.Rows[15].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    // Six text parameters, @extra16 to @extra21, are
                                                                    // added by this one statement in left-to-right
                                                                    // order.
                                                                    query = query + "TallyLRFormatDespatch_Date=@date3,TallyLRFormatL_R_No=" + AddExtraDataParameter(oCmd, 16) + ",Tally_FormatDelivery_Note=" + AddExtraDataParameter(oCmd, 17) + ",Tally_FormatMode_Terms_of_Payment=" + AddExtraDataParameter(oCmd, 18) + ",Tally_FormatSuppliers_Ref=" + AddExtraDataParameter(oCmd, 19) + ",Tally_FormatOther_Reference=" + AddExtraDataParameter(oCmd, 20) + ",Tally_FormatBuyer_Order_No=" + AddExtraDataParameter(oCmd, 21) + ",";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date3", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[15].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }


                                                                else
                                                                {
                                                                    // With a blank despatch date the same six text
                                                                    // fields are written and only the date column gets
                                                                    // ''.
                                                                    query = query + "TallyLRFormatDespatch_Date='',TallyLRFormatL_R_No=" + AddExtraDataParameter(oCmd, 16) + ",Tally_FormatDelivery_Note=" + AddExtraDataParameter(oCmd, 17) + ",Tally_FormatMode_Terms_of_Payment=" + AddExtraDataParameter(oCmd, 18) + ",Tally_FormatSuppliers_Ref=" + AddExtraDataParameter(oCmd, 19) + ",Tally_FormatOther_Reference=" + AddExtraDataParameter(oCmd, 20) + ",Tally_FormatBuyer_Order_No=" + AddExtraDataParameter(oCmd, 21) + ",";

                                                                }


                                                                // Row 22 is the plain-format dated column, bound as
                                                                // @date4. Row 23, the despatch document number,
                                                                // follows it.
                                                                if (extraData.Rows[22].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    // An unparsable row 22 value stops the whole
                                                                    // ExtraData write at this point, even though the
                                                                    // earlier parts of the statement were already built.
                                                                    query = query + "Tally_FormatDated=@date4,Tally_FormatDespatch_Document_No=" + AddExtraDataParameter(oCmd, 23) + ",";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date4", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[22].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }


                                                                else
                                                                {
                                                                    // Blank row 22: the empty literal plus the despatch
                                                                    // document number.
                                                                    query = query + "Tally_FormatDated='',Tally_FormatDespatch_Document_No=" + AddExtraDataParameter(oCmd, 23) + ",";

                                                                }


                                                                // Row 24 is the delivery note date, bound as @date5.
                                                                // Rows 25 to 27 are despatched-through, terms of
                                                                // delivery and WithoutGSTPayment_Terms.
                                                                if (extraData.Rows[24].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    // The date value is parsed and set only after the
                                                                    // text for this piece is appended, but before
                                                                    // ExecuteNonQuery, which is all that matters for
                                                                    // binding.
                                                                    query = query + "Tally_FormatDelivery_Note_Date=@date5,Tally_FormatDespatched_Through=" + AddExtraDataParameter(oCmd, 25) + ",Tally_FormatTerms_of_Delivery=" + AddExtraDataParameter(oCmd, 26) + ",WithoutGSTPayment_Terms=" + AddExtraDataParameter(oCmd, 27) + ",";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date5", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[24].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }


                                                                else
                                                                {
                                                                    // Blank delivery note date: rows 25 to 27 are still
                                                                    // written from the grid.
                                                                    query = query + "Tally_FormatDelivery_Note_Date='',Tally_FormatDespatched_Through=" + AddExtraDataParameter(oCmd, 25) + ",Tally_FormatTerms_of_Delivery=" + AddExtraDataParameter(oCmd, 26) + ",WithoutGSTPayment_Terms=" + AddExtraDataParameter(oCmd, 27) + ",";

                                                                }

                                                                // Row 28 is Payment_Due_Date, bound as @date6. The
                                                                // text fields in rows 29, 31 and 33 are appended
                                                                // with it, which leaves rows 30 and 32, the two
                                                                // Multi dates, free to get their own conditional
                                                                // pieces.
                                                                if (extraData.Rows[28].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    // MultiChallan_No, MultiOrder_No and
                                                                    // MultiDespatched_Through come from rows 29, 31 and
                                                                    // 33, out of their grid order, because of that
                                                                    // grouping.
                                                                    query = query + "Payment_Due_Date=@date6,MultiChallan_No=" + AddExtraDataParameter(oCmd, 29) + ",MultiOrder_No=" + AddExtraDataParameter(oCmd, 31) + ",MultiDespatched_Through=" + AddExtraDataParameter(oCmd, 33) + ",";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date6", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[28].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }
                                                                else
                                                                {
                                                                    // A blank due date still writes the three Multi text
                                                                    // fields.
                                                                    query = query + "Payment_Due_Date='',MultiChallan_No=" + AddExtraDataParameter(oCmd, 29) + ",MultiOrder_No=" + AddExtraDataParameter(oCmd, 31) + ",MultiDespatched_Through=" + AddExtraDataParameter(oCmd, 33) + ",";
                                                                }
                                                                // Row 30 is MultiChallan_Date, bound in this UPDATE
                                                                // as @date8. The name only needs to match inside
                                                                // this one command.
                                                                if (extraData.Rows[30].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    // This piece ends with a comma and a space because
                                                                    // the next piece begins with another assignment.
                                                                    query = query + "MultiChallan_Date=@date8, ";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date8", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[30].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }
                                                                else
                                                                {
                                                                    // A blank MultiChallan_Date stores ''.
                                                                    query = query + "MultiChallan_Date='', ";
                                                                }
                                                                // Row 32 is MultiOrder_Date, bound here as @date7.
                                                                // This last piece also appends rows 34 to 40
                                                                // (consignee name and address, state, GSTIN, contact
                                                                // person, number and email) and the WHERE clause, so
                                                                // both of its branches must end with the invoice
                                                                // filter.
                                                                if (extraData.Rows[32].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    // After this append the statement is complete; no
                                                                    // more columns may be added after the WHERE clause.
                                                                    query = query + "MultiOrder_Date=@date7,Consignee_Name=" + AddExtraDataParameter(oCmd, 34) + ",Consignee_Address=" + AddExtraDataParameter(oCmd, 35) + ",State_Name=" + AddExtraDataParameter(oCmd, 36) + ",GSTIN=" + AddExtraDataParameter(oCmd, 37) + ",Contact_Person=" + AddExtraDataParameter(oCmd, 38) + ",Contact_Num=" + AddExtraDataParameter(oCmd, 39) + ",Email=" + AddExtraDataParameter(oCmd, 40) + "  where Invoice_ID = @invoiceId";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date7", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[32].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;

                                                                }


                                                                else
                                                                {
                                                                    // The blank-date version closes the statement with
                                                                    // the same WHERE clause.
                                                                    query = query + "MultiOrder_Date='',Consignee_Name=" + AddExtraDataParameter(oCmd, 34) + ",Consignee_Address=" + AddExtraDataParameter(oCmd, 35) + ",State_Name=" + AddExtraDataParameter(oCmd, 36) + ",GSTIN=" + AddExtraDataParameter(oCmd, 37) + ",Contact_Person=" + AddExtraDataParameter(oCmd, 38) + ",Contact_Num=" + AddExtraDataParameter(oCmd, 39) + ",Email=" + AddExtraDataParameter(oCmd, 40) + " where Invoice_ID = @invoiceId";
                                                                }

                                                                // @invoiceId is bound from the raw invoice text,
                                                                // because the quote doubling applied to ko happens
                                                                // only later.
                                                                oCmd.Parameters.AddWithValue("@invoiceId", ko);
                                                                // The text is assigned after every parameter has
                                                                // been added. Parameters bind at execution, so the
                                                                // order of these two steps does not matter.
                                                                oCmd.CommandText = query;
                                                                // The affected-row count is not inspected, so an
                                                                // update that matches no row produces no message.
                                                                oCmd.ExecuteNonQuery();

                                                                oCon2.Close();
                                                                // extraData is emptied only after ExecuteNonQuery
                                                                // returned. Any exception above skips this, leaving
                                                                // the grid's values in place.
                                                                if (extraData != null)
                                                                {
                                                                    if (extraData.Rows.Count > 0)
                                                                    {
                                                                        // Clearing the grid means the form no longer holds
                                                                        // these values once they are in the database.
                                                                        extraData.Rows.Clear();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // An existing ExtraData row combined with an empty
                                                            // extraData grid has every field reset to an empty
                                                            // string, the dates included.
                                                            SQLiteConnection oCon3 = new SQLiteConnection(connectionString);
                                                            using (SQLiteCommand oCmd = new SQLiteCommand(oCon3))
                                                            {
                                                                // This blanking update reads nothing from the grid,
                                                                // so its only parameter is @invoiceId.
                                                                oCon3.Open();
                                                                String query;
                                                                query = "";


                                                                // The column list matches the parameterised UPDATE,
                                                                // but every value is the literal ''.
                                                                query = "update ExtraData set TallyFormatExTerms_of_Delivery='',TallyFormatExMode_Terms_of_Payment='',TallyFormatExSuppliers_Ref='',TallyFormatExOther_Reference='',TallyFormatExPurchase_Order_No='',";

                                                                // The first date column is blanked along with the
                                                                // next three text columns.
                                                                query = query + "TallyFormatExDated='',TallyLRFormatSuppliers_Ref='',TallyLRFormatMode_Terms_of_Payment='',TallyLRFormatDelivery_Challan='',";

                                                                query = query + "TallyLRFormatDelivery_Date='',TallyLRFormatPurchase_Order_No='',";

                                                                query = query + "TallyLRFormatPurchase_Order_Date='',TallyLRFormatTransportation_Mode='',TallyLRFormatTransport_Company='',TallyLRFormatVehicle_No='',";

                                                                query = query + "TallyLRFormatDespatch_Date='',TallyLRFormatL_R_No='',Tally_FormatDelivery_Note='',Tally_FormatMode_Terms_of_Payment='',Tally_FormatSuppliers_Ref='',Tally_FormatOther_Reference='',Tally_FormatBuyer_Order_No='',";


                                                                query = query + "Tally_FormatDated='',Tally_FormatDespatch_Document_No='',";


                                                                query = query + "Tally_FormatDelivery_Note_Date='',Tally_FormatDespatched_Through='',Tally_FormatTerms_of_Delivery='',WithoutGSTPayment_Terms='',";


                                                                // The remaining columns, including Payment_Due_Date
                                                                // and every Multi and consignee field, are blanked,
                                                                // and the invoice filter ends the statement.
                                                                query = query + "Payment_Due_Date='',MultiChallan_No='',MultiChallan_Date='',MultiOrder_No='',MultiOrder_Date='',MultiDespatched_Through='',Consignee_Name='',Consignee_Address='',State_Name='',GSTIN='',Contact_Person='',Contact_Num='',Email='' where Invoice_ID = @invoiceId";

                                                                // The raw invoice text is bound, the same as in the
                                                                // parameterised update.
                                                                oCmd.Parameters.AddWithValue("@invoiceId", ko);
                                                                oCmd.CommandText = query;
                                                                oCmd.ExecuteNonQuery();

                                                                oCon3.Close();
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A null extraData is handled like an empty one: the
                                                        // existing row is blanked.
                                                        SQLiteConnection oCon10 = new SQLiteConnection(connectionString);
                                                        using (SQLiteCommand oCmd = new SQLiteCommand(oCon10))
                                                        {
                                                            oCon10.Open();
                                                            String query;
                                                            query = "";

                                                            // Identical blanking statement, run on its own
                                                            // connection, oCon10.
                                                            query = "update ExtraData set TallyFormatExTerms_of_Delivery='',TallyFormatExMode_Terms_of_Payment='',TallyFormatExSuppliers_Ref='',TallyFormatExOther_Reference='',TallyFormatExPurchase_Order_No='',";

                                                            query = query + "TallyFormatExDated='',TallyLRFormatSuppliers_Ref='',TallyLRFormatMode_Terms_of_Payment='',TallyLRFormatDelivery_Challan='',";

                                                            query = query + "TallyLRFormatDelivery_Date='',TallyLRFormatPurchase_Order_No='',";

                                                            query = query + "TallyLRFormatPurchase_Order_Date='',TallyLRFormatTransportation_Mode='',TallyLRFormatTransport_Company='',TallyLRFormatVehicle_No='',";

                                                            query = query + "TallyLRFormatDespatch_Date='',TallyLRFormatL_R_No='',Tally_FormatDelivery_Note='',Tally_FormatMode_Terms_of_Payment='',Tally_FormatSuppliers_Ref='',Tally_FormatOther_Reference='',Tally_FormatBuyer_Order_No='',";


                                                            query = query + "Tally_FormatDated='',Tally_FormatDespatch_Document_No='',";


                                                            query = query + "Tally_FormatDelivery_Note_Date='',Tally_FormatDespatched_Through='',Tally_FormatTerms_of_Delivery='',WithoutGSTPayment_Terms='',";


                                                            query = query + "Payment_Due_Date='',MultiChallan_No='',MultiChallan_Date='',MultiOrder_No='',MultiOrder_Date='',MultiDespatched_Through='',Consignee_Name='',Consignee_Address='',State_Name='',GSTIN='',Contact_Person='',Contact_Num='',Email='' where Invoice_ID = @invoiceId";

                                                            // Binding the invoice ID keeps its quotes out of the
                                                            // SQL text.
                                                            oCmd.Parameters.AddWithValue("@invoiceId", ko);
                                                            oCmd.CommandText = query;
                                                            oCmd.ExecuteNonQuery();

                                                            oCon10.Close();
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // No ExtraData row exists yet for this invoice under
                                                    // this company, so one is inserted. extraData
                                                    // decides whether it carries the grid's values or
                                                    // only empty strings.
                                                    if (extraData != null)
                                                    {
                                                        if (extraData.Rows.Count > 0)
                                                        {
                                                            // A fresh connection is opened for the insert, as in
                                                            // the update path.
                                                            SQLiteConnection oCon2 = new SQLiteConnection(connectionString);
                                                            using (SQLiteCommand oCmd = new SQLiteCommand(oCon2))
                                                            {
                                                                oCon2.Open();
                                                                String query;
                                                                query = "";
                                                                // The column list is Invoice_ID, then the columns
                                                                // for grid rows 0 to 28, then EXTRA_ID, then those
                                                                // for rows 29 to 40. The VALUES list is built in
                                                                // that exact order, so a column added to one list
                                                                // must go in at the matching position in the other.
                                                                query = "Insert into ExtraData(Invoice_ID,TallyFormatExTerms_of_Delivery,TallyFormatExMode_Terms_of_Payment,TallyFormatExSuppliers_Ref,TallyFormatExOther_Reference,TallyFormatExPurchase_Order_No,TallyFormatExDated,TallyLRFormatSuppliers_Ref,TallyLRFormatMode_Terms_of_Payment,TallyLRFormatDelivery_Challan,TallyLRFormatDelivery_Date,TallyLRFormatPurchase_Order_No,TallyLRFormatPurchase_Order_Date,TallyLRFormatTransportation_Mode,TallyLRFormatTransport_Company,TallyLRFormatVehicle_No,TallyLRFormatDespatch_Date,TallyLRFormatL_R_No,Tally_FormatDelivery_Note,Tally_FormatMode_Terms_of_Payment,Tally_FormatSuppliers_Ref,Tally_FormatOther_Reference,Tally_FormatBuyer_Order_No,Tally_FormatDated,Tally_FormatDespatch_Document_No,Tally_FormatDelivery_Note_Date,Tally_FormatDespatched_Through,Tally_FormatTerms_of_Delivery,WithoutGSTPayment_Terms,Payment_Due_Date,EXTRA_ID,MultiChallan_No,MultiChallan_Date,MultiOrder_No,MultiOrder_Date,MultiDespatched_Through,Consignee_Name,Consignee_Address,State_Name,GSTIN,Contact_Person,Contact_Num,Email) values(@invoiceId," + AddExtraDataParameter(oCmd, 0) + "," + AddExtraDataParameter(oCmd, 1) + "," + AddExtraDataParameter(oCmd, 2) + "," + AddExtraDataParameter(oCmd, 3) + "," + AddExtraDataParameter(oCmd, 4) + ",";



                                                                // Row 5 again chooses between @date and a literal
                                                                // ''. Each VALUES piece ends with a comma that the
                                                                // next piece relies on.
                                                                if (extraData.Rows[5].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    // @date stands in the Ex-format dated slot, right
                                                                    // after the five text values from rows 0 to 4.
                                                                    query = query + "@date," + AddExtraDataParameter(oCmd, 6) + "," + AddExtraDataParameter(oCmd, 7) + "," + AddExtraDataParameter(oCmd, 8) + ",";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[5].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }

                                                                else
                                                                {
                                                                    // Blank row 5: an empty literal fills the date slot,
                                                                    // and rows 6 to 8 follow.
                                                                    query = query + "''," + AddExtraDataParameter(oCmd, 6) + "," + AddExtraDataParameter(oCmd, 7) + "," + AddExtraDataParameter(oCmd, 8) + ",";

                                                                }


                                                                // Row 9's date slot is followed by row 10's purchase
                                                                // order number.
                                                                if (extraData.Rows[9].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    query = query + "@date1," + AddExtraDataParameter(oCmd, 10) + ",";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date1", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[9].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }


                                                                else
                                                                {
                                                                    // The empty literal keeps the VALUES positions
                                                                    // aligned with the column list.
                                                                    query = query + "''," + AddExtraDataParameter(oCmd, 10) + ",";
                                                                }


                                                                // Row 11 is the order date, with rows 12 to 14 after
                                                                // it.
                                                                if (extraData.Rows[11].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    query = query + "@date2," + AddExtraDataParameter(oCmd, 12) + "," + AddExtraDataParameter(oCmd, 13) + "," + AddExtraDataParameter(oCmd, 14) + ",";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date2", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[11].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }
                                                                else
                                                                {
                                                                    query = query + "''," + AddExtraDataParameter(oCmd, 12) + "," + AddExtraDataParameter(oCmd, 13) + "," + AddExtraDataParameter(oCmd, 14) + ",";
                                                                }


                                                                // Row 15 is the despatch date slot, followed by the
                                                                // six text values from rows 16 to 21.
                                                                if (extraData.Rows[15].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    query = query + "@date3," + AddExtraDataParameter(oCmd, 16) + "," + AddExtraDataParameter(oCmd, 17) + "," + AddExtraDataParameter(oCmd, 18) + "," + AddExtraDataParameter(oCmd, 19) + "," + AddExtraDataParameter(oCmd, 20) + "," + AddExtraDataParameter(oCmd, 21) + ",";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date3", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[15].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }
                                                                else
                                                                {
                                                                    query = query + "''," + AddExtraDataParameter(oCmd, 16) + "," + AddExtraDataParameter(oCmd, 17) + "," + AddExtraDataParameter(oCmd, 18) + "," + AddExtraDataParameter(oCmd, 19) + "," + AddExtraDataParameter(oCmd, 20) + "," + AddExtraDataParameter(oCmd, 21) + ",";
                                                                }


                                                                // Row 22 is the plain-format dated slot, followed by
                                                                // row 23.
                                                                if (extraData.Rows[22].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    query = query + "@date4," + AddExtraDataParameter(oCmd, 23) + ",";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date4", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[22].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }
                                                                else
                                                                {
                                                                    query = query + "''," + AddExtraDataParameter(oCmd, 23) + ",";

                                                                }


                                                                // Row 24 is the delivery note date slot, followed by
                                                                // rows 25 to 27.
                                                                if (extraData.Rows[24].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    query = query + "@date5," + AddExtraDataParameter(oCmd, 25) + "," + AddExtraDataParameter(oCmd, 26) + "," + AddExtraDataParameter(oCmd, 27) + ",";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date5", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[24].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;

                                                                }
                                                                else
                                                                {
                                                                    query = query + "''," + AddExtraDataParameter(oCmd, 25) + "," + AddExtraDataParameter(oCmd, 26) + "," + AddExtraDataParameter(oCmd, 27) + ",";
                                                                }


                                                                // Row 28 is Payment_Due_Date. Its piece also carries
                                                                // the EXTRA_ID value, because that column sits next
                                                                // in the list.
                                                                if (extraData.Rows[28].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    // Company_ID is spliced in as the EXTRA_ID value
                                                                    // right after the due date, and MultiChallan_No from
                                                                    // row 29 follows it.
                                                                    query = query + "@date6," + Company_ID + "," + AddExtraDataParameter(oCmd, 29) + ",";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date6", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[28].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }

                                                                else
                                                                {
                                                                    // Even with a blank due date, EXTRA_ID still gets
                                                                    // Company_ID, so the row can be found again by the
                                                                    // invoice-and-company check.
                                                                    query = query + "''," + Company_ID + "," + AddExtraDataParameter(oCmd, 29) + ",";
                                                                }
                                                                // In this INSERT, row 30's MultiChallan_Date is
                                                                // bound as @date7 and row 32's MultiOrder_Date as
                                                                // @date8. Each name is used only inside its own
                                                                // command.
                                                                if (extraData.Rows[30].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    // After the MultiChallan_Date slot comes
                                                                    // MultiOrder_No from row 31.
                                                                    query = query + "@date7," + AddExtraDataParameter(oCmd, 31) + ",";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date7", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[30].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }

                                                                else
                                                                {
                                                                    query = query + "''," + AddExtraDataParameter(oCmd, 31) + ",";

                                                                }
                                                                // Row 32's piece finishes the statement with eight
                                                                // more values and the closing parenthesis.
                                                                if (extraData.Rows[32].Cells[2].Value.ToString().Trim() != "")
                                                                {
                                                                    // Rows 33 to 40 follow the MultiOrder_Date slot:
                                                                    // despatched-through, then the seven consignee and
                                                                    // contact fields.
                                                                    query = query + "@date8," + AddExtraDataParameter(oCmd, 33) + "," + AddExtraDataParameter(oCmd, 34) + "," + AddExtraDataParameter(oCmd, 35) + "," + AddExtraDataParameter(oCmd, 36) + "," + AddExtraDataParameter(oCmd, 37) + "," + AddExtraDataParameter(oCmd, 38) + "," + AddExtraDataParameter(oCmd, 39) + "," + AddExtraDataParameter(oCmd, 40) + ")";
                                                                    var tallyFormatExDated = oCmd.Parameters.Add("@date8", DbType.Date);
                                                                    DateTime dtIME = DateTime.ParseExact(extraData.Rows[32].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                    tallyFormatExDated.Value = dtIME;
                                                                }
                                                                else
                                                                {
                                                                    // The blank-date version also closes the VALUES
                                                                    // list.
                                                                    query = query + "''," + AddExtraDataParameter(oCmd, 33) + "," + AddExtraDataParameter(oCmd, 34) + "," + AddExtraDataParameter(oCmd, 35) + "," + AddExtraDataParameter(oCmd, 36) + "," + AddExtraDataParameter(oCmd, 37) + "," + AddExtraDataParameter(oCmd, 38) + "," + AddExtraDataParameter(oCmd, 39) + "," + AddExtraDataParameter(oCmd, 40) + ")";

                                                                }

                                                                // @invoiceId fills the first VALUES slot, matching
                                                                // Invoice_ID at the start of the column list.
                                                                oCmd.Parameters.AddWithValue("@invoiceId", ko);
                                                                oCmd.CommandText = query;
                                                                // The insert runs once all parameters are in place;
                                                                // a constraint or type error here ends in the
                                                                // ExtraData handler.
                                                                oCmd.ExecuteNonQuery();

                                                                oCon2.Close();
                                                                // As with the update, extraData is cleared only when
                                                                // the insert returned without throwing.
                                                                if (extraData != null)
                                                                {
                                                                    if (extraData.Rows.Count > 0)
                                                                    {
                                                                        extraData.Rows.Clear();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // An empty extraData grid still creates the row,
                                                            // empty everywhere except Invoice_ID and EXTRA_ID,
                                                            // so each successful save leaves the invoice with an
                                                            // ExtraData row.
                                                            SQLiteConnection oCon3 = new SQLiteConnection(connectionString);
                                                            using (SQLiteCommand oCmd = new SQLiteCommand(oCon3))
                                                            {
                                                                oCon3.Open();
                                                                String query;
                                                                query = "";
                                                                // The only values that are not empty are @invoiceId
                                                                // and Company_ID as EXTRA_ID.
                                                                query = "Insert into ExtraData(Invoice_ID,TallyFormatExTerms_of_Delivery,TallyFormatExMode_Terms_of_Payment,TallyFormatExSuppliers_Ref,TallyFormatExOther_Reference,TallyFormatExPurchase_Order_No,TallyFormatExDated,TallyLRFormatSuppliers_Ref,TallyLRFormatMode_Terms_of_Payment,TallyLRFormatDelivery_Challan,TallyLRFormatDelivery_Date,TallyLRFormatPurchase_Order_No,TallyLRFormatPurchase_Order_Date,TallyLRFormatTransportation_Mode,TallyLRFormatTransport_Company,TallyLRFormatVehicle_No,TallyLRFormatDespatch_Date,TallyLRFormatL_R_No,Tally_FormatDelivery_Note,Tally_FormatMode_Terms_of_Payment,Tally_FormatSuppliers_Ref,Tally_FormatOther_Reference,Tally_FormatBuyer_Order_No,Tally_FormatDated,Tally_FormatDespatch_Document_No,Tally_FormatDelivery_Note_Date,Tally_FormatDespatched_Through,Tally_FormatTerms_of_Delivery,WithoutGSTPayment_Terms,Payment_Due_Date,EXTRA_ID,MultiChallan_No,MultiChallan_Date,MultiOrder_No,MultiOrder_Date,MultiDespatched_Through,Consignee_Name,Consignee_Address,State_Name,GSTIN,Contact_Person,Contact_Num,Email) values(@invoiceId,'','','','','','','','','','','','','','','','','','','','','','','','','','','','',''," + Company_ID + ",'','','','','','','','','','','','')";
                                                                oCmd.Parameters.AddWithValue("@invoiceId", ko);
                                                                oCmd.CommandText = query;
                                                                oCmd.ExecuteNonQuery();

                                                                oCon3.Close();
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A null extraData inserts the same blank row as an
                                                        // empty grid does.
                                                        SQLiteConnection oCon20 = new SQLiteConnection(connectionString);
                                                        using (SQLiteCommand oCmd = new SQLiteCommand(oCon20))
                                                        {
                                                            oCon20.Open();
                                                            String query;
                                                            query = "";
                                                            // The same blank insert, on its own connection.
                                                            query = "Insert into ExtraData(Invoice_ID,TallyFormatExTerms_of_Delivery,TallyFormatExMode_Terms_of_Payment,TallyFormatExSuppliers_Ref,TallyFormatExOther_Reference,TallyFormatExPurchase_Order_No,TallyFormatExDated,TallyLRFormatSuppliers_Ref,TallyLRFormatMode_Terms_of_Payment,TallyLRFormatDelivery_Challan,TallyLRFormatDelivery_Date,TallyLRFormatPurchase_Order_No,TallyLRFormatPurchase_Order_Date,TallyLRFormatTransportation_Mode,TallyLRFormatTransport_Company,TallyLRFormatVehicle_No,TallyLRFormatDespatch_Date,TallyLRFormatL_R_No,Tally_FormatDelivery_Note,Tally_FormatMode_Terms_of_Payment,Tally_FormatSuppliers_Ref,Tally_FormatOther_Reference,Tally_FormatBuyer_Order_No,Tally_FormatDated,Tally_FormatDespatch_Document_No,Tally_FormatDelivery_Note_Date,Tally_FormatDespatched_Through,Tally_FormatTerms_of_Delivery,WithoutGSTPayment_Terms,Payment_Due_Date,EXTRA_ID,MultiChallan_No,MultiChallan_Date,MultiOrder_No,MultiOrder_Date,MultiDespatched_Through,Consignee_Name,Consignee_Address,State_Name,GSTIN,Contact_Person,Contact_Num,Email) values(@invoiceId,'','','','','','','','','','','','','','','','','','','','','','','','','','','','',''," + Company_ID + ",'','','','','','','','','','','','')";
                                                            oCmd.Parameters.AddWithValue("@invoiceId", ko);
                                                            oCmd.CommandText = query;
                                                            oCmd.ExecuteNonQuery();

                                                            oCon20.Close();
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Shows the exception type on one line and its
                                                // message on the next. Execution then continues to
                                                // the line items, so a failed ExtraData write does
                                                // not block the rest of the save.
                                                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
                                            }

                                            // Runs once with the Invoice_ID and Company_ID members
                                            // before the loop below adds any line through
                                            // AddInvoiceList.
                                            Database.DeleteInvoiceList(Invoice_ID, Company_ID);

                                            // rslt gathers AddInvoiceList's result for every row
                                            // written. Any value of zero or less marks the save as
                                            // failed.
                                            List<int> rslt = new List<int>();
                                            // The loop stops at Count - 1, so the grid's last row
                                            // is never read or written.
                                            for (int i = 0; i < dataGridView3.Rows.Count - 1; i++)
                                            {
                                                // Convert.ToInt64 turns a null cell into 0 but
                                                // throws on text that is not a number. That throw is
                                                // outside the inner try, so it reaches the outermost
                                                // handler and closes the form after the header and
                                                // ExtraData writes have already happened.
                                                long itemId = Convert.ToInt64(dataGridView3.Rows[i].Cells[0].Value);

                                                // Rows whose first cell shows blank text are skipped
                                                // completely: they add nothing to dictionary22 and
                                                // produce no line item.
                                                if (dataGridView3.Rows[i].Cells[0].FormattedValue.ToString().ToString() != "")
                                                {
                                                    // The quantity tally has its own handler. If cell 4
                                                    // is not a number the exception is swallowed and the
                                                    // row adds nothing to dictionary22, but the row is
                                                    // still written as a line item below.
                                                    try
                                                    {
                                                        // Keys are item IDs as text. The first row for an
                                                        // item creates its entry and later rows add to it.
                                                        // Example: item 7 on two rows with quantities 2 and
                                                        // 3 gives dictionary22["7"] = 5.
                                                        if (!dictionary22.ContainsKey(itemId.ToString()))
                                                        {
                                                            // A blank quantity is stored as 0.0, so the item
                                                            // still appears in dictionary22 and is still matched
                                                            // against dis in the inventory stage.
                                                            if (dataGridView3.Rows[i].Cells[4].FormattedValue.ToString().Trim() != "")
                                                                dictionary22.Add(itemId.ToString(), Convert.ToDouble(dataGridView3.Rows[i].Cells[4].FormattedValue.ToString()));
                                                            else
                                                                dictionary22.Add(itemId.ToString(), 0.0);
                                                        }
                                                        else
                                                        {
                                                            // Repeated rows for the same item add up, and a
                                                            // blank quantity leaves the running total unchanged.
                                                            if (dataGridView3.Rows[i].Cells[4].FormattedValue.ToString().Trim() != "")
                                                                dictionary22[itemId.ToString()] = dictionary22[itemId.ToString()] + Convert.ToDouble(dataGridView3.Rows[i].Cells[4].FormattedValue.ToString());
                                                            else
                                                                dictionary22[itemId.ToString()] = dictionary22[itemId.ToString()] + 0.0;
                                                        }
                                                    }
                                                    catch { }

                                                    // Each line is written from the cells' formatted
                                                    // text: cell 2 as shown, cells 3 to 6 and 8 to 17
                                                    // with commas removed, then Company_ID and cell 18
                                                    // unchanged. Cell 7 is not passed. The result is
                                                    // kept for the check below, and an exception here
                                                    // escapes to the outermost handler.
                                                    rslt.Add(Database.AddInvoiceList(Invoice_IDtxt.Text.ToString(), itemId, dataGridView3.Rows[i].Cells[2].FormattedValue.ToString(),
                                                            dataGridView3.Rows[i].Cells[3].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[4].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[5].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[6].FormattedValue.ToString().Replace(",", ""),
                                                            dataGridView3.Rows[i].Cells[8].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[9].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[10].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[11].FormattedValue.ToString().Replace(",", ""),
                                                            dataGridView3.Rows[i].Cells[12].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[13].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[14].FormattedValue.ToString().Replace(",", ""),
                                                            dataGridView3.Rows[i].Cells[15].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[16].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[17].FormattedValue.ToString().Replace(",", ""), Company_ID.ToString(), dataGridView3.Rows[i].Cells[18].FormattedValue.ToString()));
                                                }

                                            }
                                            // Results are checked only after every row has been
                                            // written, so one failing row does not stop the
                                            // others.
                                            for (int i = 0; i < rslt.Count; i++)
                                            {
                                                // Zero or a negative result from AddInvoiceList
                                                // counts as a failed line.
                                                if (rslt[i] <= 0)
                                                {
                                                    error = true;
                                                }
                                            }

                                            // Only when every line was written does the save
                                            // refresh the search list and summary. A single failed
                                            // line shows "Fail" and returns.
                                            if (!error)
                                            {
                                                // The success message comes before any ledger work,
                                                // so it reports only the header and line-item
                                                // writes.
                                                MessageBox.Show("Update Successfully");

                                                // addSalesSearch and summarySale run right after the
                                                // lines are written, before any ledger change below.
                                                addSalesSearch();
                                                summarySale();
                                                // selectData9 runs only when buttonvalue1 or
                                                // buttonvalue2 holds the text "Search".
                                                if (buttonvalue1.ToString() == "Search" || buttonvalue2.ToString() == "Search")
                                                {
                                                    // selectData9 also runs before the ledger and
                                                    // inventory stages.
                                                    selectData9();
                                                }

                                            }
                                            else
                                            {
                                                // This return skips the ledger stage, the inventory
                                                // stage and this.Close, so the form stays open with
                                                // the header and ExtraData already written.
                                                MessageBox.Show("Fail");
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            // Reached when UpdateInvoiceSales returns zero or
                                            // less. The only writes made so far are any
                                            // collection-payment changes.
                                            MessageBox.Show("Fail");
                                            return;
                                        }
                                        // From here on the invoice ID is spliced into
                                        // single-quoted SQL literals, so each quote is doubled;
                                        // A'1 becomes A''1. This happens only now because the
                                        // @invoiceId bindings above needed the unchanged text.
                                        ko = ko.Replace("'", "''");



                                        // The customer-ledger stage has one handler that adds a
                                        // failure note to both labels. An exception part-way
                                        // through leaves the earlier ledger statements applied,
                                        // and the inventory stage still runs.
                                        try
                                        {
                                            // Compares ContactID with the selected customer key ct
                                            // to choose between adjusting the existing posting and
                                            // moving it to another customer. A non-numeric ct
                                            // throws and is reported as a ledger failure.
                                            if (ContactID == Convert.ToInt64(ct.ToString()))
                                            {
                                                DataTable dt4 = new DataTable();
                                                // r1 and r2 hold the affected-row counts of the
                                                // customer balance update and of the invoice's
                                                // Ledger row update. The status text depends on
                                                // both.
                                                int r1 = 0;
                                                int r2 = 0;
                                                // Same customer and an existing Sales ledger row:
                                                // everything shifts by the change in grand total.
                                                // With no such row this branch writes and reports
                                                // nothing.
                                                if (Convert.ToInt64(Database.selectCount("select count(*) from Ledger where Type='Sales' and Invoice_ID = '" + ko.ToString() + "'")) > 0)
                                                {
                                                    DataTable dt5 = new DataTable();
                                                    // Fetches the customer's running balance and the row
                                                    // ID to update. With no Contact_Ledger row the
                                                    // branch ends silently.
                                                    dt5 = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + ct + "");
                                                    // Only the first matching Contact_Ledger row is
                                                    // used.
                                                    if (dt5.Rows.Count > 0)
                                                    {
                                                        // The balance moves by the difference between the
                                                        // new total he and the previously posted
                                                        // GrandTotalForLedger. Example: balance 5000, old
                                                        // total 1200, new total 1500 gives 5000 - (1500 -
                                                        // 1200) = 4700.
                                                        double total4 = Convert.ToDouble(dt5.Rows[0][0].ToString()) - (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString()));

                                                        // r1 records whether the customer's balance row
                                                        // changed.
                                                        r1 = Database.Select1("update Contact_Ledger set Balance = " + total4 + " where ID = " + dt5.Rows[0][1].ToString() + "");

                                                        try
                                                        {

                                                            // Sets this invoice's Total_outstanding to he minus
                                                            // GrandTotalForLedger, which is 300 in the example.
                                                            // Any error is ignored.
                                                            Database.Select1("update Invoice_Sales set Total_outstanding = (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where Invoice_ID = '" + ko.ToString() + "'");

                                                        }
                                                        catch { }

                                                        // Rewrites this invoice's Sales ledger row. Balance
                                                        // becomes the negated new total (-1500 in the
                                                        // example), Closing_Balance drops by the same 300,
                                                        // Balance_Type is CR and Con_ID is the selected
                                                        // customer.
                                                        r2 = Database.Select1("update Ledger set MLedger_ID=" + Company_ID + ",Type='Sales',Balance=" + Convert.ToDouble(he.ToString()) * -1 + ",Closing_Balance= Closing_Balance - (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + "),Balance_Type='CR',Con_ID=" + ct + " where Type='Sales' and Invoice_ID = '" + ko.ToString() + "'");




                                                        // Later ledger rows hold running closing balances,
                                                        // so once this row has changed every later row for
                                                        // the same company and customer must shift by the
                                                        // same difference.
                                                        if (r2 > 0)
                                                        {
                                                            // Counts this customer's Sales rows under this
                                                            // company whose ID is higher than this invoice's
                                                            // ledger row. ID order stands for posting order.
                                                            if (Convert.ToInt64(Database.selectCount("select count(*) from Ledger where Type='Sales' and ID > (select ID from Ledger where Invoice_ID = '" + ko.ToString() + "' AND MLedger_ID = " + Company_ID + " AND Con_ID = " + ct + ") AND MLedger_ID = " + Company_ID + " AND Con_ID = " + ct + "").ToString()) > 0)
                                                            {

                                                                // Fetches this invoice's ledger row ID again to use
                                                                // as the lower bound for the shift.
                                                                dt4 = Database.Select("select ID From Ledger where  Invoice_ID = '" + ko.ToString() + "'");

                                                                if (dt4.Rows.Count > 0)
                                                                {
                                                                    try
                                                                    {
                                                                        DataTable dte5 = new DataTable();
                                                                        // Gets the invoice IDs of every later ledger row for
                                                                        // this customer, of any Type, so that their
                                                                        // outstanding amounts move too.
                                                                        dte5 = Database.Select("Select Invoice_ID from Ledger where ID > " + Convert.ToInt64(dt4.Rows[0][0].ToString()) + " And MLedger_ID = " + Company_ID + " AND Con_ID = " + ct + "");
                                                                        // An empty result skips the loop but still lets the
                                                                        // closing-balance shift below run.
                                                                        for (int i = 0; i < dte5.Rows.Count; i++)
                                                                        {
                                                                            try
                                                                            {
                                                                                // Each later invoice's Total_outstanding drops by
                                                                                // the difference. Rows whose outstanding is null or
                                                                                // blank are left alone, and failures on single rows
                                                                                // are ignored.
                                                                                Database.Select1("update Invoice_Sales set Total_outstanding = Total_outstanding - (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where Invoice_ID = '" + dte5.Rows[i][0].ToString() + "' and Total_outstanding is not null and trim(Total_outstanding) != '' ");

                                                                            }
                                                                            catch { }
                                                                        }
                                                                    }
                                                                    catch { }

                                                                    // Shifts Closing_Balance on every later ledger row
                                                                    // of this customer by the difference; a later row at
                                                                    // 4000 becomes 3700 in the example. Success is
                                                                    // reported only when at least one row changed.
                                                                    if (Database.Select1("update Ledger set Closing_Balance = Closing_Balance - (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where ID > " + Convert.ToInt64(dt4.Rows[0][0].ToString()) + " And MLedger_ID = " + Company_ID + " AND Con_ID = " + ct + "") > 0)
                                                                    {
                                                                        toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + "Update SuccessFully In Ledger And Account. ";
                                                                        // selectData12 runs only when buttonvalue holds
                                                                        // "Search".
                                                                        if (buttonvalue.ToString() == "Search")
                                                                        {
                                                                            selectData12();
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            else if (r2 > 0 && r1 > 0)
                                                            {


                                                                // There are no later rows, so success needs both the
                                                                // ledger row update and the customer balance update
                                                                // to have changed something.
                                                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Update SuccessFully In Ledger And Account. ";
                                                                if (buttonvalue.ToString() == "Search")
                                                                {
                                                                    selectData12();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Reached when there are no later rows and the
                                                                // customer balance update changed nothing.
                                                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";

                                                            }

                                                        }

                                                        else if (r2 > 0 && r1 > 0)
                                                        {
                                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Update SuccessFully In Ledger And Account. ";
                                                            toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Update SuccessFully In Ledger And Account. ";
                                                            if (buttonvalue.ToString() == "Search")
                                                            {
                                                                selectData12();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Reached when this invoice's Sales ledger row
                                                            // update changed nothing.
                                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";
                                                            toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add Fail In Ledger And Account. ";
                                                        }
                                                    }
                                                }

                                            }
                                            else
                                            {
                                                // The customer has changed. The old customer
                                                // (ContactID) gets the previously posted total back,
                                                // and the new customer (ct) is charged the new total
                                                // through a fresh Ledger row.
                                                DataTable dtInve = new DataTable();
                                                // ledger holds the result of the new customer's
                                                // balance update and is checked together with the
                                                // Ledger insert.
                                                int ledger = 0;

                                                // With an existing Sales ledger row, the old posting
                                                // is reversed first. Without one, the final else
                                                // only posts to the new customer.
                                                if (Convert.ToInt64(Database.selectCount("select count(*) from Ledger where Type='Sales' and Invoice_ID = '" + ko.ToString() + "'")) > 0)
                                                {
                                                    DataTable dt5 = new DataTable();
                                                    // This lookup uses ContactID, the previous customer,
                                                    // not ct.
                                                    dt5 = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + ContactID + "");
                                                    if (dt5.Rows.Count > 0)
                                                    {
                                                        // Subtracting 0 - GrandTotalForLedger reverses the
                                                        // old charge: an old customer balance of 5000 with
                                                        // an old total of 1200 becomes 5000 - (0 - 1200) =
                                                        // 6200.
                                                        double total4 = Convert.ToDouble(dt5.Rows[0][0].ToString()) - (0 - Convert.ToDouble(GrandTotalForLedger.ToString()));

                                                        // The result of the old customer's balance update is
                                                        // not checked.
                                                        Database.Select1("update Contact_Ledger set Balance = " + total4 + " where ID = " + dt5.Rows[0][1].ToString() + "");

                                                        try
                                                        {

                                                            // Reduces this invoice's Total_outstanding by he
                                                            // minus GrandTotalForLedger. Errors are ignored.
                                                            Database.Select1("update Invoice_Sales set Total_outstanding = Total_outstanding - (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where Invoice_ID = '" + ko.ToString() + "'");

                                                        }
                                                        catch { }

                                                        // Checks whether the old customer has ledger rows
                                                        // posted after this invoice's row. If so, their
                                                        // running balances are corrected before this row is
                                                        // removed.
                                                        if (Convert.ToInt64(Database.selectCount("select count(*) from Ledger where  ID > (select ID from Ledger where Invoice_ID = '" + ko.ToString() + "' AND MLedger_ID = " + Company_ID + " AND Con_ID = " + ContactID + ") AND MLedger_ID = " + Company_ID + " AND Con_ID = " + ContactID + "").ToString()) > 0)
                                                        {
                                                            // The invoice's ledger row ID marks where the
                                                            // correction for later rows starts.
                                                            dtInve = Database.Select("select ID From Ledger where Invoice_ID = '" + ko.ToString() + "'");
                                                            if (dtInve.Rows.Count > 0)
                                                            {
                                                                try
                                                                {
                                                                    DataTable dte5 = new DataTable();
                                                                    // Gets the invoice IDs of every later ledger row of
                                                                    // the old customer.
                                                                    dte5 = Database.Select("Select Invoice_ID from Ledger where ID > " + Convert.ToInt64(dtInve.Rows[0][0].ToString()) + " And MLedger_ID = " + Company_ID + " AND Con_ID = " + ContactID + "");
                                                                    for (int i = 0; i < dte5.Rows.Count; i++)
                                                                    {
                                                                        try
                                                                        {
                                                                            // Subtracting 0 - old total raises each later
                                                                            // invoice's outstanding by the old total; with an
                                                                            // old total of 1200, 900 becomes 2100.
                                                                            Database.Select1("update Invoice_Sales set Total_outstanding = Total_outstanding - (" + (0 - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where Invoice_ID = '" + dte5.Rows[i][0].ToString() + "' and Total_outstanding is not null and trim(Total_outstanding) != '' ");
                                                                        }
                                                                        catch { }
                                                                    }
                                                                }
                                                                catch { }

                                                                // The old customer's later closing balances rise by
                                                                // the old total, matching the reversal of that
                                                                // customer's balance.
                                                                if (Database.Select1("update Ledger set Closing_Balance = Closing_Balance - (" + (0 - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where  ID > " + Convert.ToInt64(dtInve.Rows[0][0].ToString()) + " And MLedger_ID = " + Company_ID + " AND Con_ID = " + ContactID + "") > 0)
                                                                {
                                                                    // The old Sales row is deleted only after the shift
                                                                    // changed at least one row. If either step changes
                                                                    // nothing, no new posting is made and no status text
                                                                    // is added.
                                                                    if (Database.Select1("delete from Ledger where Type='Sales' and ID = " + Convert.ToInt64(dtInve.Rows[0][0].ToString()) + " And MLedger_ID = " + Company_ID + " AND Con_ID = " + ContactID + "") > 0)
                                                                    {
                                                                        DataTable dt6 = new DataTable();
                                                                        // Now the new customer: its balance and row ID under
                                                                        // this company.
                                                                        dt6 = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + ct + "");

                                                                        if (dt6.Rows.Count > 0)
                                                                        {
                                                                            // The new customer's balance drops by the full new
                                                                            // total. Example: balance 800 and new total 1500
                                                                            // give -700, which also becomes the new row's
                                                                            // Closing_Balance.
                                                                            double total6 = Convert.ToDouble(dt6.Rows[0][0].ToString()) - Convert.ToDouble(he.ToString());

                                                                            try
                                                                            {

                                                                                // Reduces the invoice's Total_outstanding by the
                                                                                // grand total difference. Errors are ignored.
                                                                                Database.Select1("update Invoice_Sales set Total_outstanding = Total_outstanding - (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where Invoice_ID = '" + ko.ToString() + "'");

                                                                            }
                                                                            catch { }

                                                                            // ledger records whether the new customer's balance
                                                                            // changed; success needs both this and the insert.
                                                                            ledger = Database.Select1("update Contact_Ledger set Balance = " + total6 + " where ID = " + dt6.Rows[0][1].ToString() + "");

                                                                            // Select2 gets the statement together with
                                                                            // DateTime.Now for its @date placeholder, so the new
                                                                            // Ledger row carries the moment of saving rather
                                                                            // than the invoice date dd. Balance is the negated
                                                                            // new total (-1500) and Closing_Balance is total6.
                                                                            if (Database.Select2("insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID) values(" + Company_ID + ",'Sales'," + Convert.ToDouble(he.ToString()) * -1 + "," + total6 + ",'CR'," + ct + ",@date,'" + ko.ToString() + "')", DateTime.Now) > 0 && ledger > 0)
                                                                            {
                                                                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add SuccessFully In Ledger And Account. ";
                                                                                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add SuccessFully In Ledger And Account. ";
                                                                                if (buttonvalue.ToString() == "Search")
                                                                                {
                                                                                    selectData12();
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";

                                                                                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add Fail In Ledger And Account. ";
                                                                            }
                                                                        }

                                                                    }
                                                                }
                                                            }

                                                        }
                                                        else if (Database.Select1("delete from Ledger where Type='Sales' and Invoice_ID = '" + ko.ToString() + "'") > 0)
                                                        {
                                                            // Reached when the old customer has no later ledger
                                                            // rows. The condition just before this block has
                                                            // already deleted this invoice's Sales rows as its
                                                            // test, and only a successful delete leads here to
                                                            // charge the new customer.
                                                            DataTable dt6 = new DataTable();
                                                            // The new customer's balance row under this company.
                                                            dt6 = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + ct + "");
                                                            if (dt6.Rows.Count > 0)
                                                            {
                                                                // As before, the new customer's balance minus the
                                                                // whole new total, for example 800 - 1500 = -700.
                                                                double total6 = Convert.ToDouble(dt6.Rows[0][0].ToString()) - Convert.ToDouble(he.ToString());

                                                                try
                                                                {

                                                                    // Sets Total_outstanding to the grand total
                                                                    // difference rather than reducing it by that amount.
                                                                    Database.Select1("update Invoice_Sales set Total_outstanding = (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where Invoice_ID = '" + ko.ToString() + "'");

                                                                }
                                                                catch { }

                                                                // The new customer's balance update result is kept
                                                                // for the final check.
                                                                ledger = Database.Select1("update Contact_Ledger set Balance = " + total6 + " where ID = " + dt6.Rows[0][1].ToString() + "");

                                                                // Inserts a fresh CR Sales row for the new customer,
                                                                // dated now, with Closing_Balance equal to the new
                                                                // balance.
                                                                if (Database.Select2("insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID) values(" + Company_ID + ",'Sales'," + Convert.ToDouble(he.ToString()) * -1 + "," + total6 + ",'CR'," + ct + ",@date,'" + ko.ToString() + "')", DateTime.Now) > 0 && ledger > 0)
                                                                {
                                                                    toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add SuccessFully In Ledger And Account. ";
                                                                    toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add SuccessFully In Ledger And Account. ";
                                                                    if (buttonvalue.ToString() == "Search")
                                                                    {
                                                                        selectData12();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Failure is reported if either the insert or the
                                                                    // balance update changed nothing.
                                                                    toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";

                                                                    toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add Fail In Ledger And Account. ";
                                                                }
                                                            }
                                                        }

                                                    }
                                                }


                                                else
                                                {
                                                    // No Sales ledger row exists for this invoice yet,
                                                    // so there is nothing to reverse and only the new
                                                    // customer is charged.
                                                    DataTable dt6 = new DataTable();
                                                    dt6 = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + ct + "");
                                                    if (dt6.Rows.Count > 0)
                                                    {
                                                        // Example: a new customer balance of 800 and a grand
                                                        // total of 1500 give -700.
                                                        double total6 = Convert.ToDouble(dt6.Rows[0][0].ToString()) - Convert.ToDouble(he.ToString());
                                                        try
                                                        {

                                                            // Sets Total_outstanding to he minus
                                                            // GrandTotalForLedger. Errors are ignored.
                                                            Database.Select1("update Invoice_Sales set Total_outstanding = (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where Invoice_ID = '" + ko.ToString() + "'");

                                                        }
                                                        catch { }

                                                        // Result of the new customer's balance update,
                                                        // checked together with the insert.
                                                        ledger = Database.Select1("update Contact_Ledger set Balance = " + total6 + " where ID = " + dt6.Rows[0][1].ToString() + "");

                                                        // Inserts the invoice's first Sales ledger row,
                                                        // charged to the new customer.
                                                        if (Database.Select2("insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID) values(" + Company_ID + ",'Sales'," + Convert.ToDouble(he.ToString()) * -1 + "," + total6 + ",'CR'," + ct + ",@date,'" + ko.ToString() + "')", DateTime.Now) > 0 && ledger > 0)
                                                        {
                                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add SuccessFully In Ledger And Account. ";
                                                            toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add SuccessFully In Ledger And Account. ";
                                                            if (buttonvalue.ToString() == "Search")
                                                            {
                                                                selectData12();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Either statement changing no rows is reported as a
                                                            // failure.
                                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";

                                                            toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add Fail In Ledger And Account. ";
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                        catch
                                        {
                                            // Any exception in the customer-ledger stage,
                                            // including a failed number conversion of he or
                                            // GrandTotalForLedger, is reported as a ledger
                                            // failure. The inventory stage still runs.
                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";

                                            toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add Fail In Ledger And Account. ";
                                        }

                                        // Inventory stage: compares per-item quantities in
                                        // dictionary22 (the new grid) with dis (quantities already
                                        // posted) and moves Inventory_Ledger balances and ILedger
                                        // rows by the differences. Its handler reports failure and
                                        // appends the exception to the log file.
                                        try
                                        {
                                            // Both outcomes of this count run the same per-item
                                            // steps, so the count does not change what is written.
                                            if (Convert.ToInt64(Database.selectCount("select count(*) from ILedger where Type='Sales' and Invoice_ID = '" + ko.ToString() + "'")) > 0)
                                            {
                                                // rslt2, rslt3 and rslt4 gather affected-row counts.
                                                // e1, e3 and e2 are set when any entry in the
                                                // matching list is below 1.
                                                List<int> rslt2 = new List<int>();
                                                List<int> rslt3 = new List<int>();
                                                List<int> rslt4 = new List<int>();
                                                // The flags start false and are set only by the
                                                // scans after both loops.
                                                bool e1 = false;
                                                bool e2 = false;
                                                bool e3 = false;


                                                // Items still on the invoice. An item found in dis
                                                // has its existing ILedger row adjusted by the
                                                // change in quantity, and an item not in dis gets a
                                                // new ILedger row.
                                                foreach (KeyValuePair<string, double> pair in dictionary22)
                                                {
                                                    // Presence in dis is the only test for whether the
                                                    // item was already posted for this invoice.
                                                    if (dis.ContainsKey(pair.Key))
                                                    {
                                                        DataTable dtInventory2 = new DataTable();
                                                        DataTable dtInve = new DataTable();
                                                        // Inventory_ID is matched to Company_ID and
                                                        // Inventory_Ledger_ID to the item key. If no row is
                                                        // found the item is skipped and no result is
                                                        // recorded.
                                                        dtInve = Database.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = " + Company_ID + " And Inventory_Ledger_ID = " + pair.Key + "");

                                                        // Only the first matching Inventory_Ledger row is
                                                        // used.
                                                        if (dtInve.Rows.Count > 0)
                                                        {
                                                            // Stock moves by the change in quantity. Example:
                                                            // balance 100, previous quantity 10 and new quantity
                                                            // 14 give 100 - (14 - 10) = 96, while lowering the
                                                            // quantity to 6 gives 104.
                                                            double total3 = Convert.ToDouble(dtInve.Rows[0][0].ToString()) - (Convert.ToDouble(pair.Value) - Convert.ToDouble(dis[pair.Key]));

                                                            // The stock balance update result goes into rslt2.
                                                            rslt2.Add(Database.Select1("update Inventory_Ledger set Balance = " + total3 + " where ID = " + dtInve.Rows[0][1].ToString() + ""));

                                                            // Rewrites this invoice's ILedger row for the item.
                                                            // Balance becomes the negated new quantity (-14),
                                                            // and Closing_Balance shifts by the same 4.
                                                            rslt3.Add(Database.Select1("update ILedger set ILedger_ID=" + Company_ID + ",Type='Sales',Balance=" + Convert.ToDouble(pair.Value.ToString()) * -1 + ",Closing_Balance= Closing_Balance - (" + (Convert.ToDouble(pair.Value) - Convert.ToDouble(dis[pair.Key])) + "),Balance_Type='CR',Item_ID=" + pair.Key + " where Invoice_ID = '" + ko.ToString() + "' And Item_ID=" + pair.Key + " "));

                                                            // Later ILedger rows for the item hold running
                                                            // closing balances, so they are shifted only when
                                                            // this invoice's row was found and updated.
                                                            if (rslt3[rslt3.Count - 1] > 0)
                                                            {

                                                                // Counts the item's ILedger rows under this company
                                                                // with an ID higher than this invoice's row.
                                                                if (Convert.ToInt64(Database.selectCount("select count(*) from ILedger where  ID > (select ID from ILedger where Invoice_ID = '" + ko.ToString() + "' AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ") AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + "").ToString()) > 0)
                                                                {
                                                                    // Fetches this invoice's row ID for the item, the
                                                                    // lower bound for the shift.
                                                                    dtInventory2 = Database.Select("select ID From ILedger where   Invoice_ID = '" + ko.ToString() + "' And Item_ID = " + pair.Key + "");

                                                                    if (dtInventory2.Rows.Count > 0)
                                                                    {
                                                                        // Every later row for the item shifts by the
                                                                        // quantity change; a later closing balance of 80
                                                                        // becomes 76 in the example.
                                                                        rslt4.Add(Database.Select1("update ILedger set Closing_Balance = Closing_Balance - (" + (Convert.ToDouble(pair.Value) - Convert.ToDouble(dis[pair.Key])) + ") where  ID > " + Convert.ToInt64(dtInventory2.Rows[0][0].ToString()) + " And ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ""));
                                                                    }

                                                                }

                                                            }

                                                        }
                                                    }

                                                    else
                                                    {
                                                        // The item is new on the invoice. It has no earlier
                                                        // quantity, so the full quantity leaves stock and a
                                                        // new ILedger row is added.
                                                        DataTable dtInve = new DataTable();
                                                        dtInve = Database.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = " + Company_ID + " And Inventory_Ledger_ID = " + pair.Key + "");
                                                        if (dtInve.Rows.Count > 0)
                                                        {
                                                            // Example: balance 100 and a new quantity of 14 give
                                                            // 86, which also becomes the new row's
                                                            // Closing_Balance.
                                                            double total5 = Convert.ToDouble(dtInve.Rows[0][0].ToString()) - Convert.ToDouble(pair.Value);


                                                            // The balance update result goes into rslt3 and the
                                                            // insert result into rslt2. Both lists feed the
                                                            // final flags.
                                                            rslt3.Add(Database.Select1("update Inventory_Ledger set Balance = " + total5 + " where ID = " + dtInve.Rows[0][1].ToString() + ""));

                                                            // The new ILedger row is dated with dd, the invoice
                                                            // date, and takes its Unit from the item's
                                                            // Unit_Of_Measurement through a subquery. Balance is
                                                            // the negated quantity.
                                                            rslt2.Add(Database.Select2("insert into ILedger (ILedger_ID,Type,Balance,Closing_Balance,Balance_Type,Item_ID,Date,Invoice_ID,Unit) values(" + Company_ID + ",'Sales'," + Convert.ToDouble(pair.Value) * -1 + "," + total5 + ",'CR'," + Convert.ToInt64(pair.Key) + ",@date,'" + ko.ToString() + "',(select Unit_Of_Measurement from ItemList where ID = " + pair.Key + "))", dd));
                                                        }
                                                    }
                                                }

                                                // Items in dis that are no longer on the invoice:
                                                // their quantity goes back into stock and their
                                                // ILedger row for this invoice is deleted.
                                                foreach (KeyValuePair<string, double> pair in dis)
                                                {
                                                    // Items present in both dictionaries were already
                                                    // handled in the first loop.
                                                    if (!dictionary22.ContainsKey(pair.Key))
                                                    {
                                                        DataTable dtInventory = new DataTable();
                                                        DataTable dtInve = new DataTable();
                                                        // The removed item's stock row under this company.
                                                        dtInve = Database.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = " + Company_ID + " And Inventory_Ledger_ID = " + pair.Key + "");
                                                        if (dtInve.Rows.Count > 0)
                                                        {
                                                            // Example: balance 86 with a removed quantity of 14
                                                            // gives 100.
                                                            double total2 = Convert.ToDouble(dtInve.Rows[0][0].ToString()) + Convert.ToDouble(pair.Value);
                                                            // The stock restoration result goes into rslt2 and
                                                            // is checked straight away.
                                                            rslt2.Add(Database.Select1("update Inventory_Ledger set Balance = " + total2 + " where ID = " + dtInve.Rows[0][1].ToString() + ""));

                                                            // Later rows are shifted and the invoice's row is
                                                            // removed only when the stock balance was updated.
                                                            if (rslt2[rslt2.Count - 1] > 0)
                                                            {
                                                                // This count finds later rows through this invoice's
                                                                // own ILedger row, so it has to run before that row
                                                                // is deleted.
                                                                if (Convert.ToInt64(Database.selectCount("select count(*) from ILedger where ID > (select ID from ILedger where Invoice_ID = '" + ko.ToString() + "' AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ") AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + "").ToString()) > 0)
                                                                {
                                                                    // Gets this invoice's row ID for the item.
                                                                    dtInventory = Database.Select("select ID From ILedger where  Invoice_ID = '" + ko.ToString() + "' And Item_ID = " + pair.Key + "");

                                                                    if (dtInventory.Rows.Count > 0)
                                                                    {
                                                                        // Later closing balances for the item rise by the
                                                                        // returned quantity, undoing what the deleted row
                                                                        // had subtracted.
                                                                        rslt4.Add(Database.Select1("update ILedger set Closing_Balance = Closing_Balance + (" + Convert.ToDouble(pair.Value) + ") where  ID > " + Convert.ToInt64(dtInventory.Rows[0][0].ToString()) + " And ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ""));
                                                                    }

                                                                }
                                                                // The item's Sales row for this invoice is deleted
                                                                // only after the shift, because the shift locates
                                                                // later rows relative to this row's ID.
                                                                rslt3.Add(Database.Select1("delete from ILedger where Type='Sales' AND Invoice_ID = '" + ko.ToString() + "' And Item_ID = " + pair.Key + ""));

                                                            }
                                                        }
                                                    }
                                                }

                                                // Each list is scanned for any result below 1,
                                                // meaning a statement that changed no rows.
                                                for (int i = 0; i < rslt4.Count; i++)
                                                {
                                                    if (rslt4[i] < 1)
                                                    {

                                                        e2 = true;
                                                    }
                                                }
                                                // e3 covers the ILedger row updates and deletes,
                                                // plus the stock updates for new items.
                                                for (int i = 0; i < rslt3.Count; i++)
                                                {
                                                    if (rslt3[i] < 1)
                                                    {

                                                        e3 = true;
                                                    }
                                                }
                                                // e1 covers the stock balance updates, the
                                                // restorations and the new-row inserts.
                                                for (int i = 0; i < rslt2.Count; i++)
                                                {
                                                    if (rslt2[i] < 1)
                                                    {

                                                        e1 = true;
                                                    }
                                                }

                                                // Success is reported whenever no later-row shift
                                                // failed. Failure text appears only when a shift
                                                // failed and a balance, insert or delete result
                                                // failed too. Example: with no later rows rslt4 is
                                                // empty, e2 stays false and the success text is
                                                // shown.
                                                if (!e2)
                                                {

                                                    toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                                    toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                                }
                                                else if (!e1 && !e3)
                                                {
                                                    toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                                    toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                                }
                                                else
                                                {
                                                    // Reached only when e2 is true and e1 or e3 is also
                                                    // true.
                                                    toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tUpdate Fail In Inventory Ledger And Inventory. ";
                                                    toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " \t\tUpdate Fail In Inventory Ledger And Inventory. ";

                                                }




                                            }
                                            else
                                            {
                                                // This branch runs the same per-item adjustments and
                                                // flag logic as the branch before it.
                                                List<int> rslt2 = new List<int>();
                                                List<int> rslt3 = new List<int>();
                                                List<int> rslt4 = new List<int>();
                                                bool e1 = false;
                                                bool e2 = false;
                                                bool e3 = false;


                                                // Walks the new quantities again, this time with no
                                                // earlier Sales ILedger rows found for the invoice.
                                                foreach (KeyValuePair<string, double> pair in dictionary22)
                                                {
                                                    // The split is still by presence in dis.
                                                    if (dis.ContainsKey(pair.Key))
                                                    {
                                                        DataTable dtInventory2 = new DataTable();
                                                        DataTable dtInve = new DataTable();
                                                        dtInve = Database.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = " + Company_ID + " And Inventory_Ledger_ID = " + pair.Key + "");

                                                        if (dtInve.Rows.Count > 0)
                                                        {
                                                            // Same change-in-quantity formula: balance minus
                                                            // (new minus previous).
                                                            double total3 = Convert.ToDouble(dtInve.Rows[0][0].ToString()) - (Convert.ToDouble(pair.Value) - Convert.ToDouble(dis[pair.Key]));

                                                            rslt2.Add(Database.Select1("update Inventory_Ledger set Balance = " + total3 + " where ID = " + dtInve.Rows[0][1].ToString() + ""));

                                                            // Affects nothing when the invoice has no ILedger
                                                            // row for the item, and then the result recorded in
                                                            // rslt3 is 0.
                                                            rslt3.Add(Database.Select1("update ILedger set ILedger_ID=" + Company_ID + ",Type='Sales',Balance=" + Convert.ToDouble(pair.Value.ToString()) * -1 + ",Closing_Balance= Closing_Balance - (" + (Convert.ToDouble(pair.Value) - Convert.ToDouble(dis[pair.Key])) + "),Balance_Type='CR',Item_ID=" + pair.Key + " where Invoice_ID = '" + ko.ToString() + "' And Item_ID=" + pair.Key + " "));

                                                            if (rslt3[rslt3.Count - 1] > 0)
                                                            {

                                                                // The later-row count runs only after a successful
                                                                // row update.
                                                                if (Convert.ToInt64(Database.selectCount("select count(*) from ILedger where  ID > (select ID from ILedger where Invoice_ID = '" + ko.ToString() + "' AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ") AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + "").ToString()) > 0)
                                                                {
                                                                    dtInventory2 = Database.Select("select ID From ILedger where   Invoice_ID = '" + ko.ToString() + "' And Item_ID = " + pair.Key + "");

                                                                    if (dtInventory2.Rows.Count > 0)
                                                                    {
                                                                        // Later closing balances shift by the quantity
                                                                        // difference.
                                                                        rslt4.Add(Database.Select1("update ILedger set Closing_Balance = Closing_Balance - (" + (Convert.ToDouble(pair.Value) - Convert.ToDouble(dis[pair.Key])) + ") where  ID > " + Convert.ToInt64(dtInventory2.Rows[0][0].ToString()) + " And ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ""));
                                                                    }

                                                                }

                                                            }

                                                        }
                                                    }

                                                    else
                                                    {
                                                        DataTable dtInve = new DataTable();
                                                        dtInve = Database.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = " + Company_ID + " And Inventory_Ledger_ID = " + pair.Key + "");
                                                        if (dtInve.Rows.Count > 0)
                                                        {
                                                            // For a new item the whole quantity is taken from
                                                            // stock.
                                                            double total5 = Convert.ToDouble(dtInve.Rows[0][0].ToString()) - Convert.ToDouble(pair.Value);


                                                            rslt3.Add(Database.Select1("update Inventory_Ledger set Balance = " + total5 + " where ID = " + dtInve.Rows[0][1].ToString() + ""));

                                                            // The inserted row carries the invoice date dd and
                                                            // the item's unit.
                                                            rslt2.Add(Database.Select2("insert into ILedger (ILedger_ID,Type,Balance,Closing_Balance,Balance_Type,Item_ID,Date,Invoice_ID,Unit) values(" + Company_ID + ",'Sales'," + Convert.ToDouble(pair.Value) * -1 + "," + total5 + ",'CR'," + Convert.ToInt64(pair.Key) + ",@date,'" + ko.ToString() + "',(select Unit_Of_Measurement from ItemList where ID = " + pair.Key + "))", dd));
                                                        }
                                                    }
                                                }

                                                // Removed items give their quantity back, as in the
                                                // other branch.
                                                foreach (KeyValuePair<string, double> pair in dis)
                                                {
                                                    if (!dictionary22.ContainsKey(pair.Key))
                                                    {
                                                        DataTable dtInventory = new DataTable();
                                                        DataTable dtInve = new DataTable();
                                                        dtInve = Database.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = " + Company_ID + " And Inventory_Ledger_ID = " + pair.Key + "");
                                                        if (dtInve.Rows.Count > 0)
                                                        {
                                                            // The previous quantity is added back to the stock
                                                            // balance.
                                                            double total2 = Convert.ToDouble(dtInve.Rows[0][0].ToString()) + Convert.ToDouble(pair.Value);
                                                            rslt2.Add(Database.Select1("update Inventory_Ledger set Balance = " + total2 + " where ID = " + dtInve.Rows[0][1].ToString() + ""));

                                                            if (rslt2[rslt2.Count - 1] > 0)
                                                            {
                                                                if (Convert.ToInt64(Database.selectCount("select count(*) from ILedger where ID > (select ID from ILedger where Invoice_ID = '" + ko.ToString() + "' AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ") AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + "").ToString()) > 0)
                                                                {
                                                                    dtInventory = Database.Select("select ID From ILedger where  Invoice_ID = '" + ko.ToString() + "' And Item_ID = " + pair.Key + "");

                                                                    if (dtInventory.Rows.Count > 0)
                                                                    {
                                                                        // Later closing balances rise by the returned
                                                                        // quantity.
                                                                        rslt4.Add(Database.Select1("update ILedger set Closing_Balance = Closing_Balance + (" + Convert.ToDouble(pair.Value) + ") where  ID > " + Convert.ToInt64(dtInventory.Rows[0][0].ToString()) + " And ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ""));
                                                                    }

                                                                }
                                                                // The invoice's row for the removed item is deleted;
                                                                // if no row exists, 0 is recorded.
                                                                rslt3.Add(Database.Select1("delete from ILedger where Type='Sales' AND Invoice_ID = '" + ko.ToString() + "' And Item_ID = " + pair.Key + ""));

                                                            }
                                                        }
                                                    }
                                                }

                                                // The three scans that follow set the failure flags
                                                // for this branch.
                                                for (int i = 0; i < rslt4.Count; i++)
                                                {
                                                    if (rslt4[i] < 1)
                                                    {

                                                        e2 = true;
                                                    }
                                                }
                                                for (int i = 0; i < rslt3.Count; i++)
                                                {
                                                    if (rslt3[i] < 1)
                                                    {

                                                        e3 = true;
                                                    }
                                                }
                                                for (int i = 0; i < rslt2.Count; i++)
                                                {
                                                    if (rslt2[i] < 1)
                                                    {

                                                        e1 = true;
                                                    }
                                                }

                                                // The same decision rule as the branch above: a
                                                // clean shift list alone is enough for success.
                                                if (!e2)
                                                {

                                                    toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                                    toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                                }
                                                else if (!e1 && !e3)
                                                {
                                                    // Reached when a shift failed but no balance, insert
                                                    // or delete failed.
                                                    toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                                    toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                                }
                                                else
                                                {
                                                    // Both kinds of failure were seen.
                                                    toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tUpdate Fail In Inventory Ledger And Inventory. ";
                                                    toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " \t\tUpdate Fail In Inventory Ledger And Inventory. ";

                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Either label gains the inventory failure note before
                                            // the exception is written to the log.
                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + "\t\tUpdate Fail In Inventory Ledger And Inventory. ";
                                            toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + "\t\tUpdate Fail In Inventory Ledger And Inventory. ";
                                            // Appends the time, the exception type, the message
                                            // and the stack trace from its last space onward,
                                            // which usually keeps only the trace's final number. A
                                            // null StackTrace would throw here and reach the
                                            // outermost handler.
                                            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
                                        }
                                    }
                                    else
                                    {

                                        // The user is told to add items, but the method still
                                        // reaches this.Close below, so the form closes with
                                        // nothing saved.
                                        MessageBox.Show("Please Enter Some Items");
                                    }
                                }
                            }

                            // The form closes whenever the save ran, including after failed
                            // ExtraData, ledger or inventory steps and after the silent customer
                            // or grid checks; only the two "Fail" returns keep it open.
                            this.Close();
                        }
                        else
                        {
                            // Reached when the Collection dialog left status false. The form stays
                            // open so the user can try again.
                            MessageBox.Show("Operation Fail.");
                        }
                    }
                }
                else
                {
                    // No password is required on this path: the same payment, header, ExtraData,
                    // line-item, ledger and inventory sequence runs straight away.
                    PaymentCheckSales ff = new PaymentCheckSales();


                    // Same company setting lookup, keyed by Company_ID and the 'allow case memo'
                    // name.
                    DataTable dt37 = new DataTable();
                    dt37 = Database.Select("Select Parameter_Value from Company_Parameter where Parameter_ID = " + Company_ID + " and Parameter_Name = 'allow case memo'");

                    try
                    {
                        // A value of "true" in any letter case opens the payment dialog. Anything
                        // that is not a Boolean string throws into the catch.
                        if (Convert.ToBoolean(dt37.Rows[0][0].ToString().ToLower()))
                        {
                            // status starts false so the save depends on what the dialog leaves in
                            // it.
                            ff.status = false;
                            // The Collection dialog is modal; the code resumes after it closes and
                            // reads ff.status.
                            Collection r1 = new Collection("Edit", Convert.ToInt64(Company_ID), Convert.ToDouble(TotalGrand.Text.ToString()), ff, Invoice_IDtxt.Text.ToString());
                            r1.ShowDialog();

                            // Payments are replaced only when the dialog left status true.
                            if (ff.status)
                            {
                                // All earlier payment rows for this invoice and company are
                                // removed first.
                                DeleteCollectionPayments(Invoice_IDtxt.Text.ToString());


                                // Entries are inserted in array order, and each failure is skipped
                                // one at a time.
                                for (int i = 0; i < ff.paymentTypeOpetion.Length; i++)
                                {
                                    // An entry whose Name, Amount or Des is null throws inside
                                    // this try and is dropped.
                                    try
                                    {
                                        AddCollectionPayment(Invoice_IDtxt.Text.ToString(), ff.paymentTypeOpetion[i].Name.ToString(), ff.paymentTypeOpetion[i].Amount.ToString(), ff.paymentTypeOpetion[i].Des.ToString());
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }


                        else
                        {
                            // Setting off: no dialog, and the save proceeds.
                            ff.status = true;
                        }
                    }
                    catch
                    {
                        // Setting missing or unreadable, or a payment step threw: the save still
                        // proceeds.
                        ff.status = true;
                    }

                    // If the dialog did not leave status true, the save is refused.
                    if (ff.status)
                    {
                        // Each label is reset to the invoice ID, and later stages add their
                        // results to it.
                        toolStripStatusLabel1.Text = "Edit Sales Invoice ID : " + Invoice_IDtxt.Text.ToString() + "  " + "\t";
                        toolStripStatusLabel2.Text = "Edit Sales Invoice ID : " + Invoice_IDtxt.Text.ToString() + "  " + "\t";

                        // Per-item quantity totals for this save, keyed by item ID text.
                        Dictionary<string, double> dictionary22 = new Dictionary<string, double>();
                        string ct = "";
                        string he; DateTime dd; string ko;
                        bool error = false;

                        // No customer text means no save, yet the form still closes.
                        if (comboBox1.Text.ToString() != "")
                        {
                            // An empty grid also skips the save without a message.
                            if (dataGridView3.Rows.Count > 0)
                            {
                                // ko holds the raw invoice ID until after the ExtraData and
                                // line-item writes.
                                ko = Invoice_IDtxt.Text.ToString();
                                // Throws when nothing is selected, which sends control to the
                                // outermost handler.
                                ct = comboBox1.SelectedValue.ToString();
                                // The grand total's displayed text, converted to a number wherever
                                // it is used.
                                he = TotalGrand.Text.ToString();
                                // The invoice date, stamped on ILedger rows inserted for this
                                // invoice.
                                dd = dateTimePicker1.Value;

                                // The first grid row must show an item in its first cell.
                                if (dataGridView3.Rows[0].Cells[0].FormattedValue.ToString().ToString() != "")
                                {

                                    // Same header write as the password path, with commas removed
                                    // from every total before it is passed.
                                    if (Database.UpdateInvoiceSales(Invoice_IDtxt.Text.ToString(), Convert.ToInt64(Company_ID), dateTimePicker1.Value, Referencetxt.Text.ToString(), dateTimePicker2.Value, comboBox1.SelectedValue.ToString(), Billingtxt.Text.ToString(), Shippingtxt.Text.ToString(), TotalInvoce.Text.ToString().Replace(",", ""),
                                        comboBox2.Text.ToString().Replace(",", ""), TotalGrand.Text.ToString().Replace(",", ""), TotalDiscount.Text.ToString().Replace(",", ""), TotalTaxable.Text.ToString().Replace(",", ""), TotalIGST.Text.ToString().Replace(",", ""), TotalCGST.Text.ToString().Replace(",", ""), TotalSGST.Text.ToString().Replace(",", ""), TotalCESS.Text.ToString().Replace(",", ""), EOGSTIN.Text.ToString(), EMID.Text.ToString(), GSTIN.Text.ToString(), B2B.Text.ToString()) > 0)
                                    {
                                        // The ExtraData handler on this path also empties the grid
                                        // when it reports an error.
                                        try
                                        {
                                            // The query decides update versus insert by its row
                                            // count alone.
                                            if (Database.Select("select ID,Invoice_ID,TallyFormatExTerms_of_Delivery,TallyFormatExMode_Terms_of_Payment,TallyFormatExSuppliers_Ref,TallyFormatExOther_Reference,TallyFormatExPurchase_Order_No,strftime(\"%d-%m-%Y\", TallyFormatExDated),TallyLRFormatSuppliers_Ref,TallyLRFormatMode_Terms_of_Payment,TallyLRFormatDelivery_Challan,strftime(\"%d-%m-%Y\", TallyLRFormatDelivery_Date),TallyLRFormatPurchase_Order_No,strftime(\"%d-%m-%Y\", TallyLRFormatPurchase_Order_Date),TallyLRFormatTransportation_Mode,TallyLRFormatTransport_Company,TallyLRFormatVehicle_No,strftime(\"%d-%m-%Y\", TallyLRFormatDespatch_Date),TallyLRFormatL_R_No,Tally_FormatDelivery_Note,Tally_FormatMode_Terms_of_Payment,Tally_FormatSuppliers_Ref,Tally_FormatOther_Reference,Tally_FormatBuyer_Order_No,strftime(\"%d-%m-%Y\", Tally_FormatDated),Tally_FormatDespatch_Document_No,strftime(\"%d-%m-%Y\", Tally_FormatDelivery_Note_Date),Tally_FormatDespatched_Through,Tally_FormatTerms_of_Delivery,WithoutGSTPayment_Terms,strftime(\"%d-%m-%Y\", Payment_Due_Date),EXTRA_ID from ExtraData where Invoice_ID = '" + ko + "' and EXTRA_ID = " + Convert.ToInt64(Company_ID) + "").Rows.Count > 0)
                                            {
                                                // A null or empty grid blanks the existing row
                                                // instead of writing values.
                                                if (extraData != null)
                                                {
                                                    if (extraData.Rows.Count > 0)
                                                    {

                                                        // The update runs on its own connection, which is
                                                        // opened inside the command's using block.
                                                        SQLiteConnection oCon2 = new SQLiteConnection(connectionString);
                                                        using (SQLiteCommand oCmd = new SQLiteCommand(oCon2))
                                                        {
                                                            oCon2.Open();
                                                            String query;
                                                            query = "";

                                                            // The first five text parameters, @extra0 to
                                                            // @extra4, come from rows 0 to 4.
                                                            query = "update ExtraData set TallyFormatExTerms_of_Delivery=" + AddExtraDataParameter(oCmd, 0) + ",TallyFormatExMode_Terms_of_Payment=" + AddExtraDataParameter(oCmd, 1) + ",TallyFormatExSuppliers_Ref=" + AddExtraDataParameter(oCmd, 2) + ",TallyFormatExOther_Reference=" + AddExtraDataParameter(oCmd, 3) + ",TallyFormatExPurchase_Order_No=" + AddExtraDataParameter(oCmd, 4) + ",";

                                                            // A blank row 5 writes '' instead of binding @date.
                                                            if (extraData.Rows[5].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                // The date branch appends @date along with rows 6 to
                                                                // 8.
                                                                query = query + "TallyFormatExDated=@date,TallyLRFormatSuppliers_Ref=" + AddExtraDataParameter(oCmd, 6) + ",TallyLRFormatMode_Terms_of_Payment=" + AddExtraDataParameter(oCmd, 7) + ",TallyLRFormatDelivery_Challan=" + AddExtraDataParameter(oCmd, 8) + ",";

                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date", DbType.Date);
                                                                // Parsing is strict, month first, and any mismatch
                                                                // abandons the ExtraData write.
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[5].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }

                                                            else
                                                            {
                                                                // The blank-date branch still binds rows 6 to 8.
                                                                query = query + "TallyFormatExDated='',TallyLRFormatSuppliers_Ref=" + AddExtraDataParameter(oCmd, 6) + ",TallyLRFormatMode_Terms_of_Payment=" + AddExtraDataParameter(oCmd, 7) + ",TallyLRFormatDelivery_Challan=" + AddExtraDataParameter(oCmd, 8) + ",";

                                                            }


                                                            // Row 9 is the LR delivery date.
                                                            if (extraData.Rows[9].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "TallyLRFormatDelivery_Date=@date1,TallyLRFormatPurchase_Order_No=" + AddExtraDataParameter(oCmd, 10) + ",";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date1", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[9].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }

                                                            else
                                                            {
                                                                // Blank delivery date: only row 10's text is bound.
                                                                query = query + "TallyLRFormatDelivery_Date='',TallyLRFormatPurchase_Order_No=" + AddExtraDataParameter(oCmd, 10) + ",";
                                                            }

                                                            // Row 11 is the LR purchase order date, with
                                                            // transport details in rows 12 to 14.
                                                            if (extraData.Rows[11].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "TallyLRFormatPurchase_Order_Date=@date2,TallyLRFormatTransportation_Mode=" + AddExtraDataParameter(oCmd, 12) + ",TallyLRFormatTransport_Company=" + AddExtraDataParameter(oCmd, 13) + ",TallyLRFormatVehicle_No=" + AddExtraDataParameter(oCmd, 14) + ",";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date2", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[11].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }


                                                            else
                                                            {
                                                                query = query + "TallyLRFormatPurchase_Order_Date='',TallyLRFormatTransportation_Mode=" + AddExtraDataParameter(oCmd, 12) + ",TallyLRFormatTransport_Company=" + AddExtraDataParameter(oCmd, 13) + ",TallyLRFormatVehicle_No=" + AddExtraDataParameter(oCmd, 14) + ",";

                                                            }


                                                            // Row 15 is the despatch date, with six text fields
                                                            // after it.
                                                            if (extraData.Rows[15].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "TallyLRFormatDespatch_Date=@date3,TallyLRFormatL_R_No=" + AddExtraDataParameter(oCmd, 16) + ",Tally_FormatDelivery_Note=" + AddExtraDataParameter(oCmd, 17) + ",Tally_FormatMode_Terms_of_Payment=" + AddExtraDataParameter(oCmd, 18) + ",Tally_FormatSuppliers_Ref=" + AddExtraDataParameter(oCmd, 19) + ",Tally_FormatOther_Reference=" + AddExtraDataParameter(oCmd, 20) + ",Tally_FormatBuyer_Order_No=" + AddExtraDataParameter(oCmd, 21) + ",";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date3", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[15].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }

                                                            else
                                                            {
                                                                query = query + "TallyLRFormatDespatch_Date='',TallyLRFormatL_R_No=" + AddExtraDataParameter(oCmd, 16) + ",Tally_FormatDelivery_Note=" + AddExtraDataParameter(oCmd, 17) + ",Tally_FormatMode_Terms_of_Payment=" + AddExtraDataParameter(oCmd, 18) + ",Tally_FormatSuppliers_Ref=" + AddExtraDataParameter(oCmd, 19) + ",Tally_FormatOther_Reference=" + AddExtraDataParameter(oCmd, 20) + ",Tally_FormatBuyer_Order_No=" + AddExtraDataParameter(oCmd, 21) + ",";

                                                            }


                                                            // Row 22 is the plain-format date, with the despatch
                                                            // document number after it.
                                                            if (extraData.Rows[22].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "Tally_FormatDated=@date4,Tally_FormatDespatch_Document_No=" + AddExtraDataParameter(oCmd, 23) + ",";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date4", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[22].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }

                                                            else
                                                            {
                                                                query = query + "Tally_FormatDated='',Tally_FormatDespatch_Document_No=" + AddExtraDataParameter(oCmd, 23) + ",";

                                                            }


                                                            // Row 24 is the delivery note date, with three text
                                                            // fields after it.
                                                            if (extraData.Rows[24].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "Tally_FormatDelivery_Note_Date=@date5,Tally_FormatDespatched_Through=" + AddExtraDataParameter(oCmd, 25) + ",Tally_FormatTerms_of_Delivery=" + AddExtraDataParameter(oCmd, 26) + ",WithoutGSTPayment_Terms=" + AddExtraDataParameter(oCmd, 27) + ",";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date5", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[24].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }

                                                            else
                                                            {
                                                                query = query + "Tally_FormatDelivery_Note_Date='',Tally_FormatDespatched_Through=" + AddExtraDataParameter(oCmd, 25) + ",Tally_FormatTerms_of_Delivery=" + AddExtraDataParameter(oCmd, 26) + ",WithoutGSTPayment_Terms=" + AddExtraDataParameter(oCmd, 27) + ",";

                                                            }

                                                            // Row 28 is the due date, grouped with the Multi
                                                            // text fields from rows 29, 31 and 33.
                                                            if (extraData.Rows[28].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "Payment_Due_Date=@date6,MultiChallan_No=" + AddExtraDataParameter(oCmd, 29) + ",MultiOrder_No=" + AddExtraDataParameter(oCmd, 31) + ",MultiDespatched_Through=" + AddExtraDataParameter(oCmd, 33) + ",";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date6", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[28].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }
                                                            else
                                                            {
                                                                query = query + "Payment_Due_Date='',MultiChallan_No=" + AddExtraDataParameter(oCmd, 29) + ",MultiOrder_No=" + AddExtraDataParameter(oCmd, 31) + ",MultiDespatched_Through=" + AddExtraDataParameter(oCmd, 33) + ",";
                                                            }
                                                            // Row 30's date is bound as @date8 in this
                                                            // statement.
                                                            if (extraData.Rows[30].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "MultiChallan_Date=@date8, ";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date8", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[30].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }
                                                            else
                                                            {
                                                                query = query + "MultiChallan_Date='', ";
                                                            }
                                                            // Row 32's date as @date7, and the consignee fields
                                                            // with the WHERE clause end the statement.
                                                            if (extraData.Rows[32].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "MultiOrder_Date=@date7,Consignee_Name=" + AddExtraDataParameter(oCmd, 34) + ",Consignee_Address=" + AddExtraDataParameter(oCmd, 35) + ",State_Name=" + AddExtraDataParameter(oCmd, 36) + ",GSTIN=" + AddExtraDataParameter(oCmd, 37) + ",Contact_Person=" + AddExtraDataParameter(oCmd, 38) + ",Contact_Num=" + AddExtraDataParameter(oCmd, 39) + ",Email=" + AddExtraDataParameter(oCmd, 40) + "  where Invoice_ID = @invoiceId";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date7", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[32].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;

                                                            }


                                                            else
                                                            {
                                                                query = query + "MultiOrder_Date='',Consignee_Name=" + AddExtraDataParameter(oCmd, 34) + ",Consignee_Address=" + AddExtraDataParameter(oCmd, 35) + ",State_Name=" + AddExtraDataParameter(oCmd, 36) + ",GSTIN=" + AddExtraDataParameter(oCmd, 37) + ",Contact_Person=" + AddExtraDataParameter(oCmd, 38) + ",Contact_Num=" + AddExtraDataParameter(oCmd, 39) + ",Email=" + AddExtraDataParameter(oCmd, 40) + " where Invoice_ID = @invoiceId";
                                                            }

                                                            // The raw invoice text is bound for the WHERE
                                                            // clause.
                                                            oCmd.Parameters.AddWithValue("@invoiceId", ko);
                                                            oCmd.CommandText = query;
                                                            // Runs the assembled UPDATE; the affected-row count
                                                            // is not inspected.
                                                            oCmd.ExecuteNonQuery();

                                                            oCon2.Close();
                                                            // The grid is emptied once the write has returned.
                                                            if (extraData != null)
                                                            {
                                                                if (extraData.Rows.Count > 0)
                                                                {
                                                                    extraData.Rows.Clear();
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // An empty grid with an existing row: every field is
                                                        // blanked.
                                                        SQLiteConnection oCon3 = new SQLiteConnection(connectionString);
                                                        using (SQLiteCommand oCmd = new SQLiteCommand(oCon3))
                                                        {
                                                            oCon3.Open();
                                                            String query;
                                                            query = "";


                                                            // No grid values are read in this statement.
                                                            query = "update ExtraData set TallyFormatExTerms_of_Delivery='',TallyFormatExMode_Terms_of_Payment='',TallyFormatExSuppliers_Ref='',TallyFormatExOther_Reference='',TallyFormatExPurchase_Order_No='',";

                                                            query = query + "TallyFormatExDated='',TallyLRFormatSuppliers_Ref='',TallyLRFormatMode_Terms_of_Payment='',TallyLRFormatDelivery_Challan='',";

                                                            query = query + "TallyLRFormatDelivery_Date='',TallyLRFormatPurchase_Order_No='',";

                                                            query = query + "TallyLRFormatPurchase_Order_Date='',TallyLRFormatTransportation_Mode='',TallyLRFormatTransport_Company='',TallyLRFormatVehicle_No='',";

                                                            query = query + "TallyLRFormatDespatch_Date='',TallyLRFormatL_R_No='',Tally_FormatDelivery_Note='',Tally_FormatMode_Terms_of_Payment='',Tally_FormatSuppliers_Ref='',Tally_FormatOther_Reference='',Tally_FormatBuyer_Order_No='',";


                                                            query = query + "Tally_FormatDated='',Tally_FormatDespatch_Document_No='',";


                                                            query = query + "Tally_FormatDelivery_Note_Date='',Tally_FormatDespatched_Through='',Tally_FormatTerms_of_Delivery='',WithoutGSTPayment_Terms='',";


                                                            query = query + "Payment_Due_Date='',MultiChallan_No='',MultiChallan_Date='',MultiOrder_No='',MultiOrder_Date='',MultiDespatched_Through='',Consignee_Name='',Consignee_Address='',State_Name='',GSTIN='',Contact_Person='',Contact_Num='',Email='' where Invoice_ID = @invoiceId";

                                                            oCmd.Parameters.AddWithValue("@invoiceId", ko);
                                                            oCmd.CommandText = query;
                                                            oCmd.ExecuteNonQuery();

                                                            oCon3.Close();
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // A null grid also blanks the existing row.
                                                    SQLiteConnection oCon10 = new SQLiteConnection(connectionString);
                                                    using (SQLiteCommand oCmd = new SQLiteCommand(oCon10))
                                                    {
                                                        oCon10.Open();
                                                        String query;
                                                        query = "";

                                                        query = "update ExtraData set TallyFormatExTerms_of_Delivery='',TallyFormatExMode_Terms_of_Payment='',TallyFormatExSuppliers_Ref='',TallyFormatExOther_Reference='',TallyFormatExPurchase_Order_No='',";

                                                        query = query + "TallyFormatExDated='',TallyLRFormatSuppliers_Ref='',TallyLRFormatMode_Terms_of_Payment='',TallyLRFormatDelivery_Challan='',";

                                                        query = query + "TallyLRFormatDelivery_Date='',TallyLRFormatPurchase_Order_No='',";

                                                        query = query + "TallyLRFormatPurchase_Order_Date='',TallyLRFormatTransportation_Mode='',TallyLRFormatTransport_Company='',TallyLRFormatVehicle_No='',";

                                                        query = query + "TallyLRFormatDespatch_Date='',TallyLRFormatL_R_No='',Tally_FormatDelivery_Note='',Tally_FormatMode_Terms_of_Payment='',Tally_FormatSuppliers_Ref='',Tally_FormatOther_Reference='',Tally_FormatBuyer_Order_No='',";


                                                        query = query + "Tally_FormatDated='',Tally_FormatDespatch_Document_No='',";


                                                        query = query + "Tally_FormatDelivery_Note_Date='',Tally_FormatDespatched_Through='',Tally_FormatTerms_of_Delivery='',WithoutGSTPayment_Terms='',";


                                                        query = query + "Payment_Due_Date='',MultiChallan_No='',MultiChallan_Date='',MultiOrder_No='',MultiOrder_Date='',MultiDespatched_Through='',Consignee_Name='',Consignee_Address='',State_Name='',GSTIN='',Contact_Person='',Contact_Num='',Email='' where Invoice_ID = @invoiceId";

                                                        oCmd.Parameters.AddWithValue("@invoiceId", ko);
                                                        oCmd.CommandText = query;
                                                        oCmd.ExecuteNonQuery();

                                                        oCon10.Close();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // No ExtraData row yet: one is inserted from the
                                                // grid, or blank when the grid is null or empty.
                                                if (extraData != null)
                                                {
                                                    if (extraData.Rows.Count > 0)
                                                    {
                                                        SQLiteConnection oCon2 = new SQLiteConnection(connectionString);
                                                        using (SQLiteCommand oCmd = new SQLiteCommand(oCon2))
                                                        {
                                                            oCon2.Open();
                                                            String query;
                                                            query = "";
                                                            // The column and VALUES order must stay aligned with
                                                            // the grid row order, with EXTRA_ID placed after the
                                                            // due date.
                                                            query = "Insert into ExtraData(Invoice_ID,TallyFormatExTerms_of_Delivery,TallyFormatExMode_Terms_of_Payment,TallyFormatExSuppliers_Ref,TallyFormatExOther_Reference,TallyFormatExPurchase_Order_No,TallyFormatExDated,TallyLRFormatSuppliers_Ref,TallyLRFormatMode_Terms_of_Payment,TallyLRFormatDelivery_Challan,TallyLRFormatDelivery_Date,TallyLRFormatPurchase_Order_No,TallyLRFormatPurchase_Order_Date,TallyLRFormatTransportation_Mode,TallyLRFormatTransport_Company,TallyLRFormatVehicle_No,TallyLRFormatDespatch_Date,TallyLRFormatL_R_No,Tally_FormatDelivery_Note,Tally_FormatMode_Terms_of_Payment,Tally_FormatSuppliers_Ref,Tally_FormatOther_Reference,Tally_FormatBuyer_Order_No,Tally_FormatDated,Tally_FormatDespatch_Document_No,Tally_FormatDelivery_Note_Date,Tally_FormatDespatched_Through,Tally_FormatTerms_of_Delivery,WithoutGSTPayment_Terms,Payment_Due_Date,EXTRA_ID,MultiChallan_No,MultiChallan_Date,MultiOrder_No,MultiOrder_Date,MultiDespatched_Through,Consignee_Name,Consignee_Address,State_Name,GSTIN,Contact_Person,Contact_Num,Email) values(@invoiceId," + AddExtraDataParameter(oCmd, 0) + "," + AddExtraDataParameter(oCmd, 1) + "," + AddExtraDataParameter(oCmd, 2) + "," + AddExtraDataParameter(oCmd, 3) + "," + AddExtraDataParameter(oCmd, 4) + ",";



                                                            // The date slot for row 5 comes after the five text
                                                            // values.
                                                            if (extraData.Rows[5].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "@date," + AddExtraDataParameter(oCmd, 6) + "," + AddExtraDataParameter(oCmd, 7) + "," + AddExtraDataParameter(oCmd, 8) + ",";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[5].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }

                                                            else
                                                            {
                                                                query = query + "''," + AddExtraDataParameter(oCmd, 6) + "," + AddExtraDataParameter(oCmd, 7) + "," + AddExtraDataParameter(oCmd, 8) + ",";

                                                            }


                                                            if (extraData.Rows[9].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "@date1," + AddExtraDataParameter(oCmd, 10) + ",";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date1", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[9].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }


                                                            else
                                                            {
                                                                query = query + "''," + AddExtraDataParameter(oCmd, 10) + ",";
                                                            }


                                                            if (extraData.Rows[11].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "@date2," + AddExtraDataParameter(oCmd, 12) + "," + AddExtraDataParameter(oCmd, 13) + "," + AddExtraDataParameter(oCmd, 14) + ",";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date2", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[11].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }
                                                            else
                                                            {
                                                                query = query + "''," + AddExtraDataParameter(oCmd, 12) + "," + AddExtraDataParameter(oCmd, 13) + "," + AddExtraDataParameter(oCmd, 14) + ",";
                                                            }


                                                            if (extraData.Rows[15].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "@date3," + AddExtraDataParameter(oCmd, 16) + "," + AddExtraDataParameter(oCmd, 17) + "," + AddExtraDataParameter(oCmd, 18) + "," + AddExtraDataParameter(oCmd, 19) + "," + AddExtraDataParameter(oCmd, 20) + "," + AddExtraDataParameter(oCmd, 21) + ",";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date3", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[15].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }
                                                            else
                                                            {
                                                                query = query + "''," + AddExtraDataParameter(oCmd, 16) + "," + AddExtraDataParameter(oCmd, 17) + "," + AddExtraDataParameter(oCmd, 18) + "," + AddExtraDataParameter(oCmd, 19) + "," + AddExtraDataParameter(oCmd, 20) + "," + AddExtraDataParameter(oCmd, 21) + ",";
                                                            }


                                                            if (extraData.Rows[22].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "@date4," + AddExtraDataParameter(oCmd, 23) + ",";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date4", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[22].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }
                                                            else
                                                            {
                                                                query = query + "''," + AddExtraDataParameter(oCmd, 23) + ",";

                                                            }


                                                            if (extraData.Rows[24].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "@date5," + AddExtraDataParameter(oCmd, 25) + "," + AddExtraDataParameter(oCmd, 26) + "," + AddExtraDataParameter(oCmd, 27) + ",";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date5", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[24].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;

                                                            }
                                                            else
                                                            {
                                                                query = query + "''," + AddExtraDataParameter(oCmd, 25) + "," + AddExtraDataParameter(oCmd, 26) + "," + AddExtraDataParameter(oCmd, 27) + ",";
                                                            }


                                                            if (extraData.Rows[28].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                // Company_ID fills EXTRA_ID between the due date and
                                                                // MultiChallan_No.
                                                                query = query + "@date6," + Company_ID + "," + AddExtraDataParameter(oCmd, 29) + ",";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date6", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[28].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }

                                                            else
                                                            {
                                                                query = query + "''," + Company_ID + "," + AddExtraDataParameter(oCmd, 29) + ",";
                                                            }
                                                            // Row 30's date is bound as @date7 in this INSERT.
                                                            if (extraData.Rows[30].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "@date7," + AddExtraDataParameter(oCmd, 31) + ",";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date7", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[30].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }

                                                            else
                                                            {
                                                                query = query + "''," + AddExtraDataParameter(oCmd, 31) + ",";

                                                            }
                                                            // Row 32's date as @date8, and the statement's
                                                            // closing parenthesis follows.
                                                            if (extraData.Rows[32].Cells[2].Value.ToString().Trim() != "")
                                                            {
                                                                query = query + "@date8," + AddExtraDataParameter(oCmd, 33) + "," + AddExtraDataParameter(oCmd, 34) + "," + AddExtraDataParameter(oCmd, 35) + "," + AddExtraDataParameter(oCmd, 36) + "," + AddExtraDataParameter(oCmd, 37) + "," + AddExtraDataParameter(oCmd, 38) + "," + AddExtraDataParameter(oCmd, 39) + "," + AddExtraDataParameter(oCmd, 40) + ")";
                                                                var tallyFormatExDated = oCmd.Parameters.Add("@date8", DbType.Date);
                                                                DateTime dtIME = DateTime.ParseExact(extraData.Rows[32].Cells[2].Value.ToString(), @"MM-dd-yyyy", CultureInfo.InvariantCulture);
                                                                tallyFormatExDated.Value = dtIME;
                                                            }
                                                            else
                                                            {
                                                                query = query + "''," + AddExtraDataParameter(oCmd, 33) + "," + AddExtraDataParameter(oCmd, 34) + "," + AddExtraDataParameter(oCmd, 35) + "," + AddExtraDataParameter(oCmd, 36) + "," + AddExtraDataParameter(oCmd, 37) + "," + AddExtraDataParameter(oCmd, 38) + "," + AddExtraDataParameter(oCmd, 39) + "," + AddExtraDataParameter(oCmd, 40) + ")";

                                                            }

                                                            // @invoiceId fills the leading VALUES slot.
                                                            oCmd.Parameters.AddWithValue("@invoiceId", ko);
                                                            oCmd.CommandText = query;
                                                            oCmd.ExecuteNonQuery();

                                                            oCon2.Close();
                                                            if (extraData != null)
                                                            {
                                                                if (extraData.Rows.Count > 0)
                                                                {
                                                                    extraData.Rows.Clear();
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // An empty grid inserts a row that is blank apart
                                                        // from Invoice_ID and EXTRA_ID.
                                                        SQLiteConnection oCon3 = new SQLiteConnection(connectionString);
                                                        using (SQLiteCommand oCmd = new SQLiteCommand(oCon3))
                                                        {
                                                            oCon3.Open();
                                                            String query;
                                                            query = "";
                                                            // Only the invoice ID parameter and the spliced
                                                            // Company_ID carry data.
                                                            query = "Insert into ExtraData(Invoice_ID,TallyFormatExTerms_of_Delivery,TallyFormatExMode_Terms_of_Payment,TallyFormatExSuppliers_Ref,TallyFormatExOther_Reference,TallyFormatExPurchase_Order_No,TallyFormatExDated,TallyLRFormatSuppliers_Ref,TallyLRFormatMode_Terms_of_Payment,TallyLRFormatDelivery_Challan,TallyLRFormatDelivery_Date,TallyLRFormatPurchase_Order_No,TallyLRFormatPurchase_Order_Date,TallyLRFormatTransportation_Mode,TallyLRFormatTransport_Company,TallyLRFormatVehicle_No,TallyLRFormatDespatch_Date,TallyLRFormatL_R_No,Tally_FormatDelivery_Note,Tally_FormatMode_Terms_of_Payment,Tally_FormatSuppliers_Ref,Tally_FormatOther_Reference,Tally_FormatBuyer_Order_No,Tally_FormatDated,Tally_FormatDespatch_Document_No,Tally_FormatDelivery_Note_Date,Tally_FormatDespatched_Through,Tally_FormatTerms_of_Delivery,WithoutGSTPayment_Terms,Payment_Due_Date,EXTRA_ID,MultiChallan_No,MultiChallan_Date,MultiOrder_No,MultiOrder_Date,MultiDespatched_Through,Consignee_Name,Consignee_Address,State_Name,GSTIN,Contact_Person,Contact_Num,Email) values(@invoiceId,'','','','','','','','','','','','','','','','','','','','','','','','','','','','',''," + Company_ID + ",'','','','','','','','','','','','')";
                                                            oCmd.Parameters.AddWithValue("@invoiceId", ko);
                                                            oCmd.CommandText = query;
                                                            oCmd.ExecuteNonQuery();

                                                            oCon3.Close();
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // A null grid inserts the same blank row.
                                                    SQLiteConnection oCon20 = new SQLiteConnection(connectionString);
                                                    using (SQLiteCommand oCmd = new SQLiteCommand(oCon20))
                                                    {
                                                        oCon20.Open();
                                                        String query;
                                                        query = "";
                                                        query = "Insert into ExtraData(Invoice_ID,TallyFormatExTerms_of_Delivery,TallyFormatExMode_Terms_of_Payment,TallyFormatExSuppliers_Ref,TallyFormatExOther_Reference,TallyFormatExPurchase_Order_No,TallyFormatExDated,TallyLRFormatSuppliers_Ref,TallyLRFormatMode_Terms_of_Payment,TallyLRFormatDelivery_Challan,TallyLRFormatDelivery_Date,TallyLRFormatPurchase_Order_No,TallyLRFormatPurchase_Order_Date,TallyLRFormatTransportation_Mode,TallyLRFormatTransport_Company,TallyLRFormatVehicle_No,TallyLRFormatDespatch_Date,TallyLRFormatL_R_No,Tally_FormatDelivery_Note,Tally_FormatMode_Terms_of_Payment,Tally_FormatSuppliers_Ref,Tally_FormatOther_Reference,Tally_FormatBuyer_Order_No,Tally_FormatDated,Tally_FormatDespatch_Document_No,Tally_FormatDelivery_Note_Date,Tally_FormatDespatched_Through,Tally_FormatTerms_of_Delivery,WithoutGSTPayment_Terms,Payment_Due_Date,EXTRA_ID,MultiChallan_No,MultiChallan_Date,MultiOrder_No,MultiOrder_Date,MultiDespatched_Through,Consignee_Name,Consignee_Address,State_Name,GSTIN,Contact_Person,Contact_Num,Email) values(@invoiceId,'','','','','','','','','','','','','','','','','','','','','','','','','','','','',''," + Company_ID + ",'','','','','','','','','','','','')";
                                                        oCmd.Parameters.AddWithValue("@invoiceId", ko);
                                                        oCmd.CommandText = query;
                                                        oCmd.ExecuteNonQuery();

                                                        oCon20.Close();
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // This handler empties extraData before showing the
                                            // message, so the grid's values are gone whether or
                                            // not the write failed.
                                            if (extraData != null)
                                            {
                                                if (extraData.Rows.Count > 0)
                                                {
                                                    extraData.Rows.Clear();
                                                }
                                            }
                                            // The error is shown, and the save then continues with
                                            // the line items.
                                            MessageBox.Show(ex.GetType() + "\n" + ex.Message);
                                        }

                                        // Runs with the Invoice_ID and Company_ID members before
                                        // any line is added.
                                        Database.DeleteInvoiceList(Invoice_ID, Company_ID);

                                        List<int> rslt = new List<int>();
                                        // The grid's last row is excluded by the Count - 1 bound.
                                        for (int i = 0; i < dataGridView3.Rows.Count - 1; i++)
                                        {
                                            // A non-numeric first cell throws here, outside any
                                            // inner handler.
                                            long itemId = Convert.ToInt64(dataGridView3.Rows[i].Cells[0].Value);

                                            // Rows with a blank first cell are neither tallied nor
                                            // written.
                                            if (dataGridView3.Rows[i].Cells[0].FormattedValue.ToString().ToString() != "")
                                            {
                                                try
                                                {
                                                    // The first occurrence of an item creates its total
                                                    // and later ones add to it; quantities of 4, 1 and 2
                                                    // for one item give 7.
                                                    if (!dictionary22.ContainsKey(itemId.ToString()))
                                                    {
                                                        if (dataGridView3.Rows[i].Cells[4].FormattedValue.ToString().Trim() != "")
                                                            dictionary22.Add(itemId.ToString(), Convert.ToDouble(dataGridView3.Rows[i].Cells[4].FormattedValue.ToString()));
                                                        else
                                                            dictionary22.Add(itemId.ToString(), 0.0);
                                                    }
                                                    else
                                                    {
                                                        if (dataGridView3.Rows[i].Cells[4].FormattedValue.ToString().Trim() != "")
                                                            dictionary22[itemId.ToString()] = dictionary22[itemId.ToString()] + Convert.ToDouble(dataGridView3.Rows[i].Cells[4].FormattedValue.ToString());
                                                        else
                                                            dictionary22[itemId.ToString()] = dictionary22[itemId.ToString()] + 0.0;
                                                    }
                                                }
                                                catch { }

                                                // Writes the line from cells 2 to 6 and 8 to 18 with
                                                // commas removed from the numeric cells, and keeps
                                                // the result for the failure check.
                                                rslt.Add(Database.AddInvoiceList(Invoice_IDtxt.Text.ToString(), itemId, dataGridView3.Rows[i].Cells[2].FormattedValue.ToString(),
                                                        dataGridView3.Rows[i].Cells[3].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[4].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[5].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[6].FormattedValue.ToString().Replace(",", ""),
                                                        dataGridView3.Rows[i].Cells[8].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[9].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[10].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[11].FormattedValue.ToString().Replace(",", ""),
                                                        dataGridView3.Rows[i].Cells[12].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[13].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[14].FormattedValue.ToString().Replace(",", ""),
                                                        dataGridView3.Rows[i].Cells[15].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[16].FormattedValue.ToString().Replace(",", ""), dataGridView3.Rows[i].Cells[17].FormattedValue.ToString().Replace(",", ""), Company_ID.ToString(), dataGridView3.Rows[i].Cells[18].FormattedValue.ToString()));
                                            }

                                        }
                                        // Any result of zero or less marks the save as failed.
                                        for (int i = 0; i < rslt.Count; i++)
                                        {
                                            if (rslt[i] <= 0)
                                            {
                                                error = true;
                                            }
                                        }

                                        // Every line written: confirm, then refresh the search and
                                        // summary views.
                                        if (!error)
                                        {
                                            MessageBox.Show("Update Successfully");

                                            addSalesSearch();
                                            summarySale();
                                            // selectData9 runs when either of the two button
                                            // values reads "Search".
                                            if (buttonvalue1.ToString() == "Search" || buttonvalue2.ToString() == "Search")
                                            {
                                                selectData9();
                                            }

                                        }
                                        else
                                        {
                                            // A failed line ends the save here, so no ledger,
                                            // inventory or close step runs.
                                            MessageBox.Show("Fail");
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        // A header write that changed nothing also ends the save
                                        // here.
                                        MessageBox.Show("Fail");
                                        return;
                                    }
                                    // Single quotes are doubled now, because the statements that
                                    // follow embed ko inside quoted SQL literals.
                                    ko = ko.Replace("'", "''");



                                    try
                                    {
                                        // Same customer as ContactID: adjust the existing posting
                                        // in place.
                                        if (ContactID == Convert.ToInt64(ct.ToString()))
                                        {
                                            DataTable dt4 = new DataTable();
                                            int r1 = 0;
                                            int r2 = 0;
                                            // Without a Sales ledger row for the invoice, the
                                            // same-customer case writes nothing.
                                            if (Convert.ToInt64(Database.selectCount("select count(*) from Ledger where Type='Sales' and Invoice_ID = '" + ko.ToString() + "'")) > 0)
                                            {
                                                DataTable dt5 = new DataTable();
                                                dt5 = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + ct + "");
                                                if (dt5.Rows.Count > 0)
                                                {
                                                    // Example: balance 5000, new total 1500, old total
                                                    // 1200 give 4700.
                                                    double total4 = Convert.ToDouble(dt5.Rows[0][0].ToString()) - (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString()));

                                                    r1 = Database.Select1("update Contact_Ledger set Balance = " + total4 + " where ID = " + dt5.Rows[0][1].ToString() + "");

                                                    try
                                                    {

                                                        // On this path Total_outstanding is reduced by the
                                                        // difference: an outstanding of 900 with a 300
                                                        // increase becomes 600. Errors are ignored.
                                                        Database.Select1("update Invoice_Sales set Total_outstanding = Total_outstanding - (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where Invoice_ID = '" + ko.ToString() + "'");

                                                    }
                                                    catch { }

                                                    // The invoice's Sales row takes the negated new
                                                    // total, and its closing balance drops by the
                                                    // difference.
                                                    r2 = Database.Select1("update Ledger set MLedger_ID=" + Company_ID + ",Type='Sales',Balance=" + Convert.ToDouble(he.ToString()) * -1 + ",Closing_Balance= Closing_Balance - (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + "),Balance_Type='CR',Con_ID=" + ct + " where Type='Sales' and Invoice_ID = '" + ko.ToString() + "'");


                                                    if (r2 > 0)
                                                    {
                                                        // Looks for this customer's Sales rows posted after
                                                        // this invoice.
                                                        if (Convert.ToInt64(Database.selectCount("select count(*) from Ledger where Type='Sales' and ID > (select ID from Ledger where Invoice_ID = '" + ko.ToString() + "' AND MLedger_ID = " + Company_ID + " AND Con_ID = " + ct + ") AND MLedger_ID = " + Company_ID + " AND Con_ID = " + ct + "").ToString()) > 0)
                                                        {

                                                            dt4 = Database.Select("select ID From Ledger where  Invoice_ID = '" + ko.ToString() + "'");

                                                            if (dt4.Rows.Count > 0)
                                                            {
                                                                try
                                                                {
                                                                    DataTable dte5 = new DataTable();
                                                                    // Invoice IDs of the later rows, of any Type.
                                                                    dte5 = Database.Select("Select Invoice_ID from Ledger where ID > " + Convert.ToInt64(dt4.Rows[0][0].ToString()) + " And MLedger_ID = " + Company_ID + " AND Con_ID = " + ct + "");
                                                                    for (int i = 0; i < dte5.Rows.Count; i++)
                                                                    {
                                                                        try
                                                                        {
                                                                            // Each later invoice with a non-blank outstanding
                                                                            // drops by the difference.
                                                                            Database.Select1("update Invoice_Sales set Total_outstanding = Total_outstanding - (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where Invoice_ID = '" + dte5.Rows[i][0].ToString() + "' and Total_outstanding is not null and trim(Total_outstanding) != '' ");

                                                                        }
                                                                        catch { }
                                                                    }
                                                                }
                                                                catch { }

                                                                // Later closing balances drop by the difference, and
                                                                // success is reported if any changed.
                                                                if (Database.Select1("update Ledger set Closing_Balance = Closing_Balance - (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where ID > " + Convert.ToInt64(dt4.Rows[0][0].ToString()) + " And MLedger_ID = " + Company_ID + " AND Con_ID = " + ct + "") > 0)
                                                                {
                                                                    toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + "Update SuccessFully In Ledger And Account. ";
                                                                    if (buttonvalue.ToString() == "Search")
                                                                    {
                                                                        selectData12();
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        else if (r2 > 0 && r1 > 0)
                                                        {


                                                            // No later rows: success when both updates changed a
                                                            // row.
                                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Update SuccessFully In Ledger And Account. ";
                                                            if (buttonvalue.ToString() == "Search")
                                                            {
                                                                selectData12();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // No later rows and the balance update failed.
                                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";

                                                        }

                                                    }

                                                    else if (r2 > 0 && r1 > 0)
                                                    {
                                                        // Never reached with a row-count failure, since that
                                                        // case goes to the else.
                                                        toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Update SuccessFully In Ledger And Account. ";
                                                        toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Update SuccessFully In Ledger And Account. ";
                                                        if (buttonvalue.ToString() == "Search")
                                                        {
                                                            selectData12();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The Sales ledger row update changed nothing.
                                                        toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";
                                                        toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add Fail In Ledger And Account. ";
                                                    }
                                                }
                                            }

                                        }
                                        else
                                        {
                                            // The customer has changed: reverse the old posting
                                            // and charge the new customer.
                                            DataTable dtInve = new DataTable();
                                            int ledger = 0;

                                            if (Convert.ToInt64(Database.selectCount("select count(*) from Ledger where Type='Sales' and Invoice_ID = '" + ko.ToString() + "'")) > 0)
                                            {
                                                DataTable dt5 = new DataTable();
                                                // The old customer's balance row, found through
                                                // ContactID.
                                                dt5 = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + ContactID + "");
                                                if (dt5.Rows.Count > 0)
                                                {
                                                    // Adds the old total back to the old customer: 5000
                                                    // + 1200 = 6200.
                                                    double total4 = Convert.ToDouble(dt5.Rows[0][0].ToString()) - (0 - Convert.ToDouble(GrandTotalForLedger.ToString()));

                                                    Database.Select1("update Contact_Ledger set Balance = " + total4 + " where ID = " + dt5.Rows[0][1].ToString() + "");

                                                    try
                                                    {

                                                        // The invoice's outstanding is reduced by the grand
                                                        // total difference. Errors are ignored.
                                                        Database.Select1("update Invoice_Sales set Total_outstanding = Total_outstanding - (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where Invoice_ID = '" + ko.ToString() + "'");

                                                    }
                                                    catch { }

                                                    // Later rows of the old customer are checked before
                                                    // the old row is removed.
                                                    if (Convert.ToInt64(Database.selectCount("select count(*) from Ledger where  ID > (select ID from Ledger where Invoice_ID = '" + ko.ToString() + "' AND MLedger_ID = " + Company_ID + " AND Con_ID = " + ContactID + ") AND MLedger_ID = " + Company_ID + " AND Con_ID = " + ContactID + "").ToString()) > 0)
                                                    {
                                                        dtInve = Database.Select("select ID From Ledger where Invoice_ID = '" + ko.ToString() + "'");
                                                        if (dtInve.Rows.Count > 0)
                                                        {
                                                            try
                                                            {
                                                                DataTable dte5 = new DataTable();
                                                                dte5 = Database.Select("Select Invoice_ID from Ledger where ID > " + Convert.ToInt64(dtInve.Rows[0][0].ToString()) + " And MLedger_ID = " + Company_ID + " AND Con_ID = " + ContactID + "");
                                                                for (int i = 0; i < dte5.Rows.Count; i++)
                                                                {
                                                                    try
                                                                    {
                                                                        // Each later invoice's outstanding rises by the old
                                                                        // total.
                                                                        Database.Select1("update Invoice_Sales set Total_outstanding = Total_outstanding - (" + (0 - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where Invoice_ID = '" + dte5.Rows[i][0].ToString() + "' and Total_outstanding is not null and trim(Total_outstanding) != '' ");
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                            catch { }

                                                            // Later closing balances of the old customer rise by
                                                            // the old total.
                                                            if (Database.Select1("update Ledger set Closing_Balance = Closing_Balance - (" + (0 - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where  ID > " + Convert.ToInt64(dtInve.Rows[0][0].ToString()) + " And MLedger_ID = " + Company_ID + " AND Con_ID = " + ContactID + "") > 0)
                                                            {
                                                                // The old Sales row is deleted only after that shift
                                                                // succeeded.
                                                                if (Database.Select1("delete from Ledger where Type='Sales' and ID = " + Convert.ToInt64(dtInve.Rows[0][0].ToString()) + " And MLedger_ID = " + Company_ID + " AND Con_ID = " + ContactID + "") > 0)
                                                                {
                                                                    DataTable dt6 = new DataTable();
                                                                    dt6 = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + ct + "");

                                                                    if (dt6.Rows.Count > 0)
                                                                    {
                                                                        // New customer balance minus the new total becomes
                                                                        // both its balance and the new row's closing
                                                                        // balance.
                                                                        double total6 = Convert.ToDouble(dt6.Rows[0][0].ToString()) - Convert.ToDouble(he.ToString());

                                                                        try
                                                                        {

                                                                            // Reduces the invoice's outstanding by the
                                                                            // difference once more. Errors are ignored.
                                                                            Database.Select1("update Invoice_Sales set Total_outstanding = Total_outstanding - (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where Invoice_ID = '" + ko.ToString() + "'");

                                                                        }
                                                                        catch { }

                                                                        ledger = Database.Select1("update Contact_Ledger set Balance = " + total6 + " where ID = " + dt6.Rows[0][1].ToString() + "");

                                                                        // Inserts the new customer's Sales row, dated at the
                                                                        // time of saving.
                                                                        if (Database.Select2("insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID) values(" + Company_ID + ",'Sales'," + Convert.ToDouble(he.ToString()) * -1 + "," + total6 + ",'CR'," + ct + ",@date,'" + ko.ToString() + "')", DateTime.Now) > 0 && ledger > 0)
                                                                        {
                                                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add SuccessFully In Ledger And Account. ";
                                                                            toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add SuccessFully In Ledger And Account. ";
                                                                            if (buttonvalue.ToString() == "Search")
                                                                            {
                                                                                selectData12();
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";

                                                                            toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add Fail In Ledger And Account. ";
                                                                        }
                                                                    }

                                                                }
                                                            }
                                                        }

                                                    }
                                                    else if (Database.Select1("delete from Ledger where Type='Sales' and Invoice_ID = '" + ko.ToString() + "'") > 0)
                                                    {
                                                        DataTable dt6 = new DataTable();
                                                        // Reached after the preceding condition deleted the
                                                        // invoice's Sales rows, which happens when the old
                                                        // customer had no later rows.
                                                        dt6 = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + ct + "");
                                                        if (dt6.Rows.Count > 0)
                                                        {
                                                            double total6 = Convert.ToDouble(dt6.Rows[0][0].ToString()) - Convert.ToDouble(he.ToString());

                                                            try
                                                            {

                                                                // Reduces the outstanding by the grand total
                                                                // difference. Errors are ignored.
                                                                Database.Select1("update Invoice_Sales set Total_outstanding = Total_outstanding - (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where Invoice_ID = '" + ko.ToString() + "'");

                                                            }
                                                            catch { }

                                                            ledger = Database.Select1("update Contact_Ledger set Balance = " + total6 + " where ID = " + dt6.Rows[0][1].ToString() + "");

                                                            // Both the insert and the new customer's balance
                                                            // update must change a row for success.
                                                            if (Database.Select2("insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID) values(" + Company_ID + ",'Sales'," + Convert.ToDouble(he.ToString()) * -1 + "," + total6 + ",'CR'," + ct + ",@date,'" + ko.ToString() + "')", DateTime.Now) > 0 && ledger > 0)
                                                            {
                                                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add SuccessFully In Ledger And Account. ";
                                                                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add SuccessFully In Ledger And Account. ";
                                                                if (buttonvalue.ToString() == "Search")
                                                                {
                                                                    selectData12();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";

                                                                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add Fail In Ledger And Account. ";
                                                            }
                                                        }
                                                    }

                                                }
                                            }


                                            else
                                            {
                                                // With no earlier Sales row, only the new customer
                                                // is charged.
                                                DataTable dt6 = new DataTable();
                                                dt6 = Database.Select("select Balance,ID From Contact_Ledger where Ledger_ID = " + Company_ID + " And Contact_Ledger_ID = " + ct + "");
                                                if (dt6.Rows.Count > 0)
                                                {
                                                    // Example: 800 - 1500 = -700 for the new customer.
                                                    double total6 = Convert.ToDouble(dt6.Rows[0][0].ToString()) - Convert.ToDouble(he.ToString());
                                                    try
                                                    {

                                                        // Reduces the invoice's outstanding by the
                                                        // difference. Errors are ignored.
                                                        Database.Select1("update Invoice_Sales set Total_outstanding = Total_outstanding - (" + (Convert.ToDouble(he.ToString()) - Convert.ToDouble(GrandTotalForLedger.ToString())) + ") where Invoice_ID = '" + ko.ToString() + "'");

                                                    }
                                                    catch { }

                                                    ledger = Database.Select1("update Contact_Ledger set Balance = " + total6 + " where ID = " + dt6.Rows[0][1].ToString() + "");

                                                    // The first Sales row for this invoice, posted to
                                                    // the new customer.
                                                    if (Database.Select2("insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID) values(" + Company_ID + ",'Sales'," + Convert.ToDouble(he.ToString()) * -1 + "," + total6 + ",'CR'," + ct + ",@date,'" + ko.ToString() + "')", DateTime.Now) > 0 && ledger > 0)
                                                    {
                                                        toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add SuccessFully In Ledger And Account. ";
                                                        toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add SuccessFully In Ledger And Account. ";
                                                        if (buttonvalue.ToString() == "Search")
                                                        {
                                                            selectData12();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";

                                                        toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add Fail In Ledger And Account. ";
                                                    }
                                                }

                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // Any ledger exception becomes a failure note, and the
                                        // inventory stage still runs.
                                        toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " Add Fail In Ledger And Account. ";

                                        toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Add Fail In Ledger And Account. ";
                                    }

                                    // The inventory stage, with the same handler and log entry as
                                    // on the password path.
                                    try
                                    {
                                        // Both outcomes of this count run identical per-item
                                        // steps.
                                        if (Convert.ToInt64(Database.selectCount("select count(*) from ILedger where Type='Sales' and Invoice_ID = '" + ko.ToString() + "'")) > 0)
                                        {
                                            List<int> rslt2 = new List<int>();
                                            List<int> rslt3 = new List<int>();
                                            List<int> rslt4 = new List<int>();
                                            bool e1 = false;
                                            bool e2 = false;
                                            bool e3 = false;


                                            // Each item on the edited invoice, with its quantity
                                            // summed across rows.
                                            foreach (KeyValuePair<string, double> pair in dictionary22)
                                            {
                                                if (dis.ContainsKey(pair.Key))
                                                {
                                                    DataTable dtInventory2 = new DataTable();
                                                    DataTable dtInve = new DataTable();
                                                    dtInve = Database.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = " + Company_ID + " And Inventory_Ledger_ID = " + pair.Key + "");

                                                    if (dtInve.Rows.Count > 0)
                                                    {
                                                        // Stock moves by new minus previous quantity; 100 -
                                                        // (14 - 10) = 96.
                                                        double total3 = Convert.ToDouble(dtInve.Rows[0][0].ToString()) - (Convert.ToDouble(pair.Value) - Convert.ToDouble(dis[pair.Key]));

                                                        rslt2.Add(Database.Select1("update Inventory_Ledger set Balance = " + total3 + " where ID = " + dtInve.Rows[0][1].ToString() + ""));

                                                        // The invoice's ILedger row takes the negated new
                                                        // quantity and shifts its closing balance.
                                                        rslt3.Add(Database.Select1("update ILedger set ILedger_ID=" + Company_ID + ",Type='Sales',Balance=" + Convert.ToDouble(pair.Value.ToString()) * -1 + ",Closing_Balance= Closing_Balance - (" + (Convert.ToDouble(pair.Value) - Convert.ToDouble(dis[pair.Key])) + "),Balance_Type='CR',Item_ID=" + pair.Key + " where Invoice_ID = '" + ko.ToString() + "' And Item_ID=" + pair.Key + " "));

                                                        if (rslt3[rslt3.Count - 1] > 0)
                                                        {

                                                            if (Convert.ToInt64(Database.selectCount("select count(*) from ILedger where  ID > (select ID from ILedger where Invoice_ID = '" + ko.ToString() + "' AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ") AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + "").ToString()) > 0)
                                                            {
                                                                dtInventory2 = Database.Select("select ID From ILedger where   Invoice_ID = '" + ko.ToString() + "' And Item_ID = " + pair.Key + "");

                                                                if (dtInventory2.Rows.Count > 0)
                                                                {
                                                                    // Later rows for the item shift by the same quantity
                                                                    // difference.
                                                                    rslt4.Add(Database.Select1("update ILedger set Closing_Balance = Closing_Balance - (" + (Convert.ToDouble(pair.Value) - Convert.ToDouble(dis[pair.Key])) + ") where  ID > " + Convert.ToInt64(dtInventory2.Rows[0][0].ToString()) + " And ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ""));
                                                                }

                                                            }

                                                        }

                                                    }
                                                }

                                                else
                                                {
                                                    DataTable dtInve = new DataTable();
                                                    dtInve = Database.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = " + Company_ID + " And Inventory_Ledger_ID = " + pair.Key + "");
                                                    if (dtInve.Rows.Count > 0)
                                                    {
                                                        // A new item takes its full quantity from stock: 100
                                                        // - 14 = 86.
                                                        double total5 = Convert.ToDouble(dtInve.Rows[0][0].ToString()) - Convert.ToDouble(pair.Value);


                                                        rslt3.Add(Database.Select1("update Inventory_Ledger set Balance = " + total5 + " where ID = " + dtInve.Rows[0][1].ToString() + ""));

                                                        // Inserts the item's ILedger row with the invoice
                                                        // date and the item's unit.
                                                        rslt2.Add(Database.Select2("insert into ILedger (ILedger_ID,Type,Balance,Closing_Balance,Balance_Type,Item_ID,Date,Invoice_ID,Unit) values(" + Company_ID + ",'Sales'," + Convert.ToDouble(pair.Value) * -1 + "," + total5 + ",'CR'," + Convert.ToInt64(pair.Key) + ",@date,'" + ko.ToString() + "',(select Unit_Of_Measurement from ItemList where ID = " + pair.Key + "))", dd));
                                                    }
                                                }
                                            }

                                            // Items dropped from the invoice: stock is restored
                                            // and their row removed.
                                            foreach (KeyValuePair<string, double> pair in dis)
                                            {
                                                if (!dictionary22.ContainsKey(pair.Key))
                                                {
                                                    DataTable dtInventory = new DataTable();
                                                    DataTable dtInve = new DataTable();
                                                    dtInve = Database.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = " + Company_ID + " And Inventory_Ledger_ID = " + pair.Key + "");
                                                    if (dtInve.Rows.Count > 0)
                                                    {
                                                        // Restores the previous quantity: 86 + 14 = 100.
                                                        double total2 = Convert.ToDouble(dtInve.Rows[0][0].ToString()) + Convert.ToDouble(pair.Value);
                                                        rslt2.Add(Database.Select1("update Inventory_Ledger set Balance = " + total2 + " where ID = " + dtInve.Rows[0][1].ToString() + ""));

                                                        if (rslt2[rslt2.Count - 1] > 0)
                                                        {
                                                            if (Convert.ToInt64(Database.selectCount("select count(*) from ILedger where ID > (select ID from ILedger where Invoice_ID = '" + ko.ToString() + "' AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ") AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + "").ToString()) > 0)
                                                            {
                                                                dtInventory = Database.Select("select ID From ILedger where  Invoice_ID = '" + ko.ToString() + "' And Item_ID = " + pair.Key + "");

                                                                if (dtInventory.Rows.Count > 0)
                                                                {
                                                                    // Later closing balances rise by the restored
                                                                    // quantity.
                                                                    rslt4.Add(Database.Select1("update ILedger set Closing_Balance = Closing_Balance + (" + Convert.ToDouble(pair.Value) + ") where  ID > " + Convert.ToInt64(dtInventory.Rows[0][0].ToString()) + " And ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ""));
                                                                }

                                                            }
                                                            // The item's row is deleted only after the later
                                                            // rows were located through it.
                                                            rslt3.Add(Database.Select1("delete from ILedger where Type='Sales' AND Invoice_ID = '" + ko.ToString() + "' And Item_ID = " + pair.Key + ""));

                                                        }
                                                    }
                                                }
                                            }

                                            // Scans each list for statements that changed no rows.
                                            for (int i = 0; i < rslt4.Count; i++)
                                            {
                                                if (rslt4[i] < 1)
                                                {

                                                    e2 = true;
                                                }
                                            }
                                            for (int i = 0; i < rslt3.Count; i++)
                                            {
                                                if (rslt3[i] < 1)
                                                {

                                                    e3 = true;
                                                }
                                            }
                                            for (int i = 0; i < rslt2.Count; i++)
                                            {
                                                if (rslt2[i] < 1)
                                                {

                                                    e1 = true;
                                                }
                                            }

                                            // Success unless a later-row shift failed together
                                            // with a balance, insert or delete failure.
                                            if (!e2)
                                            {

                                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                            }
                                            else if (!e1 && !e3)
                                            {
                                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                            }
                                            else
                                            {
                                                // Failure text is added only when both kinds of
                                                // failure occurred.
                                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tUpdate Fail In Inventory Ledger And Inventory. ";
                                                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " \t\tUpdate Fail In Inventory Ledger And Inventory. ";

                                            }




                                        }
                                        else
                                        {
                                            // The same steps as the branch before, for an invoice
                                            // with no Sales ILedger rows yet.
                                            List<int> rslt2 = new List<int>();
                                            List<int> rslt3 = new List<int>();
                                            List<int> rslt4 = new List<int>();
                                            bool e1 = false;
                                            bool e2 = false;
                                            bool e3 = false;


                                            // Items on the invoice, split by presence in dis
                                            // exactly as before.
                                            foreach (KeyValuePair<string, double> pair in dictionary22)
                                            {
                                                if (dis.ContainsKey(pair.Key))
                                                {
                                                    DataTable dtInventory2 = new DataTable();
                                                    DataTable dtInve = new DataTable();
                                                    dtInve = Database.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = " + Company_ID + " And Inventory_Ledger_ID = " + pair.Key + "");

                                                    if (dtInve.Rows.Count > 0)
                                                    {
                                                        double total3 = Convert.ToDouble(dtInve.Rows[0][0].ToString()) - (Convert.ToDouble(pair.Value) - Convert.ToDouble(dis[pair.Key]));

                                                        rslt2.Add(Database.Select1("update Inventory_Ledger set Balance = " + total3 + " where ID = " + dtInve.Rows[0][1].ToString() + ""));

                                                        rslt3.Add(Database.Select1("update ILedger set ILedger_ID=" + Company_ID + ",Type='Sales',Balance=" + Convert.ToDouble(pair.Value.ToString()) * -1 + ",Closing_Balance= Closing_Balance - (" + (Convert.ToDouble(pair.Value) - Convert.ToDouble(dis[pair.Key])) + "),Balance_Type='CR',Item_ID=" + pair.Key + " where Invoice_ID = '" + ko.ToString() + "' And Item_ID=" + pair.Key + " "));

                                                        if (rslt3[rslt3.Count - 1] > 0)
                                                        {

                                                            if (Convert.ToInt64(Database.selectCount("select count(*) from ILedger where  ID > (select ID from ILedger where Invoice_ID = '" + ko.ToString() + "' AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ") AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + "").ToString()) > 0)
                                                            {
                                                                dtInventory2 = Database.Select("select ID From ILedger where   Invoice_ID = '" + ko.ToString() + "' And Item_ID = " + pair.Key + "");

                                                                if (dtInventory2.Rows.Count > 0)
                                                                {
                                                                    rslt4.Add(Database.Select1("update ILedger set Closing_Balance = Closing_Balance - (" + (Convert.ToDouble(pair.Value) - Convert.ToDouble(dis[pair.Key])) + ") where  ID > " + Convert.ToInt64(dtInventory2.Rows[0][0].ToString()) + " And ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ""));
                                                                }

                                                            }

                                                        }

                                                    }
                                                }

                                                else
                                                {
                                                    DataTable dtInve = new DataTable();
                                                    dtInve = Database.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = " + Company_ID + " And Inventory_Ledger_ID = " + pair.Key + "");
                                                    if (dtInve.Rows.Count > 0)
                                                    {
                                                        double total5 = Convert.ToDouble(dtInve.Rows[0][0].ToString()) - Convert.ToDouble(pair.Value);


                                                        rslt3.Add(Database.Select1("update Inventory_Ledger set Balance = " + total5 + " where ID = " + dtInve.Rows[0][1].ToString() + ""));

                                                        rslt2.Add(Database.Select2("insert into ILedger (ILedger_ID,Type,Balance,Closing_Balance,Balance_Type,Item_ID,Date,Invoice_ID,Unit) values(" + Company_ID + ",'Sales'," + Convert.ToDouble(pair.Value) * -1 + "," + total5 + ",'CR'," + Convert.ToInt64(pair.Key) + ",@date,'" + ko.ToString() + "',(select Unit_Of_Measurement from ItemList where ID = " + pair.Key + "))", dd));
                                                    }
                                                }
                                            }

                                            // Items removed from the invoice, handled exactly as
                                            // before.
                                            foreach (KeyValuePair<string, double> pair in dis)
                                            {
                                                if (!dictionary22.ContainsKey(pair.Key))
                                                {
                                                    DataTable dtInventory = new DataTable();
                                                    DataTable dtInve = new DataTable();
                                                    dtInve = Database.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = " + Company_ID + " And Inventory_Ledger_ID = " + pair.Key + "");
                                                    if (dtInve.Rows.Count > 0)
                                                    {
                                                        double total2 = Convert.ToDouble(dtInve.Rows[0][0].ToString()) + Convert.ToDouble(pair.Value);
                                                        rslt2.Add(Database.Select1("update Inventory_Ledger set Balance = " + total2 + " where ID = " + dtInve.Rows[0][1].ToString() + ""));

                                                        if (rslt2[rslt2.Count - 1] > 0)
                                                        {
                                                            if (Convert.ToInt64(Database.selectCount("select count(*) from ILedger where ID > (select ID from ILedger where Invoice_ID = '" + ko.ToString() + "' AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ") AND ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + "").ToString()) > 0)
                                                            {
                                                                dtInventory = Database.Select("select ID From ILedger where  Invoice_ID = '" + ko.ToString() + "' And Item_ID = " + pair.Key + "");

                                                                if (dtInventory.Rows.Count > 0)
                                                                {
                                                                    rslt4.Add(Database.Select1("update ILedger set Closing_Balance = Closing_Balance + (" + Convert.ToDouble(pair.Value) + ") where  ID > " + Convert.ToInt64(dtInventory.Rows[0][0].ToString()) + " And ILedger_ID = " + Company_ID + " AND Item_ID = " + pair.Key + ""));
                                                                }

                                                            }
                                                            rslt3.Add(Database.Select1("delete from ILedger where Type='Sales' AND Invoice_ID = '" + ko.ToString() + "' And Item_ID = " + pair.Key + ""));

                                                        }
                                                    }
                                                }
                                            }

                                            for (int i = 0; i < rslt4.Count; i++)
                                            {
                                                if (rslt4[i] < 1)
                                                {

                                                    e2 = true;
                                                }
                                            }
                                            for (int i = 0; i < rslt3.Count; i++)
                                            {
                                                if (rslt3[i] < 1)
                                                {

                                                    e3 = true;
                                                }
                                            }
                                            for (int i = 0; i < rslt2.Count; i++)
                                            {
                                                if (rslt2[i] < 1)
                                                {

                                                    e1 = true;
                                                }
                                            }

                                            // The same success rule as in the other branch.
                                            if (!e2)
                                            {

                                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                            }
                                            else if (!e1 && !e3)
                                            {
                                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " \t\tUpdate Successfully In Inventory Ledger And Inventory. ";
                                            }
                                            else
                                            {
                                                toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + " \t\tUpdate Fail In Inventory Ledger And Inventory. ";
                                                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " \t\tUpdate Fail In Inventory Ledger And Inventory. ";

                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Inventory exceptions add a failure note to both labels.
                                        toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + "\t\tUpdate Fail In Inventory Ledger And Inventory. ";
                                        toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + "\t\tUpdate Fail In Inventory Ledger And Inventory. ";
                                        // The log entry uses the same layout: time, type, message
                                        // and the tail of the stack trace.
                                        File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
                                    }
                                }
                                else
                                {

                                    // The form still closes after this message, with nothing
                                    // saved.
                                    MessageBox.Show("Please Enter Some Items");
                                }
                            }
                        }

                        // Closes the form after every completed pass through the save, whatever
                        // the outcome of the stages.
                        this.Close();
                    }

                    else
                    {
                        // The payment dialog did not confirm, so nothing was saved and the form
                        // stays open.
                        MessageBox.Show("Operation Fail.");
                    }
                }
            }
            catch (Exception ex)
            {
                // The form closes before the log write, so a failure while writing the log still
                // leaves the form closed.
                this.Close();
                // The log entry keeps only the text after the stack trace's last space. A null
                // StackTrace would throw out of this handler.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        private string AddExtraDataParameter(SQLiteCommand command, int row)
        {
            // The name is unique per row, so each grid row can be bound once in the same command.
            string name = "@extra" + row;
            // Values are always bound as text, whatever type the cell holds.
            command.Parameters.AddWithValue(name, extraData.Rows[row].Cells[2].Value.ToString());
            // The returned name is what the caller puts into the SQL text at the matching column.
            return name;
        }

        /// <summary>
        /// Deletes every SalesCollectionPayment row for the invoice under this company. The invoice
        /// ID is bound as a parameter and Company_ID is spliced into the text.
        /// </summary>
        private void DeleteCollectionPayments(string invoiceId)
        {
            // Connection and command are both disposed when the block ends, even when the delete
            // throws.
            using (SQLiteConnection con = new SQLiteConnection(connectionString))
            using (SQLiteCommand cmd = new SQLiteCommand("Delete from SalesCollectionPayment where Payment_ID = " + Company_ID + " and Invoice_ID = @invoiceId", con))
            {
                // Binding the invoice ID lets IDs containing quotes match without any escaping.
                cmd.Parameters.AddWithValue("@invoiceId", invoiceId);
                // The connection is opened after the parameter is bound and just before execution.
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts one payment entry for the invoice under Company_ID. Name, amount and description
        /// are all bound as text.
        /// </summary>
        private void AddCollectionPayment(string invoiceId, string name, string amount, string des)
        {
            // Company_ID goes into Payment_ID; the other four values are parameters.
            using (SQLiteConnection con = new SQLiteConnection(connectionString))
            using (SQLiteCommand cmd = new SQLiteCommand("Insert into SalesCollectionPayment (Payment_ID,Invoice_ID,Payment_Name,Payment_Amount,Payment_Des) values (" + Company_ID + ",@invoiceId,@name,@amount,@des)", con))
            {
                // The raw invoice text is bound, the same form of the ID that the delete above
                // uses.
                cmd.Parameters.AddWithValue("@invoiceId", invoiceId);
                cmd.Parameters.AddWithValue("@name", name);
                // The amount is stored as the text passed in, so its number format is whatever the
                // caller's ToString produced.
                cmd.Parameters.AddWithValue("@amount", amount);
                cmd.Parameters.AddWithValue("@des", des);
                // Opened only for this single insert and disposed right after, so each payment
                // entry uses its own connection.
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
