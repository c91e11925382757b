using System.Drawing;
using System.Windows.Forms;

namespace TalreFen
{
    partial class EditInvoiceSale
    {
        private void InitializeComponent()
        {
            this.Invoice_IDtxt = new TextBox();
            this.dateTimePicker1 = new DateTimePicker();
            this.Referencetxt = new TextBox();
            this.dateTimePicker2 = new DateTimePicker();
            this.comboBox1 = new ComboBox();
            this.comboBox2 = new ComboBox();
            this.GSTIN = new TextBox();
            this.B2B = new TextBox();
            this.Billingtxt = new TextBox();
            this.Shippingtxt = new TextBox();
            this.EOGSTIN = new TextBox();
            this.EMID = new TextBox();
            this.textBox2 = new TextBox();
            this.dataGridView3 = new DataGridView();
            this.TotalInvoce = new TextBox();
            this.TotalDiscount = new TextBox();
            this.TotalTaxable = new TextBox();
            this.TotalIGST = new TextBox();
            this.TotalCGST = new TextBox();
            this.TotalSGST = new TextBox();
            this.TotalCESS = new TextBox();
            this.label65 = new Label();
            this.TotalGrand = new TextBox();
            this.TT = new TextBox();
            this.TS = new TextBox();
            this.TC = new TextBox();
            this.TI = new TextBox();
            this.TCE = new TextBox();
            this.TV = new TextBox();
            this.TTA = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.panel1 = new Panel();
            this.label51 = new Label();
            this.textBox1 = new TextBox();
            this.label53 = new Label();
            this.label56 = new Label();
            this.button5 = new Button();
            this.panel2 = new Panel();
            this.button11 = new Button();
            this.panel5 = new Panel();
            this.panel4 = new Panel();
            this.textBox7 = new TextBox();
            this.button13 = new Button();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).BeginInit();
            this.SuspendLayout();
            // 
            // header: caption above each box
            // 
            Control[] top = { this.Invoice_IDtxt, this.dateTimePicker1, this.Referencetxt, this.dateTimePicker2, this.comboBox1, this.comboBox2, this.GSTIN, this.B2B };
            string[] topText = { "Invoice No", "Invoice Date", "Reference", "Due Date", "Customer", "Terms", "GSTIN", "B2B/B2C" };
            int[] topWidth = { 120, 120, 120, 120, 220, 120, 130, 70 };
            Control[] mid = { this.Billingtxt, this.Shippingtxt, this.EOGSTIN, this.EMID, this.textBox2 };
            string[] midText = { "Billing Address", "Shipping Address", "E-Commerce GSTIN", "E-Commerce ID", "Add Item (SKU / Name + Enter)" };
            int[] midWidth = { 300, 300, 140, 120, 250 };
            Control[] tot = { this.TotalInvoce, this.TotalDiscount, this.TotalTaxable, this.TotalIGST, this.TotalCGST, this.TotalSGST, this.TotalCESS, this.label65, this.TotalGrand };
            string[] totText = { "Total", "Discount", "Taxable", "IGST", "CGST", "SGST", "CESS", "Total Tax", "Grand Total" };
            Control[] sum = { this.TT, this.TS, this.TC, this.TI, this.TCE, this.TV, this.TTA };
            string[] sumText = { "All Invoices", "SGST", "CGST", "IGST", "CESS", "Sales Value", "Tax" };
            for (int i = 0, x = 10; i < top.Length; x += topWidth[i] + 10, i++) { this.Controls.Add(new Label { Text = topText[i], Location = new Point(x, 8), AutoSize = true }); top[i].Location = new Point(x, 26); top[i].Width = topWidth[i]; }
            for (int i = 0, x = 10; i < mid.Length; x += midWidth[i] + 10, i++) { this.Controls.Add(new Label { Text = midText[i], Location = new Point(x, 54), AutoSize = true }); mid[i].Location = new Point(x, 72); mid[i].Width = midWidth[i]; }
            for (int i = 0; i < tot.Length; i++) { this.Controls.Add(new Label { Text = totText[i], Location = new Point(10 + 115 * i, 448), AutoSize = true }); tot[i].Location = new Point(10 + 115 * i, 466); tot[i].Size = new Size(105, 22); }
            for (int i = 0; i < sum.Length; i++) { this.Controls.Add(new Label { Text = sumText[i], Location = new Point(10 + 115 * i, 496), AutoSize = true }); sum[i].Location = new Point(10 + 115 * i, 514); sum[i].Width = 105; ((TextBox)sum[i]).ReadOnly = true; }
            this.Invoice_IDtxt.ReadOnly = true;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.textBox2.KeyDown += new KeyEventHandler(this.textBox2_KeyDown);
            this.label65.BorderStyle = BorderStyle.Fixed3D;
            // 
            // dataGridView3: the invoice lines, columns in the order the code reads them
            // 
            this.dataGridView3.Location = new Point(10, 104);
            this.dataGridView3.Name = "dataGridView3";
            this.dataGridView3.Size = new Size(1160, 335);
            this.dataGridView3.Columns.Add(new DataGridViewComboBoxColumn { HeaderText = "Item", Width = 180 });
            this.dataGridView3.Columns.Add(new DataGridViewButtonColumn { HeaderText = "Notes", Width = 50 });
            foreach (string h in new string[] { "Type", "HSN/SAC", "QTY", "Rate", "Discount", "Total Discount", "Taxable Value", "CGST %", "CGST", "SGST %", "SGST", "IGST %", "IGST", "CESS %", "CESS", "Total", "Item Notes" })
                this.dataGridView3.Columns.Add(h.Replace(" ", ""), h);
            this.dataGridView3.Columns[18].Visible = false;
            this.dataGridView3.MouseClick += new MouseEventHandler(this.dataGridView3_MouseClick);
            this.dataGridView3.CellClick += new DataGridViewCellEventHandler(this.dataGridView3_CellClick);
            this.dataGridView3.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView3_CellValueChanged);
            Comman.ComboCells(this.dataGridView3);
            // 
            // button1 / button2
            // 
            this.button1.Location = new Point(10, 550);
            this.button1.Size = new Size(100, 30);
            this.button1.Text = "Update";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button2.Location = new Point(120, 550);
            this.button2.Size = new Size(100, 30);
            this.button2.Text = "Close";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // panel1: the line adjustment entry opened from the grid's right-click menu
            // 
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Size = new Size(218, 115);
            this.panel1.Visible = false;
            this.panel1.Controls.Add(this.label51);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.label53);
            this.panel1.Controls.Add(this.label56);
            this.panel1.Controls.Add(this.button5);
            this.label51.Location = new Point(5, 8);
            this.label51.Size = new Size(80, 30);
            this.textBox1.Location = new Point(90, 8);
            this.textBox1.Width = 115;
            this.label53.Location = new Point(5, 40);
            this.label53.AutoSize = true;
            this.label53.Text = "Round Off";
            this.label56.Location = new Point(90, 40);
            this.label56.AutoSize = true;
            this.label56.Text = "0";
            this.button5.Location = new Point(11, 77);
            this.button5.Size = new Size(195, 28);
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // panel2 / panel5
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Visible = false;
            this.panel2.Controls.Add(this.button11);
            this.button11.Location = new Point(11, 100);
            this.button11.Size = new Size(195, 28);
            this.panel5.BorderStyle = BorderStyle.FixedSingle;
            this.panel5.Size = new Size(218, 60);
            this.panel5.Visible = false;
            // 
            // panel4: line notes
            // 
            this.panel4.BorderStyle = BorderStyle.FixedSingle;
            this.panel4.Size = new Size(260, 115);
            this.panel4.Visible = false;
            this.panel4.Controls.Add(this.textBox7);
            this.panel4.Controls.Add(this.button13);
            this.textBox7.Multiline = true;
            this.textBox7.Location = new Point(5, 5);
            this.textBox7.Size = new Size(248, 70);
            this.button13.Location = new Point(5, 80);
            this.button13.Size = new Size(100, 28);
            this.button13.Text = "Save";
            this.button13.Click += new System.EventHandler(this.button13_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripStatusLabel1, this.toolStripStatusLabel2 });
            // 
            // EditInvoiceSale
            // 
            this.ClientSize = new Size(1180, 615);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel4);
            this.Controls.AddRange(top);
            this.Controls.AddRange(mid);
            this.Controls.AddRange(tot);
            this.Controls.AddRange(sum);
            this.Controls.Add(this.dataGridView3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "EditInvoiceSale";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Edit Sales Invoice";
            this.LocationChanged += new System.EventHandler(this.EditInvoiceSale_LocationChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TextBox Invoice_IDtxt, Referencetxt, GSTIN, B2B, Billingtxt, Shippingtxt, EOGSTIN, EMID, textBox1, textBox2, textBox7;
        private TextBox TotalInvoce, TotalDiscount, TotalTaxable, TotalIGST, TotalCGST, TotalSGST, TotalCESS, TotalGrand, TT, TS, TC, TI, TCE, TV, TTA;
        private DateTimePicker dateTimePicker1, dateTimePicker2;
        private ComboBox comboBox1, comboBox2;
        private DataGridView dataGridView3;
        private Label label51, label53, label56, label65;
        private Button button1, button2, button5, button11, button13;
        private Panel panel1, panel2, panel4, panel5;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1, toolStripStatusLabel2;
    }
}
