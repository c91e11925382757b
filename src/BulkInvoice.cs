/*
 * For each filled row of the grid it was given, looks up the customer, checks the numbers, prices
 * one line through BulkSheet.Line and saves it as its own sales invoice dated from the picker. It
 * then adds a row to its own grid holding the input cells and either the invoice number or the
 * error text. Rows fail independently: an exception in one row only fills that row's Result cell,
 * and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalreFen
{
    // Bulk invoices for many customers, one item: one sales invoice for each row of the bulk invoice grid
    // (dataGridView12: 1 business name, 2 user ID, 3 QTY or rate, 4 billing price), priced by the mode as
    // the quick invoice previews and saved as button10_Click saves one.
    public class BulkInvoice : Form
    {
        private string mode;
        private long Company_ID;
        /// <summary>
        /// Grid of input rows read by column index, owned by the caller.
        /// </summary>
        private DataGridView grid;
        private long itemId;
        private string itemName;
        private Label label1;
        private DateTimePicker dateTimePicker1;
        private Button button1;
        internal DataGridView dataGridView1;

        public BulkInvoice(string mode, long Company_ID, DataGridView grid, long itemId, string itemName)
        {
            InitializeComponent();
            this.mode = mode;
            this.Company_ID = Company_ID;
            this.grid = grid;
            this.itemId = itemId;
            this.itemName = itemName;
            label1.Text = "Item : " + itemName + "     Invoice Date";
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.dateTimePicker1 = new DateTimePicker();
            this.button1 = new Button();
            this.dataGridView1 = new DataGridView();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.dateTimePicker1.Location = new System.Drawing.Point(300, 12);
            this.dateTimePicker1.Format = DateTimePickerFormat.Short;
            this.button1.Location = new System.Drawing.Point(520, 10);
            this.button1.Size = new System.Drawing.Size(120, 23);
            this.button1.Text = "Create Invoices";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Location = new System.Drawing.Point(12, 45);
            this.dataGridView1.Size = new System.Drawing.Size(760, 400);
            foreach (string h in new[] { "Business Name", "User ID", "QTY / Rate", "Billing Price", "Result" }) this.dataGridView1.Columns.Add(h, h);
            this.ClientSize = new System.Drawing.Size(784, 457);
            this.Controls.AddRange(new Control[] { this.label1, this.dateTimePicker1, this.button1, this.dataGridView1 });
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Bulk Invoice";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Returns "" for a missing column or a null value, so short or empty rows read as blank
        /// instead of throwing.
        /// </summary>
        private static string Cell(DataGridViewRow row, int i)
        {
            return row.Cells.Count > i && row.Cells[i].Value != null ? row.Cells[i].Value.ToString().Trim() : "";
        }

        internal void button1_Click(object sender, EventArgs e)
        {
            // The button is not enabled again here, so one form runs its batch once.
            button1.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.IsNewRow) continue;
                string text;
                try
                {
                    string contact = BulkSheet.Contact(Company_ID, Cell(row, 1), Cell(row, 2));
                    if (contact == null) throw new Exception("Customer not found");
                    // Mode "1" prices by QTY alone, so the billing price is forced to 0 and not
                    // checked. Text that is not a number makes D throw, and that row reports the
                    // error.
                    double a = BulkSheet.D(Cell(row, 3)), b = mode == "1" ? 0 : BulkSheet.D(Cell(row, 4));
                    if (a <= 0 || (mode != "1" && b <= 0)) throw new Exception("Please enter QTY / Rate and Billing Price more than 0.");
                    string[] line = BulkSheet.Line(Company_ID, contact, itemName, mode, a, b, "", "", false);
                    // The item ID passed to the form is what gets saved, in place of the one Line
                    // looked up by name.
                    line[26] = itemId.ToString();
                    // Discount column 12, the per-unit discount, is summed into Total_Discount, as
                    // for a single quick invoice.
                    text = "Invoice " + BulkSheet.SaveSales(Company_ID, contact, dateTimePicker1.Value.Date, new List<string[]> { line }, 12);
                }
                catch (Exception ex)
                {
                    text = ex.Message;
                }
                dataGridView1.Rows.Add(Cell(row, 1), Cell(row, 2), Cell(row, 3), Cell(row, 4), text);
            }
            Cursor.Current = Cursors.Default;
        }
    }
}
