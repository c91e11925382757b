/*
 * Base window for sheet uploads. A derived form calls InitializeComponent with a title and its
 * column headers, sets columns, invoices and Company_ID, and overrides Save and Uploaded. Upload
 * reads the sheet and groups its rows, then passes each group to Save. The group's rows go to the
 * saved grid with Save's text, or to the failed grid with the exception message. Save overrides
 * build on Lines, Number and Row, whose failures name the sheet row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TalreFen
{
    // Window of the sheet uploads: browse a sheet, upload it, and see the saved rows and the failed rows with the reason.
    public class BulkSheetForm : Form
    {
        protected long Company_ID;
        // Lines of one invoice share the number in column 1 and are saved, or fail, together.
        protected bool invoices;
        protected int columns;
        private OpenFileDialog f;
        /// <summary>
        /// Set by every browse, so cancelling a later browse blocks Upload even though textBox1
        /// still shows the earlier file.
        /// </summary>
        private DialogResult result;
        private Label label1;
        private TextBox textBox1;
        private Button button1;
        private Button button2;
        internal DataGridView dataGridView1;
        internal DataGridView dataGridView2;

        /// <summary>
        /// Each grid gets Row, the headers, then Result, so a sheet row needs one value more than
        /// there are headers to line up once Upload appends its text.
        /// </summary>
        protected void InitializeComponent(string title, params string[] headers)
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.dataGridView1 = new DataGridView();
            this.dataGridView2 = new DataGridView();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "Excel File";
            this.textBox1.Location = new System.Drawing.Point(80, 12);
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(420, 20);
            this.button1.Location = new System.Drawing.Point(510, 10);
            this.button1.Text = "Browse";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Location = new System.Drawing.Point(590, 10);
            this.button2.Text = "Upload";
            this.button2.Click += new EventHandler(this.button2_Click);
            foreach (DataGridView g in new[] { this.dataGridView1, this.dataGridView2 })
            {
                g.AllowUserToAddRows = false;
                g.ReadOnly = true;
                g.Columns.Add("Row", "Row");
                foreach (string h in headers) g.Columns.Add(h, h);
                g.Columns.Add("Result", g == this.dataGridView1 ? "Saved" : "Reason");
            }
            this.dataGridView1.Location = new System.Drawing.Point(12, 45);
            this.dataGridView1.Size = new System.Drawing.Size(860, 250);
            this.dataGridView2.Location = new System.Drawing.Point(12, 305);
            this.dataGridView2.Size = new System.Drawing.Size(860, 200);
            this.dataGridView2.DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
            this.ClientSize = new System.Drawing.Size(884, 517);
            this.Controls.AddRange(new Control[] { this.label1, this.textBox1, this.button1, this.button2, this.dataGridView1, this.dataGridView2 });
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = title;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            f = new OpenFileDialog();
            f.Filter = "Excel Files|*.xls;*.xlsx";
            result = f.ShowDialog();
            if (result == DialogResult.OK)
            {
                textBox1.Text = f.FileName;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (result == DialogResult.OK && f != null && f.FileName != "")
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // Failures inside Save are caught per group, so this message shows even when
                    // every row failed; only errors from reading the sheet, filling the grids or
                    // Uploaded reach the catch below.
                    Upload(f.FileName);
                    MessageBox.Show("Upload Successfully.");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                MessageBox.Show("Please select upload file.");
            }
        }

        // Saves the sheet an invoice (or a row) at a time; Save throws the reason a part fails.
        internal void Upload(string file)
        {
            dataGridView1.Rows.Clear();
            dataGridView2.Rows.Clear();
            // With invoices, rows sharing column 1 form one group, e.g. INV1, INV1, INV2 gives two
            // groups; otherwise rows are keyed by column 0.
            foreach (var g in BulkSheet.Read(file, columns).GroupBy(r => invoices ? r[1] : r[0]))
            {
                DataGridView grid = dataGridView1;
                string text;
                try
                {
                    // One exception sends every row of the group to the failed grid with the same
                    // reason.
                    text = Save(g.ToList());
                }
                catch (Exception ex)
                {
                    grid = dataGridView2;
                    text = ex.Message;
                }
                foreach (string[] r in g)
                {
                    grid.Rows.Add(r.Concat(new[] { text }).ToArray());
                }
            }
            Uploaded();
        }

        /// <summary>
        /// The default saves nothing and returns an empty text, so each group lands in the saved
        /// grid.
        /// </summary>
        protected virtual string Save(List<string[]> rows)
        {
            return "";
        }

        protected virtual void Uploaded()
        {
        }

        // Runs one row's step, naming the sheet row in the reason it fails with.
        protected static T Row<T>(string[] r, Func<T> step)
        {
            try
            {
                return step();
            }
            catch (Exception ex)
            {
                throw new Exception("Row " + r[0] + ": " + ex.Message);
            }
        }

        // Checks the rows of one invoice (1 number, 2 date, 3 customer or vendor, 4 item, 5 QTY, 6 rate, 7 discount) and prices its lines.
        protected List<string[]> Lines(List<string[]> rows, string who, bool purchase, out string contact, out DateTime date)
        {
            // Date and contact come from the invoice's first row only; Upload never passes an
            // empty group.
            string[] h = rows[0];
            DateTime d;
            if (!DateTime.TryParse(h[2], out d)) throw new Exception("Row " + h[0] + ": '" + h[2] + "' is not a valid date");
            date = d.Date;
            // A null from Contact becomes, e.g., "Row 3: Customer 'X' not found" when who is
            // "Customer".
            string c = Row(h, () => BulkSheet.Contact(Company_ID, h[3], "") ?? throw new Exception(who + " '" + h[3] + "' not found"));
            contact = c;
            // ToList runs every line here, so the first bad line fails the whole invoice inside
            // Lines.
            return rows.Select(r => Row(r, () =>
            {
                // Rate and discount are only checked, blank allowed; Line receives the raw
                // strings.
                Number(r[6], true);
                Number(r[7], true);
                return BulkSheet.Line(Company_ID, c, r[4], "1", Number(r[5], false), 0, r[6], r[7], purchase);
            })).ToList();
        }

        protected static double Number(string v, bool blank)
        {
            double d;
            if (blank && v == "") return 0;
            // Parses with the current culture; "" or "0" fail when blank is false, "-1" always
            // fails, and "" returns 0 when blank is true.
            if (!double.TryParse(v, out d) || d < 0 || (!blank && d == 0)) throw new Exception("'" + v + "' is not a valid number");
            return d;
        }
    }
}
