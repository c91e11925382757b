/*
 * Reads the stored password from Password_Setting, compares it with the typed text, writes the
 * outcome to Global.f.checklogin and closes the dialog whatever the result.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// Asks for the password of Password_Setting; a match sets Global.f.checklogin, anything else leaves it false.
    /// </summary>
    public partial class PasswordForm : Form
    {
        string mode;

        public PasswordForm(string mode)
        {
            this.mode = mode;
            InitializeComponent();
        }

        internal void button1_Click(object sender, EventArgs e)
        {
            DataTable dt = Database.Select("Select Password from Password_Setting");
            // Only the first column of the first row counts; with no rows the stored password is
            // taken as empty.
            string password = dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
            // An empty stored password fails every entry, and the comparison is exact and
            // case-sensitive.
            Global.f.checklogin = password != "" && textBox1.Text == password;
            if (!Global.f.checklogin)
                MessageBox.Show("Wrong password.");
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Size = new System.Drawing.Size(70, 20);
            this.label1.Text = "Password";
            this.textBox1.Location = new System.Drawing.Point(85, 12);
            this.textBox1.Size = new System.Drawing.Size(180, 22);
            this.textBox1.PasswordChar = '*';
            this.button1.Location = new System.Drawing.Point(85, 42);
            this.button1.Size = new System.Drawing.Size(180, 28);
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.AcceptButton = this.button1;
            this.ClientSize = new System.Drawing.Size(280, 82);
            this.Controls.AddRange(new Control[] { label1, textBox1, button1 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Password";
            this.ResumeLayout(false);
        }

        internal Label label1;
        internal TextBox textBox1;
        internal Button button1;
    }
}
