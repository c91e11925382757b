/*
 * Looks up the contact to pre-fill the address and lists the company's email templates. Choosing a
 * template loads its subject and body through Comman.Fill with the contact table, and Send passes
 * the edited fields and the PDF path to Comman.Mail, showing whatever text it returns.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// Mails a PDF through the company's SMTP row; an Email template fills the subject and body.
    /// </summary>
    public partial class SendMail : Form
    {
        long Company_ID;
        string PDFPath;
        DataTable Contact;
        private TextBox textBox1, textBox2, textBox3;
        private ComboBox comboBox1;
        private Label label1, label2, label3, label4;
        private Button button1;

        public SendMail(long Company_ID, string Type, string PDFPath, string Contact_ID, string Invoice_ID)
        {
            InitializeComponent();
            this.Company_ID = Company_ID;
            this.PDFPath = PDFPath;
            label4.Text = PDFPath;
            // When no contact has this ID the To box stays empty, but the empty table is still
            // kept for Fill.
            Contact = SqlParam.Select("select Business_Name,Contact_Person,Email_ID from ContactList where ID = @p0", Contact_ID);
            if (Contact.Rows.Count > 0)
            {
                textBox1.Text = Contact.Rows[0]["Email_ID"].ToString();
            }
            // The Email table's Email_ID column is matched against the company ID, so only this
            // company's templates are listed.
            foreach (DataRow r in SqlParam.Select("select Template_Name from Email where Email_ID = @p0", Company_ID).Rows)
            {
                comboBox1.Items.Add(r[0].ToString());
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Looked up again by company and name on every change; with no match the subject and
            // body keep their previous text.
            DataTable t = SqlParam.Select("select Subject,Body from Email where Email_ID = @p0 and Template_Name = @p1", Company_ID, comboBox1.Text);
            if (t.Rows.Count > 0)
            {
                textBox2.Text = Comman.Fill(t.Rows[0][0].ToString(), Contact);
                textBox3.Text = Comman.Fill(t.Rows[0][1].ToString(), Contact);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Only the address is required; an empty subject or body is sent as is.
            if (textBox1.Text.Trim() == "")
            {
                MessageBox.Show("Please enter Email ID.");
                return;
            }
            // The wait cursor covers the synchronous Mail call, which returns the text the message
            // box shows.
            Cursor.Current = Cursors.WaitCursor;
            MessageBox.Show(new Comman().Mail(Company_ID, textBox1.Text, textBox2.Text, textBox3.Text, PDFPath));
            Cursor.Current = Cursors.Default;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.textBox3 = new TextBox();
            this.comboBox1 = new ComboBox();
            this.button1 = new Button();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Size = new System.Drawing.Size(70, 20);
            this.label1.Text = "To";
            this.textBox1.Location = new System.Drawing.Point(90, 12);
            this.textBox1.Size = new System.Drawing.Size(380, 20);
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Size = new System.Drawing.Size(70, 20);
            this.label2.Text = "Template";
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(90, 42);
            this.comboBox1.Size = new System.Drawing.Size(380, 21);
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            this.label3.Location = new System.Drawing.Point(12, 75);
            this.label3.Size = new System.Drawing.Size(70, 20);
            this.label3.Text = "Subject";
            this.textBox2.Location = new System.Drawing.Point(90, 72);
            this.textBox2.Size = new System.Drawing.Size(380, 20);
            this.textBox3.Location = new System.Drawing.Point(12, 102);
            this.textBox3.Multiline = true;
            this.textBox3.ScrollBars = ScrollBars.Vertical;
            this.textBox3.Size = new System.Drawing.Size(458, 180);
            this.label4.Location = new System.Drawing.Point(12, 292);
            this.label4.Size = new System.Drawing.Size(370, 20);
            this.button1.Location = new System.Drawing.Point(390, 288);
            this.button1.Size = new System.Drawing.Size(80, 26);
            this.button1.Text = "Send";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.ClientSize = new System.Drawing.Size(484, 326);
            this.Controls.AddRange(new Control[] { this.label1, this.textBox1, this.label2, this.comboBox1, this.label3, this.textBox2, this.textBox3, this.label4, this.button1 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Send Email";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
