/*
 * Writes a set of GSTR1 CSV files for one company into a folder the user picks, then shows one
 * overall success or failure message. The method first turns the folder dialog's selection into a
 * path ending in a backslash. Only when that path is non-empty does it run nine independent export
 * steps. Four steps (b2b, b2cl, b2cs, hsn) query sales data through Database.Select and write the
 * rows, or a header line alone when nothing matches; the other five write header-only files. Each
 * step that finishes appends one character to a shared result string, and the final message
 * depends on all nine having done so.
 */
namespace TalreFen
{
    using System;
    using System.Data;
    using System.Data.SQLite;
    using System.IO;
    using System.Windows.Forms;

    internal partial class Comman
    {
        /// <summary>
        /// The date argument is spliced as raw SQL inside parentheses into every query's WHERE
        /// clause, so it must be a complete boolean condition over columns the queries can reach
        /// through aliases a and b. Company_ID is concatenated as a number into the same clauses.
        /// Nothing is returned; the outcome reaches the user only through message boxes.
        /// </summary>
        public void GSTR1BetweenTwoMonth(string date, long Company_ID)
        {
            // Stays empty unless a folder path is resolved below, and an empty value makes the
            // check further down skip every export without any message.
            string folderPath = "";
            // Collects one "1" per export step that reaches its end. A step that throws adds
            // nothing, so the string's length counts the completed files.
            string result = "";
            try
            {
                // The dialog's return value is not checked. With a fresh dialog that is cancelled,
                // SelectedPath is empty, Substring(-1, 1) throws ArgumentOutOfRangeException, the
                // empty catch absorbs it and folderPath stays "".
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                dialog.ShowDialog();
                if (dialog != null)
                {
                    // Looks at the last character so file names can be appended directly: a drive
                    // root that already ends in a backslash is kept as is, while an ordinary
                    // folder path gets one added.
                    if (dialog.SelectedPath.Substring(dialog.SelectedPath.ToString().Length - 1, 1).ToString() == @"\")
                    {
                        folderPath = dialog.SelectedPath;
                    }
                    else
                    {
                        folderPath = dialog.SelectedPath + @"\";
                    }
                }
            }
            catch (Exception)
            {
            }
            // Every export below depends on a usable folder, so nothing is written and no message
            // appears when no folder was resolved.
            if (folderPath.Trim().ToString() != "")
            {
                // Each export step has its own try block, so a failure in one file does not stop
                // the later files from being written.
                try
                {
                    string b2bFile = folderPath + "b2b.csv";
                    string separator = ",";
                    DataTable b2bTable = new DataTable();
                    // Produces one row per B2B invoice per combined tax rate. Rate is the sum of
                    // the IGST, SGST and CGST percentages, for example 0 + 9 + 9 = 18. Taxable
                    // Value and Cess Amount are totalled with total() over the invoice's lines
                    // that share that rate. Place Of Supply joins the state's TIN and name with a
                    // hyphen. Reverse Charge, Invoice Type and E-Commerce GSTIN are constants.
                    b2bTable = Database.Select(@"select b.GSTIN as 'GSTIN/UIN of Recipient',a.Invoice_ID as 'Invoice Number',b.Invoice_Date as 'Invoice date',b.Grand_Total as 'Invoice Value',d.TIN || '-' || d.State_Name as 'Place Of Supply','N' as 'Reverse Charge','Regular' as 'Invoice Type','' as 'E-Commerce GSTIN',(Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ) as 'Rate',total(a.Taxable_Value) as 'Taxable Value',total(a.CESS_Amt) as 'Cess Amount'  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join States d on c.State = d.State_Name where a.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + @" And c.Contact_ID = " + Company_ID + @" and b.B2B = 'B2B' and ( " + date + @" )  group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ) ,a.Invoice_ID order by a.Invoice_ID");
                    if (b2bTable.Rows.Count > 0)
                    {
                        // Passing false overwrites any existing file of the same name, so each run
                        // replaces the previous export.
                        StreamWriter writer = new StreamWriter(b2bFile, false);
                        int columnCount = b2bTable.Columns.Count;
                        // The header comes from the DataTable column names, which are the SQL
                        // aliases. DataColumn.ToString returns the column name when the column has
                        // no expression.
                        for (int i = 0; i < columnCount; i++)
                        {
                            writer.Write(b2bTable.Columns[i]);
                            // Inside the loop i is below columnCount, so a comma follows every
                            // column, the last one included. Every line therefore ends with a
                            // trailing comma, and the header-only branch below writes the same
                            // shape.
                            if (i < columnCount)
                            {
                                writer.Write(separator);
                            }
                        }
                        writer.Write(writer.NewLine);
                        foreach (DataRow row in b2bTable.Rows)
                        {
                            for (int j = 0; j < columnCount; j++)
                            {
                                // A NULL value writes nothing, but the separator after it is still
                                // written, which leaves an empty field and keeps later columns in
                                // position.
                                if (!Convert.IsDBNull(row[j]))
                                {
                                    // Column 2 is Invoice date. It is parsed with
                                    // Convert.ToDateTime under the current culture and rewritten
                                    // as a two-digit day, abbreviated month name and two-digit
                                    // year. The month abbreviation therefore also follows the
                                    // current culture.
                                    if (j == 2)
                                    {
                                        writer.Write(Convert.ToDateTime(row[j].ToString()).ToString("dd-MMM-yy").Replace(",", ""));
                                    }
                                    else if (j == 4)
                                    {
                                        // Column 4 is Place Of Supply. This one label is written
                                        // as "37-Andhra Pradesh"; every other label passes through
                                        // unchanged.
                                        if (row[j].ToString().Replace(",", "") == "37-Andhra Pradesh New")
                                        {
                                            writer.Write("37-Andhra Pradesh");
                                        }
                                        else
                                        {
                                            writer.Write(row[j].ToString().Replace(",", ""));
                                        }
                                    }
                                    else
                                    {
                                        // Commas are removed so a value such as "1,200.50" is
                                        // written as "1200.50" and cannot split into two CSV
                                        // fields.
                                        writer.Write(row[j].ToString().Replace(",", ""));
                                    }
                                }
                                if (j < columnCount)
                                {
                                    writer.Write(separator);
                                }
                            }
                            writer.Write(writer.NewLine);
                        }
                        // Counts the b2b step as completed.
                        result = result + "1";
                        writer.Close();
                    }
                    else
                    {
                        // When no rows match, a header line alone is written. Its names and order
                        // match the query's aliases, so the file exists with the same columns
                        // either way.
                        StreamWriter headerWriter = new StreamWriter(b2bFile, false);
                        headerWriter.Write("GSTIN/UIN of Recipient");
                        headerWriter.Write(separator);
                        headerWriter.Write("Invoice Number");
                        headerWriter.Write(separator);
                        headerWriter.Write("Invoice date");
                        headerWriter.Write(separator);
                        headerWriter.Write("Invoice Value");
                        headerWriter.Write(separator);
                        headerWriter.Write("Place Of Supply");
                        headerWriter.Write(separator);
                        headerWriter.Write("Reverse Charge");
                        headerWriter.Write(separator);
                        headerWriter.Write("Invoice Type");
                        headerWriter.Write(separator);
                        headerWriter.Write("E-Commerce GSTIN");
                        headerWriter.Write(separator);
                        headerWriter.Write("Rate");
                        headerWriter.Write(separator);
                        headerWriter.Write("Taxable Value");
                        headerWriter.Write(separator);
                        headerWriter.Write("Cess Amount");
                        headerWriter.Write(separator);
                        headerWriter.Write(headerWriter.NewLine);
                        headerWriter.Close();
                        result = result + "1";
                    }
                }
                catch (SQLiteException ex)
                {
                    // A database error is shown with its exception type and message, and any other
                    // exception is swallowed. In both cases this step adds no "1", so the final
                    // message will be "Fail." even though the later steps still run.
                    MessageBox.Show(ex.GetType() + "\n" + ex.Message);
                }
                catch (Exception)
                {
                }
                try
                {
                    string b2clFile = folderPath + "b2cl.csv";
                    string separator = ",";
                    DataTable b2clTable = new DataTable();
                    // Selects B2C invoices whose grand total is above 250000 and whose customer's
                    // state differs from the company's state. The join on Company uses an
                    // inequality and is narrowed to this Company_ID. For example, an invoice of
                    // 300000 to an out-of-state customer lands here, while one of exactly 250000
                    // goes to the b2cs query. Rows are grouped per invoice and combined rate, as
                    // in b2b.
                    b2clTable = Database.Select(@"select a.Invoice_ID as 'Invoice Number',b.Invoice_Date as 'Invoice date',b.Grand_Total as 'Invoice Value',d.TIN || '-' || d.State_Name as 'Place Of Supply',(Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ) as 'Rate',total(a.Taxable_Value) as 'Taxable Value',total(a.CESS_Amt) as 'Cess Amount' , '' as 'E-Commerce GSTIN'  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join Company e on e.Company_State != c.State join States d on c.State = d.State_Name where a.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + @" And c.Contact_ID = " + Company_ID + @" and b.B2B = 'B2C' and e.Company_ID = " + Company_ID + " and Cast(b.Grand_Total as Number) > 250000 and ( " + date + @" )  group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ) ,a.Invoice_ID order by a.Invoice_ID");
                    // The column order differs from b2b: there is no recipient GSTIN, Invoice
                    // Number comes first, and E-Commerce GSTIN is last.
                    if (b2clTable.Rows.Count > 0)
                    {
                        StreamWriter writer = new StreamWriter(b2clFile, false);
                        int columnCount = b2clTable.Columns.Count;
                        for (int i = 0; i < columnCount; i++)
                        {
                            writer.Write(b2clTable.Columns[i]);
                            if (i < columnCount)
                            {
                                writer.Write(separator);
                            }
                        }
                        writer.Write(writer.NewLine);
                        foreach (DataRow row in b2clTable.Rows)
                        {
                            for (int j = 0; j < columnCount; j++)
                            {
                                if (!Convert.IsDBNull(row[j]))
                                {
                                    // With no GSTIN column, Invoice date is at index 1 here and
                                    // Place Of Supply at index 3.
                                    if (j == 1)
                                    {
                                        writer.Write(Convert.ToDateTime(row[j].ToString()).ToString("dd-MMM-yy").Replace(",", ""));
                                    }
                                    else
                                    {
                                        if (j == 3)
                                        {
                                            if (row[j].ToString().Replace(",", "") == "37-Andhra Pradesh New")
                                            {
                                                writer.Write("37-Andhra Pradesh");
                                            }
                                            else
                                            {
                                                writer.Write(row[j].ToString().Replace(",", ""));
                                            }
                                        }
                                        else
                                        {
                                            writer.Write(row[j].ToString().Replace(",", ""));
                                        }
                                    }
                                }
                                if (j < columnCount)
                                {
                                    writer.Write(separator);
                                }
                            }
                            writer.Write(writer.NewLine);
                        }
                        result = result + "1";
                        writer.Close();
                    }
                    else
                    {
                        // The header-only names and order match the aliases in the b2cl query
                        // above.
                        StreamWriter headerWriter = new StreamWriter(b2clFile, false);
                        headerWriter.Write("Invoice Number");
                        headerWriter.Write(separator);
                        headerWriter.Write("Invoice date");
                        headerWriter.Write(separator);
                        headerWriter.Write("Invoice Value");
                        headerWriter.Write(separator);
                        headerWriter.Write("Place Of Supply");
                        headerWriter.Write(separator);
                        headerWriter.Write("Rate");
                        headerWriter.Write(separator);
                        headerWriter.Write("Taxable Value");
                        headerWriter.Write(separator);
                        headerWriter.Write("Cess Amount");
                        headerWriter.Write(separator);
                        headerWriter.Write("E-Commerce GSTIN");
                        headerWriter.Write(separator);
                        headerWriter.Write(headerWriter.NewLine);
                        headerWriter.Close();
                        result = result + "1";
                    }
                }
                catch (SQLiteException ex)
                {
                    MessageBox.Show(ex.GetType() + "\n" + ex.Message);
                }
                catch (Exception)
                {
                }
                try
                {
                    string b2csFile = folderPath + "b2cs.csv";
                    string separator = ",";
                    DataTable b2csTable = new DataTable();
                    // Joins two grouped selects with UNION. The first takes inter-state B2C
                    // invoices with a grand total of at most 250000; the second takes intra-state
                    // B2C invoices with no amount limit. Each half groups by combined rate and
                    // place of supply, giving one row per rate per state. UNION also drops rows
                    // that are identical across the two halves. Type is the constant 'OE'.
                    b2csTable = Database.Select(@"select 'OE' as Type,d.TIN || '-' || d.State_Name  as 'Place Of Supply',Total(a.IGST_Amt) as 'IGST',Total(a.CGST_Amt) as 'CGST',Total(a.SGST_Amt) as 'SGST',(Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real)) as 'Rate',total(a.Taxable_Value) as 'Taxable Value',total(a.CESS_Amt) as 'Cess Amount', '' as 'E-Commerce GSTIN'  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join States d on c.State = d.State_Name join Company e on e.Company_State != c.State  where e.Company_ID = " + Company_ID + " and  a.Company_ID =" + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2C' and Cast(b.Grand_Total as Number) <= 250000 and ( " + date + @" ) group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ),d.TIN || '-' || d.State_Name union select 'OE' as Type, d.TIN || '-' || d.State_Name  as 'Place Of Supply',Total(a.IGST_Amt) as 'IGST',Total(a.CGST_Amt) as 'CGST',Total(a.SGST_Amt) as 'SGST',(Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real)) as 'Rate',total(a.Taxable_Value) as 'Taxable Value',total(a.CESS_Amt) as 'Cess Amount', '' as 'E-Commerce GSTIN'  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join States d on c.State = d.State_Name join Company e on e.Company_State = c.State  where e.Company_ID = " + Company_ID + " and  a.Company_ID =" + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2C'  and ( " + date + " ) group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ),d.TIN || '-' || d.State_Name");
                    // The file keeps the template's columns below; the tax totals are dropped.
                    foreach (string tax in new[] { "IGST", "CGST", "SGST" }) b2csTable.Columns.Remove(tax);
                    // After the three tax columns are removed, the remaining order is Type, Place
                    // Of Supply, Rate, Taxable Value, Cess Amount and E-Commerce GSTIN. That is
                    // why Place Of Supply is handled at index 1 below.
                    if (b2csTable.Rows.Count > 0)
                    {
                        StreamWriter writer = new StreamWriter(b2csFile, false);
                        int columnCount = b2csTable.Columns.Count;
                        for (int i = 0; i < columnCount; i++)
                        {
                            writer.Write(b2csTable.Columns[i]);
                            if (i < columnCount)
                            {
                                writer.Write(separator);
                            }
                        }
                        writer.Write(writer.NewLine);
                        foreach (DataRow row in b2csTable.Rows)
                        {
                            for (int j = 0; j < columnCount; j++)
                            {
                                if (!Convert.IsDBNull(row[j]))
                                {
                                    // This file has no date column, so the only value rewritten is
                                    // the Place Of Supply label; everything else passes through
                                    // with commas stripped.
                                    if (j == 1)
                                    {
                                        if (row[j].ToString().Replace(",", "") == "37-Andhra Pradesh New")
                                        {
                                            writer.Write("37-Andhra Pradesh");
                                        }
                                        else
                                        {
                                            writer.Write(row[j].ToString().Replace(",", ""));
                                        }
                                    }
                                    else
                                    {
                                        writer.Write(row[j].ToString().Replace(",", ""));
                                    }
                                }
                                if (j < columnCount)
                                {
                                    writer.Write(separator);
                                }
                            }
                            writer.Write(writer.NewLine);
                        }
                        result = result + "1";
                        writer.Close();
                    }
                    else
                    {
                        // The header-only names match the columns left after the tax totals were
                        // removed.
                        StreamWriter headerWriter = new StreamWriter(b2csFile, false);
                        headerWriter.Write("Type");
                        headerWriter.Write(separator);
                        headerWriter.Write("Place Of Supply");
                        headerWriter.Write(separator);
                        headerWriter.Write("Rate");
                        headerWriter.Write(separator);
                        headerWriter.Write("Taxable Value");
                        headerWriter.Write(separator);
                        headerWriter.Write("Cess Amount");
                        headerWriter.Write(separator);
                        headerWriter.Write("E-Commerce GSTIN");
                        headerWriter.Write(separator);
                        headerWriter.Write(headerWriter.NewLine);
                        headerWriter.Close();
                        result = result + "1";
                    }
                }
                catch (SQLiteException ex)
                {
                    MessageBox.Show(ex.GetType() + "\n" + ex.Message);
                }
                catch (Exception)
                {
                }
                try
                {
                    string hsnFile = folderPath + "hsn.csv";
                    string separator = ",";
                    DataTable hsnTable = new DataTable();
                    // Groups every invoice line of the company by HSN code and skips lines whose
                    // HSN is NULL. Description is 'Goods' when the code appears in the HSN table's
                    // HSN_Code column and 'Services' otherwise. UQC is a constant. Quantity,
                    // value, taxable value, each tax amount and cess are summed with total(),
                    // which returns a floating-point sum and gives 0.0 when a group holds only
                    // NULLs.
                    hsnTable = Database.Select(@"select a.HSN as 'HSN',case when(select Count(*) from HSN where HSN_Code = a.HSN) > 0 then 'Goods' else 'Services' end as 'Description','NOS-NUMBERS' as 'UQC'  ,Total(a.QUT) as 'Total Quantity',Total(a.Total)as 'Total Value',Total(a.Taxable_Value) as 'Taxable Value',Total(a.IGST_Amt) as 'Integrated Tax Amount',Total(a.CGST_Amt) as 'Central Tax Amount',Total(a.SGST_Amt) as 'State/UT Tax Amount',Total(a.CESS_Amt) as 'Cess Amount' from Invoice_Sales_List a join Invoice_Sales b on a.Invoice_ID = b.Invoice_ID where a.Company_ID = " + Company_ID + " and ( " + date + @" )  and a.HSN is not null group by a.HSN");
                    if (hsnTable.Rows.Count > 0)
                    {
                        StreamWriter writer = new StreamWriter(hsnFile, false);
                        int columnCount = hsnTable.Columns.Count;
                        for (int i = 0; i < columnCount; i++)
                        {
                            writer.Write(hsnTable.Columns[i]);
                            if (i < columnCount)
                            {
                                writer.Write(separator);
                            }
                        }
                        writer.Write(writer.NewLine);
                        foreach (DataRow row in hsnTable.Rows)
                        {
                            for (int j = 0; j < columnCount; j++)
                            {
                                // No column is reformatted here; each non-NULL value is written as
                                // its string form with commas removed.
                                if (!Convert.IsDBNull(row[j]))
                                {
                                    writer.Write(row[j].ToString().Replace(",", ""));
                                }
                                if (j < columnCount)
                                {
                                    writer.Write(separator);
                                }
                            }
                            writer.Write(writer.NewLine);
                        }
                        result = result + "1";
                        writer.Close();
                    }
                    else
                    {
                        // When no HSN rows match, a header-only line with the same names and order
                        // as the query aliases is written.
                        StreamWriter headerWriter = new StreamWriter(hsnFile, false);
                        headerWriter.Write("HSN");
                        headerWriter.Write(separator);
                        headerWriter.Write("Description");
                        headerWriter.Write(separator);
                        headerWriter.Write("UQC");
                        headerWriter.Write(separator);
                        headerWriter.Write("Total Quantity");
                        headerWriter.Write(separator);
                        headerWriter.Write("Total Value");
                        headerWriter.Write(separator);
                        headerWriter.Write("Taxable Value");
                        headerWriter.Write(separator);
                        headerWriter.Write("Integrated Tax Amount");
                        headerWriter.Write(separator);
                        headerWriter.Write("Central Tax Amount");
                        headerWriter.Write(separator);
                        headerWriter.Write("State/UT Tax Amount");
                        headerWriter.Write(separator);
                        headerWriter.Write("Cess Amount");
                        headerWriter.Write(separator);
                        headerWriter.Write(headerWriter.NewLine);
                        headerWriter.Close();
                        result = result + "1";
                    }
                }
                catch (SQLiteException ex)
                {
                    MessageBox.Show(ex.GetType() + "\n" + ex.Message);
                }
                catch (Exception)
                {
                }
                try
                {
                    // at.csv gets a header alone and no data rows. Because no query runs, this
                    // step catches only general exceptions, and it still counts as completed once
                    // the header is written.
                    string fileName = folderPath + "at.csv";
                    string separator = ",";
                    StreamWriter writer = new StreamWriter(fileName, false);
                    writer.Write("Place Of Supply");
                    writer.Write(separator);
                    writer.Write("Rate");
                    writer.Write(separator);
                    writer.Write("Gross Advance Received");
                    writer.Write(separator);
                    writer.Write("Cess Amount");
                    writer.Write(separator);
                    writer.Write(writer.NewLine);
                    writer.Close();
                    result = result + "1";
                }
                catch (Exception)
                {
                }
                try
                {
                    // atadj.csv gets the same four-column header as at.csv and no data rows.
                    string fileName = folderPath + "atadj.csv";
                    string separator = ",";
                    StreamWriter writer = new StreamWriter(fileName, false);
                    writer.Write("Place Of Supply");
                    writer.Write(separator);
                    writer.Write("Rate");
                    writer.Write(separator);
                    writer.Write("Gross Advance Received");
                    writer.Write(separator);
                    writer.Write("Cess Amount");
                    writer.Write(separator);
                    writer.Write(writer.NewLine);
                    result = result + "1";
                    writer.Close();
                }
                catch (SQLiteException ex)
                {
                    MessageBox.Show(ex.GetType() + "\n" + ex.Message);
                }
                catch (Exception)
                {
                }
                try
                {
                    // cdnr.csv is header-only, with thirteen columns each followed by a comma,
                    // matching the trailing-comma shape of the other files.
                    string fileName = folderPath + "cdnr.csv";
                    string separator = ",";
                    StreamWriter writer = new StreamWriter(fileName, false);
                    writer.Write("GSTIN/UIN of Recipient");
                    writer.Write(separator);
                    writer.Write("Invoice/Advance Receipt Number");
                    writer.Write(separator);
                    writer.Write("Invoice/Advance Receipt date");
                    writer.Write(separator);
                    writer.Write("Note/Refund Voucher Number");
                    writer.Write(separator);
                    writer.Write("Note/Refund Voucher date");
                    writer.Write(separator);
                    writer.Write("Document Type");
                    writer.Write(separator);
                    writer.Write("Reason For Issuing document");
                    writer.Write(separator);
                    writer.Write("Place Of Supplyr");
                    writer.Write(separator);
                    writer.Write("Note/Refund Voucher Value");
                    writer.Write(separator);
                    writer.Write("Rate");
                    writer.Write(separator);
                    writer.Write("Taxable Value");
                    writer.Write(separator);
                    writer.Write("Cess Amount");
                    writer.Write(separator);
                    writer.Write("Pre GST");
                    writer.Write(separator);
                    writer.Write(writer.NewLine);
                    result = result + "1";
                    writer.Close();
                }
                catch (SQLiteException ex)
                {
                    MessageBox.Show(ex.GetType() + "\n" + ex.Message);
                }
                catch (Exception)
                {
                }
                try
                {
                    // cdnur.csv is header-only, with thirteen columns. It starts with UR Type and
                    // places the note number and date before the invoice number and date, unlike
                    // cdnr.
                    string fileName = folderPath + "cdnur.csv";
                    string separator = ",";
                    StreamWriter writer = new StreamWriter(fileName, false);
                    writer.Write("UR Type");
                    writer.Write(separator);
                    writer.Write("Note/Refund Voucher Number");
                    writer.Write(separator);
                    writer.Write("Note/Refund Voucher date");
                    writer.Write(separator);
                    writer.Write("Document Type");
                    writer.Write(separator);
                    writer.Write("Invoice/Advance Receipt Number");
                    writer.Write(separator);
                    writer.Write("Invoice/Advance Receipt date");
                    writer.Write(separator);
                    writer.Write("Reason For Issuing document");
                    writer.Write(separator);
                    writer.Write("Place Of Supplyr");
                    writer.Write(separator);
                    writer.Write("Note/Refund Voucher Value");
                    writer.Write(separator);
                    writer.Write("Rate");
                    writer.Write(separator);
                    writer.Write("Taxable Value");
                    writer.Write(separator);
                    writer.Write("Cess Amount");
                    writer.Write(separator);
                    writer.Write("Pre GST");
                    writer.Write(separator);
                    writer.Write(writer.NewLine);
                    result = result + "1";
                    writer.Close();
                }
                catch (SQLiteException ex)
                {
                    MessageBox.Show(ex.GetType() + "\n" + ex.Message);
                }
                catch (Exception)
                {
                }
                try
                {
                    // exp.csv is header-only, with nine columns. Here the "1" is appended before
                    // the newline is written, but within one try block this makes no difference
                    // unless that final write throws.
                    string fileName = folderPath + "exp.csv";
                    string separator = ",";
                    StreamWriter writer = new StreamWriter(fileName, false);
                    writer.Write("Export Type");
                    writer.Write(separator);
                    writer.Write("Invoice Number");
                    writer.Write(separator);
                    writer.Write("Invoice date");
                    writer.Write(separator);
                    writer.Write("Invoice Value");
                    writer.Write(separator);
                    writer.Write("Port Code");
                    writer.Write(separator);
                    writer.Write("Shipping Bill Number");
                    writer.Write(separator);
                    writer.Write("Reason For Issuing document");
                    writer.Write(separator);
                    writer.Write("Rate");
                    writer.Write(separator);
                    writer.Write("Taxable Value");
                    writer.Write(separator);
                    result = result + "1";
                    writer.Write(writer.NewLine);
                    writer.Close();
                }
                catch (SQLiteException ex)
                {
                    MessageBox.Show(ex.GetType() + "\n" + ex.Message);
                }
                catch (Exception)
                {
                }
                // All nine steps must succeed for the string to be nine ones. For example, if the
                // b2cl query throws, result is "11111111" and "Fail." is shown, while the files
                // from the other eight steps stay in the folder.
                if (result == "111111111")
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
