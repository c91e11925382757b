/*
 * Splits a sales invoice's grand total across payment options. In Edit mode the constructor loads
 * the stored split; otherwise it starts with one Cash row for the whole total. Save sums the grid
 * and writes to check only a non-empty split that is not above the total, then closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// Payment split of a sales invoice. Save fills the caller's PaymentCheckSales with one option per
    /// grid row and sets status; closing without saving leaves status false, which cancels the save.
    /// In "Edit" mode the rows already stored in SalesCollectionPayment are shown.
    /// </summary>
    public partial class Collection : Form
    {
        string Type; long Company_ID; double Total; PaymentCheckSales check; string Invoice_ID;

        public Collection(string Type, long Company_ID, double Total, PaymentCheckSales check, string Invoice_ID)
        {
            this.Type = Type;
            this.Company_ID = Company_ID;
            this.Total = Total;
            this.check = check;
            this.Invoice_ID = Invoice_ID;
            InitializeComponent();
            label1.Text = "Invoice ID : " + Invoice_ID + "     Grand Total : " + Total.ToString("N2");
            DataTable dt = new DataTable();
            if (Type == "Edit")
            {
                // The company ID is matched against Payment_ID and the invoice against Invoice_ID.
                dt = SqlParam.Select("Select Payment_Name,Payment_Amount,Payment_Des from SalesCollectionPayment where Payment_ID = @p0 and Invoice_ID = @p1", Company_ID, Invoice_ID);
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A combo cell whose value is not among Items raises the grid's DataError, so
                // stored names outside the fixed list are added first.
                if (!Column1.Items.Contains(dt.Rows[i][0].ToString())) { Column1.Items.Add(dt.Rows[i][0].ToString()); }
                dataGridView1.Rows.Add(dt.Rows[i][0].ToString(), dt.Rows[i][1].ToString(), dt.Rows[i][2].ToString());
            }
            if (dt.Rows.Count == 0)
            {
                dataGridView1.Rows.Add("Cash", Total.ToString(), "");
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                List<PaymentTypeOpetion> options = new List<PaymentTypeOpetion>();
                double sum = 0;
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    DataGridViewCellCollection r = row.Cells;
                    // A row with no option is skipped along with any amount typed in it.
                    if (row.IsNewRow || r[0].FormattedValue.ToString().Trim() == "") { continue; }
                    // Commas are stripped, so "1,250.50" reads 1250.5; a blank or non-numeric
                    // amount throws and lands in the catch below.
                    double amount = Convert.ToDouble(r[1].FormattedValue.ToString().Replace(",", ""));
                    sum += amount;
                    options.Add(new PaymentTypeOpetion { Name = r[0].FormattedValue.ToString(), Amount = amount.ToString(), Des = r[2].FormattedValue.ToString() });
                }
                if (options.Count == 0)
                {
                    MessageBox.Show("Please select payment option.");
                }
                else if (Math.Round(sum, 2) > Math.Round(Total, 2))
                {
                    MessageBox.Show("Payment amount is more than Grand Total.");
                }
                else
                {
                    // check is the caller's object, so these writes are what the caller holds
                    // after the form closes.
                    check.paymentTypeOpetion = options.ToArray();
                    check.status = true;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Please enter valid amount.\n" + ex.Message);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Leaves check untouched.
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            // 
            // dataGridView1
            // 
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.Column1, this.Column2, this.Column3 });
            this.dataGridView1.Location = new System.Drawing.Point(12, 36);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(520, 200);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Payment Option";
            this.Column1.Items.AddRange(new object[] { "Cash", "Card", "Cheque", "UPI", "Bank Transfer" });
            this.Column1.Name = "Column1";
            this.Column1.Width = 150;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Amount";
            this.Column2.Name = "Column2";
            this.Column2.Width = 120;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Description";
            this.Column3.Name = "Column3";
            this.Column3.Width = 200;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(344, 246);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 28);
            this.button1.Text = "Save";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(442, 246);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(90, 28);
            this.button2.Text = "Cancel";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Collection
            // 
            this.ClientSize = new System.Drawing.Size(544, 286);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Collection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Collection";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
