/*
 * Exports one month of a company's sales as nine comma-separated files into a folder the user
 * picks, each file named after a return section. Nothing is written unless a folder path is
 * obtained first. Four files (b2b, b2cl, b2cs, hsn) are filled from SQLite queries over the
 * invoice tables, or get a header row only when their query returns no rows. The other five get
 * header rows only. Each section runs in its own try block and adds "1" to a shared tally when it
 * finishes, and the closing message depends on all nine having done so.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Data;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using File = System.IO.File;

namespace TalreFen
{
    internal partial class Comman
    {
       /// <summary>
       /// date is compared with SQLite's strftime("%m-%Y") of each invoice date, so it must be a
       /// two-digit month, a dash and a four-digit year. Company_ID is a long and is concatenated
       /// into each query as plain digits.
       /// </summary>
       public  void GSTR1(String date, long Company_ID)
        {
            // Stays empty unless a folder is obtained; the whole export below is gated on it.
            String path = "";
            // Gets one "1" per section that reaches its end without an exception; with nine
            // sections, "111111111" is the only value that reports success.
            string ss = "";
            try
            {
                FolderBrowserDialog fDialog = new FolderBrowserDialog();
                // The dialog's result is not checked; only SelectedPath decides what happens next.
                fDialog.ShowDialog();
                if (fDialog != null)
                {
                    // Makes the path end in a backslash so file names can be appended directly. If
                    // no folder was chosen, SelectedPath is empty and Substring is called with
                    // start -1, which throws. The empty catch swallows that, path stays "", and no
                    // file is written and no message is shown.
                    if (fDialog.SelectedPath.Substring(fDialog.SelectedPath.ToString().Length - 1, 1).ToString() == "\\")
                    {
                        path = fDialog.SelectedPath;
                    }
                    else
                    {
                        path = fDialog.SelectedPath + "\\";
                    }

                }
            }
            catch (Exception e2)
            {
            }
            if (path.Trim().ToString() != "")
            {
                // Doubling single quotes keeps the month text inside the quoted SQL literal it is
                // spliced into. A null date is treated as an empty string.
                string safeDate = (date ?? "").Replace("'", "''");
                var mobj_StreamWriter = "";
                var delimiter = "";
                try
                {
                    // Target file for the b2b section, overwritten on each run.
                    mobj_StreamWriter = path + "b2b.csv";
                    delimiter = ",";
                    DataTable TB = new DataTable();                   
                    // Returns one row per invoice and summed tax rate for B2B invoices in the
                    // month. Rate adds the three percentages: for example, IGST 0, SGST 9 and CGST
                    // 9 give 18. An invoice with 18% and 5% lines therefore yields two rows, each
                    // with its own summed taxable value and cess, and both repeat the invoice
                    // value. SQLite's total() returns 0.0 rather than NULL for a group with no
                    // values. Customers are matched on ContactList.Id and restricted to contact
                    // rows whose Contact_ID equals the company id. SQLite reads the double-quoted
                    // format as a string literal unless it names a column.
                    TB = Database.Select("select b.GSTIN as 'GSTIN/UIN of Recipient',a.Invoice_ID as 'Invoice Number',b.Invoice_Date as 'Invoice date',b.Grand_Total as 'Invoice Value',d.TIN || '-' || d.State_Name as 'Place Of Supply','N' as 'Reverse Charge','Regular' as 'Invoice Type','' as 'E-Commerce GSTIN',(Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ) as 'Rate',total(a.Taxable_Value) as 'Taxable Value',total(a.CESS_Amt) as 'Cess Amount'  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join States d on c.State = d.State_Name where a.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2B' and strftime(\"%m-%Y\", b.Invoice_Date) = '" + safeDate + "'  group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ) ,a.Invoice_ID order by a.Invoice_ID");
                    // With no rows, the else branch writes a fixed header that must keep the same
                    // order as the query's aliases.
                    if (TB.Rows.Count > 0)
                    {
                        // Passing false overwrites any existing file of that name instead of
                        // appending to it.
                        StreamWriter sw = new StreamWriter(@mobj_StreamWriter, false);
                        int iColCount = TB.Columns.Count;
                        // The header comes from the query aliases, since DataColumn.ToString gives
                        // the column name. Inside the loop i is always below iColCount, so a comma
                        // follows every header, the last one included. Data rows do the same, so
                        // the columns stay aligned.
                        for (int i = 0; i < iColCount; i++)
                        {
                            sw.Write(TB.Columns[i]);
                            if (i < iColCount)
                            {
                                sw.Write(delimiter);
                            }
                        }
                        // Ends the header line with the writer's platform newline.
                        sw.Write(sw.NewLine);
                        foreach (DataRow dr in TB.Rows)
                        {
                            for (int i = 0; i < iColCount; i++)
                            {
                                // A NULL value writes nothing but still gets its comma, so later
                                // columns keep their positions.
                                if (!Convert.IsDBNull(dr[i]))
                                {
                                    // Index 2 is Invoice date. It is parsed with the current
                                    // culture and rewritten as day, abbreviated month name and
                                    // two-digit year.
                                    if (i == 2)
                                    {
                                        sw.Write(Convert.ToDateTime(dr[i].ToString()).ToString("dd-MMM-yy").Replace(",", ""));
                                    }
                                    else if (i == 4)
                                    {
                                        // Index 4 is Place Of Supply. The state name stored with a
                                        // trailing " New" under code 37 is written without that
                                        // suffix.
                                        if (dr[i].ToString().Replace(",", "") == "37-Andhra Pradesh New")
                                        {
                                            sw.Write("37-Andhra Pradesh");
                                        }
                                        else
                                        {
                                            sw.Write(dr[i].ToString().Replace(",", ""));
                                        }
                                    }
                                    else
                                    {
                                        // Values are not quoted, so commas are stripped to keep
                                        // one field per column; for example, "1,250.50" becomes
                                        // "1250.50".
                                        sw.Write(dr[i].ToString().Replace(",", ""));
                                    }                                   
                                }
                                if (i < iColCount)
                                {
                                    sw.Write(delimiter);
                                }
                            }
                            sw.Write(sw.NewLine);
                        }
                        // Only reached if every write above succeeded, so the tally counts this
                        // section once.
                        ss = ss + "1";
                        sw.Close();
                    }
                    else
                    {
                        // Header-only file in the same column order as the aliases above, so an
                        // empty month still produces b2b.csv.
                        StreamWriter sw = new StreamWriter(@mobj_StreamWriter, false);
                        sw.Write("GSTIN/UIN of Recipient");
                        sw.Write(delimiter);
                        sw.Write("Invoice Number");
                        sw.Write(delimiter);
                        sw.Write("Invoice date");
                        sw.Write(delimiter);
                        sw.Write("Invoice Value");
                        sw.Write(delimiter);
                        sw.Write("Place Of Supply");
                        sw.Write(delimiter);
                        sw.Write("Reverse Charge");
                        sw.Write(delimiter);
                        sw.Write("Invoice Type");
                        sw.Write(delimiter);
                        sw.Write("E-Commerce GSTIN");
                        sw.Write(delimiter);
                        sw.Write("Rate");
                        sw.Write(delimiter);
                        sw.Write("Taxable Value");
                        sw.Write(delimiter);
                        sw.Write("Cess Amount");
                        sw.Write(delimiter);
                        sw.Write(sw.NewLine);
                        sw.Close();
                        ss = ss + "1";
                    }
                }
                catch (System.Data.SQLite.SQLiteException sqlEx)
                {
                    // SQLite errors are shown to the user, and any other exception is ignored.
                    // Either way no "1" is added, so the final message reads "Fail.", while the
                    // remaining sections still run.
                    MessageBox.Show(sqlEx.GetType() + "\n" + sqlEx.Message);
                }
                catch
                {

                }
                try
                {
                    // Target file for the b2cl section.
                    var mobj_StreamWriter2 = path + "b2cl.csv";
                    var delimiter2 = ",";
                    DataTable TB1 = new DataTable();
                    // Selects B2C invoices whose grand total exceeds 250000 and whose customer
                    // state differs from the company's, grouped by invoice and summed rate as in
                    // b2b. The Company join on != pairs each line with company rows in another
                    // state, and e.Company_ID narrows that to this company. CAST to Number gives
                    // numeric affinity, so the comparison with 250000 is numeric even if
                    // Grand_Total is stored as text.
                    TB1 = Database.Select("select a.Invoice_ID as 'Invoice Number',b.Invoice_Date as 'Invoice date',b.Grand_Total as 'Invoice Value',d.TIN || '-' || d.State_Name as 'Place Of Supply',(Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ) as 'Rate',total(a.Taxable_Value) as 'Taxable Value',total(a.CESS_Amt) as 'Cess Amount' , '' as 'E-Commerce GSTIN'  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join Company e on e.Company_State != c.State join States d on c.State = d.State_Name where a.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2C' and e.Company_ID = " + Company_ID + " and Cast(b.Grand_Total as Number) > 250000 and strftime(\"%m-%Y\", b.Invoice_Date) = '" + safeDate + "'  group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ) ,a.Invoice_ID order by a.Invoice_ID");
                    // With no rows, the else branch writes the header only.
                    if (TB1.Rows.Count > 0)
                    {
                        // Overwrites any earlier b2cl.csv.
                        StreamWriter sw2 = new StreamWriter(@mobj_StreamWriter2, false);
                        int iColCount1 = TB1.Columns.Count;
                        for (int i = 0; i < iColCount1; i++)
                        {
                            sw2.Write(TB1.Columns[i]);
                            if (i < iColCount1)
                            {
                                sw2.Write(delimiter2);
                            }
                        }
                        sw2.Write(sw2.NewLine);
                        foreach (DataRow dr in TB1.Rows)
                        {
                            for (int i = 0; i < iColCount1; i++)
                            {
                                if (!Convert.IsDBNull(dr[i]))
                                {
                                    // Column order differs from b2b: index 1 is the invoice date
                                    // and index 3 the place of supply. These indices must follow
                                    // any change to the select list.
                                    if (i == 1)
                                    {
                                        sw2.Write(Convert.ToDateTime(dr[i].ToString()).ToString("dd-MMM-yy").Replace(",", ""));
                                    }
                                    else
                                    {
                                        if (i == 3)
                                        {
                                            if (dr[i].ToString().Replace(",", "") == "37-Andhra Pradesh New")
                                            {
                                                sw2.Write("37-Andhra Pradesh");
                                            }
                                            else
                                            {
                                                sw2.Write(dr[i].ToString().Replace(",", ""));
                                            }
                                        }
                                        else
                                        {
                                            sw2.Write(dr[i].ToString().Replace(",", ""));
                                        }
                                    }
                                }
                                if (i < iColCount1)
                                {
                                    sw2.Write(delimiter2);
                                }
                            }
                            sw2.Write(sw2.NewLine);
                        }
                        // Counts this section once its rows are written.
                        ss = ss + "1";
                        sw2.Close();
                    }
                    else
                    {
                        // Header-only branch, in the same order as the query aliases, including
                        // E-Commerce GSTIN last.
                        StreamWriter sw2 = new StreamWriter(@mobj_StreamWriter2, false);
                        sw2.Write("Invoice Number");
                        sw2.Write(delimiter2);
                        sw2.Write("Invoice date");
                        sw2.Write(delimiter2);
                        sw2.Write("Invoice Value");
                        sw2.Write(delimiter2);
                        sw2.Write("Place Of Supply");
                        sw2.Write(delimiter2);
                        sw2.Write("Rate");
                        sw2.Write(delimiter2);
                        sw2.Write("Taxable Value");
                        sw2.Write(delimiter2);
                        sw2.Write("Cess Amount");
                        sw2.Write(delimiter2);
                        sw2.Write("E-Commerce GSTIN");
                        sw2.Write(delimiter2);
                        sw2.Write(sw2.NewLine);
                        sw2.Close();
                        ss = ss + "1";
                    }
                }
                catch (System.Data.SQLite.SQLiteException sqlEx)
                {
                    // As in b2b: SQLite errors are shown, other exceptions are dropped, and the
                    // tally stays short.
                    MessageBox.Show(sqlEx.GetType() + "\n" + sqlEx.Message);
                }
                catch
                {

                }

                try
                {
                    // Target file for the b2cs section.
                    var mobj_StreamWriter3 = path + "b2cs.csv";
                    var delimiter3 = ",";
                    DataTable TB2 = new DataTable();
                    // Joins two halves with UNION. The first takes inter-state B2C invoices with a
                    // grand total up to 250000; the second takes intra-state B2C invoices of any
                    // amount. Each half groups by summed rate and place of supply, giving one 'OE'
                    // row per rate and state. UNION also drops rows that are identical in every
                    // column. For example, 100000 and 300000 invoices to a customer in the
                    // company's own state both land in the second half, while a 300000 invoice to
                    // another state goes to b2cl instead.
                    TB2 = Database.Select("select 'OE' as Type,d.TIN || '-' || d.State_Name  as 'Place Of Supply',Total(a.IGST_Amt) as 'IGST',Total(a.CGST_Amt) as 'CGST',Total(a.SGST_Amt) as 'SGST',(Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real)) as 'Rate',total(a.Taxable_Value) as 'Taxable Value',total(a.CESS_Amt) as 'Cess Amount', '' as 'E-Commerce GSTIN'  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join States d on c.State = d.State_Name join Company e on e.Company_State != c.State  where e.Company_ID = " + Company_ID + " and  a.Company_ID =" + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2C' and Cast(b.Grand_Total as Number) <= 250000 and strftime(\"%m-%Y\", b.Invoice_Date) = '" + safeDate + "' group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ),d.TIN || '-' || d.State_Name union select 'OE' as Type, d.TIN || '-' || d.State_Name  as 'Place Of Supply',Total(a.IGST_Amt) as 'IGST',Total(a.CGST_Amt) as 'CGST',Total(a.SGST_Amt) as 'SGST',(Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real)) as 'Rate',total(a.Taxable_Value) as 'Taxable Value',total(a.CESS_Amt) as 'Cess Amount', '' as 'E-Commerce GSTIN'  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join States d on c.State = d.State_Name join Company e on e.Company_State = c.State  where e.Company_ID = " + Company_ID + " and  a.Company_ID =" + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2C'  and strftime(\"%m-%Y\", b.Invoice_Date) = '" + safeDate + "' group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ),d.TIN || '-' || d.State_Name");
                    // The file keeps the template's columns below; the tax totals are dropped.
                    foreach (string tax in new[] { "IGST", "CGST", "SGST" }) TB2.Columns.Remove(tax);
                    // After the removal the columns are Type, Place Of Supply, Rate, Taxable
                    // Value, Cess Amount and E-Commerce GSTIN. That is the same order as the
                    // header-only branch below.
                    if (TB2.Rows.Count > 0)
                    {
                        // Overwrites any earlier b2cs.csv.
                        StreamWriter sw3 = new StreamWriter(@mobj_StreamWriter3, false);
                        int iColCount2 = TB2.Columns.Count;
                        for (int i = 0; i < iColCount2; i++)
                        {
                            sw3.Write(TB2.Columns[i]);
                            if (i < iColCount2)
                            {
                                sw3.Write(delimiter3);
                            }
                        }
                        sw3.Write(sw3.NewLine);
                        foreach (DataRow dr in TB2.Rows)
                        {
                            for (int i = 0; i < iColCount2; i++)
                            {
                                if (!Convert.IsDBNull(dr[i]))
                                {
                                    // After the removal, index 1 is Place Of Supply. This table
                                    // has no date column to reformat.
                                    if (i == 1)
                                    {
                                        if (dr[i].ToString().Replace(",", "") == "37-Andhra Pradesh New")
                                        {
                                            sw3.Write("37-Andhra Pradesh");
                                        }
                                        else
                                        {
                                            sw3.Write(dr[i].ToString().Replace(",", ""));
                                        }
                                    }
                                    else
                                    {
                                        // Every other value only has its commas removed.
                                        sw3.Write(dr[i].ToString().Replace(",", ""));
                                    }
                                }
                                if (i < iColCount2)
                                {
                                    sw3.Write(delimiter3);
                                }
                            }
                            sw3.Write(sw3.NewLine);
                        }
                        // Counts this section once its rows are written.
                        ss = ss + "1";
                        sw3.Close();
                    }
                    else
                    {
                        // Header-only branch matching the six columns left after the tax totals
                        // are removed.
                        StreamWriter sw3 = new StreamWriter(@mobj_StreamWriter3, false);
                        sw3.Write("Type");
                        sw3.Write(delimiter3);
                        sw3.Write("Place Of Supply");
                        sw3.Write(delimiter3);
                        sw3.Write("Rate");
                        sw3.Write(delimiter3);
                        sw3.Write("Taxable Value");
                        sw3.Write(delimiter3);
                        sw3.Write("Cess Amount");
                        sw3.Write(delimiter3);
                        sw3.Write("E-Commerce GSTIN");
                        sw3.Write(delimiter3);
                        sw3.Write(sw3.NewLine);
                        sw3.Close();
                        ss = ss + "1";
                    }
                }
                catch (System.Data.SQLite.SQLiteException sqlEx)
                {
                    // SQLite errors are reported and others are dropped; either way the tally
                    // stays short.
                    MessageBox.Show(sqlEx.GetType() + "\n" + sqlEx.Message);
                }
                catch
                {

                }

                try
                {
                    // Target file for the HSN summary.
                    var mobj_StreamWriter4 = path + "hsn.csv";
                    var delimiter4 = ",";
                    DataTable TB3 = new DataTable();
                    // Gives one row per HSN code over this company's sale lines in the month;
                    // lines with a NULL HSN are left out. Description is 'Goods' when the code
                    // appears in the HSN table and 'Services' otherwise, and UQC is fixed text.
                    // Only the line table is filtered by company; the invoice join supplies the
                    // invoice date.
                    TB3 = Database.Select("select a.HSN as 'HSN',case when(select Count(*) from HSN where HSN_Code = a.HSN) > 0 then 'Goods' else 'Services' end as 'Description','NOS-NUMBERS' as 'UQC'  ,Total(a.QUT) as 'Total Quantity',Total(a.Total)as 'Total Value',Total(a.Taxable_Value) as 'Taxable Value',Total(a.IGST_Amt) as 'Integrated Tax Amount',Total(a.CGST_Amt) as 'Central Tax Amount',Total(a.SGST_Amt) as 'State/UT Tax Amount',Total(a.CESS_Amt) as 'Cess Amount' from Invoice_Sales_List a join Invoice_Sales b on a.Invoice_ID = b.Invoice_ID where a.Company_ID = " + Company_ID + " and strftime(\"%m-%Y\", b.Invoice_Date) = '" + safeDate + "'  and a.HSN is not null group by a.HSN");
                    // With no rows, the else branch writes the ten headers only.
                    if (TB3.Rows.Count > 0)
                    {
                        StreamWriter sw4 = new StreamWriter(@mobj_StreamWriter4, false);
                        int iColCount3 = TB3.Columns.Count;
                        for (int i = 0; i < iColCount3; i++)
                        {
                            sw4.Write(TB3.Columns[i]);
                            if (i < iColCount3)
                            {
                                sw4.Write(delimiter4);
                            }
                        }
                        sw4.Write(sw4.NewLine);
                        foreach (DataRow dr in TB3.Rows)
                        {
                            for (int i = 0; i < iColCount3; i++)
                            {
                                // No column is reformatted here; each non-null value only has its
                                // commas removed.
                                if (!Convert.IsDBNull(dr[i]))
                                {
                                    sw4.Write(dr[i].ToString().Replace(",", ""));
                                }
                                if (i < iColCount3)
                                {
                                    sw4.Write(delimiter4);
                                }
                            }
                            sw4.Write(sw4.NewLine);
                        }
                        // Counts this section once its rows are written.
                        ss = ss + "1";
                        sw4.Close();
                    }
                    else
                    {
                        // Header-only branch whose order must match the aliases in the HSN query.
                        StreamWriter sw4 = new StreamWriter(@mobj_StreamWriter4, false);
                        sw4.Write("HSN");
                        sw4.Write(delimiter4);
                        sw4.Write("Description");
                        sw4.Write(delimiter4);
                        sw4.Write("UQC");
                        sw4.Write(delimiter4);
                        sw4.Write("Total Quantity");
                        sw4.Write(delimiter4);
                        sw4.Write("Total Value");
                        sw4.Write(delimiter4);
                        sw4.Write("Taxable Value");
                        sw4.Write(delimiter4);
                        sw4.Write("Integrated Tax Amount");
                        sw4.Write(delimiter4);
                        sw4.Write("Central Tax Amount");
                        sw4.Write(delimiter4);
                        sw4.Write("State/UT Tax Amount");
                        sw4.Write(delimiter4);
                        sw4.Write("Cess Amount");
                        sw4.Write(delimiter4);
                        sw4.Write(sw4.NewLine);
                        sw4.Close();
                        ss = ss + "1";
                    }
                }
                catch (System.Data.SQLite.SQLiteException sqlEx)
                {
                    // The tally stays short on any exception here, so the final message reports
                    // failure.
                    MessageBox.Show(sqlEx.GetType() + "\n" + sqlEx.Message);
                }
                catch
                {
                }
                try
                {
                    // From here on, no section runs a query. Each file gets a single header row,
                    // with a trailing comma as in the data files.
                    var mobj_StreamWriter5 = path + "at.csv";
                    var delimiter5 = ",";
                    // Overwrites any earlier at.csv with headers only.
                    StreamWriter sw5 = new StreamWriter(@mobj_StreamWriter5, false);
                    sw5.Write("Place Of Supply");
                    sw5.Write(delimiter5);
                    sw5.Write("Rate");
                    sw5.Write(delimiter5);
                    sw5.Write("Gross Advance Received");
                    sw5.Write(delimiter5);
                    sw5.Write("Cess Amount");
                    sw5.Write(delimiter5);
                    sw5.Write(sw5.NewLine);
                    sw5.Close();
                    // Counts the at section.
                    ss = ss + "1";
                }
                catch (Exception dn)
                {
                    
                }
                try
                {
                    // atadj gets the same four headers as at.
                    var mobj_StreamWriter6 = path + "atadj.csv";
                    var delimiter6 = ",";
                    StreamWriter sw6 = new StreamWriter(@mobj_StreamWriter6, false);
                    sw6.Write("Place Of Supply");
                    sw6.Write(delimiter6);
                    sw6.Write("Rate");
                    sw6.Write(delimiter6);
                    sw6.Write("Gross Advance Received");
                    sw6.Write(delimiter6);
                    sw6.Write("Cess Amount");
                    sw6.Write(delimiter6);
                    sw6.Write(sw6.NewLine);
                    // The tally is added before Close here, once the header writes have completed.
                    ss = ss + "1";
                    sw6.Close();
                }
                catch (System.Data.SQLite.SQLiteException sqlEx)
                {
                    MessageBox.Show(sqlEx.GetType() + "\n" + sqlEx.Message);
                }
                catch
                {
                }

                try
                {
                    // Header row for registered credit and debit notes; there is no query, so the
                    // file holds headers only.
                    var mobj_StreamWriter7 = path + "cdnr.csv";
                    var delimiter7 = ",";
                    StreamWriter sw7 = new StreamWriter(@mobj_StreamWriter7, false);
                    sw7.Write("GSTIN/UIN of Recipient");
                    sw7.Write(delimiter7);
                    sw7.Write("Invoice/Advance Receipt Number");
                    sw7.Write(delimiter7);
                    sw7.Write("Invoice/Advance Receipt date");
                    sw7.Write(delimiter7);
                    sw7.Write("Note/Refund Voucher Number");
                    sw7.Write(delimiter7);
                    sw7.Write("Note/Refund Voucher date");
                    sw7.Write(delimiter7);
                    sw7.Write("Document Type");
                    sw7.Write(delimiter7);
                    sw7.Write("Reason For Issuing document");
                    sw7.Write(delimiter7);
                    sw7.Write("Place Of Supplyr");
                    sw7.Write(delimiter7);
                    sw7.Write("Note/Refund Voucher Value");
                    sw7.Write(delimiter7);
                    sw7.Write("Rate");
                    sw7.Write(delimiter7);
                    sw7.Write("Taxable Value");
                    sw7.Write(delimiter7);
                    sw7.Write("Cess Amount");
                    sw7.Write(delimiter7);
                    sw7.Write("Pre GST");
                    sw7.Write(delimiter7);
                    sw7.Write(sw7.NewLine);
                    // Counts the cdnr section.
                    ss = ss + "1";
                    sw7.Close();
                }
                catch (System.Data.SQLite.SQLiteException sqlEx)
                {
                    MessageBox.Show(sqlEx.GetType() + "\n" + sqlEx.Message);
                }
                catch
                {

                }
                try
                {
                    // The unregistered-note file starts with UR Type and lists the note number
                    // before the invoice number, unlike cdnr.
                    var mobj_StreamWriter8 = path + "cdnur.csv";
                    var delimiter8 = ",";
                    StreamWriter sw8 = new StreamWriter(@mobj_StreamWriter8, false);
                    sw8.Write("UR Type");
                    sw8.Write(delimiter8);
                    sw8.Write("Note/Refund Voucher Number");
                    sw8.Write(delimiter8);
                    sw8.Write("Note/Refund Voucher date");
                    sw8.Write(delimiter8);
                    sw8.Write("Document Type");
                    sw8.Write(delimiter8);
                    sw8.Write("Invoice/Advance Receipt Number");
                    sw8.Write(delimiter8);
                    sw8.Write("Invoice/Advance Receipt date");
                    sw8.Write(delimiter8);
                    sw8.Write("Reason For Issuing document");
                    sw8.Write(delimiter8);
                    sw8.Write("Place Of Supplyr");
                    sw8.Write(delimiter8);
                    sw8.Write("Note/Refund Voucher Value");
                    sw8.Write(delimiter8);
                    sw8.Write("Rate");
                    sw8.Write(delimiter8);
                    sw8.Write("Taxable Value");
                    sw8.Write(delimiter8);
                    sw8.Write("Cess Amount");
                    sw8.Write(delimiter8);
                    sw8.Write("Pre GST");
                    sw8.Write(delimiter8);
                    sw8.Write(sw8.NewLine);
                    // Counts the cdnur section.
                    ss = ss + "1";
                    sw8.Close();
                }
                catch (System.Data.SQLite.SQLiteException sqlEx)
                {
                    MessageBox.Show(sqlEx.GetType() + "\n" + sqlEx.Message);
                }
                catch
                {

                }
                try
                {
                    // Export invoices get a header row only, with nine columns.
                    var mobj_StreamWriter9 = path + "exp.csv";
                    var delimiter9 = ",";
                    StreamWriter sw9 = new StreamWriter(@mobj_StreamWriter9, false);
                    sw9.Write("Export Type");
                    sw9.Write(delimiter9);
                    sw9.Write("Invoice Number");
                    sw9.Write(delimiter9);
                    sw9.Write("Invoice date");
                    sw9.Write(delimiter9);
                    sw9.Write("Invoice Value");
                    sw9.Write(delimiter9);
                    sw9.Write("Port Code");
                    sw9.Write(delimiter9);
                    sw9.Write("Shipping Bill Number");
                    sw9.Write(delimiter9);
                    sw9.Write("Reason For Issuing document");
                    sw9.Write(delimiter9);
                    sw9.Write("Rate");
                    sw9.Write(delimiter9);
                    sw9.Write("Taxable Value");
                    sw9.Write(delimiter9);
                    // Counted before the newline and Close, so this section's "1" depends only on
                    // the header writes above.
                    ss = ss + "1";

                    sw9.Write(sw9.NewLine);
                    sw9.Close();
                }
                catch (System.Data.SQLite.SQLiteException sqlEx)
                {
                    // As in the other sections, a non-SQLite exception is dropped silently.
                    MessageBox.Show(sqlEx.GetType() + "\n" + sqlEx.Message);
                }
                catch
                {

                }
                // Success requires all nine sections to have added "1". A single failed section
                // shows "Fail.", even one whose exception was silently ignored, though the other
                // files have already been written.
                if (ss == "111111111")
                {
                    MessageBox.Show("Create SuccessFully.");
                }
                else
                {
                    MessageBox.Show("Fail.");
                }
            }
        }
    }
}
