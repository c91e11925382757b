/*
 * Two up-down pickers in MM-yyyy form, both starting at the given month. OK and Cancel close with
 * their DialogResult, and the caller reads the internal pickers afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// Asks for the first and last month of a GSTR-1 return over several months (monthly grid).
    /// </summary>
    public class SelectMonths : Form
    {
        internal DateTimePicker dateTimePicker1;
        internal DateTimePicker dateTimePicker2;
        private Label label1;
        private Label label2;
        private Button button1;
        private Button button2;

        public SelectMonths(DateTime month)
        {
            InitializeComponent();
            dateTimePicker1.Value = month;
            dateTimePicker2.Value = month;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.dateTimePicker1 = new DateTimePicker();
            this.dateTimePicker2 = new DateTimePicker();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "From Month";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 45);
            this.label2.Text = "To Month";
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.CustomFormat = "MM-yyyy";
            this.dateTimePicker1.ShowUpDown = true;
            this.dateTimePicker1.Location = new Point(100, 12);
            this.dateTimePicker1.Size = new Size(120, 20);
            this.dateTimePicker2.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker2.CustomFormat = "MM-yyyy";
            this.dateTimePicker2.ShowUpDown = true;
            this.dateTimePicker2.Location = new Point(100, 42);
            this.dateTimePicker2.Size = new Size(120, 20);
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(64, 75);
            this.button1.Text = "OK";
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(145, 75);
            this.button2.Text = "Cancel";
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(235, 110);
            this.Controls.AddRange(new Control[] { this.label1, this.label2, this.dateTimePicker1, this.dateTimePicker2, this.button1, this.button2 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Months";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
