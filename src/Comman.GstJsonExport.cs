/*
 * Builds two JSON exports from the sales tables with Newtonsoft.Json: a single-invoice document
 * written to a uniquely named file under the application's temp folder, and a monthly return
 * document written to a path the user picks. Both methods read rows through Database.Select and
 * copy column values into serializer model objects. They serialize those objects indented, with
 * null and default values ignored, so unset or zero fields are left out of the output. The monthly
 * export fills its b2b, b2cl, b2cs and hsn sections in that order, nesting one query per customer,
 * invoice and rate group. SqlText is the shared helper both use to embed string values in SQL, and
 * neither method lets an exception reach its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace TalreFen
{
    partial class Comman
    {
        /// <summary>
        /// Doubles every single quote so a value with an apostrophe stays inside its quoted SQL
        /// literal, e.g. it's becomes it''s. A null value becomes an empty string, so the query
        /// then compares against ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns a pair of status text and file path. The path is empty on failure, and a missing
        /// invoice and any exception produce the same "Error in data fetching." status.
        /// </summary>
        public Tuple<string, string> CreateInvoiceJSONFile1(string invoice_ID, long Company_ID)
        {
            try
            {
                // This initial name is always replaced, because the do-while body runs at least
                // once before the existence check.
                string file_storing = Application.StartupPath + "\\temp\\" + "json" + ".json";

                // Random.Next has an exclusive upper bound, so suffixes run from 1 to 49,999,999.
                // The loop keeps drawing until the name is not found on disk. If the temp folder
                // does not exist, the later WriteAllText throws and the caller gets the error
                // tuple.
                Random random = new Random();
                do
                {
                    long value = random.Next(1, 50000000);

                    file_storing = Application.StartupPath + "\\temp\\" + "json" + Convert.ToString(value) + ".json";
                } while (File.Exists(file_storing));

                System.Data.DataTable Comman_Setting = new System.Data.DataTable();
                // The company row supplies the seller block. With no row, frombusiness stays null
                // and is left out of the JSON.
                Comman_Setting = Database.Select("Select * from Company where Company_ID = " + Company_ID + "");

                System.Data.DataTable dt = new System.Data.DataTable();
                dt = Database.Select("Select * from Invoice_Sales where Invoice_ID = '" + SqlText(invoice_ID) + "' and Company_ID = " + Company_ID + "");

                System.Data.DataTable List = new System.Data.DataTable();
                // Line items are inner-joined to ItemList through a.Item_Description = b.ID, and
                // ItemList's description and unit are taken as BItem and BUnit. A line with no
                // matching ItemList row is dropped from the export.
                List = Database.Select("Select a.*,b.Item_Description as 'BItem',b.Unit_Of_Measurement as 'BUnit' from Invoice_Sales_List a join ItemList b on a.Item_Description = b.ID where b.Item_ID = " + Company_ID + " and a.Invoice_ID = '" + SqlText(invoice_ID) + "' and a.Company_ID = " + Company_ID + "");
                // Only the first matching invoice row is read. All header values are copied as raw
                // text, with no rounding.
                if (dt.Rows.Count > 0)
                {
                    InvoiceJSONPOJOClass invoiceJSONPOJOClass = new InvoiceJSONPOJOClass();
                    invoiceJSONPOJOClass.file_version = "1.1";
                    // The date is parsed from text and re-rendered with DateTime.ToString(), which
                    // uses the current culture's general format and includes the time. A value
                    // that cannot be parsed throws, and the catch below turns that into the error
                    // tuple.
                    invoiceJSONPOJOClass.invoice_date = Convert.ToDateTime(dt.Rows[0]["Invoice_Date"].ToString()).ToString();
                    invoiceJSONPOJOClass.invoice_due_date = Convert.ToDateTime(dt.Rows[0]["Due_Date"].ToString()).ToString();
                    invoiceJSONPOJOClass.invoice_number = invoice_ID;
                    invoiceJSONPOJOClass.reference = dt.Rows[0]["Reference"].ToString();
                    invoiceJSONPOJOClass.total = dt.Rows[0]["Grand_Total"].ToString();
                    invoiceJSONPOJOClass.total_taxable = dt.Rows[0]["Total_Taxable"].ToString();
                    invoiceJSONPOJOClass.total_sgst = dt.Rows[0]["Total_SGST"].ToString();
                    invoiceJSONPOJOClass.total_igst = dt.Rows[0]["Total_IGST"].ToString();
                    invoiceJSONPOJOClass.total_cgst = dt.Rows[0]["Total_CGST"].ToString();
                    invoiceJSONPOJOClass.total_cess = dt.Rows[0]["Total_CESS"].ToString();

                    if (Comman_Setting.Rows.Count > 0)
                    {
                        FromBusiness fromBusiness = new FromBusiness();
                        fromBusiness.company_address = Comman_Setting.Rows[0]["Company_Address"].ToString();
                        // An empty string is not the serializer's default for a string, so
                        // company_email is still written, as "".
                        fromBusiness.company_email = "";
                        fromBusiness.company_gstin = Comman_Setting.Rows[0]["GSTIN"].ToString();
                        fromBusiness.company_mobile = Comman_Setting.Rows[0]["Mobile"].ToString();
                        fromBusiness.company_name = Comman_Setting.Rows[0]["Company_Name"].ToString();
                        fromBusiness.company_pan = Comman_Setting.Rows[0]["PAN"].ToString();
                        fromBusiness.company_state = Comman_Setting.Rows[0]["Company_State"].ToString();
                        invoiceJSONPOJOClass.frombusiness = fromBusiness;
                    }

                    System.Data.DataTable Customer = new System.Data.DataTable();
                    // The invoice's Customer_Name column holds the contact ID, inserted unquoted.
                    // With no contact row, tobusiness is left null and omitted.
                    Customer = Database.Select("Select * from ContactList where ID = " + dt.Rows[0]["Customer_Name"].ToString() + "");

                    if (Customer.Rows.Count > 0)
                    {
                        ToBusiness tobusiness = new ToBusiness();
                        tobusiness.company_aadhar_number = Customer.Rows[0]["AadharCard"].ToString();
                        tobusiness.company_billing_address = Customer.Rows[0]["Address"].ToString();
                        tobusiness.company_city = Customer.Rows[0]["City"].ToString();
                        tobusiness.company_contact_name = Customer.Rows[0]["Contact_Person"].ToString();
                        tobusiness.company_email = Customer.Rows[0]["Email_ID"].ToString();
                        tobusiness.company_gstin = Customer.Rows[0]["GSTIN"].ToString();
                        tobusiness.company_mobile = Customer.Rows[0]["Mobile_No"].ToString();
                        tobusiness.company_name = Customer.Rows[0]["Business_Name"].ToString();
                        tobusiness.company_pan = Customer.Rows[0]["PANCard"].ToString();
                        tobusiness.company_pincode = Customer.Rows[0]["Pincode"].ToString();
                        // The shipping address reuses the same Address column as the billing
                        // address.
                        tobusiness.company_shipping_address = Customer.Rows[0]["Address"].ToString();
                        tobusiness.company_state = Customer.Rows[0]["State"].ToString();
                        tobusiness.user_id = Customer.Rows[0]["User_ID"].ToString();
                        invoiceJSONPOJOClass.tobusiness = tobusiness;
                    }

                    // Without item rows, item_data and total_discount stay null and are omitted
                    // from the output.
                    if (List.Rows.Count > 0)
                    {
                        Double tot_discount = 0;
                        // One Data111 is created per item row, in query order.
                        Data111[] data111 = new Data111[List.Rows.Count];
                        for (int i = 0; i < List.Rows.Count; i++)
                        {
                            data111[i] = new Data111();
                            data111[i].item_cess_amt = List.Rows[i]["CESS_Amt"].ToString();
                            data111[i].item_cess_per = List.Rows[i]["CESS_Per"].ToString();
                            data111[i].item_cgst_amt = List.Rows[i]["CGST_Amt"].ToString();
                            data111[i].item_cgst_per = List.Rows[i]["CGST_Per"].ToString();
                            data111[i].item_hsn = List.Rows[i]["HSN"].ToString();
                            data111[i].item_igst_amt = List.Rows[i]["IGST_Amt"].ToString();
                            data111[i].item_igst_per = List.Rows[i]["IGST_Per"].ToString();
                            data111[i].item_name = List.Rows[i]["BItem"].ToString();
                            data111[i].item_note = List.Rows[i]["Item_Notes"].ToString();
                            data111[i].item_qty = List.Rows[i]["QUT"].ToString();
                            data111[i].item_rate = List.Rows[i]["Rate_Item"].ToString();
                            data111[i].item_sgst_amt = List.Rows[i]["SGST_Amt"].ToString();
                            data111[i].item_sgst_per = List.Rows[i]["SGST_Per"].ToString();
                            data111[i].item_taxable = List.Rows[i]["Taxable_Value"].ToString();
                            data111[i].last_total = List.Rows[i]["Total"].ToString();
                            data111[i].item_type = List.Rows[i]["Item_Type"].ToString();
                            data111[i].my_discount_per_item = List.Rows[i]["Discount"].ToString();
                            // If QUT or Discount cannot be converted to a double, e.g. an empty
                            // cell, the row adds nothing to tot_discount and my_discount_total
                            // stays null and is omitted. Example: QUT 3 and Discount 2.5 give 7.5,
                            // formatted with "N6" as 7.500000. "N" formatting also inserts culture
                            // group separators, e.g. 1,234.500000.
                            try
                            {
                                tot_discount += Convert.ToDouble(List.Rows[i]["QUT"].ToString()) * Convert.ToDouble(List.Rows[i]["Discount"].ToString());
                                data111[i].my_discount_total =(Convert.ToDouble(List.Rows[i]["QUT"].ToString()) * Convert.ToDouble(List.Rows[i]["Discount"].ToString())).ToString("N" + 6);
                            }
                            catch
                            {

                            }
                            data111[i].unit = List.Rows[i]["BUnit"].ToString();
                        }
                        invoiceJSONPOJOClass.item_data = data111;
                        // The running sum is formatted with two decimals, e.g. 7.5 + 12 gives
                        // 19.50.
                        invoiceJSONPOJOClass.total_discount = tot_discount.ToString("N" + 2);
                    }

                    // Ignore on nulls and defaults drops any property left unset, including
                    // numeric fields that are exactly zero.
                    Newtonsoft.Json.JsonSerializerSettings jsonSerializerSettings = new Newtonsoft.Json.JsonSerializerSettings
                    {
                        NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
                        DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore
                    };
                    string jsonObject = Newtonsoft.Json.JsonConvert.SerializeObject(invoiceJSONPOJOClass, Newtonsoft.Json.Formatting.Indented, jsonSerializerSettings);
                    // WriteAllText creates the file at the unique path chosen above. Any failure
                    // while writing ends in the catch, not in this return.
                    File.WriteAllText(file_storing, jsonObject);

                    return (new Tuple<string, string>("File Created", file_storing));

                }
                else
                {
                    // Reached when no Invoice_Sales row matches the invoice ID and company.
                    return new Tuple<string, string>("Error in data fetching.", "");
                }
            }
            catch(Exception)
            {
                return new Tuple<string, string>("Error in data fetching.", "");
            }
        }

        /// <summary>
        /// date must be in the two-digit-month form that strftime("%m-%Y") produces, because every
        /// query compares against it as text. gt and cur_gt are copied into the output unchanged.
        /// Returns an empty string if the dialog is not confirmed, a success text after writing, or
        /// the exception type and message on failure.
        /// </summary>
        public string GetJson(string date, long Company_ID,double gt,double cur_gt)
        {
            string result;
            result = "";
            try
            {
                // The suggested file name embeds the month-year string, e.g. GSTR-_ followed by
                // date and .json.
                SaveFileDialog a = new SaveFileDialog();
                a.Filter = "JSON Files|*.json";
                a.DefaultExt = "json";
                a.FileName = "GSTR-_" + date + ".json";
                // The dialog is shown before the other checks run. Only an OK result with a
                // non-empty file name continues, and every other result leaves result as "".
                if (a.ShowDialog() == DialogResult.OK && a != null && a.FileName != null && a.FileName != "")
                {
                    try
                    {
                        // The first two lines of Setting.txt become version and hash. A file with
                        // fewer than two lines throws IndexOutOfRangeException, which the inner
                        // catch returns as text.
                        string[] textlines = File.ReadAllLines(Application.StartupPath + "\\Setting\\Setting.txt");
                        string date2 = date;

                        

                        CommamJSONClass commamJSONClass = new CommamJSONClass();
                        System.Data.DataTable gstin = new System.Data.DataTable();
                        // Reads the company GSTIN and the TIN of the company's state. With no row,
                        // Rows[0] throws and the message is returned. tin_num is later compared
                        // with each B2B invoice's place of supply.
                        gstin = Database.Select("Select a.GSTIN,b.TIN from Company a join States b on a.Company_State = b.State_Name where a.Company_ID = " + Company_ID + "");
                        commamJSONClass.gstin = gstin.Rows[0][0].ToString();
                        var tin_num = gstin.Rows[0][1].ToString();
                        // Strips the dashes, so a period in MM-YYYY form becomes MMYYYY.
                        commamJSONClass.fp = date2.Replace("-","");
                        commamJSONClass.gt = gt;
                        commamJSONClass.cur_gt = cur_gt;
                        commamJSONClass.version = textlines[0].ToString();
                        commamJSONClass.hash = textlines[1].ToString();
                        System.Data.DataTable Distinct_Customer = new System.Data.DataTable();
                        // DISTINCT applies to the selected GSTIN only, so the grouping by rate and
                        // invoice does not create duplicates and each customer GSTIN yields one
                        // B2b entry. When there are no rows, b2b stays null and the whole section
                        // is omitted.
                        Distinct_Customer = Database.Select("select Distinct b.GSTIN  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join States d on c.State = d.State_Name where a.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2B' and strftime(\"%m-%Y\", b.Invoice_Date) = '" + SqlText(date) + "'  group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ) ,a.Invoice_ID order by a.Invoice_ID");

                        //B2B Count-
                        if (Distinct_Customer.Rows.Count > 0)
                        {
                            B2b[] b2BS = new B2b[Distinct_Customer.Rows.Count];
                            for (int i = 0; i < Distinct_Customer.Rows.Count; i++)
                            {
                                b2BS[i] = new B2b();
                                b2BS[i].ctin = Distinct_Customer.Rows[i][0].ToString();
                                System.Data.DataTable Invoice_List = new System.Data.DataTable();
                                // Reads Invoice_Sales without line items, so there is one row per
                                // invoice of this GSTIN in the month. Column 4 is the TIN of the
                                // customer's state, used as place of supply.
                                Invoice_List = Database.Select("select b.GSTIN,b.Invoice_ID,b.Invoice_Date,b.Grand_Total,d.TIN as 'Place Of Supply' from Invoice_Sales b  join ContactList c on c.Id = b.Customer_Name join States d on c.State = d.State_Name where b.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2B' and strftime(\"%m-%Y\", b.Invoice_Date) = '" + SqlText(date) + "' and b.GSTIN = '" + SqlText(Distinct_Customer.Rows[i][0].ToString()) + "'");
                                // Inv START
                                Inv[] invs = new Inv[Invoice_List.Rows.Count];
                                for (int j = 0; j < Invoice_List.Rows.Count; j++)
                                {
                                    invs[j] = new Inv();
                                    invs[j].inum = Invoice_List.Rows[j][1].ToString();
                                    // The date is written as dd-MM-yyyy, and the value is rounded
                                    // to two places, e.g. 1180.456 becomes 1180.46.
                                    invs[j].idt = Convert.ToDateTime(Invoice_List.Rows[j][2]).ToString("dd-MM-yyyy");
                                    invs[j].val = Math.Round(Convert.ToDouble(Invoice_List.Rows[j][3].ToString()), 2);
                                    invs[j].pos = Invoice_List.Rows[j][4].ToString();
                                    invs[j].rchrg = "N";
                                    invs[j].inv_typ = "R"; 

                                    System.Data.DataTable All_Three = new System.Data.DataTable();
                                    // Lines of one invoice are grouped by the sum of the three
                                    // percents, giving one Itm per combined rate. A line at IGST
                                    // 18 and one at SGST 9 plus CGST 9 both total 18 and merge
                                    // into one row, while lines at 5 and 18 give two rows.
                                    // Columns: 1 taxable, 2 cess, 3 IGST, 4 CGST, 5 SGST, 6 rate.
                                    All_Three = Database.Select("select b.Invoice_ID, total(a.Taxable_Value),total(a.CESS_Amt),total(a.IGST_Amt),total(a.CGST_Amt),total(a.SGST_Amt),(Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real))  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID  where a.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + "  and b.B2B = 'B2B' and b.Invoice_ID= '" + SqlText(Invoice_List.Rows[j][1].ToString()) + "' and strftime(\"%m-%Y\", b.Invoice_Date) = '" + SqlText(date) + "'  group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ) ,b.Invoice_ID order by b.Invoice_ID");
                                    // ITM START
                                    Itm[] itm = new Itm[All_Three.Rows.Count];
                                    for (int k = 0; k < All_Three.Rows.Count; k++)
                                    {
                                        itm[k] = new Itm();
                                        // Item numbers start at 1 and restart for each invoice.
                                        itm[k].num = k + 1;
                                        // Same state as the company: SGST and CGST, otherwise IGST.
                                        Itm_Det itm_det = new Itm_Det();
                                        // Only the place of supply is trimmed before comparison,
                                        // not tin_num. In this branch iamt is never set, so it
                                        // stays 0 and is left out of the JSON.
                                        if(tin_num == Invoice_List.Rows[j][4].ToString().Trim())
                                        {
                                            itm_det.txval = Math.Round(Convert.ToDouble(All_Three.Rows[k][1].ToString()), 2);
                                            itm_det.samt = Math.Round(Convert.ToDouble(All_Three.Rows[k][5].ToString()), 2);
                                            itm_det.rt = Math.Round(Convert.ToDouble(All_Three.Rows[k][6].ToString()), 2);
                                            itm_det.csamt = Math.Round(Convert.ToDouble(All_Three.Rows[k][2].ToString()), 2);
                                            itm_det.camt = Math.Round(Convert.ToDouble(All_Three.Rows[k][4].ToString()), 2);
                                        }
                                        else
                                        {
                                            // samt and camt are left at 0 here and so are omitted.
                                            // The rate is still the three-way sum from column 6.
                                            itm_det.txval = Math.Round(Convert.ToDouble(All_Three.Rows[k][1].ToString()), 2);
                                            itm_det.rt = Math.Round(Convert.ToDouble(All_Three.Rows[k][6].ToString()), 2);
                                            itm_det.iamt = Math.Round(Convert.ToDouble(All_Three.Rows[k][3].ToString()), 2);
                                            itm_det.csamt = Math.Round(Convert.ToDouble(All_Three.Rows[k][2].ToString()), 2);
                                        }
                                        itm[k].itm_det = itm_det;
                                    }
                                    // ITM END
                                    invs[j].itms = itm;
                                }
                                // Inv END
                                b2BS[i].inv = invs;
                            }
                            // b2b is assigned only when at least one customer GSTIN was found.
                            commamJSONClass.b2b = b2BS;
                        }
                        // B2B Count.

                        // B2CL Count START
                        Distinct_Customer = new System.Data.DataTable();
                        // Selects B2C invoices above 250000 whose customer state differs from the
                        // company's own state. The Company join with e.Company_ID fixes "own
                        // state" to this company. The result has one row per distinct customer
                        // state TIN.
                        Distinct_Customer = Database.Select("select distinct d.TIN from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join Company e on e.Company_State != c.State join States d on c.State = d.State_Name where a.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2C' and e.Company_ID = " + Company_ID + " and Cast(b.Grand_Total as Number) > 250000 and strftime(\"%m-%Y\", b.Invoice_Date) = '" + SqlText(date) + "'  group by  d.TIN  order by d.TIN");

                        //B2CL Count-
                        B2cl[] b2CLS = new B2cl[Distinct_Customer.Rows.Count];
                        // The array may be empty. It is still assigned below, and an empty array
                        // is not a default value, so b2cl is written as [] rather than omitted.
                        for (int i = 0; i < Distinct_Customer.Rows.Count; i++)
                        {
                            b2CLS[i] = new B2cl();
                            b2CLS[i].pos = Distinct_Customer.Rows[i][0].ToString();

                            System.Data.DataTable Invoice_List = new System.Data.DataTable();
                            // The invoice value is the invoice's own Grand_Total, with one row per
                            // invoice regardless of how many line items or rates it has.
                            Invoice_List = Database.Select("select b.Invoice_ID,b.Invoice_date,b.Grand_Total  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join Company e on e.Company_State != c.State join States d on c.State = d.State_Name where a.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2C' and d.TIN = '" + SqlText(Distinct_Customer.Rows[i][0].ToString()) + "' and e.Company_ID = " + Company_ID + " and Cast(b.Grand_Total as Number) > 250000 and strftime(\"%m-%Y\", b.Invoice_Date) = '" + SqlText(date) + "'  group by b.Invoice_ID order by d.TIN");
                            // Inv START
                            Inv1[] inv1s = new Inv1[Invoice_List.Rows.Count];
                            for (int j = 0; j < Invoice_List.Rows.Count; j++)
                            {
                                inv1s[j] = new Inv1();
                                inv1s[j].inum = Invoice_List.Rows[j][0].ToString();
                                inv1s[j].idt = Convert.ToDateTime(Invoice_List.Rows[j][1]).ToString("dd-MM-yyyy");
                                inv1s[j].val = Math.Round(Convert.ToDouble(Invoice_List.Rows[j][2].ToString()), 2);

                                System.Data.DataTable All_Three = new System.Data.DataTable();
                                // Items here are grouped by IGST_Per alone, and the rate is
                                // IGST_Per, not the three-way sum used for B2B. Columns: 1
                                // taxable, 2 IGST, 3 cess, 4 IGST_Per.
                                All_Three = Database.Select("select b.Invoice_Id,Total(a.Taxable_value),Total(a.IGST_Amt),Total(a.CESS_Amt),IGST_Per from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join Company e on e.Company_State != c.State join States d on c.State = d.State_Name where a.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2C' and d.TIN = '" + SqlText(Distinct_Customer.Rows[i][0].ToString()) + "' and b.Invoice_ID = '" + SqlText(Invoice_List.Rows[j][0].ToString()) + "' and e.Company_ID = " + Company_ID + " and Cast(b.Grand_Total as Number) > 250000 and strftime(\"%m-%Y\", b.Invoice_Date) = '" + SqlText(date) + "'  group by  IGST_Per ,b.Invoice_ID order by d.TIN");
                                // ITM START
                                Itm1[] itm1 = new Itm1[All_Three.Rows.Count];
                                for (int k = 0; k < All_Three.Rows.Count; k++)
                                {
                                    itm1[k] = new Itm1();
                                    Itm_Det1 itm_det = new Itm_Det1();
                                    itm1[k].num = k + 1;
                                    itm_det.csamt = Math.Round(Convert.ToDouble(All_Three.Rows[k][3].ToString()), 2);
                                    itm_det.iamt = Math.Round(Convert.ToDouble(All_Three.Rows[k][2].ToString()), 2);
                                    itm_det.rt = Math.Round(Convert.ToDouble(All_Three.Rows[k][4].ToString()), 2);
                                    itm_det.txval = Math.Round(Convert.ToDouble(All_Three.Rows[k][1].ToString()), 2);
                                    itm1[k].itm_det = itm_det;
                                }
                                // ITM END
                                inv1s[j].itms = itm1;
                            }
                            // Inv END

                            b2CLS[i].inv = inv1s;
                        }
                        // Assigned even when empty, unlike b2b.
                        commamJSONClass.b2cl = b2CLS;

                        Distinct_Customer = new System.Data.DataTable();
                        // The first half yields INTER rows for other-state B2C invoices at or
                        // below 250000. The second half yields INTRA rows for same-state B2C
                        // invoices with no amount limit. Both halves group by combined rate and
                        // customer state TIN. UNION removes rows that are identical across the two
                        // halves.
                        Distinct_Customer = Database.Select("select d.TIN  as 'Place Of Supply','INTER' as sply,Total(a.IGST_Amt) as 'IGST',Total(a.CGST_Amt) as 'CGST',Total(a.SGST_Amt) as 'SGST',(Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real)) as 'Rate',total(a.Taxable_Value) as 'Taxable Value',total(a.CESS_Amt) as 'Cess Amount', '' as 'E-Commerce GSTIN'  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join States d on c.State = d.State_Name join Company e on e.Company_State != c.State  where e.Company_ID = " + Company_ID + " and  a.Company_ID =" + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2C' and Cast(b.Grand_Total as Number) <= 250000 and strftime(\"%m-%Y\", b.Invoice_Date) = '" + SqlText(date) + "'" +
                            " group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ),d.TIN" +
                            " union select d.TIN  as 'Place Of Supply','INTRA' as sply,Total(a.IGST_Amt) as 'IGST',Total(a.CGST_Amt) as 'CGST',Total(a.SGST_Amt) as 'SGST',(Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real)) as 'Rate',total(a.Taxable_Value) as 'Taxable Value',total(a.CESS_Amt) as 'Cess Amount', '' as 'E-Commerce GSTIN'  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join States d on c.State = d.State_Name join Company e on e.Company_State = c.State  where e.Company_ID = " + Company_ID + " and  a.Company_ID =" + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2C'  and strftime(\"%m-%Y\", b.Invoice_Date) = '" + SqlText(date) + "'" +
                            " group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ),d.TIN");
                        B2cs[] b2Cs = new B2cs[Distinct_Customer.Rows.Count];
                        for (int i = 0; i < Distinct_Customer.Rows.Count; i++)
                        {
                            b2Cs[i] = new B2cs();
                            b2Cs[i].sply_ty = Distinct_Customer.Rows[i]["sply"].ToString();
                            // The type is fixed as "OE" for every row, and each amount is rounded
                            // to two places. Amounts that round to 0 are omitted.
                            b2Cs[i].typ = "OE";
                            b2Cs[i].txval = Math.Round(Convert.ToDouble(Distinct_Customer.Rows[i]["Taxable Value"].ToString()), 2);
                            b2Cs[i].samt = Math.Round(Convert.ToDouble(Distinct_Customer.Rows[i]["SGST"].ToString()), 2);
                            b2Cs[i].rt = Math.Round(Convert.ToDouble(Distinct_Customer.Rows[i]["Rate"].ToString()), 2);
                            b2Cs[i].pos = Distinct_Customer.Rows[i]["Place Of Supply"].ToString();
                            b2Cs[i].iamt = Math.Round(Convert.ToDouble(Distinct_Customer.Rows[i]["IGST"].ToString()), 2);
                            b2Cs[i].csamt = Math.Round(Convert.ToDouble(Distinct_Customer.Rows[i]["Cess Amount"].ToString()), 2);
                            b2Cs[i].camt = Math.Round(Convert.ToDouble(Distinct_Customer.Rows[i]["CGST"].ToString()), 2);
                        }
                        commamJSONClass.b2cs = b2Cs;


                        Distinct_Customer = new System.Data.DataTable();
                        // Summarises every invoice line of the month, B2B and B2C alike, with one
                        // row per HSN value. The description is GOODS when the code exists in the
                        // HSN table and SERVICES otherwise, UQC is always NOS, and the value sums
                        // the lines' Total column.
                        Distinct_Customer = Database.Select("select a.HSN as 'HSN',case when(select Count(*) from HSN where HSN_Code = a.HSN) > 0 then 'GOODS' else 'SERVICES' end as 'Description','NOS' as 'UQC'  ,Total(a.QUT) as 'Total Quantity',Total(a.Total)as 'Total Value',Total(a.Taxable_Value) as 'Taxable Value',Total(a.IGST_Amt) as 'Integrated Tax Amount',Total(a.CGST_Amt) as 'Central Tax Amount',Total(a.SGST_Amt) as 'State/UT Tax Amount',Total(a.CESS_Amt) as 'Cess Amount'" +
                               " from Invoice_Sales_List a join Invoice_Sales b on a.Invoice_ID = b.Invoice_ID where a.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + " and strftime(\"%m-%Y\", b.Invoice_Date) = '" + SqlText(date) + "' group by a.HSN");
                        Hsn hsn = new Hsn();
                        Datum[] datum = new Datum[Distinct_Customer.Rows.Count];
                        for (int i = 0; i < Distinct_Customer.Rows.Count; i++)
                        {
                            datum[i] = new Datum();
                            datum[i].camt = Math.Round(Convert.ToDouble(Distinct_Customer.Rows[i]["Central Tax Amount"].ToString()), 2);
                            datum[i].csamt = Math.Round(Convert.ToDouble(Distinct_Customer.Rows[i]["Cess Amount"].ToString()), 2);
                            datum[i].desc = Distinct_Customer.Rows[i]["Description"].ToString();
                            datum[i].hsn_sc = Distinct_Customer.Rows[i]["HSN"].ToString();
                            datum[i].iamt = Math.Round(Convert.ToDouble(Distinct_Customer.Rows[i]["Integrated Tax Amount"].ToString()), 2);
                            // Numbers run from 1 in the order the query returns rows.
                            datum[i].num = i + 1;
                            datum[i].qty = Math.Round(Convert.ToDouble(Distinct_Customer.Rows[i]["Total Quantity"].ToString()), 2);
                            datum[i].samt = Math.Round(Convert.ToDouble(Distinct_Customer.Rows[i]["State/UT Tax Amount"].ToString()), 2);
                            datum[i].txval = Math.Round(Convert.ToDouble(Distinct_Customer.Rows[i]["Taxable Value"].ToString()), 2);
                            datum[i].uqc = Distinct_Customer.Rows[i]["UQC"].ToString();
                            datum[i].val = Math.Round(Convert.ToDouble(Distinct_Customer.Rows[i]["Total Value"].ToString()), 2);
                        }
                        hsn.data = datum;
                        commamJSONClass.hsn = hsn;
                        // Storing


                        Newtonsoft.Json.JsonSerializerSettings jsonSerializerSettings = new Newtonsoft.Json.JsonSerializerSettings
                        {
                            NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
                            DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore
                        };
                        // Uses the same ignore settings as the single-invoice export, so zero
                        // amounts and unset sections do not appear.
                        string jsonObject = Newtonsoft.Json.JsonConvert.SerializeObject(commamJSONClass, Newtonsoft.Json.Formatting.Indented, jsonSerializerSettings);
                        // WriteAllText runs only after the whole object is built, so a failing
                        // query means nothing is written to the chosen path by this method. An
                        // existing file at that path is overwritten.
                        File.WriteAllText(a.FileName, jsonObject);
                        result = "File Create Successfully";
                    }
                    catch (Exception ex)
                    {
                        // Any failure in reading settings, querying, parsing numbers or dates, or
                        // writing becomes the exception type name, a newline and the message.
                        result = ex.GetType() + "\n" + ex.Message;
                    }
                }
                // Still empty when the dialog was cancelled.
                return result;
            }
            catch (Exception ex)
            {
                // Catches failures outside the inner block, such as creating or showing the
                // dialog, and formats them the same way.
                return result = ex.GetType() + "\n" + ex.Message;
            }
        }
    }
}
