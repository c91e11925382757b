/*
 * A fixed dialog that writes the two number prefixes typed by the user into Company_Parameter for
 * the company passed in. Each save replaces any earlier row with the same company and name. The
 * receipt prefix carries Company_Parameter 4, the code the bulk receipt upload looks up when it
 * numbers receipts.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// Asks for the receipt and expense number prefixes and stores them in Company_Parameter
    /// ('Receipt_Prifix' with Company_Parameter 4, 'Expenses Prefix').
    /// </summary>
    public class SetPrefix : Form
    {
        long Company_ID;
        /// <summary>
        /// Failures in button1_Click are appended here, and the dialog stays open after a failed
        /// save.
        /// </summary>
        string file = Application.StartupPath + "\\Setting\\log.txt";
        private Label label1;
        private Label label2;
        private TextBox textBox1;
        private TextBox textBox2;
        private Button button1;

        public SetPrefix(long Company_ID)
        {
            this.Company_ID = Company_ID;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.button1 = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 23);
            this.label1.Name = "label1";
            this.label1.Text = "Receipt Prefix";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 58);
            this.label2.Name = "label2";
            this.label2.Text = "Expenses Prefix";
            this.textBox1.Location = new System.Drawing.Point(130, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(150, 20);
            this.textBox2.Location = new System.Drawing.Point(130, 55);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(150, 20);
            this.button1.Location = new System.Drawing.Point(205, 90);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 25);
            this.button1.Text = "Save";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.ClientSize = new System.Drawing.Size(300, 130);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "SetPrefix";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Set Prefix";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SQLiteConnection conn = new SQLiteConnection(OpenCompany.connectionString);
            try
            {
                conn.Open();
                // Both values are trimmed, and an empty box still stores an empty string rather
                // than skipping the row. The two saves share no transaction, so if the second
                // throws, the first stays written.
                Save(conn, "Receipt_Prifix", 4, textBox1.Text.Trim());
                Save(conn, "Expenses Prefix", null, textBox2.Text.Trim());
                MessageBox.Show("Save Successfully");
                Close();
            }
            catch (Exception ex)
            { File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' '))); }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Deleting and then inserting on the same company and name keeps one row per name across
        /// repeated saves; the expenses prefix passes null as its code.
        /// </summary>
        private void Save(SQLiteConnection conn, string name, object code, string value)
        {
            SQLiteCommand cmd = new SQLiteCommand("delete from Company_Parameter where Parameter_ID = @id and Parameter_Name = @name; insert into Company_Parameter (Parameter_ID,Company_Parameter,Parameter_Name,Parameter_Value) values (@id,@code,@name,@value)", conn);
            cmd.Parameters.Add(new SQLiteParameter("@id", Company_ID));
            cmd.Parameters.Add(new SQLiteParameter("@code", code));
            cmd.Parameters.Add(new SQLiteParameter("@name", name));
            cmd.Parameters.Add(new SQLiteParameter("@value", value));
            cmd.ExecuteNonQuery();
        }
    }
}
