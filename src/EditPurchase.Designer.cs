using System.Drawing;
using System.Windows.Forms;

namespace TalreFen
{
    partial class EditPurchase
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.PurchaseInvoiceID = new TextBox();
            this.dateTimePicker4 = new DateTimePicker();
            this.PurchaseReference = new TextBox();
            this.dateTimePicker3 = new DateTimePicker();
            this.comboBox3 = new ComboBox();
            this.comboBox4 = new ComboBox();
            this.PurchaseGST = new TextBox();
            this.dataGridView4 = new DataGridView();
            this.PurchaseTotal = new TextBox();
            this.PurchaseTotalDiscount = new TextBox();
            this.PurchaseTotalTaxable = new TextBox();
            this.PurchaseTotalIGST = new TextBox();
            this.PurchaseTotalCGST = new TextBox();
            this.PurchaseTotalSGST = new TextBox();
            this.PurchaseTotalCESS = new TextBox();
            this.PurchaseTotalGrand = new TextBox();
            this.panel7 = new Panel();
            this.textBox20 = new TextBox();
            this.label109 = new Label();
            this.label112 = new Label();
            this.button23 = new Button();
            this.panel8 = new Panel();
            this.textBox21 = new TextBox();
            this.textBox22 = new TextBox();
            this.textBox23 = new TextBox();
            this.label114 = new Label();
            this.label116 = new Label();
            this.label119 = new Label();
            this.button24 = new Button();
            this.panel9 = new Panel();
            this.textBox24 = new TextBox();
            this.textBox25 = new TextBox();
            this.label123 = new Label();
            this.button11 = new Button();
            this.button1 = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView4)).BeginInit();
            this.SuspendLayout();
            // 
            // header and totals: caption above each box
            // 
            Control[] top = { this.PurchaseInvoiceID, this.dateTimePicker4, this.PurchaseReference, this.dateTimePicker3, this.comboBox3, this.comboBox4, this.PurchaseGST };
            string[] topText = { "Invoice No", "Invoice Date", "Reference", "Due Date", "Vendor", "Terms", "GSTIN" };
            int[] topWidth = { 120, 120, 120, 120, 220, 120, 140 };
            Control[] tot = { this.PurchaseTotal, this.PurchaseTotalDiscount, this.PurchaseTotalTaxable, this.PurchaseTotalIGST, this.PurchaseTotalCGST, this.PurchaseTotalSGST, this.PurchaseTotalCESS, this.PurchaseTotalGrand };
            string[] totText = { "Total", "Discount", "Taxable", "IGST", "CGST", "SGST", "CESS", "Grand Total" };
            for (int i = 0, x = 10; i < top.Length; x += topWidth[i] + 10, i++) { this.Controls.Add(new Label { Text = topText[i], Location = new Point(x, 8), AutoSize = true }); top[i].Location = new Point(x, 26); top[i].Width = topWidth[i]; }
            for (int i = 0; i < tot.Length; i++) { this.Controls.Add(new Label { Text = totText[i], Location = new Point(10 + 115 * i, 448), AutoSize = true }); tot[i].Location = new Point(10 + 115 * i, 466); tot[i].Width = 105; }
            this.PurchaseInvoiceID.ReadOnly = true;
            this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            // 
            // dataGridView4: the purchase lines, same layout as the sales grid
            // 
            this.dataGridView4.Location = new Point(10, 60);
            this.dataGridView4.Name = "dataGridView4";
            this.dataGridView4.Size = new Size(1160, 380);
            this.dataGridView4.Columns.Add(new DataGridViewComboBoxColumn { HeaderText = "Item", Width = 180 });
            this.dataGridView4.Columns.Add(new DataGridViewButtonColumn { HeaderText = "Notes", Width = 50 });
            foreach (string h in new string[] { "Type", "HSN/SAC", "QTY", "Rate", "Discount", "Total Discount", "Taxable Value", "CGST %", "CGST", "SGST %", "SGST", "IGST %", "IGST", "CESS %", "CESS", "Total", "Item Notes" })
                this.dataGridView4.Columns.Add(h.Replace(" ", ""), h);
            this.dataGridView4.Columns[18].Visible = false;
            this.dataGridView4.MouseClick += new MouseEventHandler(this.dataGridView4_MouseClick);
            this.dataGridView4.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView4_CellValueChanged);
            Comman.ComboCells(this.dataGridView4);
            // 
            // panel7: one-value line adjustment (button23's caption picks the action)
            // 
            this.panel7.BorderStyle = BorderStyle.FixedSingle;
            this.panel7.Size = new Size(218, 115);
            this.panel7.Visible = false;
            this.panel7.Controls.AddRange(new Control[] { this.label112, this.textBox20, this.label109, this.button23 });
            this.label112.Location = new Point(195, 2);
            this.label112.AutoSize = true;
            this.label112.Text = "X";
            this.label112.Click += new System.EventHandler(this.label112_Click);
            this.textBox20.Location = new Point(11, 20);
            this.textBox20.Width = 190;
            this.label109.Location = new Point(11, 48);
            this.label109.AutoSize = true;
            this.label109.Text = "0";
            this.button23.Location = new Point(11, 77);
            this.button23.Size = new Size(195, 28);
            this.button23.Click += new System.EventHandler(this.button5_Click);
            // 
            // panel8: reverse with QTY 1 (price, discount, discounted total)
            // 
            this.panel8.BorderStyle = BorderStyle.FixedSingle;
            this.panel8.Size = new Size(218, 139);
            this.panel8.Visible = false;
            this.panel8.Controls.AddRange(new Control[] { this.label119, this.textBox22, this.textBox21, this.textBox23, this.label114, this.label116, this.button24 });
            this.label119.Location = new Point(195, 2);
            this.label119.AutoSize = true;
            this.label119.Text = "X";
            this.label119.Click += new System.EventHandler(this.label119_Click);
            this.textBox22.Location = new Point(11, 20);
            this.textBox21.Location = new Point(11, 46);
            this.textBox23.Location = new Point(11, 72);
            this.textBox21.Leave += new System.EventHandler(this.textBox21_Leave);
            this.textBox22.Leave += new System.EventHandler(this.textBox22_Leave);
            this.label114.Location = new Point(130, 46);
            this.label114.AutoSize = true;
            this.label114.Text = "0";
            this.label116.Location = new Point(130, 72);
            this.label116.AutoSize = true;
            this.label116.Text = "0";
            this.button24.Location = new Point(11, 100);
            this.button24.Size = new Size(195, 28);
            this.button24.Text = "Reverse With QTY 1";
            this.button24.Click += new System.EventHandler(this.button24_Click);
            // 
            // panel9: reverse with fixed QTY (quantity, total)
            // 
            this.panel9.BorderStyle = BorderStyle.FixedSingle;
            this.panel9.Size = new Size(218, 115);
            this.panel9.Visible = false;
            this.panel9.Controls.AddRange(new Control[] { this.label123, this.textBox24, this.textBox25, this.button11 });
            this.label123.Location = new Point(195, 2);
            this.label123.AutoSize = true;
            this.label123.Text = "X";
            this.label123.Click += new System.EventHandler(this.label123_Click);
            this.textBox24.Location = new Point(11, 20);
            this.textBox25.Location = new Point(11, 46);
            this.button11.Location = new Point(11, 77);
            this.button11.Size = new Size(195, 28);
            this.button11.Text = "Reverse With Fix QTY";
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // button1: save
            // 
            this.button1.Location = new Point(1060, 24);
            this.button1.Size = new Size(100, 28);
            this.button1.Text = "Save";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // EditPurchase
            // 
            this.Controls.Add(this.button1);
            this.ClientSize = new Size(1180, 500);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.panel9);
            this.Controls.AddRange(top);
            this.Controls.AddRange(tot);
            this.Controls.Add(this.dataGridView4);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "EditPurchase";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Edit Purchase Invoice";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TextBox PurchaseInvoiceID, PurchaseReference, PurchaseGST, textBox20, textBox21, textBox22, textBox23, textBox24, textBox25;
        private TextBox PurchaseTotal, PurchaseTotalDiscount, PurchaseTotalTaxable, PurchaseTotalIGST, PurchaseTotalCGST, PurchaseTotalSGST, PurchaseTotalCESS, PurchaseTotalGrand;
        private DateTimePicker dateTimePicker3, dateTimePicker4;
        private ComboBox comboBox3, comboBox4;
        private DataGridView dataGridView4;
        private Label label109, label112, label114, label116, label119, label123;
        private Button button1, button11, button23, button24;
        private Panel panel7, panel8, panel9;
    }
}
