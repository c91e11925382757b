/*
 * Loads one contact's balance for a company and takes an amount as Credit or Debit. It then writes
 * the new balance and a matching Ledger row, and refreshes the caller's paged balance list. The
 * constructor only stores what the caller passes; the lookup waits until Load, so a failure there
 * is logged and not thrown. lastbalance, set in Load, is the base that button1_Click adds to, so
 * Load must run before any adjustment.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class ContactLedger : Form
    {
        /// <summary>
        /// Errors from Load and from the refresh are appended to this file in the Setting folder
        /// beside the executable. AppendAllText creates the file but not the folder.
        /// </summary>
        string file = Application.StartupPath + "\\Setting\\log.txt";

        long Company_ID;
        DataGridView dataGrid;
        SQLiteDataAdapter sda4;
        DataSet Contact_Ledger;
        int pagerecordItem4;
        long pagecounnterItem4;
        ToolStripLabel toolStripLabel11;
        long itemcount4;
        string buttonvalue;
        string type;
        string Contact_ID;
        long Con_ID;
        /// <summary>
        /// Stays 0 when no ledger row is found; in that case the Adjust button is disabled.
        /// </summary>
        double lastbalance = 0;

        /// <summary>
        /// Adjusts one customer's balance ("Edit"; Contact_Name is the ContactList ID) and refills
        /// the caller's account balance page after saving.
        /// </summary>
        public ContactLedger(long Company_ID, DataGridView datagrid, SQLiteDataAdapter sda, DataSet item, int pagerecordItem, long pagecounnterItem, ToolStripLabel toolStripLabel1, long itemcount, string s9, ToolStripTextBox toolStripTextBox1, OpenCompany form, string type, string Contact_Name)
        {
            this.Contact_ID = Contact_Name;
            this.type = type;
            // s9 is the caller's search box text. The refresh after saving runs only when it
            // equals "Search".
            this.buttonvalue = s9;
            this.toolStripLabel11 = toolStripLabel1;
            this.sda4 = sda;
            this.Contact_Ledger = item;
            this.itemcount4 = itemcount;
            this.pagecounnterItem4 = pagecounnterItem;
            this.pagerecordItem4 = pagerecordItem;
            this.dataGrid = datagrid;
            this.Company_ID = Company_ID;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Text = "Business Name :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(123, 16);
            this.label2.Name = "label2";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 50);
            this.label3.Name = "label3";
            this.label3.Text = "Amount :";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(123, 47);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(300, 22);
            this.textBox1.TabIndex = 0;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(123, 80);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabIndex = 1;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Credit";
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(200, 80);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.TabIndex = 2;
            this.radioButton2.Text = "Debit";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(123, 112);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 28);
            this.button1.TabIndex = 3;
            this.button1.Text = "Adjust";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(231, 112);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 28);
            this.button2.TabIndex = 4;
            this.button2.Text = "Cancel";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // ContactLedger
            // 
            this.AcceptButton = this.button1;
            this.ClientSize = new System.Drawing.Size(450, 160);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ContactLedger";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Adjust Balance";
            this.Load += new System.EventHandler(this.ContactLedger_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;

        private void ContactLedger_Load(object sender, EventArgs e)
        {
            try
            {
                // Both the conversion and the query are inside the try, so any failure here is
                // only written to the log file.
                Con_ID = Convert.ToInt64(Contact_ID);
                // One query fetches the balance and the contact's business name, matching the
                // ledger row by contact ID and by company in Ledger_ID.
                DataTable dt = SqlParam.Select("select a.Balance,b.Business_Name from Contact_Ledger a join ContactList b on b.ID = a.Contact_Ledger_ID where a.Contact_Ledger_ID = @p0 and a.Ledger_ID = @p1", Con_ID, Company_ID);
                // With no Contact_Ledger row there is nothing to adjust.
                if (dt.Rows.Count > 0)
                {
                    label2.Text = dt.Rows[0][1].ToString();
                    // If several rows match, only the first is used.
                    lastbalance = Convert.ToDouble(dt.Rows[0][0].ToString());
                }
                else
                {
                    button1.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // Each entry is a blank line, a timestamp, the exception type, the message, and
                // the tail of the stack trace after its last space.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType().ToString() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Credit raises the balance and Debit lowers it, as receipts and sales do. The ledger row
        /// holds the signed amount and the new balance as Closing_Balance.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // If the type is not "Edit" or the amount is blank, nothing happens and the window
                // stays open.
                if (type == "Edit" && textBox1.Text.Trim() != "")
                {
                    // Example: lastbalance 500 and amount 200 as Debit give amt -200 and val 300.
                    // The Ledger row then holds Balance -200, Closing_Balance 300 and "DB". As
                    // Credit, val would be 700 with "CR". A non-numeric amount throws here and is
                    // shown by the catch below.
                    double amt = Convert.ToDouble(textBox1.Text.Trim()) * (radioButton2.Checked ? -1 : 1);
                    double val = lastbalance + amt;
                    // Because of &&, the Ledger row is inserted only after the update reports at
                    // least one changed row.
                    if (SqlParam.Execute("update Contact_Ledger set Balance = @p0 where Contact_Ledger_ID = @p1 and Ledger_ID = @p2", val, Con_ID, Company_ID) > 0
                        && SqlParam.Execute("insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date) values(@p0,'Adjust',@p1,@p2,@p3,@p4,@p5)", Company_ID, amt, val, radioButton2.Checked ? "DB" : "CR", Con_ID, DateTime.Now) > 0)
                    {
                        MessageBox.Show("Adjust Success");
                    }
                    else
                    {
                        MessageBox.Show("Fail");
                    }
                    // The refresh and the close run whether or not the save succeeded.
                    if (buttonvalue == "Search")
                    {
                        selectData16();
                    }
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Refills the caller's current page, the same way OpenCompany.selectData16 pages it.
        /// </summary>
        public void selectData16()
        {
            try
            {
                Contact_Ledger.Clear();
                // Refills the caller's existing data set in place, starting at offset
                // pagecounnterItem4 and taking pagerecordItem4 rows into the table named "Table".
                sda4.Fill(Contact_Ledger, Convert.ToInt32(pagecounnterItem4), pagerecordItem4, "Table");
                // The count covers all ledger rows of the company, not only the rows on this page.
                itemcount4 = Convert.ToInt64(SqlParam.Select("select count(*) from Contact_Ledger where Ledger_ID = @p0", Company_ID).Rows[0][0].ToString());
                dataGrid.DataSource = Contact_Ledger.Tables[0];
                // With offset 40 and rows present, the label reads "41 To n"; on an empty page it
                // reads "40 To n".
                toolStripLabel11.Text = (Contact_Ledger.Tables[0].Rows.Count == 0 ? pagecounnterItem4 : pagecounnterItem4 + 1).ToString() + " To " + itemcount4.ToString();
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType().ToString() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
