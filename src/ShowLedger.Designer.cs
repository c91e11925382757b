using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace TalreFen
{
    partial class ShowLedger
    {
        long Company_ID;
        string Customer_Name, Company_Name, Business_Name, Contact_ID;
        DataTable ledger;

        /// <summary>
        /// Shows the contact's Ledger rows in posting order; Closing_Balance is the running
        /// balance kept at each posting. Sales are stored negative (Debit), receipts positive.
        /// </summary>
        public ShowLedger(long Company_ID, string Customer_Name, string Company_Name, string Business_Name, string Contact_ID)
        {
            this.Company_ID = Company_ID;
            this.Customer_Name = Customer_Name;
            this.Company_Name = Company_Name;
            this.Business_Name = Business_Name;
            this.Contact_ID = Contact_ID;
            InitializeComponent();
            this.Text = "Ledger : " + Business_Name;
            ledger = SqlParam.Select("select Date,Type,Invoice_ID as 'Invoice No',Balance_Type as 'Cr/Dr',case when cast(Balance as real) > 0 then cast(Balance as real) else 0 end as 'Credit',case when cast(Balance as real) < 0 then -Balance else 0 end as 'Debit',Closing_Balance as 'Balance' from Ledger where MLedger_ID = @p0 and Con_ID = @p1 order by ID", Company_ID, Contact_ID);
            dataGridView1.DataSource = ledger;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SaveFileDialog s = new SaveFileDialog();
            s.Filter = "Excel Files|*.xls";
            if (s.ShowDialog() != DialogResult.OK) return;
            DataTable c = SqlParam.Select("select Company_Address from Company where Company_ID = @p0", Company_ID);
            DataTable a = SqlParam.Select("select Address from ContactList where ID = @p0", Contact_ID);
            double credit = 0, debit = 0;
            foreach (DataRow r in ledger.Rows) { credit += Convert.ToDouble(r["Credit"]); debit += Convert.ToDouble(r["Debit"]); }
            int n = ledger.Rows.Count;
            if (export_to_excel(ledger, s.FileName, Company_Name, c.Rows.Count > 0 ? c.Rows[0][0].ToString() : "", Business_Name, a.Rows.Count > 0 ? a.Rows[0][0].ToString() : "", n > 0 ? ledger.Rows[0][0].ToString() : "", n > 0 ? ledger.Rows[n - 1][0].ToString() : "", credit.ToString("F"), debit.ToString("F")))
                MessageBox.Show("Export Successfully.");
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.button1 = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.Location = new Point(10, 10);
            this.dataGridView1.Size = new Size(760, 400);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // 
            // button1
            // 
            this.button1.Location = new Point(10, 418);
            this.button1.Size = new Size(130, 28);
            this.button1.Text = "Export To Excel";
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // ShowLedger
            // 
            this.ClientSize = new Size(780, 455);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ShowLedger";
            this.StartPosition = FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        private DataGridView dataGridView1;
        private Button button1;
    }
}
