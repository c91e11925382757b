/*
 * Shows one company's expense totals per main and sub category for a date range. Show runs one
 * query that joins Expenses to its sub and main categories. It keeps rows whose Expenses column
 * equals Company_ID and whose date falls between the two pickers. The result is bound to the grid,
 * and any failure is appended to the log file instead of shown.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// Expenses between two dates, totalled by main and sub category.
    /// </summary>
    public class CatagoryReport : Form
    {
        public static string connectionString = "Data Source=" + Application.StartupPath + "\\DATA\\GST.sqlite;Version=3;datetimeformat=CurrentCulture;";
        string file = Application.StartupPath + "\\Setting\\log.txt";
        long Company_ID;

        public CatagoryReport(long Company_ID)
        {
            this.Company_ID = Company_ID;
            InitializeComponent();
        }

        internal void button1_Click(object sender, EventArgs e)
        {
            SQLiteConnection myconnection = new SQLiteConnection(connectionString);
            try
            {
                myconnection.Open();
                // Dates are compared as year-month-day text, so time of day is ignored and both
                // ends are inclusive: 1st to 31st includes an expense at any hour of the 31st.
                SQLiteCommand mycommand = new SQLiteCommand("select c.Main_Name as 'Main Category',b.Sub_Name as 'Sub Category',Total(a.Amount) as 'Total' from Expenses a join SubCategory b on a.Sub_Category = b.ID join MainCategory c on c.ID = b.SubMain_ID where a.Expenses = @id and strftime(\"%Y-%m-%d\", a.Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", a.Date) <=  strftime(\"%Y-%m-%d\", @date1) group by c.Main_Name,b.Sub_Name order by c.Main_Name,b.Sub_Name", myconnection);
                mycommand.Parameters.AddWithValue("@id", Company_ID);
                mycommand.Parameters.AddWithValue("@date", dateTimePicker1.Value);
                mycommand.Parameters.AddWithValue("@date1", dateTimePicker2.Value);
                DataTable dt = new DataTable();
                new SQLiteDataAdapter(mycommand).Fill(dt);
                dataGridView1.DataSource = dt;
            }
            catch (Exception ex)
            {
                // Each entry is two blank lines, the time, the exception type, its message and the
                // stack trace from its last space onward.
                System.IO.File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
            finally
            {
                myconnection.Close();
            }
        }

        private void InitializeComponent()
        {
            this.dateTimePicker1 = new DateTimePicker();
            this.dateTimePicker2 = new DateTimePicker();
            this.button1 = new Button();
            this.dataGridView1 = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            this.dateTimePicker1.Format = DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new Point(50, 12);
            this.dateTimePicker1.Size = new Size(120, 22);
            this.dateTimePicker2.Format = DateTimePickerFormat.Short;
            this.dateTimePicker2.Location = new Point(210, 12);
            this.dateTimePicker2.Size = new Size(120, 22);
            this.button1.Location = new Point(345, 10);
            this.button1.Size = new Size(90, 26);
            this.button1.Text = "Show";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.Location = new Point(10, 46);
            this.dataGridView1.Size = new Size(560, 380);
            this.ClientSize = new Size(580, 436);
            this.Controls.Add(new Label { Text = "From", Location = new Point(10, 15), AutoSize = true });
            this.Controls.Add(new Label { Text = "To", Location = new Point(180, 15), AutoSize = true });
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.dateTimePicker2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "CatagoryReport";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Expenses Report With Group By Category Date Wise";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal DateTimePicker dateTimePicker1, dateTimePicker2;
        private Button button1;
        internal DataGridView dataGridView1;
    }
}
