using System.Drawing;
using System.Windows.Forms;

namespace TalreFen
{
    partial class Quotation
    {
        private void InitializeComponent()
        {
            this.dataGridView3 = new DataGridView();
            this.TotalInvoce = new TextBox();
            this.TotalDiscount = new TextBox();
            this.TotalTaxable = new TextBox();
            this.TotalIGST = new TextBox();
            this.TotalCGST = new TextBox();
            this.TotalSGST = new TextBox();
            this.TotalCESS = new TextBox();
            this.TotalGrand = new TextBox();
            this.panel1 = new Panel();
            this.textBox1 = new TextBox();
            this.label56 = new Label();
            this.button5 = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView3: the quotation lines, same layout as the sales grid
            // 
            this.dataGridView3.Location = new Point(10, 10);
            this.dataGridView3.Name = "dataGridView3";
            this.dataGridView3.Size = new Size(1160, 380);
            this.dataGridView3.Columns.Add(new DataGridViewComboBoxColumn { HeaderText = "Item", Width = 180 });
            this.dataGridView3.Columns.Add(new DataGridViewButtonColumn { HeaderText = "Notes", Width = 50 });
            foreach (string h in new string[] { "Type", "HSN/SAC", "QTY", "Rate", "Discount", "Total Discount", "Taxable Value", "CGST %", "CGST", "SGST %", "SGST", "IGST %", "IGST", "CESS %", "CESS", "Total", "Item Notes" })
                this.dataGridView3.Columns.Add(h.Replace(" ", ""), h);
            this.dataGridView3.Columns[18].Visible = false;
            this.dataGridView3.MouseClick += new MouseEventHandler(this.dataGridView3_MouseClick);
            this.dataGridView3.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView3_CellValueChanged);
            Comman.ComboCells(this.dataGridView3);
            // 
            // totals: caption above each box
            // 
            Control[] tot = { this.TotalInvoce, this.TotalDiscount, this.TotalTaxable, this.TotalIGST, this.TotalCGST, this.TotalSGST, this.TotalCESS, this.TotalGrand };
            string[] totText = { "Total", "Discount", "Taxable", "IGST", "CGST", "SGST", "CESS", "Grand Total" };
            for (int i = 0; i < tot.Length; i++) { this.Controls.Add(new Label { Text = totText[i], Location = new Point(10 + 115 * i, 398), AutoSize = true }); tot[i].Location = new Point(10 + 115 * i, 416); tot[i].Width = 105; ((TextBox)tot[i]).ReadOnly = true; }
            // 
            // panel1: line adjustment entry (button5's caption picks the action)
            // 
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Size = new Size(218, 115);
            this.panel1.Visible = false;
            this.panel1.Controls.AddRange(new Control[] { this.textBox1, this.label56, this.button5 });
            this.textBox1.Location = new Point(11, 20);
            this.textBox1.Width = 190;
            this.label56.Location = new Point(11, 48);
            this.label56.AutoSize = true;
            this.label56.Text = "0";
            this.button5.Location = new Point(11, 77);
            this.button5.Size = new Size(195, 28);
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // Quotation
            // 
            this.ClientSize = new Size(1180, 450);
            this.Controls.Add(this.panel1);
            this.Controls.AddRange(tot);
            this.Controls.Add(this.dataGridView3);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Quotation";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Quotation";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DataGridView dataGridView3;
        private TextBox TotalInvoce, TotalDiscount, TotalTaxable, TotalIGST, TotalCGST, TotalSGST, TotalCESS, TotalGrand, textBox1;
        private Panel panel1;
        private Label label56;
        private Button button5;
    }
}
