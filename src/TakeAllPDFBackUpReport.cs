/*
 * Lists a backup result dictionary in a read-only grid, one row per key, and puts the totals in
 * label1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// Result of the invoice PDF backup: one row per invoice ID, 1 = copied, 0 = failed.
    /// </summary>
    public partial class TakeAllPDFBackUpReport : Form
    {
        public TakeAllPDFBackUpReport(Dictionary<string, int> report)
        {
            InitializeComponent();
            foreach (KeyValuePair<string, int> item in report)
            {
                // Only the value 1 reads as "Backup Done"; every other value, not just 0, shows
                // "Fail".
                dataGridView1.Rows.Add(item.Key, item.Value == 1 ? "Backup Done" : "Fail");
            }
            // Both counts use the same test, so Done plus Fail always equals Total; for example,
            // {A:1, B:0, C:2} gives Total 3, Done 1, Fail 2.
            label1.Text = "Total : " + report.Count + "     Backup Done : " + report.Count(x => x.Value == 1) + "     Fail : " + report.Count(x => x.Value != 1);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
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
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.Columns.Add("Column1", "Invoice ID");
            this.dataGridView1.Columns.Add("Column2", "Status");
            this.dataGridView1.Location = new System.Drawing.Point(12, 36);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new System.Drawing.Size(400, 300);
            // 
            // TakeAllPDFBackUpReport
            // 
            this.ClientSize = new System.Drawing.Size(424, 348);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView1);
            this.Name = "TakeAllPDFBackUpReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PDF BackUp Report";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dataGridView1;
    }
}
