/*
 * Loads the paged expense, sales, purchase and receipt lists of the company window into their
 * grids from SQLite. Each list can be filtered by search text or a date range. Each method builds
 * a query limited to Company_ID and fills a DataSet through a shared adapter field, starting at
 * the page offset and taking at most one page of rows. It then gets the total match count from a
 * separate query, makes the grid columns read-only, hides some of them and writes a "first To
 * total" page label. The sales and purchase loaders also fill totals labels from an aggregate
 * query, and any failure is appended to the log file instead of being raised.
 */
using System;
using System.Linq;
using System.IO;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data.OleDb;
using System.Data;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Web;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using Control = System.Windows.Forms.Control;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Shows one page of the company's expenses with sub-category and customer names. The left
        /// join on Bank_Detail, together with "or a.My_Bank is null", keeps expenses that have no
        /// own bank. The page starts at pagecounnterItem8 and holds at most pagerecordItem8 rows.
        /// </summary>
        public void selectData38()
        {
            SQLiteConnection myconnection = new SQLiteConnection(connectionString);
            try
            {
                myconnection.Open();
                // The adapter is kept in sda8 after the call, and Expenses, SubCategory,
                // ContactList and Bank_Detail are each limited to the same Company_ID.
                sda8 = new SQLiteDataAdapter("select a.ID,a.Print_ID as 'Doc No.',a.Date as 'Date',b.Sub_Name as 'Sub Category',a.Purchase_Invoice_ID as 'Purchase Invoice ID',a.Amount,a.Payment_Method,a.Client_Bank as 'Client Bank',a.Client_Bank_Detail as 'Client Bank Detail',a.Remark as 'Remark',a.Billed as 'Billed Type',d.Business_Name,a.My_Bank as 'My Name' from Expenses a join SubCategory b on a.Sub_Category = b.ID join ContactList d on d.ID  = a.Customer_ID left join Bank_Detail e on e.ID = a.My_Bank  where (e.Account_ID = " + Company_ID + " or a.My_Bank is null) and d.Contact_ID = " + Company_ID + " and b.Sub_ID =" + Company_ID + "  and a.Expenses = " + Company_ID + "", myconnection);

                ExpensesDataSet = new DataSet();

                // Fill skips the first pagecounnterItem8 result rows and keeps up to
                // pagerecordItem8. For example, offset 40 with a page size of 20 loads result rows
                // 41 to 60 into the table "Table".
                sda8.Fill(ExpensesDataSet, Convert.ToInt32(pagecounnterItem8), pagerecordItem8, "Table");
                // The total is counted on Expenses alone, without the joins used for the list. A
                // null result is turned into a string before conversion.
                itemcount8 = Convert.ToInt64((Database.selectCount("select count(*) from Expenses  where Expenses = " + Company_ID + "") ?? "").ToString());
                dataGridView15.DataSource = ExpensesDataSet.Tables[0];
                DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
                dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                // Starting at 1 leaves grid column 0 editable, while every later column becomes
                // read-only.
                for (var i = 1; i < ExpensesDataSet.Tables[0].Columns.Count; i++)
                {
                    dataGridView15.Columns[i].ReadOnly = true;
                }

                dataGridView15.Columns[1].Visible = false;
                dataGridView15.Columns[ExpensesDataSet.Tables[0].Columns.Count].Visible = false;
                // An empty page shows the raw offset and a filled page shows it one-based. For
                // example, offset 40 with 95 matches gives "41 To 95", and no rows at offset 0
                // with no matches gives "0 To 0".
                if (ExpensesDataSet.Tables[0].Rows.Count == 0)
                { toolStripLabel22.Text = pagecounnterItem8.ToString() + " To " + (itemcount8).ToString(); }
                else
                { toolStripLabel22.Text = (pagecounnterItem8 + 1).ToString() + " To " + (itemcount8).ToString(); }
                // Close is also called in the catch and in finally. Calling Close on an already
                // closed connection does nothing, so the extra calls are harmless.
                myconnection.Close();
            }
            catch (Exception ex) { myconnection.Close(); File.AppendAllText(file, Environment.NewLine + Environment.NewLine + System.DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); }
            finally
            {
                myconnection.Close();
            }

        }
        /// <summary>
        /// Shows the same expense page as selectData38, narrowed to rows whose purchase invoice ID,
        /// customer business name, own bank name or Print_ID exactly equals s1. This view adds the
        /// customer name and bank name columns.
        /// </summary>
        public void selectData39(string s1)
        {
            SQLiteConnection myconnection = new SQLiteConnection(connectionString);
            try
            {
                myconnection.Open();
                // Doubling single quotes keeps s1 inside the quoted SQL literals it is inserted
                // into. For example, O'Neil becomes O''Neil and still matches a stored O'Neil.
                s1 = s1.Replace("'", "''");
                sda8 = new SQLiteDataAdapter("select a.ID,a.Print_ID as 'Doc No.',a.Date as 'Date',b.Sub_Name as 'Sub Category',a.Purchase_Invoice_ID as 'Purchase Invoice ID',d.Business_Name as 'Customer Name/Business Name',a.Amount,a.Payment_Method,e.Bank_Name as 'My Bank Name',a.Client_Bank as 'Client Bank',a.Client_Bank_Detail as 'Client Bank Detail',a.Remark as 'Remark',a.Billed as 'Billed Type',a.My_Bank as 'My Bank' from Expenses a join SubCategory b on a.Sub_Category = b.ID  join ContactList d on d.ID  = a.Customer_ID left join Bank_Detail e on e.ID = a.My_Bank where (e.Account_ID = " + Company_ID + " or a.My_Bank is null) and d.Contact_ID = " + Company_ID + " and b.Sub_ID = " + Company_ID + "  and a.Expenses = " + Company_ID + " and (a.Purchase_Invoice_ID = '" + s1.ToString() + "' or d.Business_Name = '" + s1.ToString() + "' or e.Bank_Name = '" + s1.ToString() + "' or a.Print_ID = '" + s1.ToString() + "' ) ", myconnection);

                ExpensesDataSet = new DataSet();

                // Same paging as selectData38, and it shares the same offset and page size fields,
                // so a search keeps whatever page offset was last in use.
                sda8.Fill(ExpensesDataSet, Convert.ToInt32(pagecounnterItem8), pagerecordItem8, "Table");
                // The match count comes from its own query, with its own set of joins and the same
                // four-way comparison against s1.
                itemcount8 = Convert.ToInt64(Database.selectCount("select count(*) from Expenses a join SubCategory b on a.Sub_Category = b.ID join MainCategory c on c.ID = b.SubMain_ID join ContactList d on d.ID  = a.Customer_ID join Bank_Detail e on e.ID = a.My_Bank where e.Account_ID = " + Company_ID + " and d.Contact_ID = " + Company_ID + " and b.Sub_ID = " + Company_ID + " and c.Main_ID = " + Company_ID + " and a.Expenses = " + Company_ID + " and (a.Purchase_Invoice_ID = '" + s1.ToString() + "' or d.Business_Name = '" + s1.ToString() + "' or e.Bank_Name = '" + s1.ToString() + "' or a.Print_ID = '" + s1.ToString() + "' )").ToString());
                dataGridView15.DataSource = ExpensesDataSet.Tables[0];
                DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
                dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                for (var i = 1; i < ExpensesDataSet.Tables[0].Columns.Count; i++)
                {
                    dataGridView15.Columns[i].ReadOnly = true;
                }

                dataGridView15.Columns[1].Visible = false;
                dataGridView15.Columns[ExpensesDataSet.Tables[0].Columns.Count].Visible = false;
                if (ExpensesDataSet.Tables[0].Rows.Count == 0)
                { toolStripLabel22.Text = pagecounnterItem8.ToString() + " To " + (itemcount8).ToString(); }
                else
                { toolStripLabel22.Text = (pagecounnterItem8 + 1).ToString() + " To " + (itemcount8).ToString(); }
                myconnection.Close();
            }
            catch (Exception ex) { myconnection.Close(); File.AppendAllText(file, Environment.NewLine + Environment.NewLine + System.DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); }
            finally
            {
                myconnection.Close();
            }
        }
        /// <summary>
        /// Searches the company's sales invoices for s1 and shows one page of matches, with the
        /// highest invoice ID first. It also shows tax and value totals across all matches, not
        /// only the visible page.
        /// </summary>
        public void selectData10(string s1)
        {
            SQLiteConnection myconnection = new SQLiteConnection(connectionString);
            try
            {
                myconnection.Open();
                s1 = s1.Replace("'", "''");
                // Both sides are lower-cased and trimmed, so the match is exact but ignores case
                // and surrounding spaces. It checks the invoice ID and also any of this company's
                // contacts with that business name; for example " Inv-7 " matches INV-7.
                sda3 = new SQLiteDataAdapter("select Invoice_ID,(select Business_Name from ContactList where ID = Invoice_Sales.Customer_Name) as 'Business Name',Invoice_Date,Due_Date,Grand_Total,Reference,Customer_Name,GSTIN,B2B,(select User_ID from ContactList where ID = Invoice_Sales.Customer_Name) as 'User ID' from Invoice_Sales where Company_ID = " + Company_ID + " and (trim(Lower(Invoice_ID)) = '" + s1.ToString().ToLower().Trim() + "' or Customer_Name IN (select ID from ContactList where trim(Lower(Business_Name)) = '" + s1.ToString().ToLower().Trim() + "' And Contact_ID = " + Company_ID + ")) order by Invoice_ID desc", myconnection);
                Sales = new DataSet();

                // The adapter is kept in sda3. selectData11 refills from it, so moving to another
                // page re-runs this search query.
                sda3.Fill(Sales, Convert.ToInt32(pagecounnterItem3), pagerecordItem3, "Invoice_Sales");
                // The count repeats the same two-way match without paging, so it counts every
                // matching invoice.
                itemcount3 = Convert.ToInt64(Database.selectCount("select count(*) from Invoice_Sales where Company_ID = " + Company_ID + " and (trim(Lower(Invoice_ID)) = '" + s1.ToString().ToLower().Trim() + "' or Customer_Name IN (select ID from ContactList where trim(Lower(Business_Name)) = '" + s1.ToString().ToLower().Trim() + "' And Contact_ID = " + Company_ID + "))").ToString());
                dataGridView2.DataSource = Sales.Tables[0];

                for (var i = 1; i < Sales.Tables[0].Columns.Count; i++)
                {
                    dataGridView2.Columns[i].ReadOnly = true;
                }
                dataGridView2.Columns[7].Visible = false;
                toolStripLabel19.Text = "";

                if (Sales.Tables[0].Rows.Count == 0)
                {
                    toolStripLabel7.Text = pagecounnterItem3.ToString() + " To " + (itemcount3).ToString();
                }
                else
                {
                    toolStripLabel7.Text = (pagecounnterItem3 + 1).ToString() + " To " + (itemcount3).ToString();
                }
                // The connection is closed before the totals step, because the totals query goes
                // through Database.Select and does not use this connection.
                myconnection.Close();

                // Any failure in the totals step is swallowed, so the page already shown stays on
                // screen.
                try
                {
                    DataTable dtttotal = new DataTable();

                    // SQLite total() returns 0.0 rather than NULL when nothing matches, so each
                    // conversion below gets a number. The count is also shown with two decimals,
                    // so 3 invoices shows as 3.00.
                    dtttotal = Database.Select("select count(*),Total(Total_SGST),Total(Total_CGST),Total(Total_IGST),Total(Total_CESS),Total(Grand_Total) from Invoice_Sales where Company_ID = " + Company_ID + " and (trim(Lower(Invoice_ID)) = '" + s1.ToString().ToLower().Trim() + "' or Customer_Name IN (select ID from ContactList where trim(Lower(Business_Name)) = '" + s1.ToString().ToLower().Trim() + "' And Contact_ID = " + Company_ID + "))");
                    if (dtttotal.Rows.Count > 0)
                    {
                        TT.Text = Convert.ToDouble(dtttotal.Rows[0][0].ToString()).ToString("F");
                        TS.Text = Convert.ToDouble(dtttotal.Rows[0][1].ToString()).ToString("F");
                        TC.Text = Convert.ToDouble(dtttotal.Rows[0][2].ToString()).ToString("F");
                        TI.Text = Convert.ToDouble(dtttotal.Rows[0][3].ToString()).ToString("F");
                        TCE.Text = Convert.ToDouble(dtttotal.Rows[0][4].ToString()).ToString("F");
                        TV.Text = Convert.ToDouble(dtttotal.Rows[0][5].ToString()).ToString("F");
                        try
                        {
                            // The tax total re-parses the SGST, CESS, CGST and IGST labels and
                            // adds them. For example, 9.00 + 0.00 + 9.00 + 0.00 gives 18.00, and
                            // if any label cannot be parsed the total shows 0.0.
                            TTA.Text = (Convert.ToDouble(TS.Text) + Convert.ToDouble(TCE.Text) + Convert.ToDouble(TC.Text) + Convert.ToDouble(TI.Text)).ToString("F");
                        }
                        catch
                        {
                            TTA.Text = "0.0";
                        }
                    }
                }
                catch { }
            }
            catch (Exception ex) { myconnection.Close(); File.AppendAllText(file, Environment.NewLine + Environment.NewLine + System.DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); }
            finally
            {
                myconnection.Close();
            }

        }
        /// <summary>
        /// Refills the sales grid from whatever query sda3 currently holds, at the current
        /// pagecounnterItem3 offset, for moving between pages.
        /// </summary>
        public void selectData11()
        {
            SQLiteConnection myconnection = new SQLiteConnection(connectionString);
            try
            {
                myconnection.Open();
                // Clearing first stops Fill from appending the new page to the rows already held
                // in Sales.
                Sales.Clear();
                sda3.Fill(Sales, Convert.ToInt32(pagecounnterItem3), pagerecordItem3, "Invoice_Sales");
                // The total counts every sales invoice of the company, whatever search sda3 may be
                // holding.
                itemcount3 = Convert.ToInt64(Database.selectCount("select count(*) from Invoice_Sales where Company_ID = " + Company_ID + " ").ToString());
                dataGridView2.DataSource = Sales.Tables[0];

                for (var i = 1; i < Sales.Tables[0].Columns.Count; i++)
                {
                    dataGridView2.Columns[i].ReadOnly = true;
                }
                toolStripLabel19.Text = "";
                dataGridView2.Columns[7].Visible = false;
                if (Sales.Tables[0].Rows.Count == 0)
                {
                    toolStripLabel7.Text = pagecounnterItem3.ToString() + " To " + (itemcount3).ToString();
                }
                else
                {
                    toolStripLabel7.Text = (pagecounnterItem3 + 1).ToString() + " To " + (itemcount3).ToString();
                }
                myconnection.Close();
            }
            catch (Exception ex) { myconnection.Close(); File.AppendAllText(file, Environment.NewLine + Environment.NewLine + System.DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); }
            finally
            {
                myconnection.Close();
            }

        }
        /// <summary>
        /// Loads one page of purchase invoices dated from date to date1 inclusive, newest row
        /// first. It also fills the purchase totals labels for the same range.
        /// </summary>
        public void selectData90(DateTime date, DateTime date1)
        {
            SQLiteConnection myconnection = new SQLiteConnection(connectionString);
            try
            {

                myconnection.Open();
                // strftime reduces both the stored dates and the parameters to year-month-day. The
                // range is therefore compared by calendar day, and an invoice late on the last day
                // still falls inside.
                SQLiteCommand mycommand = new SQLiteCommand("select Invoice_ID,(select Business_Name from ContactList where ID = Invoice_Purchase.Vendor_Name) as 'Vendor Name' ,Invoice_Date,Due_Date,Grand_Total,ID from Invoice_Purchase where Company_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1) order by rowid desc", myconnection);
                mycommand.Parameters.Add("@date", DbType.Date).Value = date.ToString();
                mycommand.Parameters.Add("@date1", DbType.Date).Value = date1.ToShortDateString();
                // sda2 keeps this date-range command after the call returns.
                sda2.SelectCommand = mycommand;
                Purchase = new DataSet();
                sda2.Fill(Purchase, Convert.ToInt32(pagecounnterItem2), pagerecordItem2, "Invoice_Purchase");
                // The total match count uses the same day-based range, with the two dates passed
                // to Database.selectCount1.
                itemcount2 = Convert.ToInt64(Database.selectCount1("select count(*) from Invoice_Purchase where Company_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1) ", date, date1).ToString());
                dataGridView1.DataSource = Purchase.Tables[0];

                for (var i = 1; i < Purchase.Tables[0].Columns.Count; i++)
                {
                    dataGridView1.Columns[i].ReadOnly = true;
                }
                toolStripLabel5.Text = "0 TO 0";
                if (Purchase.Tables[0].Rows.Count == 0)
                {
                    toolStripLabel26.Text = pagecounnterItem2.ToString() + " To " + (itemcount2).ToString();
                }
                else
                {
                    toolStripLabel26.Text = (pagecounnterItem2 + 1).ToString() + " To " + (itemcount2).ToString();
                }
                // The connection is closed before the aggregate query, which runs through
                // Database.Select.
                myconnection.Close();

                try
                {
                    DataTable dtttotal = new DataTable();

                    // As with sales, total() keeps all six aggregates numeric for an empty range.
                    // PTTA adds the four tax labels, or shows 0.0 if one cannot be parsed.
                    dtttotal = Database.Select("select count(*),Total(Total_SGST),Total(Total_CGST),Total(Total_IGST),Total(Total_CESS),Total(Grand_Total) from Invoice_Purchase where Company_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1)", date, date1);
                    if (dtttotal.Rows.Count > 0)
                    {
                        PTT.Text = Convert.ToDouble(dtttotal.Rows[0][0].ToString()).ToString("F");
                        PTS.Text = Convert.ToDouble(dtttotal.Rows[0][1].ToString()).ToString("F");
                        PTC.Text = Convert.ToDouble(dtttotal.Rows[0][2].ToString()).ToString("F");
                        PTI.Text = Convert.ToDouble(dtttotal.Rows[0][3].ToString()).ToString("F");
                        PTCE.Text = Convert.ToDouble(dtttotal.Rows[0][4].ToString()).ToString("F");
                        PTV.Text = Convert.ToDouble(dtttotal.Rows[0][5].ToString()).ToString("F");
                        try
                        {
                            PTTA.Text = (Convert.ToDouble(PTS.Text) + Convert.ToDouble(PTCE.Text) + Convert.ToDouble(PTC.Text) + Convert.ToDouble(PTI.Text)).ToString("F");
                        }
                        catch
                        {
                            PTTA.Text = "0.0";
                        }
                    }
                }
                catch { }
            }
            catch (Exception ex) { myconnection.Close(); File.AppendAllText(file, Environment.NewLine + Environment.NewLine + System.DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); }
            finally
            {
                myconnection.Close();
            }
        }
        /// <summary>
        /// Loads one page of the company's receipts within a day-based date range, newest receipt
        /// ID first. Each row is joined to the payer's contact for the business name, user ID,
        /// GSTIN and contact person.
        /// </summary>
        public void selectData100(DateTime date, DateTime date1)
        {
            SQLiteConnection myconnection = new SQLiteConnection(connectionString);
            try
            {

                myconnection.Open();
                SQLiteCommand mycommand = new SQLiteCommand("select a.ID as 'ID',b.Business_Name as 'Business Name',a.Date as 'Date',a.Amount as 'Amount',a.Payment_Method as 'Payment Method',a.Account_Name as 'Account Name',a.Account_Number as 'Account Number',a.Receipt_Number as 'Receipt Number',a.Transcation_Reference_Number as 'Transaction Reference Number',a.Received_From,b.User_ID as 'User ID',b.GSTIN as 'GSTIN',b.Contact_Person as 'Contact Person' from Receipt a join ContactList b on a.Received_From = b.ID where Receipt_ID =" + Company_ID + " and strftime(\"%Y-%m-%d\", a.Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", a.Date) <=  strftime(\"%Y-%m-%d\", @date1) order by a.ID desc", myconnection);

                mycommand.Parameters.Add("@date", DbType.Date).Value = date.ToString();
                mycommand.Parameters.Add("@date1", DbType.Date).Value = date1.ToShortDateString();
                // selectData100, selectData103 and selectData101 all replace sda5's command and
                // rebuild ReceiptSet, so the most recent call decides what the receipt grid holds.
                sda5.SelectCommand = mycommand;
                ReceiptSet = new DataSet();
                sda5.Fill(ReceiptSet, Convert.ToInt32(pagecounnterItem5), pagerecordItem5, "Receipt");
                // The count filters Receipt by company and day range only. This gives the same
                // rows as the list query whenever each Received_From has a ContactList row.
                itemcount5 = Convert.ToInt64(Database.selectCount1("select count(*) from Receipt where Receipt_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Date) <=  strftime(\"%Y-%m-%d\", @date1) ", date, date1).ToString());
                dataGridView8.DataSource = ReceiptSet.Tables[0];

                // Grid column 0 stays editable and every later column becomes read-only, the same
                // as in the other lists.
                for (var i = 1; i < ReceiptSet.Tables[0].Columns.Count; i++)
                {
                    dataGridView8.Columns[i].ReadOnly = true;
                }
                toolStripLabel9.Text = "0 To 0";
                dataGridView8.Columns[1].Visible = false;
                dataGridView8.Columns[10].Visible = false;
                try
                {


                    // Every even-indexed row (0, 2, 4 and so on) gets a light gray background to
                    // band the list, and odd rows keep the default style. A styling failure is
                    // ignored so that it cannot block the page label below.
                    for (int i = 0; i < dataGridView8.Rows.Count; ++i)
                    {
                        if (i % 2 == 0) // even 
                        {
                            dataGridView8.Rows[i].DefaultCellStyle.BackColor = Color.FromArgb(240, 240, 240);
                        }
                    }

                }
                catch{ }
                // Same page label rule as the other lists: the raw offset for an empty page,
                // otherwise the offset plus one, followed by the total.
                if (ReceiptSet.Tables[0].Rows.Count == 0)
                {
                    toolStripLabel29.Text = pagecounnterItem5.ToString() + " To " + (itemcount5).ToString();
                }
                else
                {
                    toolStripLabel29.Text = (pagecounnterItem5 + 1).ToString() + " To " + (itemcount5).ToString();
                }
                myconnection.Close();
            }
            catch (Exception ex) { myconnection.Close(); File.AppendAllText(file, Environment.NewLine + Environment.NewLine + System.DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); }
            finally
            {
                myconnection.Close();
            }
        }
        /// <summary>
        /// Same receipt range as selectData100, further narrowed to receipts whose receipt number
        /// or payer business name equals s1. Both sides are lower-cased and trimmed before
        /// comparing.
        /// </summary>
        public void selectData103(DateTime date, DateTime date1, string s1)
        {
            SQLiteConnection myconnection = new SQLiteConnection(connectionString);
            try
            {

                myconnection.Open();
                s1 = s1.Replace("'", "''");
                SQLiteCommand mycommand = new SQLiteCommand("select a.ID as 'ID',b.Business_Name as 'Business Name',a.Date as 'Date',a.Amount as 'Amount',a.Payment_Method as 'Payment Method',a.Account_Name as 'Account Name',a.Account_Number as 'Account Number',a.Receipt_Number as 'Receipt Number',a.Transcation_Reference_Number as 'Transaction Reference Number',a.Received_From,b.User_ID as 'User ID',b.GSTIN as 'GSTIN',b.Contact_Person as 'Contact Person' from Receipt a join ContactList b on a.Received_From = b.ID where Receipt_ID =" + Company_ID + " and strftime(\"%Y-%m-%d\", a.Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", a.Date) <=  strftime(\"%Y-%m-%d\", @date1) and (trim(lower(a.Receipt_Number)) = '" + s1.ToString().Trim().ToLower() + "' or a.Received_From IN (select ID from ContactList where trim(Lower(Business_Name)) = '" + s1.ToString().ToLower().Trim() + "' And Contact_ID = " + Company_ID + ")) order by a.ID desc", myconnection);

                mycommand.Parameters.Add("@date", DbType.Date).Value = date.ToString();
                mycommand.Parameters.Add("@date1", DbType.Date).Value = date1.ToShortDateString();
                sda5.SelectCommand = mycommand;
                ReceiptSet = new DataSet();
                sda5.Fill(ReceiptSet, Convert.ToInt32(pagecounnterItem5), pagerecordItem5, "Receipt");
                // The count repeats the range and the two-way s1 match without table aliases, so
                // it counts all matching receipts of the company.
                itemcount5 = Convert.ToInt64(Database.selectCount1("select count(*) from Receipt where Receipt_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Date) <=  strftime(\"%Y-%m-%d\", @date1) and (trim(lower(Receipt_Number)) = '" + s1.ToString().Trim().ToLower() + "' or Received_From IN (select ID from ContactList where trim(Lower(Business_Name)) = '" + s1.ToString().ToLower().Trim() + "' And Contact_ID = " + Company_ID + ")) ", date, date1).ToString());
                dataGridView8.DataSource = ReceiptSet.Tables[0];

                for (var i = 1; i < ReceiptSet.Tables[0].Columns.Count; i++)
                {
                    dataGridView8.Columns[i].ReadOnly = true;
                }
                toolStripLabel9.Text = "0 To 0";
                dataGridView8.Columns[1].Visible = false;
                dataGridView8.Columns[10].Visible = false;
                try
                {


                    // Same even-row banding as in selectData100.
                    for (int i = 0; i < dataGridView8.Rows.Count; ++i)
                    {
                        if (i % 2 == 0) // even 
                        {
                            dataGridView8.Rows[i].DefaultCellStyle.BackColor = Color.FromArgb(240, 240, 240);
                        }
                    }

                }
                catch { }
                if (ReceiptSet.Tables[0].Rows.Count == 0)
                {
                    toolStripLabel29.Text = pagecounnterItem5.ToString() + " To " + (itemcount5).ToString();
                }
                else
                {
                    toolStripLabel29.Text = (pagecounnterItem5 + 1).ToString() + " To " + (itemcount5).ToString();
                }
                myconnection.Close();
            }
            catch (Exception ex) { myconnection.Close(); File.AppendAllText(file, Environment.NewLine + Environment.NewLine + System.DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); }
            finally
            {
                myconnection.Close();
            }
        }
        /// <summary>
        /// Same receipt range, narrowed to payers of this company whose business name equals s1
        /// ignoring case. Only s1 is trimmed here, so a stored name with surrounding spaces does
        /// not match.
        /// </summary>
        public void selectData101(DateTime date, DateTime date1, string s1)
        {
            SQLiteConnection myconnection = new SQLiteConnection(connectionString);
            try
            {

                myconnection.Open();
                s1 = s1.Replace("'", "''");
                SQLiteCommand mycommand = new SQLiteCommand("select a.ID as 'ID',b.Business_Name as 'Business Name',a.Date as 'Date',a.Amount as 'Amount',a.Payment_Method as 'Payment Method',a.Account_Name as 'Account Name',a.Account_Number as 'Account Number',a.Receipt_Number as 'Receipt Number',a.Transcation_Reference_Number as 'Transaction Reference Number',a.Received_From,b.User_ID as 'User ID',b.GSTIN as 'GSTIN',b.Contact_Person as 'Contact Person' from Receipt a join ContactList b on a.Received_From = b.ID where Receipt_ID =" + Company_ID + " and strftime(\"%Y-%m-%d\", a.Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", a.Date) <=  strftime(\"%Y-%m-%d\", @date1) and a.Received_From IN (select ID from ContactList where Lower(Business_Name) = '" + s1.ToString().ToLower().Trim() + "' And Contact_ID = " + Company_ID + ") order by a.ID desc", myconnection);

                mycommand.Parameters.Add("@date", DbType.Date).Value = date.ToString();
                mycommand.Parameters.Add("@date1", DbType.Date).Value = date1.ToShortDateString();
                sda5.SelectCommand = mycommand;
                ReceiptSet = new DataSet();
                sda5.Fill(ReceiptSet, Convert.ToInt32(pagecounnterItem5), pagerecordItem5, "Receipt");
                // The count uses the same business-name comparison as the list query, so the page
                // label total agrees with the filter.
                itemcount5 = Convert.ToInt64(Database.selectCount1("select count(*) from Receipt where Receipt_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\",Date) <=  strftime(\"%Y-%m-%d\", @date1) and Received_From IN (select ID from ContactList where Lower(Business_Name) = '" + s1.ToString().ToLower().Trim() + "' And Contact_ID = " + Company_ID + ") ", date, date1).ToString());
                dataGridView8.DataSource = ReceiptSet.Tables[0];

                for (var i = 1; i < ReceiptSet.Tables[0].Columns.Count; i++)
                {
                    dataGridView8.Columns[i].ReadOnly = true;
                }
                toolStripLabel9.Text = "0 To 0";
                dataGridView8.Columns[1].Visible = false;
                dataGridView8.Columns[10].Visible = false;
                try
                {


                    // Same even-row banding as in selectData100.
                    for (int i = 0; i < dataGridView8.Rows.Count; ++i)
                    {
                        if (i % 2 == 0) // even 
                        {
                            dataGridView8.Rows[i].DefaultCellStyle.BackColor = Color.FromArgb(240, 240, 240);
                        }
                    }

                }
                catch { }
                if (ReceiptSet.Tables[0].Rows.Count == 0)
                {
                    toolStripLabel29.Text = pagecounnterItem5.ToString() + " To " + (itemcount5).ToString();
                }
                else
                {
                    toolStripLabel29.Text = (pagecounnterItem5 + 1).ToString() + " To " + (itemcount5).ToString();
                }
                myconnection.Close();
            }
            catch (Exception ex) { myconnection.Close(); File.AppendAllText(file, Environment.NewLine + Environment.NewLine + System.DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); }
            finally
            {
                myconnection.Close();
            }
        }
    }
}
