using System.Drawing;
using System.Windows.Forms;

namespace TalreFen
{
    partial class UploadBulkContact
    {
        public static string connectionString = "Data Source=" + Application.StartupPath + "\\DATA\\GST.sqlite;Version=3;datetimeformat=CurrentCulture;";
        OpenCompany form;
        long Company_ID;
        OpenFileDialog f;
        DialogResult result;

        public UploadBulkContact(OpenCompany form, long Company_ID)
        {
            this.form = form;
            this.Company_ID = Company_ID;
            InitializeComponent();
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            f = new OpenFileDialog();
            f.Filter = "Excel Files|*.xls;*.xlsx";
            result = f.ShowDialog();
            textBox1.Text = f.FileName;
        }

        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.dataGridView1 = new DataGridView();
            this.dataGridView2 = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox1 / button1 (browse) / button2 (upload)
            // 
            this.textBox1.Location = new Point(10, 12);
            this.textBox1.Size = new Size(500, 22);
            this.textBox1.ReadOnly = true;
            this.button1.Location = new Point(520, 10);
            this.button1.Size = new Size(90, 26);
            this.button1.Text = "Browse";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button2.Location = new Point(620, 10);
            this.button2.Size = new Size(90, 26);
            this.button2.Text = "Upload";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // dataGridView1: rows saved; dataGridView2: rows refused
            // 
            foreach (DataGridView g in new DataGridView[] { this.dataGridView1, this.dataGridView2 })
            {
                g.Columns.Add("Business_Name", "Business Name");
                g.Columns.Add("User_ID", "User ID");
                g.Columns.Add("GSTIN", "GSTIN");
                g.AllowUserToAddRows = false;
                g.ReadOnly = true;
                g.Size = new Size(345, 360);
            }
            this.dataGridView1.Location = new Point(10, 66);
            this.dataGridView2.Location = new Point(365, 66);
            // 
            // UploadBulkContact
            // 
            this.ClientSize = new Size(720, 436);
            this.Controls.Add(new Label { Text = "Uploaded", Location = new Point(10, 46), AutoSize = true });
            this.Controls.Add(new Label { Text = "Failed", Location = new Point(365, 46), AutoSize = true });
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.dataGridView2);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "UploadBulkContact";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Upload Bulk Contact";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TextBox textBox1;
        private Button button1, button2;
        private DataGridView dataGridView1, dataGridView2;
    }
}
