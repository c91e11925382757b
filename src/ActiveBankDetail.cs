/*
 * Loads the company's Bank_Detail_For_Print rows into a drop-down list, preselects the row flagged
 * Active, and on Active rewrites the Active flag of every row of that company in one update. Load
 * errors are appended to the log file under the startup folder, while save errors are shown in a
 * message box. The form closes only when the update touched at least one row.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class ActiveBankDetail : Form
    {
        /// <summary>
        /// Log file that the load handler appends exception details to, under the Setting folder
        /// next to the executable.
        /// </summary>
        string file = Application.StartupPath + "\\Setting\\log.txt";

        /// <summary>
        /// Value matched against Print_Bank_ID in both queries, so only this company's rows are
        /// listed or changed.
        /// </summary>
        long Company_ID;

        /// <summary>
        /// Picks which of the company's Bank_Detail_For_Print rows is printed on invoices.
        /// </summary>
        public ActiveBankDetail(long Company_ID)
        {
            this.Company_ID = Company_ID;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Text = "Active Bank :";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(123, 13);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(300, 24);
            this.comboBox1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(123, 47);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 28);
            this.button1.TabIndex = 1;
            this.button1.Text = "Active";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(231, 47);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 28);
            this.button2.TabIndex = 2;
            this.button2.Text = "Cancel";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // ActiveBankDetail
            // 
            this.ClientSize = new System.Drawing.Size(450, 90);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActiveBankDetail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Active Bank Detail";
            this.Load += new System.EventHandler(this.ActiveBankDetail_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;

        private void ActiveBankDetail_Load(object sender, EventArgs e)
        {
            try
            {
                // SQL || joins bank name and account number into the display text, for example
                // "Bank - 1234". The Active column is fetched so the row to preselect can be found
                // in memory.
                DataTable dt = SqlParam.Select("select ID,Bank_Name || ' - ' || Account_No as 'Name',Active from Bank_Detail_For_Print where Print_Bank_ID = @p0", Company_ID);
                comboBox1.DataSource = dt;
                comboBox1.DisplayMember = "Name";
                comboBox1.ValueMember = "ID";
                // DataTable.Select filters the already loaded rows. If several rows are flagged,
                // the first one wins. If none is flagged, the list keeps the row that binding
                // selected.
                DataRow[] active = dt.Select("Active = 1");
                if (active.Length > 0)
                {
                    comboBox1.SelectedValue = active[0]["ID"];
                }
            }
            catch (Exception ex)
            {
                // Entry layout: blank lines, timestamp, exception type, message, then the stack
                // trace from its last space onward.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType().ToString() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Only the chosen row keeps Active = 1; the company's other rows get 0.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // The comparison (ID = @p0) evaluates to 1 for the chosen row and 0 for the rest.
                // With rows 4, 7 and 9 and 7 chosen, row 7 gets 1, rows 4 and 9 get 0, and 3 rows
                // are reported. An empty list leaves SelectedValue null, so "Fail" shows without
                // any query.
                if (comboBox1.SelectedValue != null && SqlParam.Execute("update Bank_Detail_For_Print set Active = (ID = @p0) where Print_Bank_ID = @p1", comboBox1.SelectedValue, Company_ID) > 0)
                {
                    MessageBox.Show("Save Success");
                    this.Close();
                }
                else
                {
                    MessageBox.Show("Fail");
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
