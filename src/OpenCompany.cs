/*
 * A Windows Forms window for one company that loads pages of rows from a SQLite database into its
 * grids: items joined with their tax rates, sales invoices (either all of them or filtered by a
 * date range and optionally by customer name or invoice id), and a contact ledger. Each loader
 * follows the same path. It fills a DataSet with at most one page of rows, starting at a
 * zero-based row offset field, and runs a separate count query for the total. It then binds the
 * grid, makes the cells read-only, and writes "first To total" into a tool-strip label. The sales
 * filters reuse the adapter sda3 by swapping its select command, and they also write tax and grand
 * totals into text boxes. Any exception is appended to a log file instead of being shown to the
 * user.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Net.Mail;
using System.Web;
using Newtonsoft.Json;
using System.Drawing.Imaging;
using System.Resources;
using Microsoft.VisualBasic;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        string Invoice_ID123 = ""; string Prifix = "";

        /// <summary>
        /// Log file that every catch block appends to. Failures are written here rather than shown,
        /// so an empty grid with no message usually means an entry was added to this file.
        /// </summary>
        string file = Application.StartupPath + "\\Setting\\log.txt";

        /// <summary>
        /// Page size for the item grid. It is passed as maxRecords to Fill, so each load returns at
        /// most 25 rows starting at the current offset.
        /// </summary>
        int pagerecordItem = 25;
        internal int pagerecordItem1 = 25;
        /// <summary>
        /// The other page-size fields follow the same pattern, one per grid. The shown code reads
        /// pagerecordItem3 for sales invoices and pagerecordItem4 for the ledger. Changing one
        /// changes only that grid's page length and the range shown in its label.
        /// </summary>
        int pagerecordItem2 = 25;
        int pagerecordItem3 = 25;
        int pagerecordItem4 = 25;
        int pagerecordItem5 = 25;
        int pagerecordItem6 = 25;
        int pagerecordItem7 = 25;
        int pagerecordItem8 = 25;
        public Random upperOnlyWithAlphaNumeric = new Random();
        public Random lowerUpperOnlyWithAlphaNumeric = new Random();
        public Random randomDigite = new Random();
        public Random randomOwn = new Random();
        String OperationType = "";
        ToolTip tt = new ToolTip();
        string TemplateNameForBulkEmail = "";
        string TemplateNameForBulkEmail1 = "";
        string SMSBulkURL = "";
        string SMSBulkURLSuccessKey = "";
        string SMSBulkStringFormat = "";
        DataTable SMSBulkDataTable = new DataTable();

        public OpenCompany()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the company id and display name before InitializeComponent runs, so they are
        /// already set when the designer code executes and when the title bar is built. Every
        /// loader below filters on Company_ID, so the form should be opened through this
        /// constructor rather than the parameterless one, which sets neither value.
        /// </summary>
        public OpenCompany(long Company_ID, string ComapnyNameMain)
        {
            try
            {
                this.ComapnyNameMain = ComapnyNameMain;
                this.Company_ID = Company_ID;
                InitializeComponent();
                this.Text = "OpenCompany - " + ComapnyNameMain;
            }
            catch (Exception ex)
            { File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); }
        }

        /// <summary>
        /// Loads one page of items for the company into dataGridView5, pairing each item with the
        /// IGST, CGST, SGST and CESS rates found for its HSN or SAC code. The 0/1 flags are turned
        /// into "No"/"Yes" text so the grid shows readable values.
        /// </summary>
        public void selectData()
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                // The derived table b merges the HSN and SAC rate tables after casting their codes
                // to integers, then groups by Code so each code contributes a single rate row to
                // the join. Only items whose HSN_SAC_Code matches a code in either table appear,
                // because the join is an inner join. The filter column here is Item_ID, not
                // Company_ID.
                sda = new SQLiteDataAdapter("select a.ID,a.Item_ID,a.Item_Description as 'Item Name',a.Item_Type as 'Item Type',a.HSN_SAC_Code 'HSN SAC Code' ,a.Item_SKU_Code as 'Item SKU Code' ,a.Selling_Price as 'Selling Price',a.Purchase_Price as 'Purchase Price',a.Discount,b.IGST as 'IGST',b.CGST as 'CGST',b.SGST as 'SGST',b.CESS as 'CESS',case when (a.WithSellingTAX = 0) then 'No' else 'Yes' end as 'With TAX Selling',case when (a.WithPurchaesTAX = 0) then 'No' else 'Yes' end as 'With TAX Purchase',case when (a.IsBox = 0) then 'No' else 'Yes' end as 'Is Box Sales',a.ItemCount as 'Per Box Item Sales',a.BoxPrice as 'Box Price Sales',case when (a.IsBoxPurchase = 0) then 'No' else 'Yes' end as 'Is Box Purchase',a.ItemCountPurchase as 'Per Box Item Purchase',a.BoxPricePurchase as 'Box Price Purchase',Item_Category as 'Item Category'  from ItemList a join (select Code,IGST,CGST,SGST,CESS from (select  cast(HSN_Code as integer) as 'Code',IGST as 'IGST',CGST as 'CGST',SGST as 'SGST',CESS as 'CESS' from HSN group by cast(HSN_COde as Integer) union select cast(SAC_Code as integer) as 'Code',IGST as 'IGST',CGST as 'CGST',SGST as 'SGST',CESS as 'CESS' from SAC group by cast(SAC_Code as integer)) group by Code) b on a.HSN_SAC_Code = b.Code where Item_ID = " + Company_ID + "" + "" + "", conn);
                // Fill(dataset, start, max, table) skips pagecounnterItem rows and keeps up to
                // pagerecordItem rows. For example, an offset of 50 with a page size of 25 yields
                // rows 51 to 75 of the query.
                item = new DataSet(); sda.Fill(item, Convert.ToInt32(pagecounnterItem), pagerecordItem, "ItemList");
                // The total for the label comes from a separate count over ItemList for this
                // Item_ID, without the rate join, so it does not depend on how many rows the page
                // query returned.
                itemcount = Convert.ToInt64(Database.selectCount("select count(*) from ItemList where Item_ID = " + Company_ID + " " + "").ToString());
                dataGridView5.DataSource = item.Tables[0];
                // Marks grid columns from index 2 upward as read-only. The loop indexes the grid
                // with i + 1, so it assumes the grid holds one more column than the DataTable.
                for (int i = 1; i < item.Tables[0].Columns.Count; i++) { dataGridView5.Columns[i + 1].ReadOnly = true; }
                dataGridView5.Columns[3].Visible = false;
                // Shades every even-indexed row light grey to give alternating bands. Any error
                // while styling is swallowed so that it cannot abort the load.
                try { for (int k = 0; k < dataGridView5.Rows.Count; k++) { if (k % 2 == 0) { dataGridView5.Rows[k].DefaultCellStyle.BackColor = Color.FromArgb(240, 240, 240); } } }
                catch { }
                // The label reads "offset+1 To total" when the page has rows; for example, offset
                // 25 and total 60 give "26 To 60". On an empty page it shows the raw offset
                // instead, so an empty first page reads "0 To 0".
                if (item.Tables[0].Rows.Count == 0)
                {
                    toolStripLabel1.Text = pagecounnterItem.ToString() + " To " + itemcount.ToString();
                }
                else
                {
                    toolStripLabel1.Text = (pagecounnterItem + 1).ToString() + " To " + itemcount.ToString();
                }
                // The early Close is repeated in the catch and finally blocks. Closing a
                // connection that is already closed is allowed, and the finally block guarantees
                // the connection is released on every path.
                conn.Close(); return;
            }
            catch (Exception ex)
            { conn.Close(); File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); return; }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Loads one page of the company's sales invoices, newest first, into dataGridView2. The
        /// customer's business name and user id are looked up from ContactList by the id stored in
        /// Customer_Name. This method also constructs sda3, which the filtered variants below
        /// reuse.
        /// </summary>
        public void selectData9()
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                // Because the rows are ordered by Invoice_ID descending, the first page holds the
                // highest invoice ids.
                sda3 = new SQLiteDataAdapter("select Invoice_ID,(select Business_Name from ContactList where ID = Invoice_Sales.Customer_Name) as 'Business Name',Invoice_Date,Due_Date,Grand_Total,Reference,Customer_Name,GSTIN,B2B,(select User_ID from ContactList where ID = Invoice_Sales.Customer_Name) as 'User ID' from Invoice_Sales where Company_ID = " + Company_ID + " order by Invoice_ID desc", conn);
                Sales = new DataSet(); sda3.Fill(Sales, Convert.ToInt32(pagecounnterItem3), pagerecordItem3, "Invoice_Sales");
                itemcount3 = Convert.ToInt64(Database.selectCount("select count(*) from Invoice_Sales where Company_ID = " + Company_ID + " ").ToString());
                dataGridView2.DataSource = Sales.Tables[0];
                for (int i = 1; i < Sales.Tables[0].Columns.Count; i++) { dataGridView2.Columns[i].ReadOnly = true; }
                // Clears toolStripLabel19, the label used by the date-filtered views, so that only
                // toolStripLabel7 shows a range while the list is unfiltered.
                dataGridView2.Columns[7].Visible = false; toolStripLabel19.Text = "";
                if (Sales.Tables[0].Rows.Count == 0)
                {
                    toolStripLabel7.Text = pagecounnterItem3.ToString() + " To " + itemcount3.ToString();
                }
                else
                {
                    toolStripLabel7.Text = (pagecounnterItem3 + 1).ToString() + " To " + itemcount3.ToString();
                }
                conn.Close(); return;
            }
            catch (Exception ex)
            { conn.Close(); File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); return; }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Loads one page of sales invoices dated from date through date1, both inclusive, then
        /// writes the invoice count and tax totals for that whole range into the summary boxes.
        /// This method assigns a new SelectCommand to sda3, so sda3 must already exist; if it does
        /// not, the NullReferenceException is caught and logged and nothing is shown.
        /// </summary>
        public void selectData30(DateTime date, DateTime date1)
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                // Both sides of each comparison pass through strftime("%Y-%m-%d"), so only the
                // calendar day is compared and any time of day stored in Invoice_Date is ignored.
                SQLiteCommand sqlite_cmdOrderList = new SQLiteCommand("select Invoice_ID,(select Business_Name from ContactList where ID = Invoice_Sales.Customer_Name) as 'Business Name',Invoice_Date,Due_Date,Grand_Total,Reference,Customer_Name,GSTIN,B2B,(select User_ID from ContactList where ID = Invoice_Sales.Customer_Name) as 'User ID' from Invoice_Sales where Company_ID = " + Company_ID + "" + " and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1) order by Invoice_ID desc", conn);
                // The lower bound is bound from date.ToString(), while the other bounds in this
                // file use ToShortDateString(). strftime then has to turn that text into a date
                // for the comparison to match rows.
                sqlite_cmdOrderList.Parameters.Add("@date", DbType.Date).Value = date.ToString();
                sqlite_cmdOrderList.Parameters.Add("@date1", DbType.Date).Value = date1.ToShortDateString();
                // Replacing the adapter's command makes every later Fill through sda3 use this
                // filter until another method swaps the command again.
                sda3.SelectCommand = sqlite_cmdOrderList;
                Sales = new DataSet(); sda3.Fill(Sales, Convert.ToInt32(pagecounnterItem3), pagerecordItem3, "Invoice_Sales");
                // The count goes through Database.selectCount1 with the same date filter and the
                // two dates passed separately, so the label total matches the filtered rows rather
                // than all invoices.
                itemcount3 = Convert.ToInt64(Database.selectCount1("select count(*) from Invoice_Sales where Company_ID = " + Company_ID + " and  strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1) ", date, date1).ToString());
                dataGridView2.DataSource = Sales.Tables[0];
                for (int i = 1; i < Sales.Tables[0].Columns.Count; i++) { dataGridView2.Columns[i].ReadOnly = true; }
                // Resets the unfiltered range label to "0 To 0" and reports the filtered range in
                // toolStripLabel19 instead.
                dataGridView2.Columns[7].Visible = false; toolStripLabel7.Text = "0 To 0";
                if (Sales.Tables[0].Rows.Count == 0)
                {
                    toolStripLabel19.Text = pagecounnterItem3.ToString() + " To " + itemcount3.ToString();
                }
                else
                {
                    toolStripLabel19.Text = (pagecounnterItem3 + 1).ToString() + " To " + itemcount3.ToString();
                }
                // Closes the connection before the totals query, which runs through the Database
                // helper rather than conn.
                conn.Close();
                try
                {
                    DataTable dt_count = new DataTable();
                    // An aggregate query without GROUP BY returns exactly one row even when
                    // nothing matches. SQLite's Total() yields 0.0 instead of NULL for an empty
                    // set, so the boxes show 0.00 rather than failing to parse. The totals cover
                    // the whole date range, not just the visible page.
                    dt_count = Database.Select("select count(*),Total(Total_SGST),Total(Total_CGST),Total(Total_IGST),Total(Total_CESS),Total(Grand_Total) from Invoice_Sales where Company_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1)", date, date1);
                    if (dt_count.Rows.Count > 0)
                    {
                        // Each value is parsed and reformatted with "F", which gives two decimals
                        // in the current culture; for example, a count of 3 shows as "3.00".
                        TT.Text = Convert.ToDouble(dt_count.Rows[0][0].ToString()).ToString("F");
                        TS.Text = Convert.ToDouble(dt_count.Rows[0][1].ToString()).ToString("F");
                        TC.Text = Convert.ToDouble(dt_count.Rows[0][2].ToString()).ToString("F");
                        TI.Text = Convert.ToDouble(dt_count.Rows[0][3].ToString()).ToString("F");
                        TCE.Text = Convert.ToDouble(dt_count.Rows[0][4].ToString()).ToString("F");
                        TV.Text = Convert.ToDouble(dt_count.Rows[0][5].ToString()).ToString("F");
                        // The total tax is rebuilt from the formatted box texts as SGST + CESS +
                        // CGST + IGST; for example, 9.00 + 0.00 + 9.00 + 0.00 gives 18.00. If any
                        // text fails to parse, the box shows "0.0". Grand_Total is not part of
                        // this sum.
                        try { TTA.Text = (Convert.ToDouble(TS.Text) + Convert.ToDouble(TCE.Text) + Convert.ToDouble(TC.Text) + Convert.ToDouble(TI.Text)).ToString("F"); } catch { TTA.Text = "0.0"; }
                    }
                }
                catch { }
                return;
            }
            catch (Exception ex)
            { conn.Close(); File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); return; }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Same as selectData30, but narrowed to invoices whose customer's business name equals s1
        /// after both are lowercased. The name is trimmed first, so leading or trailing spaces in
        /// the search box do not matter. Only contacts whose Contact_ID equals this company's id
        /// are considered.
        /// </summary>
        public void selectData31(DateTime date, DateTime date1, String s1)
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                // This is an exact, case-insensitive match, not a substring search. Several
                // contacts with the same name in this company all match through IN.
                SQLiteCommand sqlite_cmdOrderList = new SQLiteCommand("select Invoice_ID,(select Business_Name from ContactList where ID = Invoice_Sales.Customer_Name) as 'Business Name',Invoice_Date,Due_Date,Grand_Total,Reference,Customer_Name,GSTIN,B2B,(select User_ID from ContactList where ID = Invoice_Sales.Customer_Name) as 'User ID' from Invoice_Sales where Company_ID = " + Company_ID + "" + " and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1) and Customer_Name IN (select ID from ContactList where Lower(Business_Name) = @s1 " + "And Contact_ID = " + Company_ID + ") order by Invoice_ID desc", conn);
                sqlite_cmdOrderList.Parameters.Add("@date", DbType.Date).Value = date.ToShortDateString();
                sqlite_cmdOrderList.Parameters.Add("@date1", DbType.Date).Value = date1.ToShortDateString();
                // The grid query binds s1 as a parameter, but the count and totals queries below
                // take only the two dates. The name therefore has to be written into their SQL
                // text as a literal.
                sqlite_cmdOrderList.Parameters.AddWithValue("@s1", s1.ToString().ToLower().Trim());
                sda3.SelectCommand = sqlite_cmdOrderList;
                Sales = new DataSet(); sda3.Fill(Sales, Convert.ToInt32(pagecounnterItem3), pagerecordItem3, "Invoice_Sales");
                // Single quotes are doubled before the name is placed between quotes; for example,
                // O'Neil becomes 'o''neil'. This lets the literal match the same rows as the bound
                // @s1 in the grid query.
                itemcount3 = Convert.ToInt64(Database.selectCount1("select count(*) from Invoice_Sales where Company_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1) and Customer_Name IN (select ID from ContactList where Lower(Business_Name) = '" + s1.ToString().ToLower().Trim().Replace("'", "''") + "' " + "And Contact_ID = " + Company_ID + ") ", date, date1).ToString());
                dataGridView2.DataSource = Sales.Tables[0];
                for (int i = 1; i < Sales.Tables[0].Columns.Count; i++) { dataGridView2.Columns[i].ReadOnly = true; }
                dataGridView2.Columns[7].Visible = false; toolStripLabel7.Text = "0 To 0";
                if (Sales.Tables[0].Rows.Count == 0)
                {
                    toolStripLabel19.Text = pagecounnterItem3.ToString() + " To " + itemcount3.ToString();
                }
                else
                {
                    toolStripLabel19.Text = (pagecounnterItem3 + 1).ToString() + " To " + itemcount3.ToString();
                }
                conn.Close();
                try
                {
                    DataTable dt_count = new DataTable();
                    // Uses the same lowercased, trimmed and quote-doubled name as the count, so
                    // the totals describe exactly the rows the label counts.
                    dt_count = Database.Select("select count(*),Total(Total_SGST),Total(Total_CGST),Total(Total_IGST),Total(Total_CESS),Total(Grand_Total) from Invoice_Sales where Company_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1) and Customer_Name IN (select ID from ContactList where Lower(Business_Name) = '" + s1.ToString().ToLower().Trim().Replace("'", "''") + "' " + "And Contact_ID = " + Company_ID + ")", date, date1);
                    if (dt_count.Rows.Count > 0)
                    {
                        TT.Text = Convert.ToDouble(dt_count.Rows[0][0].ToString()).ToString("F");
                        TS.Text = Convert.ToDouble(dt_count.Rows[0][1].ToString()).ToString("F");
                        TC.Text = Convert.ToDouble(dt_count.Rows[0][2].ToString()).ToString("F");
                        TI.Text = Convert.ToDouble(dt_count.Rows[0][3].ToString()).ToString("F");
                        TCE.Text = Convert.ToDouble(dt_count.Rows[0][4].ToString()).ToString("F");
                        TV.Text = Convert.ToDouble(dt_count.Rows[0][5].ToString()).ToString("F");
                        try { TTA.Text = (Convert.ToDouble(TS.Text) + Convert.ToDouble(TCE.Text) + Convert.ToDouble(TC.Text) + Convert.ToDouble(TI.Text)).ToString("F"); } catch { TTA.Text = "0.0"; }
                    }
                }
                catch { }
                return;
            }
            catch (Exception ex)
            { conn.Close(); File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); return; }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Same as selectData30, but narrowed to the invoice whose Invoice_ID, lowercased, equals
        /// s1 lowercased. Unlike selectData31, s1 is not trimmed, so surrounding spaces stop it
        /// from matching.
        /// </summary>
        public void selectData32(DateTime date, DateTime date1, String s1)
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                // Lower() applied to Invoice_ID compares it as text, so a search for "ab12" also
                // matches "AB12".
                SQLiteCommand sqlite_cmdOrderList = new SQLiteCommand("select Invoice_ID,(select Business_Name from ContactList where ID = Invoice_Sales.Customer_Name) as 'Business Name',Invoice_Date,Due_Date,Grand_Total,Reference,Customer_Name,GSTIN,B2B,(select User_ID from ContactList where ID = Invoice_Sales.Customer_Name) as 'User ID' from Invoice_Sales where Company_ID = " + Company_ID + "" + " and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1) and Lower(Invoice_ID) = @s1 order by Invoice_ID desc", conn);
                sqlite_cmdOrderList.Parameters.Add("@date", DbType.Date).Value = date.ToShortDateString();
                sqlite_cmdOrderList.Parameters.Add("@date1", DbType.Date).Value = date1.ToShortDateString();
                sqlite_cmdOrderList.Parameters.AddWithValue("@s1", s1.ToString().ToLower());
                sda3.SelectCommand = sqlite_cmdOrderList;
                Sales = new DataSet(); sda3.Fill(Sales, Convert.ToInt32(pagecounnterItem3), pagerecordItem3, "Invoice_Sales");
                // The invoice id is embedded as a quoted literal with single quotes doubled,
                // mirroring the bound @s1 of the grid query, because the count helper takes only
                // the dates.
                itemcount3 = Convert.ToInt64(Database.selectCount1("select count(*) from Invoice_Sales where Company_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1) and Lower(Invoice_ID) = '" + s1.ToString().ToLower().Replace("'", "''") + "' ", date, date1).ToString());
                dataGridView2.DataSource = Sales.Tables[0];
                for (int i = 1; i < Sales.Tables[0].Columns.Count; i++) { dataGridView2.Columns[i].ReadOnly = true; }
                dataGridView2.Columns[7].Visible = false; toolStripLabel7.Text = "0 To 0";
                if (Sales.Tables[0].Rows.Count == 0)
                {
                    toolStripLabel19.Text = pagecounnterItem3.ToString() + " To " + itemcount3.ToString();
                }
                else
                {
                    toolStripLabel19.Text = (pagecounnterItem3 + 1).ToString() + " To " + itemcount3.ToString();
                }
                conn.Close();
                try
                {
                    DataTable dt_count = new DataTable();
                    // The totals use the same literal filter as the count, so with a unique
                    // invoice id the count box shows 1.00 or 0.00.
                    dt_count = Database.Select("select count(*),Total(Total_SGST),Total(Total_CGST),Total(Total_IGST),Total(Total_CESS),Total(Grand_Total) from Invoice_Sales where Company_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1) and Lower(Invoice_ID) = '" + s1.ToString().ToLower().Replace("'", "''") + "'", date, date1);
                    if (dt_count.Rows.Count > 0)
                    {
                        TT.Text = Convert.ToDouble(dt_count.Rows[0][0].ToString()).ToString("F");
                        TS.Text = Convert.ToDouble(dt_count.Rows[0][1].ToString()).ToString("F");
                        TC.Text = Convert.ToDouble(dt_count.Rows[0][2].ToString()).ToString("F");
                        TI.Text = Convert.ToDouble(dt_count.Rows[0][3].ToString()).ToString("F");
                        TCE.Text = Convert.ToDouble(dt_count.Rows[0][4].ToString()).ToString("F");
                        TV.Text = Convert.ToDouble(dt_count.Rows[0][5].ToString()).ToString("F");
                        try { TTA.Text = (Convert.ToDouble(TS.Text) + Convert.ToDouble(TCE.Text) + Convert.ToDouble(TC.Text) + Convert.ToDouble(TI.Text)).ToString("F"); } catch { TTA.Text = "0.0"; }
                    }
                }
                catch { }
                return;
            }
            catch (Exception ex)
            { conn.Close(); File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); return; }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Combines both searches: an invoice is kept if, within the date range, either its
        /// Invoice_ID or its customer's business name equals s1 case-insensitively. No trimming is
        /// applied.
        /// </summary>
        public void selectData33(DateTime date, DateTime date1, String s1)
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                // The same @s1 parameter appears twice in the text and is bound once. Both
                // occurrences receive the same lowercased value.
                SQLiteCommand sqlite_cmdOrderList = new SQLiteCommand("select Invoice_ID,(select Business_Name from ContactList where ID = Invoice_Sales.Customer_Name) as 'Business Name',Invoice_Date,Due_Date,Grand_Total,Reference,Customer_Name,GSTIN,B2B,(select User_ID from ContactList where ID = Invoice_Sales.Customer_Name) as 'User ID' from Invoice_Sales where Company_ID = " + Company_ID + "" + " and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1) and (Lower(Invoice_ID) = @s1 or Customer_Name IN (select ID from ContactList where Lower(Business_Name) = @s1 " + "And Contact_ID = " + Company_ID + ")) order by Invoice_ID desc", conn);
                sqlite_cmdOrderList.Parameters.Add("@date", DbType.Date).Value = date.ToShortDateString();
                sqlite_cmdOrderList.Parameters.Add("@date1", DbType.Date).Value = date1.ToShortDateString();
                sqlite_cmdOrderList.Parameters.AddWithValue("@s1", s1.ToString().ToLower());
                sda3.SelectCommand = sqlite_cmdOrderList;
                Sales = new DataSet(); sda3.Fill(Sales, Convert.ToInt32(pagecounnterItem3), pagerecordItem3, "Invoice_Sales");
                // The literal is inserted twice, once for the id and once for the name, each with
                // doubled quotes, so that the count matches the OR in the grid query.
                itemcount3 = Convert.ToInt64(Database.selectCount1("select count(*) from Invoice_Sales where Company_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1) and (Lower(Invoice_ID) = '" + s1.ToString().ToLower().Replace("'", "''") + "' or Customer_Name IN (select ID from ContactList where Lower(Business_Name) = '" + s1.ToString().ToLower().Replace("'", "''") + "' " + "And Contact_ID = " + Company_ID + ")) ", date, date1).ToString());
                dataGridView2.DataSource = Sales.Tables[0];
                for (int i = 1; i < Sales.Tables[0].Columns.Count; i++) { dataGridView2.Columns[i].ReadOnly = true; }
                dataGridView2.Columns[7].Visible = false; toolStripLabel7.Text = "0 To 0";
                if (Sales.Tables[0].Rows.Count == 0)
                {
                    toolStripLabel19.Text = pagecounnterItem3.ToString() + " To " + itemcount3.ToString();
                }
                else
                {
                    toolStripLabel19.Text = (pagecounnterItem3 + 1).ToString() + " To " + itemcount3.ToString();
                }
                conn.Close();
                try
                {
                    DataTable dt_count = new DataTable();
                    // An invoice that matches by both id and name is still counted once, because
                    // the OR condition selects rows from Invoice_Sales rather than joining them.
                    dt_count = Database.Select("select count(*),Total(Total_SGST),Total(Total_CGST),Total(Total_IGST),Total(Total_CESS),Total(Grand_Total) from Invoice_Sales where Company_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1) and (Lower(Invoice_ID) = '" + s1.ToString().ToLower().Replace("'", "''") + "' or Customer_Name IN (select ID from ContactList where Lower(Business_Name) = '" + s1.ToString().ToLower().Replace("'", "''") + "' " + "And Contact_ID = " + Company_ID + "))", date, date1);
                    if (dt_count.Rows.Count > 0)
                    {
                        TT.Text = Convert.ToDouble(dt_count.Rows[0][0].ToString()).ToString("F");
                        TS.Text = Convert.ToDouble(dt_count.Rows[0][1].ToString()).ToString("F");
                        TC.Text = Convert.ToDouble(dt_count.Rows[0][2].ToString()).ToString("F");
                        TI.Text = Convert.ToDouble(dt_count.Rows[0][3].ToString()).ToString("F");
                        TCE.Text = Convert.ToDouble(dt_count.Rows[0][4].ToString()).ToString("F");
                        TV.Text = Convert.ToDouble(dt_count.Rows[0][5].ToString()).ToString("F");
                        try { TTA.Text = (Convert.ToDouble(TS.Text) + Convert.ToDouble(TCE.Text) + Convert.ToDouble(TC.Text) + Convert.ToDouble(TI.Text)).ToString("F"); } catch { TTA.Text = "0.0"; }
                    }
                }
                catch { }
                return;
            }
            catch (Exception ex)
            { conn.Close(); File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); return; }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Loads one page of the contact ledger into dataGridView9 through the pre-built adapter
        /// sda4. The total comes from Contact_Ledger rows whose Ledger_ID equals the company id.
        /// </summary>
        public void selectData16()
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            try
            {
                conn.Open();
                // The Contact_Ledger DataSet is reused between loads, so its rows are cleared
                // first. Without this, rows from the previous page would stay alongside the new
                // ones in the same table.
                Contact_Ledger.Clear();
                // The offset and page size are pagecounnterItem4 and pagerecordItem4. Which rows
                // are read depends entirely on the select command already configured on sda4.
                sda4.Fill(Contact_Ledger, Convert.ToInt32(pagecounnterItem4), pagerecordItem4, "Table");
                itemcount4 = Convert.ToInt64(Database.selectCount("select count(*) from Contact_Ledger where Ledger_ID = " + Company_ID + "" + "").ToString());
                dataGridView9.DataSource = Contact_Ledger.Tables[0];
                // The right-aligned style is applied to grid columns 2 and 3 below so that their
                // values line up on the right.
                DataGridViewCellStyle numericalignment = new DataGridViewCellStyle(); numericalignment.Alignment = DataGridViewContentAlignment.MiddleRight;
                for (int i = 1; i < Contact_Ledger.Tables[0].Columns.Count; i++) { dataGridView9.Columns[i].ReadOnly = true; }
                dataGridView9.Columns[4].Visible = false;
                try { for (int k = 0; k < dataGridView9.Rows.Count; k++) { if (k % 2 == 0) { dataGridView9.Rows[k].DefaultCellStyle.BackColor = Color.FromArgb(240, 240, 240); } } }
                catch { }
                dataGridView9.Columns[2].DefaultCellStyle = numericalignment;
                dataGridView9.Columns[3].DefaultCellStyle = numericalignment;
                try { for (int k = 0; k < dataGridView9.Rows.Count; k++) { if (k % 2 == 0) { dataGridView9.Rows[k].DefaultCellStyle.BackColor = Color.FromArgb(240, 240, 240); } } }
                catch { }
                if (Contact_Ledger.Tables[0].Rows.Count == 0)
                {
                    toolStripLabel11.Text = pagecounnterItem4.ToString() + " To " + itemcount4.ToString();
                }
                else
                {
                    toolStripLabel11.Text = (pagecounnterItem4 + 1).ToString() + " To " + itemcount4.ToString();
                }
                // Unlike the other loaders, this method has no explicit return. The finally block
                // still closes the connection on both the success and the error path.
                conn.Close();
            }
            catch (Exception ex)
            { conn.Close(); File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); }
            finally { conn.Close(); }
        }


    }
}
