/*
 * Database is a static helper that wraps all SQLite access, opening a fresh connection from
 * connectionString for each call and disposing it before returning. Public methods pass query text
 * plus flat name/value pairs to Fill, Execute or Scalar, which build a parameterized command
 * through Command. Insert and UpdateInvoiceSales derive both the column list and the parameter
 * names from one comma-separated string, so that string's order must match the values' order.
 * CreateDatabase should run before any query, because it creates the folders and, on first run,
 * the tables.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TalreFen
{
    static class Database
    {
        /// <summary>
        /// DateTime parameters and columns are converted using the current culture's format, so
        /// stored dates and date comparisons in queries follow that culture.
        /// </summary>
        public static string connectionString = "Data Source=" + Application.StartupPath + "\\DATA\\GST.sqlite;Version=3;datetimeformat=CurrentCulture;";

        public static void CreateDatabase()
        {
            // CreateDirectory does nothing for a folder that already exists, so this is safe on
            // every start; DATA must exist before the schema runs because SQLite does not create
            // missing folders.
            foreach (string folder in new string[] { "DATA", "Setting", "temp", "PDF", "Receipt", "Expenses" })
            {
                Directory.CreateDirectory(Application.StartupPath + "\\" + folder);
            }
            // The schema runs only when the file is absent; an existing file is never checked or
            // changed here. Opening the connection in Execute is what creates the empty file.
            if (!File.Exists(Application.StartupPath + "\\DATA\\GST.sqlite"))
            {
                // The resource name must match the embedded script exactly; a wrong name yields a
                // null stream and the StreamReader constructor throws.
                using (StreamReader reader = new StreamReader(typeof(Database).Assembly.GetManifestResourceStream("TalreFen.Schema.sql")))
                {
                    // The whole script goes through as one command, relying on the provider to run
                    // each statement in it.
                    Execute(reader.ReadToEnd());
                }
            }
        }

        private static SQLiteCommand Command(SQLiteConnection conn, string query, object[] values)
        {
            SQLiteCommand cmd = new SQLiteCommand(query, conn);
            for (int i = 0; i < values.Length; i += 2)
            {
                cmd.Parameters.AddWithValue((string)values[i], values[i + 1]);
            }
            return cmd;
        }

        /// <summary>
        /// The adapter opens and closes the connection itself, so no Open call is needed; the
        /// filled DataTable stays usable after the connection is disposed.
        /// </summary>
        private static DataTable Fill(string query, params object[] values)
        {
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                DataTable dt = new DataTable();
                new SQLiteDataAdapter(Command(conn, query, values)).Fill(dt);
                return dt;
            }
        }

        private static int Execute(string query, params object[] values)
        {
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                // Returns the number of rows changed, so 0 means no row matched.
                return Command(conn, query, values).ExecuteNonQuery();
            }
        }

        private static string Scalar(string query, params object[] values)
        {
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                // A missing row or a NULL result both come back as an empty string rather than
                // null.
                return Convert.ToString(Command(conn, query, values).ExecuteScalar());
            }
        }

        private static object[] Named(string columns, object[] values)
        {
            string[] names = columns.Split(',');
            object[] p = new object[names.Length * 2];
            for (int i = 0; i < names.Length; i++)
            {
                p[i * 2] = "@" + names[i];
                p[i * 2 + 1] = values[i];
            }
            return p;
        }

        private static int Insert(string table, string columns, params object[] values)
        {
            // "Invoice_ID,Company_ID" becomes "insert into T (Invoice_ID,Company_ID) values
            // (@Invoice_ID,@Company_ID)". Only the values are parameters; table and column names
            // are pasted into the SQL text.
            return Execute("insert into " + table + " (" + columns + ") values (@" + columns.Replace(",", ",@") + ")", Named(columns, values));
        }

        public static DataTable Select(string query)
        {
            return Fill(query);
        }

        public static DataTable Select(string query, DateTime date, DateTime date1)
        {
            return Fill(query, "@date", date, "@date1", date1);
        }

        /// <summary>
        /// Despite the name, this runs a non-query and returns the affected row count.
        /// </summary>
        public static int Select1(string query)
        {
            return Execute(query);
        }

        public static int Select2(string query, DateTime date)
        {
            return Execute(query, "@date", date);
        }

        public static string selectCount(string query)
        {
            return Scalar(query);
        }

        public static string selectCount1(string query, DateTime date, DateTime date1)
        {
            return Scalar(query, "@date", date, "@date1", date1);
        }

        public static int Delete(string query)
        {
            return Execute(query);
        }

        public static DataTable SelectContactList(long Company_ID)
        {
            // Contact_ID holds the owning company's id (CheckState joins it to Company_ID), so
            // this returns every contact of one company.
            return Fill("select * from ContactList where Contact_ID = @id", "@id", Company_ID);
        }

        public static DataTable SelectItemList(long Company_ID)
        {
            // Item_ID holds the owning company's id, so this returns the company's whole item
            // list.
            return Fill("select * from ItemList where Item_ID = @id", "@id", Company_ID);
        }

        public static DataTable SelectItemList1(long Company_ID)
        {
            // The short aliases a and i are the column names callers see in the result.
            return Fill("select Item_Description as 'a',ID as 'i' from ItemList where Item_ID = @id", "@id", Company_ID);
        }

        public static DataTable SelectSpecificCompany(long Company_ID)
        {
            return Fill("select * from Company where Company_ID = @id", "@id", Company_ID);
        }

        public static DataTable SelectSpecificCompanyDetailForPrint(long Company_ID)
        {
            // The left join still returns one row for a company with no print details, with the b
            // columns null.
            return Fill("select b.ID,b.Terms_Condition,a.Company_ID,b.Footer_Text,a.Company_Name from Company a left join Company_Detail_For_Print b on b.Print_Company_ID = a.Company_ID where a.Company_ID = @id", "@id", Company_ID);
        }

        public static DataTable SelectSystemParameter()
        {
            return Fill("select * from System_Parameter");
        }

        public static DataTable CheckB2B(string Contact_ID)
        {
            // Here the argument is the contact row's own ID, not a company id.
            return Fill("select GSTIN from ContactList where ID = @id", "@id", Contact_ID);
        }

        public static DataTable CheckState(string Contact_ID)
        {
            return Fill("select a.State,b.Company_State from ContactList a join Company b on b.Company_ID = a.Contact_ID where a.ID = @id", "@id", Contact_ID);
        }

        public static DataTable GetContactAddress(string Contact_ID)
        {
            return Fill("select Address from ContactList where ID = @id", "@id", Contact_ID);
        }

        public static DataTable GetPer(string Item_Name, long Company_ID)
        {
            // HSN and SAC codes are cast to integer so they compare with HSN_SAC_Code; a text code
            // "0401" matches 401. Union drops identical rows, but a code found in both tables with
            // different rates gives two rows.
            return Fill("select b.IGST,b.CGST,b.SGST,b.CESS from ItemList a join (select cast(HSN_Code as integer) as 'Code',IGST,CGST,SGST,CESS from HSN union select cast(SAC_Code as integer),IGST,CGST,SGST,CESS from SAC) b on a.HSN_SAC_Code = b.Code where a.Item_Description = @name and a.Item_ID = @id", "@name", Item_Name, "@id", Company_ID);
        }

        public static DataTable GetSellingPrice(string Item_Name, long Company_ID)
        {
            return Fill("select * from ItemList where Item_Description = @name and Item_ID = @id", "@name", Item_Name, "@id", Company_ID);
        }

        public static DataTable GetPurchasePrice(string Item_Name, long Company_ID)
        {
            // Purchase and selling prices come from the same full ItemList row; the caller picks
            // the column it needs.
            return GetSellingPrice(Item_Name, Company_ID);
        }

        public static int AddInvoiceSales(string Invoice_ID, long Company_ID, DateTime Invoice_Date, string Reference, DateTime Due_Date, string Customer_Name, string Billing_Address, string Shipping_Address, string Total, string Terms, string Grand_Total, string Total_Discount, string Total_Taxable, string Total_IGST, string Total_CGST, string Total_SGST, string Total_CESS, string EO_GSTIN, string EM_ID, string GSTIN, string B2B, string Total_outstanding)
        {
            // Values must follow the column list order exactly, because Named pairs them by
            // position.
            return Insert("Invoice_Sales", "Invoice_ID,Company_ID,Invoice_Date,Reference,Due_Date,Customer_Name,Billing_Address,Shipping_Address,Total,Terms,Grand_Total,Total_Discount,Total_Taxable,Total_IGST,Total_CGST,Total_SGST,Total_CESS,EO_GSTIN,EM_ID,GSTIN,B2B,Total_outstanding", Invoice_ID, Company_ID, Invoice_Date, Reference, Due_Date, Customer_Name, Billing_Address, Shipping_Address, Total, Terms, Grand_Total, Total_Discount, Total_Taxable, Total_IGST, Total_CGST, Total_SGST, Total_CESS, EO_GSTIN, EM_ID, GSTIN, B2B, Total_outstanding);
        }

        public static int UpdateInvoiceSales(string Invoice_ID, long Company_ID, DateTime Invoice_Date, string Reference, DateTime Due_Date, string Customer_Name, string Billing_Address, string Shipping_Address, string Total, string Terms, string Grand_Total, string Total_Discount, string Total_Taxable, string Total_IGST, string Total_CGST, string Total_SGST, string Total_CESS, string EO_GSTIN, string EM_ID, string GSTIN, string B2B)
        {
            // Invoice_ID, Company_ID and Total_outstanding are not in this list, so an update
            // leaves them as stored.
            string columns = "Invoice_Date,Reference,Due_Date,Customer_Name,Billing_Address,Shipping_Address,Total,Terms,Grand_Total,Total_Discount,Total_Taxable,Total_IGST,Total_CGST,Total_SGST,Total_CESS,EO_GSTIN,EM_ID,GSTIN,B2B";
            // The regex turns each name into name=@name, e.g. "Reference,Due_Date" gives
            // "Reference=@Reference,Due_Date=@Due_Date". Invoice_ID and Company_ID are prepended
            // to the names so that the first two values fill the where clause.
            return Execute("update Invoice_Sales set " + Regex.Replace(columns, @"\w+", "$0=@$0") + " where Invoice_ID = @Invoice_ID and Company_ID = @Company_ID", Named("Invoice_ID,Company_ID," + columns, new object[] { Invoice_ID, Company_ID, Invoice_Date, Reference, Due_Date, Customer_Name, Billing_Address, Shipping_Address, Total, Terms, Grand_Total, Total_Discount, Total_Taxable, Total_IGST, Total_CGST, Total_SGST, Total_CESS, EO_GSTIN, EM_ID, GSTIN, B2B }));
        }

        public static int AddInvoiceList(string Invoice_ID, long Item_ID, string Item_Type, string HSN, string QUT, string Rate_Item, string Discount, string Taxable_Value, string CGST_Per, string CGST_Amt, string SGST_Per, string SGST_Amt, string IGST_Per, string IGST_Amt, string CESS_Per, string CESS_Amt, string Total, string Company_ID, string Item_Notes)
        {
            // Values map to columns by position, so the Item_ID argument fills Item_Description.
            return Insert("Invoice_Sales_List", "Invoice_ID,Item_Description,Item_Type,HSN,QUT,Rate_Item,Discount,Taxable_Value,CGST_Per,CGST_Amt,SGST_Per,SGST_Amt,IGST_Per,IGST_Amt,CESS_Per,CESS_Amt,Total,Company_ID,Item_Notes", Invoice_ID, Item_ID, Item_Type, HSN, QUT, Rate_Item, Discount, Taxable_Value, CGST_Per, CGST_Amt, SGST_Per, SGST_Amt, IGST_Per, IGST_Amt, CESS_Per, CESS_Amt, Total, Company_ID, Item_Notes);
        }

        public static int DeleteInvoiceList(string Invoice_ID, string Company_ID)
        {
            // Removes every line of one invoice for that company, matching on both keys.
            return Execute("delete from Invoice_Sales_List where Invoice_ID = @id and Company_ID = @cid", "@id", Invoice_ID, "@cid", Company_ID);
        }

        public static int UpdateLength(long Company_ID)
        {
            // The increment happens inside SQL, so the code does no read-then-write; if no company
            // matches, 0 is returned and nothing changes.
            return Execute("update Company set Last_Invoice = Last_Invoice + 1 where Company_ID = @id", "@id", Company_ID);
        }

        public static int AddInvoicePurchase(string Invoice_ID, long Company_ID, DateTime Invoice_Date, string Reference, DateTime Due_Date, string Vendor_Name, string Total, string Terms, string Grand_Total, string Total_Discount, string Total_Taxable, string Total_IGST, string Total_CGST, string Total_SGST, string Total_CESS, string GSTIN, long PurchaseLedgerID)
        {
            // PurchaseLedgerID is stored on the header here and again on each line through
            // AddInvoicePurchaseList.
            return Insert("Invoice_Purchase", "Invoice_ID,Company_ID,Invoice_Date,Reference,Due_Date,Vendor_Name,Total,Terms,Grand_Total,Total_Discount,Total_Taxable,Total_IGST,Total_CGST,Total_SGST,Total_CESS,GSTIN,PurchaseLedgerID", Invoice_ID, Company_ID, Invoice_Date, Reference, Due_Date, Vendor_Name, Total, Terms, Grand_Total, Total_Discount, Total_Taxable, Total_IGST, Total_CGST, Total_SGST, Total_CESS, GSTIN, PurchaseLedgerID);
        }

        public static int AddInvoicePurchaseList(string Invoice_ID, long Item_ID, string Item_Type, string HSN, string QUT, string Rate_Item, string Discount, string Taxable_Value, string CGST_Per, string CGST_Amt, string SGST_Per, string SGST_Amt, string IGST_Per, string IGST_Amt, string CESS_Per, string CESS_Amt, string Total, string Company_ID, string Item_Notes, long PurchaseLedgerID)
        {
            // Same positional mapping as the sales lines, with PurchaseLedgerID added as the last
            // column.
            return Insert("Invoice_Purchase_List", "Invoice_ID,Item_Description,Item_Type,HSN,QUT,Rate_Item,Discount,Taxable_Value,CGST_Per,CGST_Amt,SGST_Per,SGST_Amt,IGST_Per,IGST_Amt,CESS_Per,CESS_Amt,Total,Company_ID,Item_Notes,PurchaseLedgerID", Invoice_ID, Item_ID, Item_Type, HSN, QUT, Rate_Item, Discount, Taxable_Value, CGST_Per, CGST_Amt, SGST_Per, SGST_Amt, IGST_Per, IGST_Amt, CESS_Per, CESS_Amt, Total, Company_ID, Item_Notes, PurchaseLedgerID);
        }
    }
}
