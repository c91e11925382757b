/*
 * Records a deposit into a company's bank, a withdrawal from it, or a transfer between two of its
 * banks. On load the form sets its captions from type and shows the second bank list only for a
 * transfer. It fills both lists from the company's Bank_Detail rows. The action button checks the
 * selections, parses the amount and calls Post once for a deposit or withdrawal and twice for a
 * transfer. Post keeps a running balance per bank in Bank_Ledger and appends a BLedger row for
 * every movement.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class WidrawDepositTransfer : Form
    {
        /// <summary>
        /// Errors caught while loading are appended to this log, in the Setting folder beside the
        /// executable.
        /// </summary>
        string file = Application.StartupPath + "\\Setting\\log.txt";

        long Company_ID;
        /// <summary>
        /// button1_Click treats any value other than "Deposit" and "Widraw" as a transfer, while
        /// the load handler shows the transfer fields only for "".
        /// </summary>
        string type;

        /// <summary>
        /// type is "Widraw", "Deposit" or "" for a transfer between two of the company's banks.
        /// </summary>
        public WidrawDepositTransfer(long Company_ID, string type)
        {
            this.Company_ID = Company_ID;
            this.type = type;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Text = "Bank :";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(123, 13);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(300, 24);
            this.comboBox1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 50);
            this.label2.Name = "label2";
            this.label2.Text = "To Bank :";
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Location = new System.Drawing.Point(123, 47);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(300, 24);
            this.comboBox2.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 84);
            this.label3.Name = "label3";
            this.label3.Text = "Amount :";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(123, 81);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(300, 22);
            this.textBox1.TabIndex = 2;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(123, 115);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 28);
            this.button1.TabIndex = 3;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(231, 115);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 28);
            this.button2.TabIndex = 4;
            this.button2.Text = "Cancel";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // WidrawDepositTransfer
            // 
            this.ClientSize = new System.Drawing.Size(450, 160);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WidrawDepositTransfer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.WidrawDepositTransfer_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;

        private void WidrawDepositTransfer_Load(object sender, EventArgs e)
        {
            try
            {
                // An empty type shows as "Transfer" in both the title bar and the action button.
                this.Text = button1.Text = type == "" ? "Transfer" : type;
                label2.Visible = comboBox2.Visible = type == "";
                if (type == "")
                {
                    label1.Text = "From Bank :";
                }
                DataTable dt = SqlParam.Select("select ID,Bank_Name from Bank_Detail where Account_ID = @p0", Company_ID);
                comboBox1.DataSource = dt;
                comboBox1.DisplayMember = "Bank_Name";
                comboBox1.ValueMember = "ID";
                // The second list gets its own copy of the table so that two lists bound to one
                // source do not move their selections together.
                comboBox2.DataSource = dt.Copy();
                comboBox2.DisplayMember = "Bank_Name";
                comboBox2.ValueMember = "ID";
            }
            catch (Exception ex)
            {
                // Each entry holds two line breaks, the time, the exception type, the message, and
                // only the part of the stack trace from its last space onward.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType().ToString() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Adds amt to the bank's Bank_Ledger balance (a row at 0.00 is made for a bank that has
        /// none) and writes the BLedger row with the signed amount and the new balance.
        /// </summary>
        internal bool Post(long bank, double amt, string kind, string balanceType)
        {
            // The company ID is matched against Bank_ID and the bank ID against Bank_Ledger_ID;
            // the insert below keeps the same mapping.
            DataTable dt = SqlParam.Select("select Balance,ID from Bank_Ledger where Bank_ID = @p0 and Bank_Ledger_ID = @p1", Company_ID, bank);
            if (dt.Rows.Count == 0)
            {
                // A bank with no ledger row gets one at zero, then the select is repeated to read
                // back the new row's ID.
                SqlParam.Execute("insert into Bank_Ledger (Bank_Ledger_ID,Bank_ID,Balance) values(@p0,@p1,0.00)", bank, Company_ID);
                dt = SqlParam.Select("select Balance,ID from Bank_Ledger where Bank_ID = @p0 and Bank_Ledger_ID = @p1", Company_ID, bank);
            }
            // Example: a stored balance of 1000 and an amt of -250 give a val of 750, which
            // becomes both the new balance and the BLedger closing balance.
            double val = Convert.ToDouble(dt.Rows[0][0].ToString()) + amt;
            // Because of &&, the BLedger row is written only when the balance update changed a
            // row, and Post returns true only if both statements did.
            return SqlParam.Execute("update Bank_Ledger set Balance = @p0 where ID = @p1", val, dt.Rows[0][1]) > 0
                && SqlParam.Execute("insert into BLedger (BLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Bank_ID,Date) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6)", Company_ID, kind, amt, val, balanceType, bank, DateTime.Now) > 0;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // A transfer needs both lists set; a deposit or withdrawal needs only the first.
                if (comboBox1.SelectedValue == null || (type == "" && comboBox2.SelectedValue == null))
                {
                    MessageBox.Show("Select Bank.");
                }
                else if (textBox1.Text.Trim() != "")
                {
                    // An empty amount does nothing; text that is not a number throws here and is
                    // reported by the catch below.
                    double amt = Convert.ToDouble(textBox1.Text.Trim());
                    long bank = Convert.ToInt64(comboBox1.SelectedValue.ToString());
                    bool ok;
                    if (type == "Deposit")
                    {
                        ok = Post(bank, amt, "Deposit", "CR");
                    }
                    else if (type == "Widraw")
                    {
                        ok = Post(bank, -amt, "Widraw", "DB");
                    }
                    else
                    {
                        // The source is debited before the destination is credited, and the credit
                        // runs only if the debit returned true; for 200 this posts -200 as DB,
                        // then +200 as CR.
                        ok = Post(bank, -amt, "Transfer", "DB") && Post(Convert.ToInt64(comboBox2.SelectedValue.ToString()), amt, "Transfer", "CR");
                    }
                    MessageBox.Show(ok ? "Save Success" : "Fail");
                    if (ok)
                    {
                        // On failure the form stays open with its inputs so the entry can be tried
                        // again.
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message.ToString());
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
