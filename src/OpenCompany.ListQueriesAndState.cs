/*
 * Loads a company's records from a SQLite database into the grids of one form, pages them, runs
 * date-bounded searches, fills search-box suggestions, keeps header check boxes in step with row
 * check boxes, and adds up invoice lines into total labels. Most list methods open a connection,
 * build a query through command, which binds @id to Company_ID, and fill a DataSet through a
 * stored adapter. Each fill starts at row pagecounnterItemN and takes pagerecordItemN rows. The
 * full set is then counted with countOf, and the grid and a "first To total" label are updated.
 * The receipt pager buttons refill through the stored sda5, so a search that replaces its
 * SelectCommand also governs later paging. Errors are appended to a file by log rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Windows API that reports whether the machine has an internet connection, returning
        /// connection flags in conn; val is the API's reserved argument.
        /// </summary>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int conn, int val);

        string ComapnyNameMain;
        private DataSet item;
        private DataSet Sales;
        private DataSet ReceiptSet;
        private DataSet ExpensesDataSet;
        /// <summary>
        /// Adapters kept in fields so pager buttons and refills can run the same query again page
        /// by page: sda2 holds the purchase query, sda4 the balances, sda5 the receipts and sda6
        /// the stock list.
        /// </summary>
        private SQLiteDataAdapter sda;
        private SQLiteDataAdapter sda2;
        private SQLiteDataAdapter sda3;
        private SQLiteDataAdapter sda4;
        private SQLiteDataAdapter sda5;
        private SQLiteDataAdapter sda6;
        private SQLiteDataAdapter sda8;
        Thread ReadExcel;
        Thread ReadExcel3;
        Thread ReadExcel31;
        ProgressForm progress;
        Form2 form2;
        List<BulkReport> bulkreport;
        List<BulkReportSMS> bulkreport1;
        DialogResult BrowseFileResult;
        DataGridView.HitTestInfo hittestinfo;
        DataGridView.HitTestInfo hittestinfo1;
        /// <summary>
        /// Raised while HeaderCheckBoxClick writes every row, so the CellValueChanged handler
        /// ignores those writes instead of counting each one (the 1 variant does the same for
        /// dataGridView5).
        /// </summary>
        bool IsHeaderCheckBoxClicked = false;
        bool IsHeaderCheckBoxClicked1 = false;
        bool ReadExcelThreadFalg = false;
        bool ReadExcelThreadFalg1 = false;
        bool ReadExcelThreadFalg11 = false;
        bool checkcontactstate = false;
        internal bool deleteAll = false;
        internal bool deleteContact = false;
        internal bool deleteItem = false;
        internal bool deleteInvoice = false;
        internal bool deletePurchase = false;
        internal bool deleteReceipt = false;
        internal bool deleteAccount = false;
        internal bool deleteInventory = false;
        internal bool deleteBank = false;
        internal bool deleteSMTP = false;
        internal bool deleteSMS = false;
        internal bool deleteSMST = false;
        internal bool deleteSMTPT = false;
        /// <summary>
        /// Row count and checked-row count of dataGridView6, and with the 1 suffix of
        /// dataGridView5; the header box is checked exactly when the two are equal.
        /// </summary>
        int TotalCheckBoxes = 0;
        int TotalCheckBoxes1 = 0;
        int TotalCheckedCheckBoxes = 0;
        int TotalCheckedCheckBoxes1 = 0;
        int salesX = 0;
        int salesY = 0;
        long TotalBulkEmailRecord = 0;
        long TotalBulkEmailRecord1 = 0;
        /// <summary>
        /// Start offsets of each list's current page, passed to SQLiteDataAdapter.Fill as
        /// startRecord; here 1 pages the contacts, 2 the purchases, 5 the receipts, 6 the stock
        /// list and 7 the stock movements.
        /// </summary>
        long pagecounnterItem = 0;
        long pagecounnterItem2 = 0;
        long pagecounnterItem3 = 0;
        long pagecounnterItem4 = 0;
        long pagecounnterItem5 = 0;
        long pagecounnterItem6 = 0;
        long pagecounnterItem7 = 0;
        long pagecounnterItem8 = 0;
        /// <summary>
        /// Full row counts of each list from countOf, shown after "To" in the pager labels; the
        /// next-page check compares the offset against them.
        /// </summary>
        public long itemcount = 0;
        public long itemcount2 = 0;
        public long itemcount3 = 0;
        public long itemcount4 = 0;
        public long itemcount5 = 0;
        public long itemcount6 = 0;
        public long itemcount7 = 0;
        public long itemcount8 = 0;

        /// <summary>
        /// Shared state of one ReadExcel1 row loop; bp to bs read the current row through it.
        /// </summary>
        private sealed class SheetRowLoop
        {
            public OpenCompany form;
            public Excel.Range xrange;
            public string business_na;
            public string user_ID;
            public DataTable dt1;
        }

        private sealed partial class bp
        {
            public int j;
            public OpenCompany.SheetRowLoop loop;
        }

        /// <summary>
        /// sda7 holds the stock movement query that selectdata23 builds; ILedgerSet and BankSet are
        /// the sets bound to the movement grid and the bank grid.
        /// </summary>
        private SQLiteDataAdapter sda7;
        private DataSet ILedgerSet;
        private DataSet BankSet;

        /// <summary>
        /// Binds @id to Company_ID, and @date, @date1 and @s1 when given, as the date searches do.
        /// </summary>
        SQLiteCommand command(string sql, SQLiteConnection conn, DateTime date = default(DateTime), DateTime date1 = default(DateTime), string s1 = null)
        {
            // The command is created on conn but not opened; callers either open conn themselves
            // or let an adapter's Fill open it.
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            cmd.Parameters.AddWithValue("@id", Company_ID);
            // @date and @date1 are bound only when date differs from default(DateTime), and date1
            // is never bound on its own; both are bound as the text of ToShortDateString, which
            // follows the current culture's short date pattern, and the search filters pass that
            // text through strftime.
            if (date != default(DateTime)) { cmd.Parameters.Add("@date", DbType.Date).Value = date.ToShortDateString(); cmd.Parameters.Add("@date1", DbType.Date).Value = date1.ToShortDateString(); }
            // @s1 is bound for any non-null s1, an empty string included.
            if (s1 != null) { cmd.Parameters.AddWithValue("@s1", s1); }
            return cmd;
        }

        /// <summary>
        /// Runs a count query through command on a connection of its own, so it can be called while
        /// the caller's connection is open.
        /// </summary>
        long countOf(string sql, DateTime date = default(DateTime), DateTime date1 = default(DateTime), string s1 = null)
        {
            // The connection is closed in finally even when the query throws; the exception itself
            // still reaches the caller, whose catch logs it.
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            // ExecuteScalar returns the first column of the first row, here count(*). Callers pass
            // the same date and s1 arguments as their list query so that the total matches the
            // filter.
            try { conn.Open(); return Convert.ToInt64(command(sql, conn, date, date1, s1).ExecuteScalar()); }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Column 0 of every row of the query, as the suggestions of a search box.
        /// </summary>
        AutoCompleteStringCollection names(string sql)
        {
            DataTable ac = new DataTable();
            // The adapter opens the unopened connection for Fill and closes it again afterwards,
            // so this method neither opens nor closes it.
            new SQLiteDataAdapter(command(sql, new SQLiteConnection(connectionString))).Fill(ac);
            AutoCompleteStringCollection col = new AutoCompleteStringCollection();
            // Each row's first column becomes one suggestion, and DBNull becomes an empty string
            // through ToString; duplicates stay unless the query removes them, as the distinct and
            // union queries do.
            for (int i = 0; i < ac.Rows.Count; i++) { col.Add(ac.Rows[i][0].ToString()); }
            return col;
        }

        void log(Exception ex)
        {
            File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
        }

        void shade(DataGridView grid)
        {
            // Gives rows 0, 2, 4 and so on a light grey background while odd rows keep the grid's
            // default; any failure while styling is swallowed so that the list still shows.
            try { for (int k = 0; k < grid.Rows.Count; k++) { if (k % 2 == 0) { grid.Rows[k].DefaultCellStyle.BackColor = Color.FromArgb(240, 240, 240); } } }
            catch { }
        }

        /// <summary>
        /// Contact list for this company, paged by pagecounnterItem1.
        /// </summary>
        public void selectData2()
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                // Contacts whose Contact_ID equals the company ID, newest ID first; sda1 keeps
                // this query for later refills.
                sda1 = new SQLiteDataAdapter(command("select ID,Contact_ID,Business_Name as 'Business Name',Contact_Person as 'Contact Person',Contact_Type as 'Contact Type',GSTIN,Mobile_No as 'Mobile No',State,Address,Pincode,City,Email_ID as 'Email ID',Landline_NO as 'Landline No',User_ID as 'User ID',AadharCard as 'Aadhar Card',PANCard as 'PAN Card',Category from ContactList where Contact_ID = @id order by ID desc", conn));
                // Fill with a start and a maximum returns only that window: with pagecounnterItem1
                // = 20 and pagerecordItem1 = 10 the set holds rows 21 to 30 of the ordered result.
                Contact = new DataSet(); sda1.Fill(Contact, Convert.ToInt32(pagecounnterItem1), pagerecordItem1, "ContactList");
                // The count ignores paging, so the label and the pager see the size of the whole
                // list.
                itemcount1 = countOf("select count(*) from ContactList where Contact_ID = @id");
                dataGridView6.DataSource = Contact.Tables[0];
                // Makes grid columns 2 through Columns.Count of the table read-only, so the grid
                // must hold at least one column more than the table; column 0 is the check box
                // column that the header logic writes.
                for (int i = 1; i < Contact.Tables[0].Columns.Count; i++) { dataGridView6.Columns[i + 1].ReadOnly = true; }
                dataGridView6.Columns[3].Visible = false;
                shade(dataGridView6);
                // A new page restarts the checked count at zero and takes the row count of the
                // fresh grid.
                TotalCheckBoxes = dataGridView6.RowCount; TotalCheckedCheckBoxes = 0;
                // The label shows the 1-based first row and the total: offset 20 of 45 rows gives
                // "21 To 45". An empty page keeps the 0-based offset, so an empty list reads "0 To
                // 0".
                if (Contact.Tables[0].Rows.Count == 0) { toolStripLabel3.Text = pagecounnterItem1.ToString() + " To " + itemcount1.ToString(); }
                else { toolStripLabel3.Text = (pagecounnterItem1 + 1).ToString() + " To " + itemcount1.ToString(); }
            }
            catch (Exception ex) { log(ex); }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Shared head of the purchase queries; callers append an optional filter and the order by.
        /// The vendor column looks up the contact whose ID is stored in Vendor_Name and is null
        /// when none matches.
        /// </summary>
        const string purchaseList = "select Invoice_ID,(select Business_Name from ContactList where ID = Invoice_Purchase.Vendor_Name) as 'Vendor Name' ,Invoice_Date,Due_Date,Grand_Total,ID from Invoice_Purchase where Company_ID = @id";

        /// <summary>
        /// Purchase list, newest first, paged by pagecounnterItem2.
        /// </summary>
        public void selectData5()
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                // sda2 keeps this command after conn is closed below; later fills reopen the
                // connection themselves, so selectData7 and the pager can keep using sda2.
                sda2 = new SQLiteDataAdapter(command(purchaseList + " order by rowid desc", conn));
                // selectData7 clears and refills this set, so it has to exist before that call.
                Purchase = new DataSet();
                selectData7();
            }
            catch (Exception ex) { log(ex); }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Refills the purchase list through the current sda2 command.
        /// </summary>
        public void selectData7()
        {
            try
            {
                // Clearing first makes the refill replace the old rows instead of appending to
                // them.
                Purchase.Clear();
                sda2.Fill(Purchase, Convert.ToInt32(pagecounnterItem2), pagerecordItem2, "Invoice_Purchase");
                // Counts all purchases of the company, without the date or search filter.
                itemcount2 = countOf("select count(*) from Invoice_Purchase where Company_ID = @id");
                dataGridView1.DataSource = Purchase.Tables[0];
                // Column 0 stays editable while every later column is read-only.
                for (int i = 1; i < Purchase.Tables[0].Columns.Count; i++) { dataGridView1.Columns[i].ReadOnly = true; }
                // Blanks the search-result label, since the grid now shows the plain list.
                toolStripLabel26.Text = "";
                if (Purchase.Tables[0].Rows.Count == 0) { toolStripLabel5.Text = pagecounnterItem2.ToString() + " To " + itemcount2.ToString(); }
                else { toolStripLabel5.Text = (pagecounnterItem2 + 1).ToString() + " To " + itemcount2.ToString(); }
            }
            catch (Exception ex) { log(ex); }
        }

        /// <summary>
        /// Purchases between two dates: 91 by vendor name, 92 by invoice number, 93 by either.
        /// </summary>
        public void selectData91(DateTime date, DateTime date1, string s1)
        {
            // Matches vendors by exact lower-cased business name among this company's contacts;
            // purchaseSearch lower-cases and trims s1 before it is bound.
            purchaseSearch(date, date1, s1, "Vendor_Name IN (select ID from ContactList where Lower(Business_Name) = @s1 And Contact_ID = @id)");
        }

        public void selectData92(DateTime date, DateTime date1, string s1)
        {
            // Exact match on the lower-cased invoice number, so a partial number finds nothing.
            purchaseSearch(date, date1, s1, "Lower(Invoice_ID) = @s1");
        }

        public void selectData93(DateTime date, DateTime date1, string s1)
        {
            // The parentheses keep the or inside this filter; without them it would escape the
            // company and date conditions that come before it.
            purchaseSearch(date, date1, s1, "(Lower(Invoice_ID) = @s1 or Vendor_Name IN (select ID from ContactList where Lower(Business_Name) = @s1 And Contact_ID = @id))");
        }

        /// <summary>
        /// Shared body of the three purchase searches. It appends the date range and the caller's
        /// filter to purchaseList and sets that as sda2's select command. It then fills the current
        /// page, counts with the same filter and sums the taxes into the PT labels. sda2 must
        /// already exist, since only its SelectCommand is replaced here.
        /// </summary>
        void purchaseSearch(DateTime date, DateTime date1, string s1, string filter)
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                // strftime("%Y-%m-%d", ...) on both sides compares only the date part, inclusive
                // at both ends, so an invoice dated on @date1 is included. strftime yields null
                // for text it cannot read as a date, and such a row fails the comparison.
                string where = " and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1) and " + filter;
                // Lower-cased and trimmed to match the Lower(...) comparisons in the filters; a
                // null s1 throws here and the exception is logged.
                s1 = s1.ToString().ToLower().Trim();
                // Replacing the SelectCommand on the shared adapter makes later refills of sda2
                // return this search instead of the full list, until selectData5 builds a new
                // adapter.
                sda2.SelectCommand = command(purchaseList + where + " order by rowid desc", conn, date, date1, s1);
                Purchase = new DataSet();
                sda2.Fill(Purchase, Convert.ToInt32(pagecounnterItem2), pagerecordItem2, "Invoice_Purchase");
                // The count uses the same filter and parameters, so the total in the label matches
                // the search.
                itemcount2 = countOf("select count(*) from Invoice_Purchase where Company_ID = @id" + where, date, date1, s1);
                dataGridView1.DataSource = Purchase.Tables[0];
                for (int i = 1; i < Purchase.Tables[0].Columns.Count; i++) { dataGridView1.Columns[i].ReadOnly = true; }
                // The plain-list label is set to "0 TO 0" and the search result is reported in
                // toolStripLabel26 instead.
                toolStripLabel5.Text = "0 TO 0";
                if (Purchase.Tables[0].Rows.Count == 0) { toolStripLabel26.Text = pagecounnterItem2.ToString() + " To " + itemcount2.ToString(); }
                else { toolStripLabel26.Text = (pagecounnterItem2 + 1).ToString() + " To " + itemcount2.ToString(); }
                // The totals run in their own try, so a failure there is dropped silently and the
                // filled grid stays in place.
                try
                {
                    DataTable dtttotal = new DataTable();
                    // SQLite's total() returns 0.0 rather than null when no row matches, so an
                    // empty search converts to zeros instead of failing.
                    new SQLiteDataAdapter(command("select count(*),Total(Total_SGST),Total(Total_CGST),Total(Total_IGST),Total(Total_CESS),Total(Grand_Total) from Invoice_Purchase where Company_ID = @id" + where, conn, date, date1, s1)).Fill(dtttotal);
                    if (dtttotal.Rows.Count > 0)
                    {
                        // Column 0 is the number of matching invoices; it is written in the same
                        // fixed-point format as the amounts.
                        PTT.Text = Convert.ToDouble(dtttotal.Rows[0][0].ToString()).ToString("F");
                        PTS.Text = Convert.ToDouble(dtttotal.Rows[0][1].ToString()).ToString("F");
                        PTC.Text = Convert.ToDouble(dtttotal.Rows[0][2].ToString()).ToString("F");
                        PTI.Text = Convert.ToDouble(dtttotal.Rows[0][3].ToString()).ToString("F");
                        PTCE.Text = Convert.ToDouble(dtttotal.Rows[0][4].ToString()).ToString("F");
                        PTV.Text = Convert.ToDouble(dtttotal.Rows[0][5].ToString()).ToString("F");
                        // Total tax is the sum of the four tax labels parsed back from their text:
                        // SGST 9.00, CESS 1.50, CGST 9.00 and IGST 0.00 give 19.50. If parsing
                        // fails, the label shows "0.0".
                        try { PTTA.Text = (Convert.ToDouble(PTS.Text) + Convert.ToDouble(PTCE.Text) + Convert.ToDouble(PTC.Text) + Convert.ToDouble(PTI.Text)).ToString("F"); }
                        catch { PTTA.Text = "0.0"; }
                    }
                }
                catch { }
            }
            catch (Exception ex) { log(ex); }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Joins each receipt to the contact in Received_From, so the inner join leaves out a
        /// receipt with no matching contact; rows of this company carry the company ID in
        /// Receipt_ID.
        /// </summary>
        const string receiptList = "select a.ID as 'ID',b.Business_Name as 'Business Name',a.Date as 'Date',a.Amount as 'Amount',a.Payment_Method as 'Payment Method',a.Account_Name as 'Account Name',a.Account_Number as 'Account Number',a.Receipt_Number as 'Receipt Number',a.Transcation_Reference_Number as 'Transaction Reference Number',a.Received_From,b.User_ID as 'User ID',b.GSTIN as 'GSTIN',b.Contact_Person as 'Contact Person' from Receipt a join ContactList b on a.Received_From = b.ID where Receipt_ID = @id";

        /// <summary>
        /// Receipt list, newest first, paged by pagecounnterItem5.
        /// </summary>
        public void selectData14()
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                // sda5 keeps this command for the receipt pager buttons and for selectData102.
                sda5 = new SQLiteDataAdapter(command(receiptList + " order by a.ID desc", conn));
                ReceiptSet = new DataSet(); sda5.Fill(ReceiptSet, Convert.ToInt32(pagecounnterItem5), pagerecordItem5, "Receipt");
                // Counts the Receipt table alone, without the contact join of the list query.
                itemcount5 = countOf("select count(*) from Receipt where Receipt_ID = @id");
                dataGridView8.DataSource = ReceiptSet.Tables[0];
                for (int i = 1; i < ReceiptSet.Tables[0].Columns.Count; i++) { dataGridView8.Columns[i].ReadOnly = true; }
                toolStripLabel29.Text = "";
                dataGridView8.Columns[1].Visible = false;
                dataGridView8.Columns[10].Visible = false;
                shade(dataGridView8);
                // Writes the pager label after the fill so that it reflects the rows just loaded.
                receiptLabel();
            }
            catch (Exception ex) { log(ex); }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Writes the receipt pager label in the "first To total" form from pagecounnterItem5 and
        /// itemcount5; ReceiptSet must already be filled, because an empty page shows the 0-based
        /// offset.
        /// </summary>
        void receiptLabel()
        {
            if (ReceiptSet.Tables[0].Rows.Count == 0) { toolStripLabel9.Text = pagecounnterItem5.ToString() + " To " + itemcount5.ToString(); }
            else { toolStripLabel9.Text = (pagecounnterItem5 + 1).ToString() + " To " + itemcount5.ToString(); }
        }

        /// <summary>
        /// Receipts between two dates with the given receipt number.
        /// </summary>
        public void selectData102(DateTime date, DateTime date1, string s1)
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                // Same inclusive date-part comparison as the purchase search, plus an exact match
                // on the trimmed, lower-cased receipt number, so " R1 " stored matches "r1"
                // searched.
                string where = " and strftime(\"%Y-%m-%d\", Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Date) <=  strftime(\"%Y-%m-%d\", @date1) and trim(lower(Receipt_Number)) = @s1";
                s1 = s1.ToString().Trim().ToLower();
                // The shared sda5 now pages this search, until selectData14 builds a new adapter.
                sda5.SelectCommand = command(receiptList + where + " order by a.ID desc", conn, date, date1, s1);
                ReceiptSet = new DataSet();
                sda5.Fill(ReceiptSet, Convert.ToInt32(pagecounnterItem5), pagerecordItem5, "Receipt");
                itemcount5 = countOf("select count(*) from Receipt where Receipt_ID = @id" + where, date, date1, s1);
                dataGridView8.DataSource = ReceiptSet.Tables[0];
                for (int i = 1; i < ReceiptSet.Tables[0].Columns.Count; i++) { dataGridView8.Columns[i].ReadOnly = true; }
                // The plain-list label is reset and the search total goes to toolStripLabel29.
                toolStripLabel9.Text = "0 To 0";
                dataGridView8.Columns[1].Visible = false;
                dataGridView8.Columns[10].Visible = false;
                shade(dataGridView8);
                if (ReceiptSet.Tables[0].Rows.Count == 0) { toolStripLabel29.Text = pagecounnterItem5.ToString() + " To " + itemcount5.ToString(); }
                else { toolStripLabel29.Text = (pagecounnterItem5 + 1).ToString() + " To " + itemcount5.ToString(); }
            }
            catch (Exception ex) { log(ex); }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Receipt pager (first, previous, next, last) over sda5, as toolStripButton81 to 84 page
        /// the purchases.
        /// </summary>
        private void toolStripButton32_Click(object sender, EventArgs e)
        {
            try
            {
                // First page: the offset goes back to zero.
                pagecounnterItem5 = 0;
                // Clearing before Fill makes the page replace the old rows instead of being
                // appended to them.
                ReceiptSet.Clear();
                sda5.Fill(ReceiptSet, Convert.ToInt32(pagecounnterItem5), pagerecordItem5, "Receipt");
                receiptLabel();
            }
            catch (Exception ex) { log(ex); }
        }

        private void toolStripButton33_Click(object sender, EventArgs e)
        {
            try
            {
                // One page back, never below zero: offset 5 with a page size of 10 would give -5
                // and is clamped to 0.
                pagecounnterItem5 = pagecounnterItem5 - pagerecordItem5;
                if (pagecounnterItem5 < 0) { pagecounnterItem5 = 0; }
                ReceiptSet.Clear();
                sda5.Fill(ReceiptSet, Convert.ToInt32(pagecounnterItem5), pagerecordItem5, "Receipt");
                receiptLabel();
            }
            catch (Exception ex) { log(ex); }
        }

        private void toolStripButton34_Click(object sender, EventArgs e)
        {
            try
            {
                // Moves forward only when the next page would start before the total: offset 20,
                // page 10 and total 30 gives 30 < 30, which is false, so the last page stays.
                if (pagecounnterItem5 + pagerecordItem5 < itemcount5)
                {
                    pagecounnterItem5 = pagecounnterItem5 + pagerecordItem5;
                    ReceiptSet.Clear();
                    sda5.Fill(ReceiptSet, Convert.ToInt32(pagecounnterItem5), pagerecordItem5, "Receipt");
                    receiptLabel();
                }
            }
            catch (Exception ex) { log(ex); }
        }

        private void toolStripButton35_Click(object sender, EventArgs e)
        {
            try
            {
                // Acts only when there is more than one page; with a total no larger than one
                // page, the first page is already the last.
                if (itemcount5 > pagerecordItem5)
                {
                    pagecounnterItem5 = lastPageStart(itemcount5, pagerecordItem5);
                    ReceiptSet.Clear();
                    sda5.Fill(ReceiptSet, Convert.ToInt32(pagecounnterItem5), pagerecordItem5, "Receipt");
                    receiptLabel();
                }
            }
            catch (Exception ex) { log(ex); }
        }

        /// <summary>
        /// Account balance list: name, credit, debit and the contact ID (hidden), paged by
        /// pagecounnterItem4; selectData16 refills it through sda4.
        /// </summary>
        public void selectData12()
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                // The sign of the balance picks the column: -250 shows 250 under Credit with a
                // null Debit, while 0 or more shows under Debit; the list is sorted by business
                // name.
                sda4 = new SQLiteDataAdapter(command("select b.Business_Name as 'Business Name',case when a.Balance < 0 then a.Balance * -1 end as 'Credit',case when a.Balance >= 0 then a.Balance end as 'Debit',a.Contact_Ledger_ID from Contact_Ledger a join ContactList b on b.ID = a.Contact_Ledger_ID where a.Ledger_ID = @id order by b.Business_Name", conn));
                Contact_Ledger = new DataSet();
                // selectData16 fills this new set through sda4, so the set must be created first.
                selectData16();
            }
            catch (Exception ex) { log(ex); }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Stock list: item, quantity in (+) or out (-), item ID (hidden), cost, unit and notes,
        /// paged by pagecounnterItem6. SendInventoryEmail and AddItemForInventory read sda6.
        /// </summary>
        public void selectData19()
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                // Stock of zero or more shows under "Item (+)" and negative stock under "Item (-)"
                // with its sign kept, so -5 shows as -5, unlike the negated credit column of the
                // balances.
                sda6 = new SQLiteDataAdapter(command("select b.Item_Description as 'Item Name',case when a.Balance >= 0 then a.Balance end as 'Item (+)',case when a.Balance < 0 then a.Balance end as 'Item (-)',a.Inventory_Ledger_ID,b.Cost as 'Cost',b.Unit_Of_Measurement as 'Unit Of Measurement',b.Item_Notes as 'Notes' from Inventory_Ledger a join ItemList b on b.ID = a.Inventory_Ledger_ID where a.Inventory_ID = @id order by b.Item_Description", conn));
                ILedger = new DataSet();
                // selectData21 clears and refills this set, so it must exist before that call.
                selectData21();
            }
            catch (Exception ex) { log(ex); }
            finally { conn.Close(); }
        }

        public void selectData21()
        {
            try
            {
                // Clearing first makes the refill replace the page instead of appending to it.
                ILedger.Clear();
                sda6.Fill(ILedger, Convert.ToInt32(pagecounnterItem6), pagerecordItem6, "Table");
                itemcount6 = countOf("select count(*) from Inventory_Ledger where Inventory_ID = @id");
                dataGridView10.DataSource = ILedger.Tables[0];
                // One right-aligned style is shared by grid columns 2 and 3, the columns that hold
                // the quantities.
                DataGridViewCellStyle style = new DataGridViewCellStyle(); style.Alignment = DataGridViewContentAlignment.MiddleRight;
                for (int i = 1; i < ILedger.Tables[0].Columns.Count; i++) { dataGridView10.Columns[i].ReadOnly = true; }
                dataGridView10.Columns[4].Visible = false;
                dataGridView10.Columns[2].DefaultCellStyle = style;
                dataGridView10.Columns[3].DefaultCellStyle = style;
                shade(dataGridView10);
                if (ILedger.Tables[0].Rows.Count == 0) { toolStripLabel13.Text = pagecounnterItem6.ToString() + " To " + itemcount6.ToString(); }
                else { toolStripLabel13.Text = (pagecounnterItem6 + 1).ToString() + " To " + itemcount6.ToString(); }
            }
            catch (Exception ex) { log(ex); }
        }

        /// <summary>
        /// Stock movements (ILedger), newest first, paged by pagecounnterItem7.
        /// </summary>
        public void selectdata23()
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                sda7 = new SQLiteDataAdapter(command("select a.ID,b.Item_Description as 'Item Name',a.Type,a.Balance,a.Closing_Balance as 'Closing Balance',a.Balance_Type as 'Balance Type',a.Date,a.Invoice_ID as 'Invoice ID',a.Unit from ILedger a join ItemList b on b.ID = a.Item_ID where a.ILedger_ID = @id order by a.ID desc", conn));
                ILedgerSet = new DataSet(); sda7.Fill(ILedgerSet, Convert.ToInt32(pagecounnterItem7), pagerecordItem7, "ILedger");
                itemcount7 = countOf("select count(*) from ILedger where ILedger_ID = @id");
                dataGridView14.DataSource = ILedgerSet.Tables[0];
                // This loop starts at 0, so every column, the first included, is read-only.
                for (int i = 0; i < ILedgerSet.Tables[0].Columns.Count; i++) { dataGridView14.Columns[i].ReadOnly = true; }
                shade(dataGridView14);
                if (ILedgerSet.Tables[0].Rows.Count == 0) { toolStripLabel15.Text = pagecounnterItem7.ToString() + " To " + itemcount7.ToString(); }
                else { toolStripLabel15.Text = (pagecounnterItem7 + 1).ToString() + " To " + itemcount7.ToString(); }
            }
            catch (Exception ex) { log(ex); }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Bank accounts of this company.
        /// </summary>
        public void selectData36()
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                BankSet = new DataSet();
                // Fill without a start or a maximum loads every bank of the company, so this list
                // has no offset or count.
                new SQLiteDataAdapter(command("select ID,Bank_Name as 'Bank Name' from Bank_Detail where Account_ID = @id order by ID", conn)).Fill(BankSet, "Bank_Detail");
                dataGridView16.DataSource = BankSet.Tables[0];
                for (int i = 0; i < BankSet.Tables[0].Columns.Count; i++) { dataGridView16.Columns[i].ReadOnly = true; }
                shade(dataGridView16);
            }
            catch (Exception ex) { log(ex); }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Credit and debit totals of the account balances, under the columns of dataGridView9.
        /// </summary>
        public void selectData65()
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                DataTable dt = new DataTable();
                // Sums the negated negative balances as credit and the non-negative ones as debit,
                // the same split as selectData12: balances -100, -50 and 70 give credit 150.00 and
                // debit 70.00. total() returns 0.0 when there are no rows, so row 0 always exists.
                new SQLiteDataAdapter(command("select total(case when Balance < 0 then Balance * -1 end),total(case when Balance >= 0 then Balance end) from Contact_Ledger where Ledger_ID = @id", conn)).Fill(dt);
                label130.Text = Convert.ToDouble(dt.Rows[0][0].ToString()).ToString("F");
                label131.Text = Convert.ToDouble(dt.Rows[0][1].ToString()).ToString("F");
            }
            catch (Exception ex) { log(ex); }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Suggestions for the search boxes of each list.
        /// </summary>
        public void addItem()
        {
            // Each add method replaces a search box's suggestions with a fresh list from names; on
            // failure the old list stays and the exception is logged.
            try { toolStripTextBox1.AutoCompleteCustomSource = names("select distinct Item_Description from ItemList where Item_ID = @id"); }
            catch (Exception ex) { log(ex); }
        }

        public void addContact()
        {
            try { toolStripTextBox2.AutoCompleteCustomSource = names("select distinct Business_Name from ContactList where Contact_ID = @id"); }
            catch (Exception ex) { log(ex); }
        }

        public void addPurchaseSearch()
        {
            try
            {
                // union merges the invoice numbers and vendor names of this company's purchases
                // into one list without duplicates, and toolStripTextBox11 is given the same
                // suggestions.
                toolStripTextBox3.AutoCompleteCustomSource = names("select Invoice_ID from Invoice_Purchase where Company_ID = @id union select Business_Name from ContactList where ID in (select Vendor_Name from Invoice_Purchase where Company_ID = @id)");
                toolStripTextBox11.AutoCompleteCustomSource = toolStripTextBox3.AutoCompleteCustomSource;
            }
            catch (Exception ex) { log(ex); }
        }

        public void addSalesSearch()
        {
            try
            {
                toolStripTextBox4.AutoCompleteCustomSource = names("select Invoice_ID from Invoice_Sales where Company_ID = @id union select Business_Name from ContactList where ID in (select Customer_Name from Invoice_Sales where Company_ID = @id)");
                toolStripTextBox8.AutoCompleteCustomSource = toolStripTextBox4.AutoCompleteCustomSource;
            }
            catch (Exception ex) { log(ex); }
        }

        public void addReceipt()
        {
            try
            {
                toolStripTextBox5.AutoCompleteCustomSource = names("select Receipt_Number from Receipt where Receipt_ID = @id union select Business_Name from ContactList where ID in (select Received_From from Receipt where Receipt_ID = @id)");
                toolStripTextBox12.AutoCompleteCustomSource = toolStripTextBox5.AutoCompleteCustomSource;
            }
            catch (Exception ex) { log(ex); }
        }

        public void addExpensesSearch()
        {
            // Expenses rows belong to the company through their Expenses column holding the
            // company ID.
            try { toolStripTextBox10.AutoCompleteCustomSource = names("select Print_ID from Expenses where Expenses = @id union select Business_Name from ContactList where ID in (select Customer_ID from Expenses where Expenses = @id)"); }
            catch (Exception ex) { log(ex); }
        }

        public void addContactLedger()
        {
            try { toolStripTextBox6.AutoCompleteCustomSource = names("select distinct Business_Name from ContactList where ID in (select Contact_Ledger_ID from Contact_Ledger where Ledger_ID = @id)"); }
            catch (Exception ex) { log(ex); }
        }

        public void addInventoryLedger()
        {
            try { toolStripTextBox7.AutoCompleteCustomSource = names("select distinct Item_Description from ItemList where ID in (select Inventory_Ledger_ID from Inventory_Ledger where Inventory_ID = @id)"); }
            catch (Exception ex) { log(ex); }
        }

        public void addBankLedger()
        {
            try { toolStripTextBox9.AutoCompleteCustomSource = names("select distinct Bank_Name from Bank_Detail where Account_ID = @id"); }
            catch (Exception ex) { log(ex); }
        }

        /// <summary>
        /// The next sales invoice number: the company's invoice prefix followed by Last_Invoice + 1.
        /// </summary>
        public void setprifix()
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                DataTable dt = new DataTable();
                // Reads the invoice prefix and the last issued number of this company.
                new SQLiteDataAdapter(command("select Prefix,Last_Invoice from Company where Company_ID = @id", conn)).Fill(dt);
                // With no company row, Prifix and the invoice box keep their previous values.
                if (dt.Rows.Count > 0)
                {
                    Prifix = dt.Rows[0][0].ToString();
                    // A "0" is put in front so that a blank Last_Invoice parses as 0: prefix "INV"
                    // with Last_Invoice 41 gives "INV42" ("041" + 1), and with it blank gives
                    // "INV1".
                    Invoice_IDtxt.Text = Prifix + (Convert.ToInt64("0" + dt.Rows[0][1].ToString()) + 1);
                }
            }
            catch (Exception ex) { log(ex); }
            finally { conn.Close(); }
        }

        /// <summary>
        /// E-mail templates of this company for the bulk e-mail job.
        /// </summary>
        public void loadTemplate()
        {
            try
            {
                // Cleared first so that a repeated load does not add the names twice.
                toolStripComboBox8.Items.Clear();
                foreach (string name in names("select Template_Name from Email where Email_ID = @id")) { toolStripComboBox8.Items.Add(name); }
            }
            catch (Exception ex) { log(ex); }
        }

        /// <summary>
        /// SMS gateway URL and success key (columns 2 and 3 of SMS) and every contact for the
        /// bulk SMS job.
        /// </summary>
        public void fillMethodForBulkSMS()
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                DataTable dt = new DataTable();
                // select * is read by position, so columns 2 and 3 depend on the SMS table's
                // column order.
                new SQLiteDataAdapter(command("select * from SMS where SMS_ID = @id", conn)).Fill(dt);
                // Without an SMS row, the URL and the key keep their previous values.
                if (dt.Rows.Count > 0)
                {
                    SMSBulkURL = dt.Rows[0][2].ToString();
                    SMSBulkURLSuccessKey = dt.Rows[0][3].ToString();
                }
                // Only the rows are cleared; the columns stay, so Fill maps the result into them
                // by name: Business_Name, Contact_Person, GSTIN, MobileNO and UserID.
                SMSBulkDataTable.Rows.Clear();
                new SQLiteDataAdapter(command("select Business_Name,Contact_Person,GSTIN,Mobile_No as 'MobileNO',User_ID as 'UserID' from ContactList where Contact_ID = @id", conn)).Fill(SMSBulkDataTable);
            }
            catch (Exception ex) { log(ex); }
            finally { conn.Close(); }
        }

        /// <summary>
        /// A check box over the header of column 0 (the check box column) that checks or clears
        /// every row: HeaderCheckBox on the contacts (dataGridView6), HeaderCheckBox1 on the items
        /// (dataGridView5).
        /// </summary>
        private void AddHeaderCheckBox()
        {
            // Created in code and added to the grid's own controls so that it draws over the
            // header; its position is set during CellPainting.
            HeaderCheckBox = new CheckBox();
            HeaderCheckBox.Size = new Size(15, 15);
            dataGridView6.Controls.Add(HeaderCheckBox);
        }

        private void AddHeaderCheckBox1()
        {
            HeaderCheckBox1 = new CheckBox();
            HeaderCheckBox1.Size = new Size(15, 15);
            dataGridView5.Controls.Add(HeaderCheckBox1);
        }

        private void HeaderCheckBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Space has the same effect as a mouse click and applies the header state to every
            // row.
            if (e.KeyCode == Keys.Space) { HeaderCheckBoxClick(); }
        }

        private void HeaderCheckBox_MouseClick(object sender, MouseEventArgs e)
        {
            HeaderCheckBoxClick();
        }

        private void HeaderCheckBox1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space) { HeaderCheckBox1Click(); }
        }

        private void HeaderCheckBox1_MouseClick(object sender, MouseEventArgs e)
        {
            HeaderCheckBox1Click();
        }

        void HeaderCheckBoxClick()
        {
            // Raised so that dataGridView6_CellValueChanged skips the writes below, which would
            // otherwise change the count once for each row.
            IsHeaderCheckBoxClicked = true;
            foreach (DataGridViewRow row in dataGridView6.Rows) { row.Cells[0].Value = HeaderCheckBox.Checked; }
            // RefreshEdit makes a cell that is in edit mode show the new value instead of its
            // pending edit.
            dataGridView6.RefreshEdit();
            TotalCheckBoxes = dataGridView6.RowCount;
            // After every row is written the count is exact: all rows or none.
            TotalCheckedCheckBoxes = HeaderCheckBox.Checked ? TotalCheckBoxes : 0;
            IsHeaderCheckBoxClicked = false;
        }

        void HeaderCheckBox1Click()
        {
            IsHeaderCheckBoxClicked1 = true;
            foreach (DataGridViewRow row in dataGridView5.Rows) { row.Cells[0].Value = HeaderCheckBox1.Checked; }
            dataGridView5.RefreshEdit();
            TotalCheckBoxes1 = dataGridView5.RowCount;
            TotalCheckedCheckBoxes1 = HeaderCheckBox1.Checked ? TotalCheckBoxes1 : 0;
            IsHeaderCheckBoxClicked1 = false;
        }

        private void dataGridView6_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Reacts only to changes in the check box column of data rows; header writes (flag
            // raised), other columns and the header row (index -1) are skipped.
            if (!IsHeaderCheckBoxClicked && e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                TotalCheckBoxes = dataGridView6.RowCount;
                // Counts up on a check and down otherwise, kept between 0 and the row count: with
                // 3 rows and 2 checked, checking the third gives 3 and checks the header box, and
                // clearing one gives 2 and clears it.
                if (Convert.ToBoolean(dataGridView6.Rows[e.RowIndex].Cells[0].Value) && TotalCheckedCheckBoxes < TotalCheckBoxes) { TotalCheckedCheckBoxes++; }
                else if (TotalCheckedCheckBoxes > 0) { TotalCheckedCheckBoxes--; }
                // Setting Checked in code raises neither MouseClick nor KeyUp, so
                // HeaderCheckBoxClick does not run and the rows are not rewritten.
                HeaderCheckBox.Checked = TotalCheckedCheckBoxes == TotalCheckBoxes;
            }
        }

        private void dataGridView5_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!IsHeaderCheckBoxClicked1 && e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                TotalCheckBoxes1 = dataGridView5.RowCount;
                // Same counting for dataGridView5 and its own counters, which are kept apart from
                // the contact grid's.
                if (Convert.ToBoolean(dataGridView5.Rows[e.RowIndex].Cells[0].Value) && TotalCheckedCheckBoxes1 < TotalCheckBoxes1) { TotalCheckedCheckBoxes1++; }
                else if (TotalCheckedCheckBoxes1 > 0) { TotalCheckedCheckBoxes1--; }
                HeaderCheckBox1.Checked = TotalCheckedCheckBoxes1 == TotalCheckBoxes1;
            }
        }

        /// <summary>
        /// A click on a check box cell is committed at once, so CellValueChanged follows it.
        /// </summary>
        private void dataGridView6_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridView6.CurrentCell is DataGridViewCheckBoxCell) { dataGridView6.CommitEdit(DataGridViewDataErrorContexts.Commit); }
        }

        private void dataGridView5_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridView5.CurrentCell is DataGridViewCheckBoxCell) { dataGridView5.CommitEdit(DataGridViewDataErrorContexts.Commit); }
        }

        /// <summary>
        /// Keeps the header check box centred on the header cell of column 0.
        /// </summary>
        private void dataGridView6_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // The header cell has row index -1; moving the box on every paint of that cell keeps
            // it on column 0 when the column changes width.
            if (e.RowIndex == -1 && e.ColumnIndex == 0) { HeaderCheckBox.Location = headerPoint(dataGridView6, HeaderCheckBox); }
        }

        private void dataGridView5_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1 && e.ColumnIndex == 0) { HeaderCheckBox1.Location = headerPoint(dataGridView5, HeaderCheckBox1); }
        }

        Point headerPoint(DataGridView grid, CheckBox box)
        {
            // The visible part of the header cell of column 0, the third argument clipping it to
            // what is shown.
            Rectangle r = grid.GetCellDisplayRectangle(0, -1, true);
            // Centres the box with a one-pixel shift right and down: a 40 by 24 cell at (0,0) with
            // a 15 by 15 box gives (13, 5), because integer division turns 25/2 into 12 and 9/2
            // into 4.
            return new Point(r.Location.X + (r.Width - box.Width) / 2 + 1, r.Location.Y + (r.Height - box.Height) / 2 + 1);
        }

        /// <summary>
        /// Sums the sales lines into the invoice totals, as EditInvoiceSale.Calcinvoice does.
        /// </summary>
        public void Calcinvoice()
        {
            try
            {
                double Invoiceval = 0, totdisc = 0, Totaltaval = 0, TotaligstVal = 0, TotalSGGSTVal = 0, TotalCGGSTVal = 0, TotaCessVal = 0;
                // Stops one row before Rows.Count, leaving the last grid row out of the totals.
                for (int i = 0; i < dataGridView3.Rows.Count - 1; i++)
                {
                    // Rows whose first cell is empty are skipped; a null first cell throws here,
                    // the exception is logged and the labels keep their old text.
                    if (dataGridView3.Rows[i].Cells[0].Value.ToString() != "")
                    {
                        // Per the labels they feed, column 17 is the line total, 7 the discount, 8
                        // the taxable value, 10 CGST, 12 SGST, 14 IGST and 16 cess.
                        Invoiceval = Invoiceval + Convert.ToDouble(dataGridView3.Rows[i].Cells[17].Value.ToString());
                        totdisc = totdisc + Convert.ToDouble(dataGridView3.Rows[i].Cells[7].Value.ToString());
                        Totaltaval = Totaltaval + Convert.ToDouble(dataGridView3.Rows[i].Cells[8].Value.ToString());
                        TotaligstVal = TotaligstVal + Convert.ToDouble(dataGridView3.Rows[i].Cells[14].Value.ToString());
                        TotalSGGSTVal = TotalSGGSTVal + Convert.ToDouble(dataGridView3.Rows[i].Cells[12].Value.ToString());
                        TotalCGGSTVal = TotalCGGSTVal + Convert.ToDouble(dataGridView3.Rows[i].Cells[10].Value.ToString());
                        TotaCessVal = TotaCessVal + Convert.ToDouble(dataGridView3.Rows[i].Cells[16].Value.ToString());
                    }
                }
                TotalInvoce.Text = (Invoiceval).ToString("F");
                TotalDiscount.Text = (totdisc).ToString("F");
                TotalTaxable.Text = (Totaltaval).ToString("F");
                TotalIGST.Text = (TotaligstVal).ToString("F");
                TotalCGST.Text = (TotalCGGSTVal).ToString("F");
                TotalSGST.Text = (TotalSGGSTVal).ToString("F");
                TotalCESS.Text = (TotaCessVal).ToString("F");
                // The grand total is the same sum as the invoice total, the sum of the line totals
                // in column 17.
                TotalGrand.Text = (Invoiceval).ToString("F");
            }
            catch (Exception ex) { log(ex); }
        }

        /// <summary>
        /// The same totals for the purchase lines of dataGridView4 (same column layout).
        /// </summary>
        public void Calcinvoice1()
        {
            try
            {
                double Invoiceval = 0, totdisc = 0, Totaltaval = 0, TotaligstVal = 0, TotalSGGSTVal = 0, TotalCGGSTVal = 0, TotaCessVal = 0;
                for (int i = 0; i < dataGridView4.Rows.Count - 1; i++)
                {
                    // Reads FormattedValue here, so a null first cell reads as empty and the row
                    // is skipped instead of throwing; the amount cells still go through Value.
                    if (dataGridView4.Rows[i].Cells[0].FormattedValue.ToString() != "")
                    {
                        Invoiceval = Invoiceval + Convert.ToDouble(dataGridView4.Rows[i].Cells[17].Value.ToString());
                        totdisc = totdisc + Convert.ToDouble(dataGridView4.Rows[i].Cells[7].Value.ToString());
                        Totaltaval = Totaltaval + Convert.ToDouble(dataGridView4.Rows[i].Cells[8].Value.ToString());
                        TotaligstVal = TotaligstVal + Convert.ToDouble(dataGridView4.Rows[i].Cells[14].Value.ToString());
                        TotalSGGSTVal = TotalSGGSTVal + Convert.ToDouble(dataGridView4.Rows[i].Cells[12].Value.ToString());
                        TotalCGGSTVal = TotalCGGSTVal + Convert.ToDouble(dataGridView4.Rows[i].Cells[10].Value.ToString());
                        TotaCessVal = TotaCessVal + Convert.ToDouble(dataGridView4.Rows[i].Cells[16].Value.ToString());
                    }
                }
                PurchaseTotal.Text = (Invoiceval).ToString("F");
                PurchaseTotalDiscount.Text = (totdisc).ToString("F");
                PurchaseTotalTaxable.Text = (Totaltaval).ToString("F");
                PurchaseTotalIGST.Text = (TotaligstVal).ToString("F");
                PurchaseTotalCGST.Text = (TotalCGGSTVal).ToString("F");
                PurchaseTotalSGST.Text = (TotalSGGSTVal).ToString("F");
                PurchaseTotalCESS.Text = (TotaCessVal).ToString("F");
                PurchaseTotalGrand.Text = (Invoiceval).ToString("F");
            }
            catch (Exception ex) { log(ex); }
        }

        /// <summary>
        /// Takes a cell event argument like the other line calculations, but recomputes all
        /// purchase totals whichever cell changed.
        /// </summary>
        public void Calcinvoice1(DataGridViewCellEventArgs e)
        {
            Calcinvoice1();
        }

        /// <summary>
        /// Tax amounts of one purchase line: taxable value (column 8) times the rate / 100, as
        /// EditInvoiceSale.CalcCGST etc. do for the sales lines. A "0" or blank rate leaves the
        /// amount as it is.
        /// </summary>
        public void CalcCGST1(DataGridViewCellEventArgs e)
        {
            try
            {
                // Skips the line when its CGST rate in column 9 is "0" or blank.
                if (rate1(e, 9))
                {
                    // Column 7, which the totals add up as discount, is set to column 4 times
                    // column 6, so 2 and 5 give 10; CGST and SGST recompute it, IGST and cess do
                    // not.
                    dataGridView4.Rows[e.RowIndex].Cells[7].Value = Convert.ToDouble(dataGridView4.Rows[e.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[e.RowIndex].Cells[6].FormattedValue.ToString().Trim());
                    // Tax goes into the column after the rate: a taxable value of 1000 at rate 9
                    // puts 90 in column 10.
                    taxAmount1(e, 9);
                }
            }
            catch (Exception ex) { log(ex); }
        }

        public void CalcSGST1(DataGridViewCellEventArgs e)
        {
            try
            {
                // The same steps for SGST: rate in column 11, amount in column 12.
                if (rate1(e, 11))
                {
                    dataGridView4.Rows[e.RowIndex].Cells[7].Value = Convert.ToDouble(dataGridView4.Rows[e.RowIndex].Cells[4].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[e.RowIndex].Cells[6].FormattedValue.ToString().Trim());
                    taxAmount1(e, 11);
                }
            }
            catch (Exception ex) { log(ex); }
        }

        public void CalcIGST1(DataGridViewCellEventArgs e)
        {
            // IGST (rate 13, amount 14) and cess (rate 15, amount 16) compute only the tax and
            // leave column 7 as it is.
            try { if (rate1(e, 13)) { taxAmount1(e, 13); } }
            catch (Exception ex) { log(ex); }
        }

        public void CalcCESS1(DataGridViewCellEventArgs e)
        {
            try { if (rate1(e, 15)) { taxAmount1(e, 15); } }
            catch (Exception ex) { log(ex); }
        }

        bool rate1(DataGridViewCellEventArgs e, int col)
        {
            // Compared as formatted text, so "0.0" counts as a rate and yields a zero amount; only
            // an exact "0" or a blank skips the line.
            string rate = dataGridView4.Rows[e.RowIndex].Cells[col].FormattedValue.ToString().Trim();
            return rate != "0" && rate != "";
        }

        void taxAmount1(DataGridViewCellEventArgs e, int col)
        {
            // Amount = taxable value (column 8) × rate / 100, written to col + 1: taxable 500 at
            // rate 18 in column 13 puts 90 in column 14.
            dataGridView4.Rows[e.RowIndex].Cells[col + 1].Value = Convert.ToDouble(dataGridView4.Rows[e.RowIndex].Cells[8].FormattedValue.ToString().Trim()) * Convert.ToDouble(dataGridView4.Rows[e.RowIndex].Cells[col].FormattedValue.ToString()) / 100;
        }

        /// <summary>
        /// Line total: taxable value plus the four tax amounts.
        /// </summary>
        public void CalcTotal1(DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridViewRow row = dataGridView4.Rows[e.RowIndex];
                // Columns 8, 10, 12, 14 and 16 are summed: taxable 1000 with CGST 90, SGST 90,
                // IGST 0 and cess 10 gives 1190 in column 17. A blank amount fails to parse, and
                // column 17 keeps its old value.
                row.Cells[17].Value = Convert.ToDouble(row.Cells[8].FormattedValue.ToString().Trim()) + Convert.ToDouble(row.Cells[10].FormattedValue.ToString().Trim()) + Convert.ToDouble(row.Cells[12].FormattedValue.ToString().Trim()) + Convert.ToDouble(row.Cells[14].FormattedValue.ToString().Trim()) + Convert.ToDouble(row.Cells[16].FormattedValue.ToString().Trim());
            }
            catch (Exception ex) { log(ex); }
        }

        /// <summary>
        /// Empties the sales invoice form after a save.
        /// </summary>
        public void clearSalesInvoice()
        {
            // The rows go first so that Calcinvoice then writes zero totals.
            dataGridView3.Rows.Clear();
            // -1 leaves the combo box with no selection.
            comboBox1.SelectedIndex = -1;
            Referencetxt.Text = ""; Billingtxt.Text = ""; Shippingtxt.Text = "";
            Calcinvoice();
        }

        public void clearPurchaseInvoice()
        {
            // The purchase form is emptied in the same order, so Calcinvoice1 writes zero totals.
            dataGridView4.Rows.Clear();
            comboBox3.SelectedIndex = -1;
            PurchaseInvoiceID.Text = ""; PurchaseReference.Text = ""; PurchaseGST.Text = "";
            Calcinvoice1();
        }

        /// <summary>
        /// Empties the quick invoice grid and its entry boxes.
        /// </summary>
        public void clearQuickInvoice()
        {
            // Unlike the two clear methods above, this one recomputes no totals.
            dataGridView11.Rows.Clear();
            textBox11.Text = ""; textBox12.Text = ""; textBox13.Text = ""; textBox14.Text = ""; textBox15.Text = ""; textBox16.Text = ""; textBox17.Text = "";
        }
    }
}
