/*
 * Reads the first worksheet of a chosen Excel file and saves each row from the second onward as a
 * numbered receipt. Saved rows are listed in dataGridView1 and refused rows in dataGridView2.
 * Upload calls upload, which opens one SQLite connection and wraps each row's call to save in its
 * own transaction. save finds the contact and checks the date and amount. It then builds the
 * number from the prefix stored with Company_Parameter 4 plus Last_Receipt_No + 1, inserts the
 * Receipt, advances the counter and calls post to move the contact's ledger. The helpers are
 * protected so a subclass can override save and reuse them.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace TalreFen
{
    /// <summary>
    /// Bulk receipts from a sheet (row 1 the header), one receipt a row: 1 Business Name, 2 Date,
    /// 3 Amount, 4 Payment Method, 5 Account Name, 6 Account Number, 7 Transaction Reference
    /// Number, 8 Invoice No, 9 Collection Type. Each is numbered and posted to the contact's ledger
    /// as the sales save posts its cash receipt; refused rows are listed with the reason.
    /// </summary>
    public class UploadBulkReceipt : Form
    {
        public static string connectionString = "Data Source=" + Application.StartupPath + "\\DATA\\GST.sqlite;Version=3;datetimeformat=CurrentCulture;";
        protected long Company_ID;
        OpenFileDialog f;
        /// <summary>
        /// Set by Browse. Upload proceeds only while this is OK and a file name is set; a
        /// successful upload resets it to No, so the same file needs browsing again before a second
        /// load.
        /// </summary>
        DialogResult result;

        public UploadBulkReceipt(long Company_ID)
        {
            this.Company_ID = Company_ID;
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            f = new OpenFileDialog();
            f.Filter = "Excel Files|*.xls;*.xlsx";
            result = f.ShowDialog();
            // Cancelling the dialog writes an empty name here and leaves result as Cancel, which
            // the Upload check refuses.
            textBox1.Text = f.FileName;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (result == DialogResult.OK && f != null && f.FileName != "")
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    upload(f.FileName);
                    // Refused rows go to the grid instead of throwing, so this message shows even
                    // when every row failed; only errors outside the per-row save reach the catch.
                    MessageBox.Show("Upload Successfully.");
                    textBox1.Text = "";
                    result = DialogResult.No;
                    f = null;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                MessageBox.Show("Please select upload file.");
            }
        }

        /// <summary>
        /// Saves each sheet row in its own transaction; a row that throws is rolled back and listed
        /// in dataGridView2 with the message.
        /// </summary>
        internal void upload(string fileName)
        {
            dataGridView1.Rows.Clear();
            dataGridView2.Rows.Clear();
            Excel.Application application = new Excel.Application();
            Excel.Workbook workbook = application.Workbooks.Open(fileName);
            Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Worksheets[1];
            application.Visible = false;
            Excel.Range usedRange = worksheet.UsedRange;
            // j counts rows within UsedRange, and that index is what the Row column shows; row 1
            // is the header.
            int count = usedRange.Rows.Count;
            using (SQLiteConnection conn1 = new SQLiteConnection(connectionString))
            {
                conn1.Open();
                for (int j = 2; j <= count; j++)
                {
                    string name = usedRange.Cells[j, 1].text;
                    // Rows with a blank first cell are skipped and appear in neither grid.
                    if (name.Trim() == "")
                    {
                        continue;
                    }
                    // Each row gets its own transaction, so a refused row rolls back its partial
                    // inserts and counter change while earlier rows stay committed.
                    SQLiteTransaction t = conn1.BeginTransaction();
                    try
                    {
                        string number = save(conn1, usedRange, j);
                        t.Commit();
                        dataGridView1.Rows.Add(j, name, number);
                    }
                    catch (Exception ex)
                    {
                        t.Rollback();
                        dataGridView2.Rows.Add(j, name, ex.Message);
                    }
                }
            }
        }

        protected virtual string save(SQLiteConnection c, Excel.Range r, int j)
        {
            // T reads a cell's displayed text in row j, so dates and amounts arrive as Excel
            // formats them.
            string T(int k) => r.Cells[j, k].text;
            // The check order decides which message a bad row gets: contact first, then date,
            // amount and prefix.
            object con = contact(c, T(1));
            DateTime date = day(T(2));
            double amount = money(T(3));
            object prefix = q(c, "select Parameter_Value from Company_Parameter where Parameter_ID = @p0 And Company_Parameter = 4", Company_ID);
            if (prefix == null)
            {
                throw new Exception("Receipt Prefix not set.");
            }
            // Example: prefix "R-" and Last_Receipt_No 41 give last 42 and receipt number R-42.
            long last = Convert.ToInt64(q(c, "select Last_Receipt_No from Company where Company_ID = @p0", Company_ID)) + 1;
            string recpn = prefix.ToString() + last;
            // The amount is stored in its string form, and columns 4 to 9 go in as their cell
            // text, blank or not.
            q(c, "insert into Receipt (Receipt_ID,Receipt_Number,Received_From,Date,Amount,Payment_Method,Account_Name,Account_Number,Transcation_Reference_Number,Invoice_Name,Collection_Type) values (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)",
                Company_ID, recpn, con, date, amount.ToString(), T(4), T(5), T(6), T(7), T(8), T(9));
            // The counter moves inside the row's transaction, so if post throws, the increment is
            // rolled back and the next row reuses that number.
            q(c, "update Company set Last_Receipt_No = @p0 where Company_ID = @p1", last, Company_ID);
            post(c, con, amount, "Receipt", recpn, date);
            return recpn;
        }

        protected static object q(SQLiteConnection c, string sql, params object[] v)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, c);
            for (int i = 0; i < v.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, v[i]);
            }
            return cmd.ExecuteScalar();
        }

        protected object contact(SQLiteConnection c, string name)
        {
            // Contact_ID is matched to the company ID, and names are compared trimmed and
            // lower-cased on both sides, so " ABC Traders " matches "abc traders".
            object con = q(c, "select ID from ContactList where Contact_ID = @p0 and trim(lower(Business_Name)) = @p1", Company_ID, name.Trim().ToLower());
            if (con == null)
            {
                throw new Exception("Business Name not found.");
            }
            return con;
        }

        protected static DateTime day(string s)
        {
            DateTime d;
            // Parsing uses the current culture, so a date such as 03/04 reads day-first or
            // month-first depending on the machine's settings.
            if (!DateTime.TryParse(s, out d))
            {
                throw new Exception("Invalid Date.");
            }
            return d;
        }

        protected static double money(string s)
        {
            double d;
            // Zero and negative amounts are refused along with text that does not parse; parsing
            // uses the current culture.
            if (!double.TryParse(s, out d) || d <= 0)
            {
                throw new Exception("Invalid Amount.");
            }
            return d;
        }

        /// <summary>
        /// Moves the contact's Contact_Ledger balance by amount (opening one at 0 as the sales save
        /// does when it has none) and writes the Ledger row of that type and number.
        /// </summary>
        protected void post(SQLiteConnection c, object con, double amount, string type, string number, DateTime date)
        {
            // The balance row is keyed by company in Ledger_ID and by contact in
            // Contact_Ledger_ID.
            object bal = q(c, "select Balance From Contact_Ledger where Ledger_ID = @p0 And Contact_Ledger_ID = @p1", Company_ID, con);
            if (bal == null)
            {
                // A contact with no balance row first gets a zero Contact_Ledger row and an
                // Opening Ledger row dated like this posting, so its ledger starts from 0.
                q(c, "insert into Contact_Ledger (Contact_Ledger_ID,Ledger_ID,Balance) values (@p0,@p1,0.00)", con, Company_ID);
                q(c, "insert into Ledger (MLedger_ID,Type,Account_Name,Balance,Closing_Balance,Balance_Type,Con_ID,Date) values (@p0,'Opening','',0.00,0.00,'CR',@p1,@p2)", Company_ID, con, date);
                bal = 0;
            }
            // The amount is added. For example, a stored balance of -500 plus a 200 receipt gives
            // -300, which is written to Contact_Ledger and to the new row's Closing_Balance.
            double cbv = Convert.ToDouble(bal.ToString()) + amount;
            q(c, "update Contact_Ledger set Balance = @p0 where Ledger_ID = @p1 And Contact_Ledger_ID = @p2", cbv.ToString(), Company_ID, con);
            // Type and number come from the caller, so other postings can reuse this. Every row is
            // marked CR, and Balance holds the positive amount.
            q(c, "insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID) values (@p0,@p1,@p2,@p3,'CR',@p4,@p5,@p6)", Company_ID, type, amount.ToString(), cbv.ToString(), con, date, number);
        }

        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.label1 = new Label();
            this.dataGridView1 = new DataGridView();
            this.dataGridView2 = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.SuspendLayout();
            this.textBox1.Location = new Point(10, 12);
            this.textBox1.Size = new Size(500, 22);
            this.textBox1.ReadOnly = true;
            this.button1.Location = new Point(520, 10);
            this.button1.Size = new Size(90, 26);
            this.button1.Text = "Browse";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Location = new Point(620, 10);
            this.button2.Size = new Size(90, 26);
            this.button2.Text = "Upload";
            this.button2.Click += new EventHandler(this.button2_Click);
            this.label1.Location = new Point(10, 40);
            this.label1.Size = new Size(700, 30);
            this.label1.Text = "Columns: Business Name, Date, Amount, Payment Method, Account Name, Account Number, Transaction Reference Number, Invoice No, Collection Type";
            foreach (DataGridView g in new DataGridView[] { this.dataGridView1, this.dataGridView2 })
            {
                g.Columns.Add("Row", "Row");
                g.Columns.Add("Business_Name", "Business Name");
                g.AllowUserToAddRows = false;
                g.ReadOnly = true;
                g.Size = new Size(345, 340);
            }
            this.dataGridView1.Columns.Add("Number", "Receipt No");
            this.dataGridView2.Columns.Add("Reason", "Reason");
            this.dataGridView1.Location = new Point(10, 96);
            this.dataGridView2.Location = new Point(365, 96);
            this.ClientSize = new Size(720, 446);
            this.Controls.Add(new Label { Text = "Uploaded", Location = new Point(10, 76), AutoSize = true });
            this.Controls.Add(new Label { Text = "Failed", Location = new Point(365, 76), AutoSize = true });
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.dataGridView2);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "UploadBulkReceipt";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Upload Bulk Receipt";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TextBox textBox1;
        private Button button1, button2;
        protected Label label1;
        protected internal DataGridView dataGridView1, dataGridView2;
    }
}
