/*
 * Builds a GSTR-style JSON return for one company from its sales tables and writes it to a file
 * the user picks; CommanExportCSV separately writes any DataTable to a CSV file.
 * GetJsonBetweenTwoMonth puts the caller's date condition into every query and fills four sections
 * in order: B2B invoices grouped by customer GSTIN, large inter-state B2C invoices grouped by
 * place of supply, small B2C totals by rate and place of supply, and an HSN summary. Each section
 * is a nested array built with one query per level, so the number of queries grows with customers
 * and invoices. Every amount is rounded to two decimals before it is stored. The object tree is
 * serialized once at the end, so no file is written unless every query and conversion succeeds.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TalreFen
{
    internal partial class Comman
    {
        /// <summary>
        /// date is a SQL condition that is pasted inside parentheses into every WHERE clause, so it
        /// must be valid SQL over the joined aliases. Date11 loses its hyphens to become fp and has
        /// them turned into underscores for the suggested file name: a Date11 of the form x-y gives
        /// fp xy and the name GSTR-_x_y.json. The method returns "File Create Successfully", the
        /// exception type and message, or an empty string when the dialog is cancelled.
        /// </summary>
        public string GetJsonBetweenTwoMonth(string date, long Company_ID, double gt, double cur_gt, string Date11)
        {
            string functionReturnValue = "";
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "JSON Files|*.json";
                saveFileDialog.DefaultExt = "json";
                saveFileDialog.FileName = "GSTR-_" + Date11.Replace("-", "_") + ".json";

                // ShowDialog runs first, so a cancelled dialog skips all queries and the method
                // returns the empty functionReturnValue.
                if (saveFileDialog.ShowDialog() == DialogResult.OK && saveFileDialog != null && saveFileDialog.FileName != null && saveFileDialog.FileName != "")
                {
                    try
                    {
                        // Setting.txt must have at least two lines: the first becomes version and
                        // the second becomes hash. A shorter file makes sssss[1] throw, and the
                        // inner catch returns that error as text.
                        string[] sssss = File.ReadAllLines(Application.StartupPath + "\\Setting\\Setting.txt");
                        string dates = Date11;

                        CommamJSONClass json = new CommamJSONClass();
                        DataTable dd = new DataTable();
                        // Reads the company's GSTIN and the TIN of its state. The TIN is kept in
                        // state and later compared with each invoice's place of supply. If the
                        // company has no row, Rows[0] throws and the error is returned.
                        dd = Database.Select("Select a.GSTIN,b.TIN from Company a join States b on a.Company_State = b.State_Name where a.Company_ID = " + Company_ID + "");
                        json.gstin = dd.Rows[0][0].ToString();
                        string state = dd.Rows[0][1].ToString();
                        json.fp = dates.Replace("-", "");
                        json.gt = gt;

                        json.cur_gt = cur_gt;
                        json.version = sssss[0].ToString();
                        json.hash = sssss[1].ToString();



                        DataTable ss = new DataTable();
                        // Yields one row per distinct customer GSTIN that has B2B invoices in the
                        // range, and that count sizes the b2b array. When there are no rows,
                        // json.b2b stays null and the serializer leaves the section out.
                        ss = Database.Select("select Distinct b.GSTIN  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join States d on c.State = d.State_Name where a.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2B' and (" + date + ")  group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ) ,a.Invoice_ID order by a.Invoice_ID");

                        if (ss.Rows.Count > 0)
                        {
                            B2b[] b2b = new B2b[ss.Rows.Count];

                            for (int i = 0; i <= ss.Rows.Count - 1; i++)
                            {
                                b2b[i] = new B2b();
                                b2b[i].ctin = ss.Rows[i][0].ToString();
                                DataTable sss = new DataTable();
                                // Lists every B2B invoice for this GSTIN. Column 4 is the TIN of
                                // the customer's state, which is used as the place of supply.
                                sss = Database.Select("select b.GSTIN,b.Invoice_ID,b.Invoice_Date,b.Grand_Total,d.TIN as 'Place Of Supply' from Invoice_Sales b  join ContactList c on c.Id = b.Customer_Name join States d on c.State = d.State_Name where b.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2B' and (" + date + ") and b.GSTIN = '" + ss.Rows[i][0].ToString().Replace("'", "''") + "'");

                                Inv[] inv = new Inv[sss.Rows.Count];
                                for (int j = 0; j <= sss.Rows.Count - 1; j++)
                                {
                                    inv[j] = new Inv();
                                    inv[j].inum = sss.Rows[j][1].ToString();
                                    inv[j].idt = Convert.ToDateTime(sss.Rows[j][2]).ToString("dd-MM-yyyy");
                                    // Grand_Total is parsed from text and rounded to two places,
                                    // so 1180.456 is stored as 1180.46. A non-numeric total throws
                                    // and ends the whole export.
                                    inv[j].val = Convert.ToDouble(Math.Round(Convert.ToDouble(sss.Rows[j][3].ToString()), 2));
                                    inv[j].pos = sss.Rows[j][4].ToString();
                                    inv[j].rchrg = "N";
                                    inv[j].inv_typ = "R";
                                    DataTable dss = new DataTable();
                                    dss = Database.Select("select b.Invoice_ID, total(a.Taxable_Value),total(a.CESS_Amt),total(a.IGST_Amt),total(a.CGST_Amt),total(a.SGST_Amt),(Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real))  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID  where a.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + "  and b.B2B = 'B2B' and b.Invoice_ID= '" + sss.Rows[j][1].ToString().Replace("'", "''") + "' and (" + date + ")  group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ) ,b.Invoice_ID order by b.Invoice_ID");

                                    Itm[] itms = new Itm[dss.Rows.Count];
                                    for (int k = 0; k <= dss.Rows.Count - 1; k++)
                                    {
                                        itms[k] = new Itm();
                                        // num restarts at 1 for each invoice, so it numbers the
                                        // rate groups within that invoice only.
                                        itms[k].num = k + 1;
                                        Itm_Det itm_det = new Itm_Det();
                                        // Same-state supply fills samt and camt; any other place
                                        // of supply fills only iamt. For example, with a company
                                        // TIN of 24, an invoice whose place of supply is 24 gets
                                        // CGST and SGST, while one with 27 gets IGST. The unset
                                        // amounts stay 0 and are dropped when serialized.
                                        if (state == sss.Rows[j][4].ToString().Trim())
                                        {
                                            itm_det.txval = Convert.ToDouble(Math.Round(Convert.ToDouble(dss.Rows[k][1].ToString()), 2));
                                            itm_det.samt = Convert.ToDouble(Math.Round(Convert.ToDouble(dss.Rows[k][5].ToString()), 2));
                                            itm_det.rt = Convert.ToDouble(Math.Round(Convert.ToDouble(dss.Rows[k][6].ToString()), 2));
                                            itm_det.csamt = Convert.ToDouble(Math.Round(Convert.ToDouble(dss.Rows[k][2].ToString()), 2));
                                            itm_det.camt = Convert.ToDouble(Math.Round(Convert.ToDouble(dss.Rows[k][4].ToString()), 2));
                                        }
                                        else
                                        {
                                            itm_det.txval = Convert.ToDouble(Math.Round(Convert.ToDouble(dss.Rows[k][1].ToString()), 2));
                                            itm_det.rt = Convert.ToDouble(Math.Round(Convert.ToDouble(dss.Rows[k][6].ToString()), 2));
                                            itm_det.iamt = Convert.ToDouble(Math.Round(Convert.ToDouble(dss.Rows[k][3].ToString()), 2));
                                            itm_det.csamt = Convert.ToDouble(Math.Round(Convert.ToDouble(dss.Rows[k][2].ToString()), 2));
                                        }
                                        itms[k].itm_det = itm_det;
                                    }
                                    inv[j].itms = itms;
                                }
                                b2b[i].inv = inv;
                            }
                            json.b2b = b2b;
                        }

                        // B2C invoices whose customer state differs from the company's and whose
                        // Grand_Total exceeds 250000, one row per place-of-supply TIN. Unlike b2b,
                        // this array is always assigned, so with no rows it is still written as an
                        // empty array rather than omitted.
                        ss = new DataTable();
                        ss = Database.Select("select distinct d.TIN from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join Company e on e.Company_State != c.State join States d on c.State = d.State_Name where a.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2C' and e.Company_ID = " + Company_ID + " and Cast(b.Grand_Total as Number) > 250000 and (" + date + ")  group by  d.TIN  order by d.TIN");
                        B2cl[] b2cl = new B2cl[ss.Rows.Count];
                        for (int i = 0; i <= ss.Rows.Count - 1; i++)
                        {
                            b2cl[i] = new B2cl();
                            b2cl[i].pos = ss.Rows[i][0].ToString();

                            DataTable sss = new DataTable();
                            // Lists the qualifying invoices for this place of supply, one row per
                            // Invoice_ID. The filters repeat the outer query so the two queries
                            // select the same invoices.
                            sss = Database.Select("select b.Invoice_ID,b.Invoice_date,b.Grand_Total  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join Company e on e.Company_State != c.State join States d on c.State = d.State_Name where a.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2C' and d.TIN = '" + ss.Rows[i][0].ToString().Replace("'", "''") + "' and e.Company_ID = " + Company_ID + " and Cast(b.Grand_Total as Number) > 250000 and (" + date + ")  group by b.Invoice_ID order by d.TIN");
                            Inv1[] Inv1 = new Inv1[sss.Rows.Count];
                            for (int j = 0; j <= sss.Rows.Count - 1; j++)
                            {
                                Inv1[j] = new Inv1();
                                Inv1[j].inum = sss.Rows[j][0].ToString();
                                Inv1[j].idt = Convert.ToDateTime(sss.Rows[j][1]).ToString("dd-MM-yyyy");
                                Inv1[j].val = Convert.ToDouble(Math.Round(Convert.ToDouble(sss.Rows[j][2].ToString()), 2));



                                DataTable dss = new DataTable();
                                // Groups the invoice's lines by IGST_Per alone. These invoices are
                                // all inter-state, so only IGST, taxable value and cess are read
                                // into each item.
                                dss = Database.Select("select b.Invoice_Id,Total(a.Taxable_value),Total(a.IGST_Amt),Total(a.CESS_Amt),IGST_Per from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join Company e on e.Company_State != c.State join States d on c.State = d.State_Name where a.Company_ID = " + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2C' and d.TIN = '" + ss.Rows[i][0].ToString().Replace("'", "''") + "' and b.Invoice_ID = '" + sss.Rows[j][0].ToString().Replace("'", "''") + "' and e.Company_ID = " + Company_ID + " and Cast(b.Grand_Total as Number) > 250000 and (" + date + ")  group by  IGST_Per ,b.Invoice_ID order by d.TIN");

                                Itm1[] itms = new Itm1[dss.Rows.Count];
                                for (int k = 0; k <= dss.Rows.Count - 1; k++)
                                {
                                    itms[k] = new Itm1();
                                    Itm_Det1 itm_det = new Itm_Det1();
                                    itms[k].num = k + 1;
                                    itm_det.csamt = Convert.ToDouble(Math.Round(Convert.ToDouble(dss.Rows[k][3].ToString()), 2));
                                    itm_det.iamt = Convert.ToDouble(Math.Round(Convert.ToDouble(dss.Rows[k][2].ToString()), 2));
                                    itm_det.rt = Convert.ToDouble(Math.Round(Convert.ToDouble(dss.Rows[k][4].ToString()), 2));
                                    itm_det.txval = Convert.ToDouble(Math.Round(Convert.ToDouble(dss.Rows[k][1].ToString()), 2));
                                    itms[k].itm_det = itm_det;
                                }
                                Inv1[j].itms = itms;
                            }
                            b2cl[i].inv = Inv1;

                        }
                        json.b2cl = b2cl;

                        ss = new DataTable();
                        // A UNION of two halves. The INTER half covers customers in another state
                        // with Grand_Total up to 250000. The INTRA half covers same-state
                        // customers at any total. Each half sums tax and taxable value per
                        // combined rate and place-of-supply TIN, and sply carries which half a row
                        // came from.
                        ss = Database.Select("select d.TIN  as 'Place Of Supply','INTER' as sply,Total(a.IGST_Amt) as 'IGST',Total(a.CGST_Amt) as 'CGST',Total(a.SGST_Amt) as 'SGST',(Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real)) as 'Rate',total(a.Taxable_Value) as 'Taxable Value',total(a.CESS_Amt) as 'Cess Amount', '' as 'E-Commerce GSTIN'  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join States d on c.State = d.State_Name join Company e on e.Company_State != c.State  where e.Company_ID = " + Company_ID + " and  a.Company_ID =" + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2C' and Cast(b.Grand_Total as Number) <= 250000 and (" + date + ") group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ),d.TIN union select d.TIN  as 'Place Of Supply','INTRA' as sply,Total(a.IGST_Amt) as 'IGST',Total(a.CGST_Amt) as 'CGST',Total(a.SGST_Amt) as 'SGST',(Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real)) as 'Rate',total(a.Taxable_Value) as 'Taxable Value',total(a.CESS_Amt) as 'Cess Amount', '' as 'E-Commerce GSTIN'  from Invoice_Sales_List a join Invoice_Sales b on b.Invoice_ID  = a.Invoice_ID join ContactList c on c.Id = b.Customer_Name join States d on c.State = d.State_Name join Company e on e.Company_State = c.State  where e.Company_ID = " + Company_ID + " and  a.Company_ID =" + Company_ID + " and b.Company_ID = " + Company_ID + " And c.Contact_ID = " + Company_ID + " and b.B2B = 'B2C'  and (" + date + ") group by  (Cast(a.IGST_Per as real) + Cast(a.SGST_Per as real) + Cast(a.CGST_Per as real) ),d.TIN");
                        B2cs[] b2cs = new B2cs[ss.Rows.Count];
                        for (int i = 0; i <= ss.Rows.Count - 1; i++)
                        {
                            b2cs[i] = new B2cs();
                            // Columns are read by their SQL aliases, so renaming an alias in the
                            // query breaks the matching lookup here.
                            b2cs[i].sply_ty = ss.Rows[i]["sply"].ToString();
                            b2cs[i].typ = "OE";
                            b2cs[i].txval = Convert.ToDouble(Math.Round(Convert.ToDouble(ss.Rows[i]["Taxable Value"].ToString()), 2));
                            b2cs[i].samt = Convert.ToDouble(Math.Round(Convert.ToDouble(ss.Rows[i]["SGST"].ToString()), 2));
                            b2cs[i].rt = Convert.ToDouble(Math.Round(Convert.ToDouble(ss.Rows[i]["Rate"].ToString()), 2));
                            b2cs[i].pos = ss.Rows[i]["Place Of Supply"].ToString();
                            b2cs[i].iamt = Convert.ToDouble(Math.Round(Convert.ToDouble(ss.Rows[i]["IGST"].ToString()), 2));
                            b2cs[i].csamt = Convert.ToDouble(Math.Round(Convert.ToDouble(ss.Rows[i]["Cess Amount"].ToString()), 2));
                            b2cs[i].camt = Convert.ToDouble(Math.Round(Convert.ToDouble(ss.Rows[i]["CGST"].ToString()), 2));
                        }
                        json.b2cs = b2cs;

                        ss = new DataTable();
                        // One row per HSN code across all sales in the range. The description is
                        // GOODS when the code exists in the HSN table and SERVICES otherwise, and
                        // the unit is always NOS.
                        ss = Database.Select("select a.HSN as 'HSN',case when(select Count(*) from HSN where HSN_Code = a.HSN) > 0 then 'GOODS' else 'SERVICES' end as 'Description','NOS' as 'UQC'  ,Total(a.QUT) as 'Total Quantity',Total(a.Total)as 'Total Value',Total(a.Taxable_Value) as 'Taxable Value',Total(a.IGST_Amt) as 'Integrated Tax Amount',Total(a.CGST_Amt) as 'Central Tax Amount',Total(a.SGST_Amt) as 'State/UT Tax Amount',Total(a.CESS_Amt) as 'Cess Amount' from Invoice_Sales_List a join Invoice_Sales b on a.Invoice_ID = b.Invoice_ID where a.Company_ID = " + Company_ID + " and (" + date + ") group by a.HSN");
                        Hsn hsn = new Hsn();
                        Datum[] Data = new Datum[ss.Rows.Count];
                        for (int i = 0; i <= ss.Rows.Count - 1; i++)
                        {
                            Data[i] = new Datum();
                            Data[i].camt = Convert.ToDouble(Math.Round(Convert.ToDouble(ss.Rows[i]["Central Tax Amount"].ToString()), 2));
                            Data[i].csamt = Convert.ToDouble(Math.Round(Convert.ToDouble(ss.Rows[i]["Cess Amount"].ToString()), 2));
                            Data[i].desc = ss.Rows[i]["Description"].ToString();
                            Data[i].hsn_sc = ss.Rows[i]["HSN"].ToString();
                            Data[i].iamt = Convert.ToDouble(Math.Round(Convert.ToDouble(ss.Rows[i]["Integrated Tax Amount"].ToString()), 2));
                            // num is the 1-based position in the result, so it follows the row
                            // order returned by the query.
                            Data[i].num = i + 1;
                            Data[i].qty = Convert.ToDouble(Math.Round(Convert.ToDouble(ss.Rows[i]["Total Quantity"].ToString()), 2));
                            Data[i].samt = Convert.ToDouble(Math.Round(Convert.ToDouble(ss.Rows[i]["State/UT Tax Amount"].ToString()), 2));
                            Data[i].txval = Convert.ToDouble(Math.Round(Convert.ToDouble(ss.Rows[i]["Taxable Value"].ToString()), 2));
                            Data[i].uqc = ss.Rows[i]["UQC"].ToString();
                            Data[i].val = Convert.ToDouble(Math.Round(Convert.ToDouble(ss.Rows[i]["Total Value"].ToString()), 2));
                        }
                        hsn.data = Data;
                        json.hsn = hsn;

                        // Ignoring nulls and defaults drops every null section and every amount
                        // equal to 0. An intra-state item therefore has no iamt key, and a cur_gt
                        // of 0 is not written at all.
                        JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore };
                        string output = JsonConvert.SerializeObject(json, Formatting.Indented, settings);

                        // WriteAllText creates or overwrites the chosen file with the indented
                        // JSON.
                        File.WriteAllText(saveFileDialog.FileName, output);

                        functionReturnValue = "File Create Successfully";
                    }
                    catch (Exception ex)
                    {
                        // Any failure after the dialog is reported as the exception type and
                        // message on two lines instead of being rethrown.
                        functionReturnValue = ex.GetType() + "\n" + ex.Message;
                    }

                }

                return functionReturnValue;
            }

            catch (Exception ex)
            {
                return functionReturnValue = ex.GetType() + "\n" + ex.Message;
            }
        }

        /// <summary>
        /// Writes the column names as a header line, then one line per row. Commas are stripped
        /// from each value instead of quoting it, so a value of 1,200.50 is written as 1200.50. A
        /// DBNull cell leaves an empty field between separators. Results and errors are shown in
        /// message boxes.
        /// </summary>
        public void CommanExportCSV(DataTable dt)
        {
            try
            {
                SaveFileDialog SaveFileDialogInvoice = new SaveFileDialog();
                SaveFileDialogInvoice.Filter = "CSV Files|*.csv";
                SaveFileDialogInvoice.DefaultExt = "csv";

                if (SaveFileDialogInvoice.ShowDialog() == DialogResult.OK && SaveFileDialogInvoice != null && SaveFileDialogInvoice.FileName != null && SaveFileDialogInvoice.FileName != "")
                {
                    try
                    {
                        string separator = ",";
                        // append is false, so an existing file at the chosen path is overwritten.
                        StreamWriter output = new StreamWriter(SaveFileDialogInvoice.FileName, false);
                        int iColCount = dt.Columns.Count;
                        for (int i = 0; i < iColCount; i++)
                        {
                            output.Write(dt.Columns[i]);
                            // A separator is written only between columns, so a table with three
                            // columns gives two commas per line.
                            if (i < iColCount - 1)
                            {
                                output.Write(separator);
                            }
                        }
                        output.Write(output.NewLine);

                        foreach (DataRow drr in dt.Rows)
                        {
                            for (int i = 0; i < iColCount; i++)
                            {
                                if (!Convert.IsDBNull(drr[i]))
                                {
                                    output.Write(drr[i].ToString().Replace(",", ""));
                                }
                                if (i < iColCount - 1)
                                {
                                    output.Write(separator);
                                }
                            }
                            output.Write(output.NewLine);
                        }
                        output.Close();

                        MessageBox.Show("File Created");

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.GetType() + "\n" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }
    }
}
