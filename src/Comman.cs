/*
 * Turns database rows into files and messages. A DataTable is copied cell by cell into a new Excel
 * workbook through Office interop and saved where the user picks. A text template is filled with a
 * business and contact name and sent with a mobile number through a web request, whose reply is
 * checked for a success marker. A sales invoice is gathered from the Invoice_Sales,
 * Invoice_Sales_List, ItemList, Company and ContactList tables into one object graph that Json.NET
 * writes as indented JSON. Each method catches its own exceptions and reports them through a
 * message box or its return value.
 */
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DataTable = System.Data.DataTable;

namespace TalreFen
{
    internal partial class Comman
    {
        /// <summary>
        /// Binds to the Windows InternetGetConnectedState function in wininet.dll, which reports
        /// whether the machine has a network connection and writes connection flags into conn; val
        /// is passed through as that function's reserved argument.
        /// </summary>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int conn, int val);

        /// <summary>
        /// Path of log.txt in a Setting folder beside the executable, computed when a Comman is
        /// created. Inside CreateInvoiceJSONFile2 the parameter also named file hides this field,
        /// so that method works with its own argument instead.
        /// </summary>
        string file = System.Windows.Forms.Application.StartupPath + "\\Setting\\log.txt";

        /// <summary>
        /// Writes DGRID to a workbook the user names: column names go into row 1, then every row
        /// follows as text. Excel is started, kept hidden and always quit, whether the save
        /// succeeds or fails.
        /// </summary>
        public void commonExportExcel(DataTable DGRID)
        {
            try
            {

                // The filter lists all three Excel extensions, and DefaultExt adds .xls when the
                // user types a name without one.
                SaveFileDialog SFD = new SaveFileDialog();
                SFD.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";
                SFD.DefaultExt = "xls";
                // Cancelling the dialog skips the whole export, so Excel is never started.
                if (SFD.ShowDialog() == DialogResult.OK)
                {
                    if (SFD != null)
                    {
                        if (SFD.FileName != null && SFD.FileName != "")
                        {
                            int Rows = 0;
                            int Cols = 0;
                            int i = 0;
                            int j = 0;
                            // The wait cursor is set before Excel starts, and the finally block
                            // below puts the default cursor back.
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                            //Creat object of Excel.Application
                            Microsoft.Office.Interop.Excel.Application excel_app = new Microsoft.Office.Interop.Excel.Application();
                            // excel_app is created outside this try so the finally block can reach
                            // it and quit Excel after any failure while building or saving the
                            // workbook.
                            try
                            {
                                object missing = System.Reflection.Missing.Value;
                                // Passing Missing.Value asks Excel for a new default workbook.
                                // Interop collections count from 1, so item 1 is its first sheet.
                                Workbook workbook = excel_app.Workbooks.Add(missing);
                                Worksheet worksheet = (Worksheet)workbook.Worksheets.get_Item(1);
                                excel_app.Visible = false;
                                // Rows and Cols hold the last index, not the count, so the loops
                                // below use <=. A table with 3 rows and 2 columns gives Rows = 2
                                // and Cols = 1, which fills cells A1:B4. An empty table gives Rows
                                // = -1, so only the header row is written.
                                Rows = DGRID.Rows.Count - 1;
                                Cols = DGRID.Columns.Count - 1;
                                // Clears every cell of the new sheet before any writing, so the
                                // output holds only what the loops put there.
                                worksheet.Cells.Select();
                                worksheet.Cells.Delete();

                                // Row 1 holds the column names, and sheet column j + 1 matches
                                // table column j.
                                for (j = 0; j <= Cols; j++)
                                {
                                    {
                                        worksheet.Cells[1, j + 1].Value = DGRID.Columns[j].ColumnName;
                                    }
                                }

                                // Data starts at sheet row 2, under the headers. ToString turns
                                // each value into text, so DBNull becomes an empty cell and
                                // numbers are stored as strings.
                                for (i = 0; i <= Rows; i++)
                                {
                                    for (j = 0; j <= Cols; j++)
                                    {
                                        worksheet.Cells[i + 2, j + 1].Value = DGRID.Rows[i][j].ToString();
                                    }
                                }
                                // Only the header row is bold and size 12. AutoFit then widens the
                                // columns to fit both the headers and the data.
                                worksheet.Rows["1:1"].Font.FontStyle = "Bold";
                                worksheet.Rows["1:1"].Font.Size = 12;
                                worksheet.Cells.Columns.AutoFit();
                                worksheet.Cells.Select();
                                worksheet.Cells.EntireColumn.AutoFit();

                                // Selecting A1 last makes the saved file open with the top-left
                                // cell active instead of the whole sheet selected.
                                worksheet.Cells[1, 1].Select();
                                // The file format follows the extension the user chose in the
                                // dialog.
                                workbook.SaveAs(SFD.FileName, ExcelFormatFor(SFD.FileName), missing, missing, missing, missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive, missing, missing, missing, missing, missing);
                                // Shown only when SaveAs returns without throwing.
                                MessageBox.Show("File Created");
                            }
                            catch (Exception ex)
                            {
                                // Errors from Excel or from reading the table are shown here, and
                                // the finally block still runs afterward, so the hidden Excel
                                // process does not stay open.
                                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            finally
                            {
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                // With alerts off, Quit closes Excel without asking to save the
                                // workbook. This matters when SaveAs failed and the workbook is
                                // still unsaved.
                                excel_app.DisplayAlerts = false;
                                excel_app.Quit();
                                excel_app = null;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the Excel block, such as errors from the dialog, and
                // shows the full exception text after a fixed prefix.
                MessageBox.Show("export_to_excel" + ex);
            }
        }

        /// <summary>
        /// Fills the template and sends it, then returns "send successfully." or "send fail."
        /// depending on whether the reply text contains SuccessKey. It never throws: any exception
        /// comes back as its type name instead.
        /// </summary>
        public String SendBulkSMS(string FormatString, string BusinessName, string Contact_Person, string mobile_no, string URL, string SuccessKey)
        {
            try
            {
                // Each placeholder is replaced wherever it appears. For example, "Hi
                // #contact_name#, #business_name#" with contact "B" and business "Shop A" becomes
                // "Hi B, Shop A". A null argument throws at its ToString call.
                string sms = FormatString.ToString().Replace("#business_name#", BusinessName.ToString()).Replace("#contact_name#", Contact_Person.ToString());

                // The whole reply from MakeWebRequest is searched for the success marker, so its
                // position in the reply does not matter.
                string result = MakeWebRequest(mobile_no.ToString(), sms, URL);
                if (result.Contains(SuccessKey))
                { return "send successfully."; }
                else
                {
                    return "send fail.";
                }


            }
            catch (Exception ex)
            {
                // Callers get only the type name, such as "System.NullReferenceException". The
                // message is not included, so it cannot be told apart from the two status strings
                // only by checking for "send".
                return ex.GetType().ToString();
            }

        }


        /// <summary>
        /// Builds the JSON for one invoice of a company, asks where to save it, writes it, and then
        /// opens the purchase-invoice form with the same text. The lookups run in a fixed order:
        /// company, invoice header, item lines, then the customer, whose ID comes from the header.
        /// </summary>
        public void CreateInvoiceJSONFile(string invoice_ID, long Company_ID)
        {
            try
            {
                // Doubles each single quote so the ID can sit inside the quoted SQL literals
                // below. A null ID becomes an empty string here, while the unescaped invoice_ID is
                // still used for the file name and invoice_number.
                string safeInvoiceID = (invoice_ID ?? "").Replace("'", "''");

                DataTable DtCompany = new DataTable();
                // Company_ID is a long, so it is joined into the SQL as bare digits with no
                // quotes.
                DtCompany = Database.Select("Select * from Company where Company_ID = " + Company_ID + "");

                DataTable DtInvoice = new DataTable();
                DtInvoice = Database.Select("Select * from Invoice_Sales where Invoice_ID = '" + safeInvoiceID + "' and Company_ID = " + Company_ID + "");

                DataTable DtInvoice_List = new DataTable();
                // Joins each line to ItemList so the JSON carries the item's description and unit,
                // aliased BItem and BUnit, instead of the line's stored item reference.
                DtInvoice_List = Database.Select("Select a.*,b.Item_Description as 'BItem',b.Unit_Of_Measurement as 'BUnit' from Invoice_Sales_List a join ItemList b on a.Item_Description = b.ID where b.Item_ID = " + Company_ID + " and a.Invoice_ID = '" + safeInvoiceID + "' and a.Company_ID = " + Company_ID + "");

                // Only the invoice header has to exist. A missing company or customer row just
                // leaves that section out of the JSON.
                if (DtInvoice.Rows.Count > 0)
                {
                    SaveFileDialog SFD = new SaveFileDialog();
                    SFD.Filter = "JSON Files|*.json";
                    SFD.DefaultExt = "json";
                    // Suggests the invoice ID as the file name, and the user can change it in the
                    // dialog.
                    SFD.FileName = invoice_ID + ".json";
                    if (SFD.ShowDialog() == DialogResult.OK)
                    {
                        if (SFD != null)
                        {
                            if (SFD.FileName != null && SFD.FileName != "")
                            {
                                InvoiceJSONPOJOClass InvoiceJSON = new InvoiceJSONPOJOClass();
                                // The version string is fixed, and every invoice written here
                                // carries "1.1".
                                InvoiceJSON.file_version = "1.1";
                                // Each date is parsed and then formatted again with the current
                                // culture, so the JSON text depends on the machine's regional
                                // settings. A null date column throws here and ends in the outer
                                // catch.
                                InvoiceJSON.invoice_date = Convert.ToDateTime(DtInvoice.Rows[0]["Invoice_Date"].ToString()).ToString();
                                InvoiceJSON.invoice_due_date = Convert.ToDateTime(DtInvoice.Rows[0]["Due_Date"].ToString()).ToString();
                                InvoiceJSON.invoice_number = invoice_ID;
                                InvoiceJSON.reference = DtInvoice.Rows[0]["Reference"].ToString();
                                InvoiceJSON.total = DtInvoice.Rows[0]["Grand_Total"].ToString();
                                InvoiceJSON.total_taxable = DtInvoice.Rows[0]["Total_Taxable"].ToString();
                                InvoiceJSON.total_sgst = DtInvoice.Rows[0]["Total_SGST"].ToString();
                                InvoiceJSON.total_igst = DtInvoice.Rows[0]["Total_IGST"].ToString();
                                InvoiceJSON.total_cgst = DtInvoice.Rows[0]["Total_CGST"].ToString();
                                InvoiceJSON.total_cess = DtInvoice.Rows[0]["Total_CESS"].ToString();

                                // From-business fields come from the first Company row.
                                // company_email is always set to an empty string instead of a
                                // table value.
                                if (DtCompany.Rows.Count > 0)
                                {
                                    FromBusiness company_From = new FromBusiness();
                                    company_From.company_address = DtCompany.Rows[0]["Company_Address"].ToString();
                                    company_From.company_email = "";
                                    company_From.company_gstin = DtCompany.Rows[0]["GSTIN"].ToString();
                                    company_From.company_mobile = DtCompany.Rows[0]["Mobile"].ToString();
                                    company_From.company_name = DtCompany.Rows[0]["Company_Name"].ToString();
                                    company_From.company_pan = DtCompany.Rows[0]["PAN"].ToString();
                                    company_From.company_state = DtCompany.Rows[0]["Company_State"].ToString();
                                    InvoiceJSON.frombusiness = company_From;
                                }

                                DataTable DtToCompany = new DataTable();
                                // Customer_Name holds the contact's numeric ID. A value that is
                                // not a whole number throws here, after the dialog, and nothing is
                                // written.
                                long Customer_ID = Convert.ToInt64(DtInvoice.Rows[0]["Customer_Name"].ToString());
                                DtToCompany = Database.Select("Select * from ContactList where ID = " + Customer_ID + "");

                                if (DtToCompany.Rows.Count > 0)
                                {
                                    ToBusiness company_To = new ToBusiness();
                                    company_To.company_aadhar_number = DtToCompany.Rows[0]["AadharCard"].ToString();
                                    // Billing and shipping address both take the same Address
                                    // column.
                                    company_To.company_billing_address = DtToCompany.Rows[0]["Address"].ToString();
                                    company_To.company_city = DtToCompany.Rows[0]["City"].ToString();
                                    company_To.company_contact_name = DtToCompany.Rows[0]["Contact_Person"].ToString();
                                    company_To.company_email = DtToCompany.Rows[0]["Email_ID"].ToString();
                                    company_To.company_gstin = DtToCompany.Rows[0]["GSTIN"].ToString();
                                    company_To.company_mobile = DtToCompany.Rows[0]["Mobile_No"].ToString();
                                    company_To.company_name = DtToCompany.Rows[0]["Business_Name"].ToString();
                                    company_To.company_pan = DtToCompany.Rows[0]["PANCard"].ToString();
                                    company_To.company_pincode = DtToCompany.Rows[0]["Pincode"].ToString();
                                    company_To.company_shipping_address = DtToCompany.Rows[0]["Address"].ToString();
                                    company_To.company_state = DtToCompany.Rows[0]["State"].ToString();
                                    company_To.user_id = DtToCompany.Rows[0]["User_ID"].ToString();
                                    InvoiceJSON.tobusiness = company_To;
                                }

                                // Without item lines, item_data and total_discount stay unset and
                                // are left out of the JSON.
                                if (DtInvoice_List.Rows.Count > 0)
                                {
                                    double DTotalDiscount = 0;
                                    // The array is sized to the row count, so each element is
                                    // created inside the loop before its fields are set.
                                    Data111[] DGDATA = new Data111[DtInvoice_List.Rows.Count];

                                    for (int i = 0; i < DtInvoice_List.Rows.Count; i++)
                                    {
                                        DGDATA[i] = new Data111();
                                        DGDATA[i].item_cess_amt = DtInvoice_List.Rows[i]["CESS_Amt"].ToString();
                                        DGDATA[i].item_cess_per = DtInvoice_List.Rows[i]["CESS_Per"].ToString();
                                        DGDATA[i].item_cgst_amt = DtInvoice_List.Rows[i]["CGST_Amt"].ToString();
                                        DGDATA[i].item_cgst_per = DtInvoice_List.Rows[i]["CGST_Per"].ToString();
                                        DGDATA[i].item_hsn = DtInvoice_List.Rows[i]["HSN"].ToString();
                                        DGDATA[i].item_igst_amt = DtInvoice_List.Rows[i]["IGST_Amt"].ToString();
                                        DGDATA[i].item_igst_per = DtInvoice_List.Rows[i]["IGST_Per"].ToString();
                                        DGDATA[i].item_name = DtInvoice_List.Rows[i]["BItem"].ToString();
                                        DGDATA[i].item_note = DtInvoice_List.Rows[i]["Item_Notes"].ToString();
                                        DGDATA[i].item_qty = DtInvoice_List.Rows[i]["QUT"].ToString();
                                        DGDATA[i].item_rate = DtInvoice_List.Rows[i]["Rate_Item"].ToString();
                                        DGDATA[i].item_sgst_amt = DtInvoice_List.Rows[i]["SGST_Amt"].ToString();
                                        DGDATA[i].item_sgst_per = DtInvoice_List.Rows[i]["SGST_Per"].ToString();
                                        DGDATA[i].item_taxable = DtInvoice_List.Rows[i]["Taxable_Value"].ToString();
                                        DGDATA[i].last_total = DtInvoice_List.Rows[i]["Total"].ToString();
                                        DGDATA[i].item_type = DtInvoice_List.Rows[i]["Item_Type"].ToString();
                                        DGDATA[i].my_discount_per_item = DtInvoice_List.Rows[i]["Discount"].ToString();
                                        // The line discount is quantity times per-item discount.
                                        // For example, QUT 3 and Discount 2.5 give 7.5, written as
                                        // "7.500000" with N6. If either value does not parse, the
                                        // exception is swallowed: that line adds nothing to the
                                        // total and its my_discount_total stays unset.
                                        try
                                        {
                                            DTotalDiscount += ((Convert.ToDouble(DtInvoice_List.Rows[i]["QUT"].ToString()) * Convert.ToDouble(DtInvoice_List.Rows[i]["Discount"].ToString())));
                                            DGDATA[i].my_discount_total = ((Convert.ToDouble(DtInvoice_List.Rows[i]["QUT"].ToString()) * Convert.ToDouble(DtInvoice_List.Rows[i]["Discount"].ToString()))).ToString("N" + 6);
                                        }
                                        catch { }
                                        DGDATA[i].unit = DtInvoice_List.Rows[i]["BUnit"].ToString();
                                    }

                                    InvoiceJSON.item_data = DGDATA;
                                    // N2 rounds to two places and adds the culture's group
                                    // separators. For example, lines of 7.5 and 1234 give
                                    // "1,241.50" under en-US.
                                    InvoiceJSON.total_discount = DTotalDiscount.ToString("N" + 2);
                                }

                                // Members left null or at their default value are not written, so
                                // sections that were never set are missing from the file instead
                                // of appearing as null.
                                var SerializerSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore };
                                string NormalText = JsonConvert.SerializeObject(InvoiceJSON, Newtonsoft.Json.Formatting.Indented, SerializerSettings);

                                // Overwrites any existing file at the chosen path.
                                File.WriteAllText(SFD.FileName, NormalText);
                                MessageBox.Show("File Created");
                                // The form gets the JSON text itself, not the path, and blocks
                                // until it closes.
                                CreatePurchaseInvoiceFromJSON purchaseInvoiceForm = new CreatePurchaseInvoiceFromJSON(NormalText);
                                purchaseInvoiceForm.ShowDialog();
                            }
                        }
                    }
                }
                else { MessageBox.Show("Error in data fetching."); return; }
            }
            catch (Exception ex)
            {
                // Shows the exception type and message. Any failure before WriteAllText leaves no
                // file behind.
                MessageBox.Show(ex.GetType() + "\n" + ex.Message); return;
            }
        }


        /// <summary>
        /// Builds the same JSON as CreateInvoiceJSONFile, with the same queries, mapping and
        /// discount math, but shows no dialogs. It writes to StartupPath\temp\{file}.json and
        /// returns a message and the path. On success this is ("File Created", path); otherwise it
        /// is ("Error in data fetching.", "").
        /// </summary>
        public Tuple<string, string> CreateInvoiceJSONFile2(string invoice_ID, long Company_ID, string file)
        {
            try
            {
                // file is used as the base name, so a value of "INV1" gives ...\temp\INV1.json.
                string SFD = System.Windows.Forms.Application.StartupPath + "\\temp\\" + file + ".json";
                string safeInvoiceID = (invoice_ID ?? "").Replace("'", "''");

                DataTable DtCompany = new DataTable();
                DtCompany = Database.Select("Select * from Company where Company_ID = " + Company_ID + "");

                DataTable DtInvoice = new DataTable();
                DtInvoice = Database.Select("Select * from Invoice_Sales where Invoice_ID = '" + safeInvoiceID + "' and Company_ID = " + Company_ID + "");

                DataTable DtInvoice_List = new DataTable();
                DtInvoice_List = Database.Select("Select a.*,b.Item_Description as 'BItem',b.Unit_Of_Measurement as 'BUnit' from Invoice_Sales_List a join ItemList b on a.Item_Description = b.ID where b.Item_ID = " + Company_ID + " and a.Invoice_ID = '" + safeInvoiceID + "' and a.Company_ID = " + Company_ID + "");

                // Without an invoice header nothing is written, and the empty path in the tuple
                // tells callers there is no file.
                if (DtInvoice.Rows.Count > 0)
                {
                                InvoiceJSONPOJOClass InvoiceJSON = new InvoiceJSONPOJOClass();
                                InvoiceJSON.file_version = "1.1";
                                InvoiceJSON.invoice_date = Convert.ToDateTime(DtInvoice.Rows[0]["Invoice_Date"].ToString()).ToString();
                                InvoiceJSON.invoice_due_date = Convert.ToDateTime(DtInvoice.Rows[0]["Due_Date"].ToString()).ToString();
                                InvoiceJSON.invoice_number = invoice_ID;
                                InvoiceJSON.reference = DtInvoice.Rows[0]["Reference"].ToString();
                                InvoiceJSON.total = DtInvoice.Rows[0]["Grand_Total"].ToString();
                                InvoiceJSON.total_taxable = DtInvoice.Rows[0]["Total_Taxable"].ToString();
                                InvoiceJSON.total_sgst = DtInvoice.Rows[0]["Total_SGST"].ToString();
                                InvoiceJSON.total_igst = DtInvoice.Rows[0]["Total_IGST"].ToString();
                                InvoiceJSON.total_cgst = DtInvoice.Rows[0]["Total_CGST"].ToString();
                                InvoiceJSON.total_cess = DtInvoice.Rows[0]["Total_CESS"].ToString();

                                if (DtCompany.Rows.Count > 0)
                                {
                                    FromBusiness company_From = new FromBusiness();
                                    company_From.company_address = DtCompany.Rows[0]["Company_Address"].ToString();
                                    company_From.company_email = "";
                                    company_From.company_gstin = DtCompany.Rows[0]["GSTIN"].ToString();
                                    company_From.company_mobile = DtCompany.Rows[0]["Mobile"].ToString();
                                    company_From.company_name = DtCompany.Rows[0]["Company_Name"].ToString();
                                    company_From.company_pan = DtCompany.Rows[0]["PAN"].ToString();
                                    company_From.company_state = DtCompany.Rows[0]["Company_State"].ToString();
                                    InvoiceJSON.frombusiness = company_From;
                                }

                                DataTable DtToCompany = new DataTable();
                                long Customer_ID = Convert.ToInt64(DtInvoice.Rows[0]["Customer_Name"].ToString());
                                DtToCompany = Database.Select("Select * from ContactList where ID = " + Customer_ID + "");

                                if (DtToCompany.Rows.Count > 0)
                                {
                                    ToBusiness company_To = new ToBusiness();
                                    company_To.company_aadhar_number = DtToCompany.Rows[0]["AadharCard"].ToString();
                                    company_To.company_billing_address = DtToCompany.Rows[0]["Address"].ToString();
                                    company_To.company_city = DtToCompany.Rows[0]["City"].ToString();
                                    company_To.company_contact_name = DtToCompany.Rows[0]["Contact_Person"].ToString();
                                    company_To.company_email = DtToCompany.Rows[0]["Email_ID"].ToString();
                                    company_To.company_gstin = DtToCompany.Rows[0]["GSTIN"].ToString();
                                    company_To.company_mobile = DtToCompany.Rows[0]["Mobile_No"].ToString();
                                    company_To.company_name = DtToCompany.Rows[0]["Business_Name"].ToString();
                                    company_To.company_pan = DtToCompany.Rows[0]["PANCard"].ToString();
                                    company_To.company_pincode = DtToCompany.Rows[0]["Pincode"].ToString();
                                    company_To.company_shipping_address = DtToCompany.Rows[0]["Address"].ToString();
                                    company_To.company_state = DtToCompany.Rows[0]["State"].ToString();
                                    company_To.user_id = DtToCompany.Rows[0]["User_ID"].ToString();
                                    InvoiceJSON.tobusiness = company_To;
                                }

                                if (DtInvoice_List.Rows.Count > 0)
                                {
                                    double DTotalDiscount = 0;
                                    Data111[] DGDATA = new Data111[DtInvoice_List.Rows.Count];

                                    for (int i = 0; i < DtInvoice_List.Rows.Count; i++)
                                    {
                                        DGDATA[i] = new Data111();
                                        DGDATA[i].item_cess_amt = DtInvoice_List.Rows[i]["CESS_Amt"].ToString();
                                        DGDATA[i].item_cess_per = DtInvoice_List.Rows[i]["CESS_Per"].ToString();
                                        DGDATA[i].item_cgst_amt = DtInvoice_List.Rows[i]["CGST_Amt"].ToString();
                                        DGDATA[i].item_cgst_per = DtInvoice_List.Rows[i]["CGST_Per"].ToString();
                                        DGDATA[i].item_hsn = DtInvoice_List.Rows[i]["HSN"].ToString();
                                        DGDATA[i].item_igst_amt = DtInvoice_List.Rows[i]["IGST_Amt"].ToString();
                                        DGDATA[i].item_igst_per = DtInvoice_List.Rows[i]["IGST_Per"].ToString();
                                        DGDATA[i].item_name = DtInvoice_List.Rows[i]["BItem"].ToString();
                                        DGDATA[i].item_note = DtInvoice_List.Rows[i]["Item_Notes"].ToString();
                                        DGDATA[i].item_qty = DtInvoice_List.Rows[i]["QUT"].ToString();
                                        DGDATA[i].item_rate = DtInvoice_List.Rows[i]["Rate_Item"].ToString();
                                        DGDATA[i].item_sgst_amt = DtInvoice_List.Rows[i]["SGST_Amt"].ToString();
                                        DGDATA[i].item_sgst_per = DtInvoice_List.Rows[i]["SGST_Per"].ToString();
                                        DGDATA[i].item_taxable = DtInvoice_List.Rows[i]["Taxable_Value"].ToString();
                                        DGDATA[i].last_total = DtInvoice_List.Rows[i]["Total"].ToString();
                                        DGDATA[i].item_type = DtInvoice_List.Rows[i]["Item_Type"].ToString();
                                        DGDATA[i].my_discount_per_item = DtInvoice_List.Rows[i]["Discount"].ToString();
                                        try
                                        {
                                            DTotalDiscount += ((Convert.ToDouble(DtInvoice_List.Rows[i]["QUT"].ToString()) * Convert.ToDouble(DtInvoice_List.Rows[i]["Discount"].ToString())));
                                            DGDATA[i].my_discount_total = ((Convert.ToDouble(DtInvoice_List.Rows[i]["QUT"].ToString()) * Convert.ToDouble(DtInvoice_List.Rows[i]["Discount"].ToString()))).ToString("N" + 6);
                                        }
                                        catch { }
                                        DGDATA[i].unit = DtInvoice_List.Rows[i]["BUnit"].ToString();
                                    }

                                    InvoiceJSON.item_data = DGDATA;
                                    // Same two-decimal, culture-formatted total as the dialog
                                    // version.
                                    InvoiceJSON.total_discount = DTotalDiscount.ToString("N" + 2);
                                }

                                var SerializerSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore };
                                string NormalText = JsonConvert.SerializeObject(InvoiceJSON, Newtonsoft.Json.Formatting.Indented, SerializerSettings);

                                // Throws if the temp folder does not exist. The catch below then
                                // turns that into the same failure tuple.
                                File.WriteAllText(SFD, NormalText);
                        // Item2 is the full path just written, ready for the caller to open or
                        // attach.
                        return new Tuple<string, string>("File Created",SFD);
                    }
                
                else { return new Tuple<string, string>("Error in data fetching.", ""); }
            }
            catch (Exception ex)
            {
                // Every exception, whether a parse error, a database error or a file error,
                // returns the same tuple as a missing invoice, so callers cannot tell the causes
                // apart.
                return new Tuple<string, string>("Error in data fetching.", "");
            }
        }


    }
}
