/*
 * Lists the contacts of one company (Company_ID, matched against ContactList.Contact_ID) who have
 * no sales invoice in the last N days, or none at all, optionally limited to one category, and can
 * export the grid to an Excel workbook. Load fills the category box with "All" plus the company's
 * distinct categories. Each query button builds a fresh DataTable and binds it to the grid. Export
 * reads only the grid, so a search must run first for the workbook to hold rows.
 */
using TalreFen.Properties;
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;

namespace TalreFen
{
    public class FindCustomerWhoNeverPurchaseFromYou : Form
    {
        /// <summary>
        /// The datetimeformat=CurrentCulture option makes System.Data.SQLite convert DateTime
        /// values using the machine's current culture.
        /// </summary>
        public static string connectionString = "Data Source=" + Application.StartupPath + "\\DATA\\GST.sqlite;Version=3;datetimeformat=CurrentCulture;";
        /// <summary>
        /// Set once by the constructor and concatenated into every query, both as
        /// Invoice_Sales.Company_ID and as ContactList.Contact_ID.
        /// </summary>
        long Company_ID;

        private System.ComponentModel.IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripLabel toolStripLabel1;
        private ToolStripTextBox toolStripTextBox1;
        private ToolStripButton toolStripButton1;
        private DataGridView dataGridView1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton2;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButton3;
        private ToolStripLabel toolStripLabel2;
        private ToolStripComboBox toolStripComboBox1;

        public FindCustomerWhoNeverPurchaseFromYou(long Company_ID)
        {
            // Stored before InitializeComponent so it is set by the time the Load handler queries
            // categories.
            this.Company_ID = Company_ID;
            InitializeComponent();
        }

        private void toolStripTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Digits, backspace (8) and other control characters pass through; any other typed
                // key is swallowed, so typed input stays a non-negative integer string.
                if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 08 && !char.IsControl(e.KeyChar))
                {
                    e.Handled = true;
                }
            }
            catch (Exception)
            {
                // If the check itself throws, the key is dropped rather than let through.
                e.Handled = true;
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty or blank days box runs no query and only shows a prompt.
                if (toolStripTextBox1.Text.ToString().Trim() != "")
                {
                    SQLiteConnection conn = new SQLiteConnection(connectionString);
                    SQLiteCommand cmd = null;

                    // The match with "all" ignores case. With nothing selected, Text is empty, so
                    // all categories are listed.
                    if (toolStripComboBox1.Text.ToString().ToLower().Trim() != "all" && toolStripComboBox1.Text.ToString().Trim() != "")
                    {
                        // For each contact in the chosen category, Last Purchase Date comes from
                        // that customer's latest Invoice_Date in Invoice_Sales (not limited by
                        // Company_ID), shown as dd-mm-yyyy, or the text 'Never Purchase from you'.
                        // Contacts whose ID appears as Customer_Name on any of this company's
                        // invoices dated on or after @date are excluded.
                        cmd = new SQLiteCommand("Select Business_Name as 'Business / Customer Name',Mobile_No as 'Mobile Number',GSTIN,case when (select Invoice_Date from Invoice_Sales where Invoice_Date = (Select MAX(Invoice_Date) from Invoice_Sales where Customer_Name = a.ID)) is not null then (select strftime(\"%d-%m-%Y\",Invoice_Date) || '' from Invoice_Sales where Invoice_Date = (Select MAX(Invoice_Date) from Invoice_Sales where Customer_Name = a.ID)) else 'Never Purchase from you' end as 'Last Purchase Date'  from ContactList a where a.Category = @category and  a.ID not in(select distinct Customer_Name from Invoice_Sales where Company_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", Invoice_Date) >= @date) and Contact_ID = " + Company_ID + "", conn);
                        // Only the category is bound as a parameter; Company_ID is concatenated
                        // into the text.
                        cmd.Parameters.AddWithValue("@category", toolStripComboBox1.Text.ToString());
                    }
                    else
                    {
                        cmd = new SQLiteCommand("Select Business_Name as 'Business / Customer Name',Mobile_No as 'Mobile Number',GSTIN,case when (select Invoice_Date from Invoice_Sales where Invoice_Date = (Select MAX(Invoice_Date) from Invoice_Sales where Customer_Name = a.ID)) is not null then (select strftime(\"%d-%m-%Y\",Invoice_Date) || '' from Invoice_Sales where Invoice_Date = (Select MAX(Invoice_Date) from Invoice_Sales where Customer_Name = a.ID)) else 'Never Purchase from you' end as 'Last Purchase Date'  from ContactList a where a.ID not in(select distinct Customer_Name from Invoice_Sales where Company_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", Invoice_Date) >= @date) and Contact_ID = " + Company_ID + "", conn);
                    }

                    // Both query branches declare @date, so the parameter is added once after the
                    // branch.
                    SQLiteParameter param2 = cmd.Parameters.Add("@date", DbType.Date);

                    DateTime dat = DateTime.Now;
                    // The cutoff is now minus the entered days: "7" gives seven days before the
                    // current moment, time of day kept. A number beyond Int32 range throws and is
                    // reported by the catch.
                    dat = dat.AddDays(Convert.ToInt32(toolStripTextBox1.Text.ToString().Trim()) * -1);

                    // The value is bound as the culture-formatted string from DateTime.ToString,
                    // which SQLite compares as text against strftime's yyyy-mm-dd output.
                    param2.Value = dat.ToString();

                    DataTable dt = new DataTable();
                    SQLiteDataAdapter dataAsset = new SQLiteDataAdapter();
                    dataAsset.SelectCommand = cmd;
                    // Fill opens the closed connection itself and closes it when done.
                    dataAsset.Fill(dt);
                    // Replacing the DataSource discards the previous result; the export button
                    // reads whatever is bound here.
                    dataGridView1.DataSource = dt;
                }
                else
                {
                    MessageBox.Show("Please Enter Some Days.");
                }
            }
            catch (Exception ex)
            {
                // Database and parse errors alike surface as the exception type and message.
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Same query as the search button without the date window: any contact named on an invoice
        /// of this company at any date is excluded, so the days box is ignored.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            try
            {
                SQLiteConnection conn = new SQLiteConnection(connectionString);
                SQLiteCommand cmd = null;

                // Same category rule as the search: "All" in any case, or an empty selection,
                // means no category filter.
                if (toolStripComboBox1.Text.ToString().ToLower().Trim() != "all" && toolStripComboBox1.Text.ToString().Trim() != "")
                {
                    cmd = new SQLiteCommand("Select Business_Name as 'Business / Customer Name',Mobile_No as 'Mobile Number',GSTIN,case when (select Invoice_Date from Invoice_Sales where Invoice_Date = (Select MAX(Invoice_Date) from Invoice_Sales where Customer_Name = a.ID)) is not null then (select strftime(\"%d-%m-%Y\",Invoice_Date) || '' from Invoice_Sales where Invoice_Date = (Select MAX(Invoice_Date) from Invoice_Sales where Customer_Name = a.ID)) else 'Never Purchase from you' end as 'Last Purchase Date'  from ContactList a where a.Category = @category and a.ID not in(select distinct Customer_Name from Invoice_Sales where Company_ID = " + Company_ID + ") and Contact_ID = " + Company_ID + "", conn);
                    cmd.Parameters.AddWithValue("@category", toolStripComboBox1.Text.ToString());
                }
                else
                {
                    cmd = new SQLiteCommand("Select Business_Name as 'Business / Customer Name',Mobile_No as 'Mobile Number',GSTIN,case when (select Invoice_Date from Invoice_Sales where Invoice_Date = (Select MAX(Invoice_Date) from Invoice_Sales where Customer_Name = a.ID)) is not null then (select strftime(\"%d-%m-%Y\",Invoice_Date) || '' from Invoice_Sales where Invoice_Date = (Select MAX(Invoice_Date) from Invoice_Sales where Customer_Name = a.ID)) else 'Never Purchase from you' end as 'Last Purchase Date'  from ContactList a where  a.ID not in(select distinct Customer_Name from Invoice_Sales where Company_ID = " + Company_ID + ") and Contact_ID = " + Company_ID + "", conn);
                }

                DataTable dt = new DataTable();
                SQLiteDataAdapter dataAsset = new SQLiteDataAdapter();
                dataAsset.SelectCommand = cmd;
                dataAsset.Fill(dt);
                dataGridView1.DataSource = dt;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {
                // Exports the rows currently shown in the grid through Excel interop.
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";
                dialog.DefaultExt = "xls";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    if (dialog != null && dialog.FileName != null && dialog.FileName != "")
                    {
                        try
                        {
                            int ColumnsCount;
                            int RowsCount;
                            int j = 0;
                            int i = 0;
                            int ii;
                            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                            // Starting Excel over COM needs Excel installed; a failure here is
                            // outside the inner try and falls to the catch that shows
                            // "export_to_excel".
                            Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
                            try
                            {
                                object Opt = System.Reflection.Missing.Value;
                                Microsoft.Office.Interop.Excel.Workbook workbook = excel.Workbooks.Add(Opt);
                                Microsoft.Office.Interop.Excel.Worksheet sheet1 = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets[1];
                                excel.Visible = false;
                                excel.DisplayAlerts = false;
                                // Both counts are last indices, used with <= in the loops.
                                // AllowUserToAddRows is false, so no placeholder row is counted.
                                // For 4 columns, ColumnsCount is 3 and the loop runs 0 to 3; an
                                // empty grid makes RowsCount -1 and writes no data rows.
                                RowsCount = dataGridView1.Rows.Count - 1;
                                ColumnsCount = dataGridView1.Columns.Count - 1;
                                Microsoft.Office.Interop.Excel._Worksheet workSheet = sheet1;

                                workSheet.Cells.Select();
                                // Clearing the sheet first leaves only the title, headers and data
                                // written below.
                                workSheet.Cells.Delete();
                                // The title spans the column count plus three cells: with 4
                                // columns, cells 1 to 7 of row 1 are merged.
                                workSheet.Range[workSheet.Cells[1, 1], workSheet.Cells[1, ColumnsCount + 4]].Merge();
                                workSheet.Cells[1, 1].value = "Find a customer who has not been able to buy since last few days";
                                workSheet.Range[workSheet.Cells[1, 1], workSheet.Cells[1, ColumnsCount + 4]].ShrinkToFit = true;
                                workSheet.Range[workSheet.Cells[1, 1], workSheet.Cells[1, ColumnsCount + 4]].Font.FontStyle = "Bold";
                                for (ii = 0; ii <= ColumnsCount; ii++)
                                {
                                    // Row 2 holds the headers; Excel cells are 1-based, hence ii +
                                    // 1.
                                    workSheet.Cells[2, ii + 1].Value = dataGridView1.Columns[ii].HeaderText;
                                }
                                for (i = 0; i <= RowsCount; i++)
                                {
                                    for (j = 0; j <= ColumnsCount; j++)
                                    {
                                        // Data starts at row 3, below the title and header rows,
                                        // and every value is written as text.
                                        workSheet.Cells[i + 3, j + 1].value = dataGridView1.Rows[i].Cells[j].Value.ToString();
                                    }
                                }

                                // Row 1 is the merged title, made bold at size 12.
                                workSheet.Rows["1:1"].Font.FontStyle = "Bold";
                                workSheet.Rows["1:1"].Font.Size = 12;
                                workSheet.Cells.Columns.AutoFit();
                                workSheet.Cells.Select();
                                // Leaves the active cell on the first header when the workbook is
                                // opened.
                                workSheet.Cells[2, 1].Select();

                                #region Save
                                // The file format follows the extension the dialog returns.
                                workbook.SaveAs(dialog.FileName, Comman.ExcelFormatFor(dialog.FileName), Opt, Opt, Opt, Opt, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive, Opt, Opt, Opt, Opt, Opt);

                                // The workbook was saved just above, so it is closed without
                                // further save arguments.
                                workbook.Close(Type.Missing, Type.Missing, Type.Missing); ;

                                excel.Quit();
                                MessageBox.Show("File Download of your location.");
                                #endregion
                            }
                            catch (Exception ex)
                            {
                                excel.Quit();
                                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            finally
                            {
                                // Runs on success and failure alike, quitting Excel and restoring
                                // the cursor set before Excel started.
                                excel.Quit();
                                System.Windows.Forms.Cursor.Current = Cursors.Default;
                                excel = null;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Prints the whole exception, including its stack trace, not just the
                            // message.
                            MessageBox.Show("export_to_excel" + ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Fills the category box: "All" first, then each distinct non-null Category of this
        /// company's contacts, in query order.
        /// </summary>
        private void FindCustomerWhoNeverPurchaseFromYou_Load(object sender, EventArgs e)
        {
            try
            {
                DataTable Dt = new DataTable();
                // Column 0 of each returned row is the category name.
                Dt = Database.Select("Select Distinct Category from ContactList where Contact_ID = " + Company_ID + " and Category is not null");
                toolStripComboBox1.Items.Add("All");
                for (int i = 0; i < Dt.Rows.Count; i++)
                {
                    toolStripComboBox1.Items.Add(Dt.Rows[i][0].ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Disposes designer components only when called from Dispose, not from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the four handlers. The days box starts at "7"; the combo is DropDownList, so its
        /// Text is a listed item or empty; the grid is read-only with no add row, which the
        /// export's row count relies on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindCustomerWhoNeverPurchaseFromYou));
            this.toolStrip1 = new ToolStrip();
            this.toolStripLabel1 = new ToolStripLabel();
            this.toolStripTextBox1 = new ToolStripTextBox();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripButton3 = new ToolStripButton();
            this.dataGridView1 = new DataGridView();
            this.toolStripLabel2 = new ToolStripLabel();
            this.toolStripComboBox1 = new ToolStripComboBox();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new Size(20, 20);
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripTextBox1,
            this.toolStripLabel2,
            this.toolStripComboBox1,
            this.toolStripButton1,
            this.toolStripSeparator1,
            this.toolStripButton2,
            this.toolStripSeparator2,
            this.toolStripButton3});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(1220, 28);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new Size(79, 25);
            this.toolStripLabel1.Text = "Enter Days";
            // 
            // toolStripTextBox1
            // 
            this.toolStripTextBox1.Name = "toolStripTextBox1";
            this.toolStripTextBox1.Size = new Size(100, 28);
            this.toolStripTextBox1.Text = "7";
            this.toolStripTextBox1.ToolTipText = "Enter Last Days";
            this.toolStripTextBox1.KeyPress += new KeyPressEventHandler(this.toolStripTextBox1_KeyPress);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = Resources.icons8_Search_24;
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(77, 25);
            this.toolStripButton1.Text = "Search";
            this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 28);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Image = Resources.icons8_Search_24;
            this.toolStripButton2.ImageTransparentColor = Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new Size(200, 25);
            this.toolStripButton2.Text = "Never Purchase From You";
            this.toolStripButton2.Click += new EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 28);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Image = Resources.icons8_Download_24;
            this.toolStripButton3.ImageTransparentColor = Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new Size(140, 25);
            this.toolStripButton3.Text = "Download Excel";
            this.toolStripButton3.Click += new EventHandler(this.toolStripButton3_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.BackgroundColor = Color.White;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new Point(6, 31);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.Size = new Size(1202, 471);
            this.dataGridView1.TabIndex = 1;
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new Size(104, 25);
            this.toolStripLabel2.Text = "Category Type";
            // 
            // toolStripComboBox1
            // 
            this.toolStripComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new Size(121, 28);
            // 
            // FindCustomerWhoNeverPurchaseFromYou
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1220, 514);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FindCustomerWhoNeverPurchaseFromYou";
            this.Text = "Find a customer who has not been able to buy since last few days";
            this.Load += new EventHandler(this.FindCustomerWhoNeverPurchaseFromYou_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
