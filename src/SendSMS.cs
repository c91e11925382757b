/*
 * Fills the mobile number and contact name from the arguments, falling back to the ContactList row
 * for blanks, then lists the company's SMS templates and preselects the one named like Type.
 * Picking a template copies its message into the editable box, and Send hands number and text to
 * Send, which calls Comman.SendBulkSMS with the stored gateway URL and success key.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// Sends one SMS through the gateway URL and shows whether its reply held the success key.
    /// </summary>
    public partial class SendSMS : Form
    {
        protected long Company_ID;
        protected string Business_Name, Contact_Person, URL, SuccessKey;
        private TextBox textBox1, textBox2;
        private ComboBox comboBox1;
        private Label label1, label2;
        private Button button1;

        public SendSMS(long Company_ID, string Type, string Mobile_No, string Business_Name, string Contact_Person, string URL, string SuccessKey, string Contact_ID)
        {
            InitializeComponent();
            this.Company_ID = Company_ID;
            this.Business_Name = Business_Name;
            this.Contact_Person = Contact_Person;
            this.URL = URL;
            this.SuccessKey = SuccessKey;
            this.Text = Type;
            // Values passed in win; the database row only fills those passed as empty strings.
            textBox1.Text = Mobile_No;
            DataTable c = SqlParam.Select("select Mobile_No,Contact_Person from ContactList where ID = @p0", Contact_ID);
            if (c.Rows.Count > 0)
            {
                // The number from the database is trimmed, while a passed number is used as given.
                if (Mobile_No == "") textBox1.Text = c.Rows[0][0].ToString().Trim();
                if (Contact_Person == "") this.Contact_Person = c.Rows[0][1].ToString();
            }
            foreach (DataRow r in SqlParam.Select("select Template_Name from SMS_Templates where SMST_ID = @p0", Company_ID).Rows)
            {
                comboBox1.Items.Add(r[0].ToString());
            }
            // Setting the selection fires SelectedIndexChanged, which loads that template's
            // message; if no template has this name, nothing is selected and the message box stays
            // empty.
            comboBox1.SelectedItem = Type;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataTable t = SqlParam.Select("select Message from SMS_Templates where SMST_ID = @p0 and Template_Name = @p1", Company_ID, comboBox1.Text);
            if (t.Rows.Count > 0)
            {
                textBox2.Text = t.Rows[0][0].ToString();
            }
        }

        /// <summary>
        /// Protected and virtual, so a derived form can replace how the message goes out while
        /// reusing the validation and display in button1_Click.
        /// </summary>
        protected virtual string Send(string mobile, string text)
        {
            return new Comman().SendBulkSMS(text, Business_Name, Contact_Person, mobile, URL, SuccessKey);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Both fields are checked trimmed, but the untrimmed text is what gets sent.
            if (textBox1.Text.Trim() == "" || textBox2.Text.Trim() == "")
            {
                MessageBox.Show("Please enter mobile number and message.");
                return;
            }
            MessageBox.Show(Send(textBox1.Text, textBox2.Text));
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.comboBox1 = new ComboBox();
            this.button1 = new Button();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Size = new System.Drawing.Size(70, 20);
            this.label1.Text = "Mobile No";
            this.textBox1.Location = new System.Drawing.Point(90, 12);
            this.textBox1.Size = new System.Drawing.Size(280, 20);
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Size = new System.Drawing.Size(70, 20);
            this.label2.Text = "Template";
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(90, 42);
            this.comboBox1.Size = new System.Drawing.Size(280, 21);
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            this.textBox2.Location = new System.Drawing.Point(12, 72);
            this.textBox2.Multiline = true;
            this.textBox2.Size = new System.Drawing.Size(358, 120);
            this.button1.Location = new System.Drawing.Point(290, 200);
            this.button1.Size = new System.Drawing.Size(80, 26);
            this.button1.Text = "Send";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.ClientSize = new System.Drawing.Size(384, 238);
            this.Controls.AddRange(new Control[] { this.label1, this.textBox1, this.label2, this.comboBox1, this.textBox2, this.button1 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
