/*
 * Parses the supplier's JSON once, fills read-only grid rows and a totals label from it, and lets
 * the user choose which local company receives it. Each company change, plus one forced call at
 * start, rebinds the supplier list and the item column and tries to match every row to a local
 * item. On save, the header goes to AddInvoicePurchase. Each JSON line is then paired with the
 * grid row at the same index and sent to AddInvoicePurchaseList, all under one computed
 * PurchaseLedgerID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace TalreFen
{
    /// <summary>
    /// Shows a supplier's invoice JSON (the format Comman.CreateInvoiceJSONFile writes) and saves it
    /// as a purchase invoice of the chosen company: the supplier is picked from that company's
    /// contacts and every line from its items, then Invoice_Purchase and Invoice_Purchase_List are
    /// written as the purchase screen does.
    /// </summary>
    public partial class CreatePurchaseInvoiceFromJSON : Form
    {
        /// <summary>
        /// Grid rows are built from item_data in order, and users cannot add or delete rows, so row
        /// i always matches item_data[i].
        /// </summary>
        InvoiceJSONPOJOClass invoice;

        public CreatePurchaseInvoiceFromJSON(string NormalText)
        {
            InitializeComponent();
            invoice = JsonConvert.DeserializeObject<InvoiceJSONPOJOClass>(NormalText);
            // A missing item list or supplier is replaced with an empty object, so the loops and
            // property reads below do not hit null. tobusiness is not replaced and is checked for
            // null where it is used.
            invoice.item_data = invoice.item_data ?? new Data111[0];
            invoice.frombusiness = invoice.frombusiness ?? new FromBusiness();
            textBox1.Text = invoice.invoice_number;
            textBox2.Text = invoice.reference;
            // A missing or unreadable date is ignored and leaves the pickers at their defaults. If
            // the first date fails, the second is not tried.
            try
            {
                dateTimePicker1.Value = Convert.ToDateTime(invoice.invoice_date);
                dateTimePicker2.Value = Convert.ToDateTime(invoice.invoice_due_date);
            }
            catch { }
            label5.Text = "Supplier : " + invoice.frombusiness.company_name + "   GSTIN : " + invoice.frombusiness.company_gstin + "\nTaxable : " + invoice.total_taxable + "   IGST : " + invoice.total_igst + "   CGST : " + invoice.total_cgst + "   SGST : " + invoice.total_sgst + "   CESS : " + invoice.total_cess + "   Discount : " + invoice.total_discount + "   Total : " + invoice.total;
            foreach (Data111 d in invoice.item_data)
            {
                dataGridView1.Rows.Add(null, d.item_name, d.item_hsn, d.item_qty, d.unit, d.item_rate, d.item_taxable, d.last_total);
            }
            // The company preselected is the last one whose non-empty GSTIN equals the invoice's
            // recipient GSTIN. With no match, the default selection stays.
            DataTable companies = Database.Select("Select Company_ID,Company_Name,GSTIN from Company");
            comboBox1.DataSource = companies;
            comboBox1.DisplayMember = "Company_Name";
            comboBox1.ValueMember = "Company_ID";
            for (int i = 0; i < companies.Rows.Count; i++)
            {
                if (invoice.tobusiness != null && companies.Rows[i]["GSTIN"].ToString() != "" && companies.Rows[i]["GSTIN"].ToString() == invoice.tobusiness.company_gstin) { comboBox1.SelectedIndex = i; }
            }
            // The handler is attached only after binding and preselection, so those steps do not
            // fire it. The explicit call then runs it once for the final company.
            comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            comboBox1_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Loads the chosen company's contacts and items and preselects the supplier by GSTIN or
        /// name and each line's item by name.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                long company = Convert.ToInt64(comboBox1.SelectedValue);
                DataTable vendors = SqlParam.Select("select ID,Business_Name,GSTIN from ContactList where Contact_ID = @p0", company);
                comboBox2.DataSource = vendors;
                comboBox2.DisplayMember = "Business_Name";
                comboBox2.ValueMember = "ID";
                // The supplier is cleared first. The last row matching by non-empty GSTIN or by
                // exact business name is selected. With no match it stays empty, and Save refuses.
                comboBox2.SelectedIndex = -1;
                for (int i = 0; i < vendors.Rows.Count; i++)
                {
                    if ((vendors.Rows[i]["GSTIN"].ToString() != "" && vendors.Rows[i]["GSTIN"].ToString() == invoice.frombusiness.company_gstin) || vendors.Rows[i]["Business_Name"].ToString() == invoice.frombusiness.company_name) { comboBox2.SelectedIndex = i; }
                }
                DataTable items = SqlParam.Select("select ID,Item_Description from ItemList where Item_ID = @p0", company);
                // Item cells are cleared before the column is rebound, so no ID from the previous
                // company remains.
                foreach (DataGridViewRow row in dataGridView1.Rows) { row.Cells[0].Value = null; }
                Column1.DataSource = items;
                Column1.DisplayMember = "Item_Description";
                Column1.ValueMember = "ID";
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    // The item must match Item_Description exactly, and the first match wins.
                    // Single quotes are doubled for the filter, so 5' pipe becomes '5'' pipe'.
                    DataRow[] found = items.Select("Item_Description = '" + (row.Cells[1].Value ?? "").ToString().Replace("'", "''") + "'");
                    if (found.Length > 0) { row.Cells[0].Value = found[0]["ID"]; }
                }
            }
            catch { }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // The company, the supplier and an invoice ID are all required, and every row must
                // have a local item.
                if (comboBox1.SelectedValue == null || comboBox2.SelectedValue == null || textBox1.Text.Trim() == "")
                {
                    MessageBox.Show("Please Enter PurchaseID or select vendor name.");
                    return;
                }
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    if (row.Cells[0].Value == null) { MessageBox.Show("Please select item for " + row.Cells[1].Value + "."); return; }
                }
                long company = Convert.ToInt64(comboBox1.SelectedValue);
                // The new ID is one above the highest Invoice_Purchase ID across all companies. On
                // an empty table Max gives DBNull, whose text "" makes Convert.ToInt64 throw, so
                // the ID stays 1.
                long PurchaseLedgerID = 1;
                try
                {
                    PurchaseLedgerID = Convert.ToInt64(Database.Select("Select Max(ID) from Invoice_Purchase").Rows[0][0].ToString()) + 1;
                }
                catch { }
                // Removes thousands separators and turns null into "", so "1,234.50" becomes
                // "1234.50".
                Func<string, string> n = s => (s ?? "").Replace(",", "");
                // The supplier GSTIN is saved from the JSON, not from the chosen contact.
                if (Database.AddInvoicePurchase(textBox1.Text.Trim(), company, dateTimePicker1.Value, textBox2.Text, dateTimePicker2.Value, comboBox2.SelectedValue.ToString(), n(invoice.total), "", n(invoice.total), n(invoice.total_discount), n(invoice.total_taxable), n(invoice.total_igst), n(invoice.total_cgst), n(invoice.total_sgst), n(invoice.total_cess), invoice.frombusiness.company_gstin ?? "", PurchaseLedgerID) > 0)
                {
                    bool flag = false;
                    // Every line is attempted even after one fails, and the header already written
                    // stays. On "Fail" the window remains open.
                    for (int i = 0; i < invoice.item_data.Length; i++)
                    {
                        Data111 d = invoice.item_data[i];
                        // The item ID comes from grid row i; every other value comes from
                        // item_data[i].
                        if (Database.AddInvoicePurchaseList(textBox1.Text.Trim(), Convert.ToInt64(dataGridView1.Rows[i].Cells[0].Value), d.item_type ?? "", n(d.item_hsn), n(d.item_qty), n(d.item_rate), n(d.my_discount_per_item), n(d.item_taxable), n(d.item_cgst_per), n(d.item_cgst_amt), n(d.item_sgst_per), n(d.item_sgst_amt), n(d.item_igst_per), n(d.item_igst_amt), n(d.item_cess_per), n(d.item_cess_amt), n(d.last_total), company.ToString(), d.item_note ?? "", PurchaseLedgerID) <= 0)
                        {
                            flag = true;
                        }
                    }
                    MessageBox.Show(flag ? "Fail" : "Save Successfully");
                    if (!flag) { this.Close(); }
                }
                else
                {
                    MessageBox.Show("Fail");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1 .. label4, textBox1 (Invoice ID), textBox2 (Reference), comboBox1 (Company), comboBox2 (Supplier)
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "Company :";
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(100, 12);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(250, 21);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(370, 15);
            this.label2.Text = "Supplier :";
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Location = new System.Drawing.Point(450, 12);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(250, 21);
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 45);
            this.label3.Text = "Invoice ID :";
            this.textBox1.Location = new System.Drawing.Point(100, 42);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(250, 20);
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(370, 45);
            this.label4.Text = "Reference :";
            this.textBox2.Location = new System.Drawing.Point(450, 42);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(250, 20);
            // 
            // dateTimePicker1 (Invoice Date), dateTimePicker2 (Due Date)
            // 
            this.dateTimePicker1.Location = new System.Drawing.Point(100, 72);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(250, 20);
            this.dateTimePicker2.Location = new System.Drawing.Point(450, 72);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(250, 20);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 102);
            this.label5.Name = "label5";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.Column1.HeaderText = "Item";
            this.Column1.Name = "Column1";
            this.Column1.Width = 180;
            this.dataGridView1.Columns.Add(this.Column1);
            foreach (string head in new string[] { "Supplier Item", "HSN", "QTY", "Unit", "Rate", "Taxable", "Total" })
            {
                this.dataGridView1.Columns.Add(head, head);
                this.dataGridView1.Columns[head].ReadOnly = true;
            }
            this.dataGridView1.Location = new System.Drawing.Point(12, 136);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(860, 300);
            this.dataGridView1.DataError += (s, e) => { e.ThrowException = false; };
            Comman.ComboCells(this.dataGridView1);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(772, 446);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 28);
            this.button1.Text = "Save Purchase";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // CreatePurchaseInvoiceFromJSON
            // 
            this.ClientSize = new System.Drawing.Size(884, 486);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.label2, this.label3, this.label4, this.label5, this.textBox1, this.textBox2, this.comboBox1, this.comboBox2, this.dateTimePicker1, this.dateTimePicker2, this.dataGridView1, this.button1 });
            this.Name = "CreatePurchaseInvoiceFromJSON";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create Purchase Invoice From JSON";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column1;
        private System.Windows.Forms.Button button1;
    }
}
