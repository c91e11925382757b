/*
 * Loads the saved backup folder into a read-only box, lets Browse replace it and writes it to
 * System_Parameter on Save. Save first updates the existing row and inserts only when no row was
 * updated, so the table is kept to one value without a separate existence check.
 */
using System;
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// Chooses the folder the invoice PDFs are backed up to and keeps it in
    /// System_Parameter.Backup_Path, ending in a backslash because the backup puts the file name
    /// straight after it.
    /// </summary>
    public partial class Path_Setting : Form
    {
        public Path_Setting()
        {
            InitializeComponent();
            try
            {
                // Takes the second column of the first row; with no row or any other failure the
                // empty catch leaves the box blank.
                textBox1.Text = Database.SelectSystemParameter().Rows[0][1].ToString();
            }
            catch { }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog FBD = new FolderBrowserDialog();
            if (FBD.ShowDialog() == DialogResult.OK && FBD.SelectedPath != "")
            {
                // Trailing backslashes are trimmed before one is added, so "C:\Backup" and
                // "C:\Backup\" both become "C:\Backup\".
                textBox1.Text = FBD.SelectedPath.TrimEnd('\\') + "\\";
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                // The box is read-only, so it is blank only when nothing was loaded and Browse was
                // never confirmed.
                if (textBox1.Text.Trim() == "")
                {
                    MessageBox.Show("Please select backup folder.");
                    return;
                }
                // The insert runs only when the update touched no rows; if both report zero, no
                // message shows and the form stays open.
                if (SqlParam.Execute("update System_Parameter set Backup_Path = @p0", textBox1.Text) > 0 || SqlParam.Execute("insert into System_Parameter (Backup_Path) values (@p0)", textBox1.Text) > 0)
                {
                    MessageBox.Show("Save Successfully");
                    this.Close();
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
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "PDF Backup Path :";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(120, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(330, 20);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(456, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 24);
            this.button1.Text = "Browse";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(456, 44);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 26);
            this.button2.Text = "Save";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Path_Setting
            // 
            this.ClientSize = new System.Drawing.Size(548, 82);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Path_Setting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Path Setting";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
