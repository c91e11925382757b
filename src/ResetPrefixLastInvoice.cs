/*
 * Edits the prefix and, where one exists, the last number of one document type for one company.
 * The constructor fixes, from Type, the parameter name, the parameter code and the Company column
 * for the last number, then loads the current values; Save reuses the same three to update or
 * insert. Invoice prefixes live in Company, while Receipt and Expenses prefixes live in
 * Company_Parameter rows matched by name or by code.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// Resets the prefix and last number of "Invoice" (Company.Prefix, Company.Last_Invoice),
    /// "Receipt" (Company_Parameter 'Receipt_Prifix' / Company_Parameter 4, Company.Last_Receipt_No)
    /// or "Expenses" (Company_Parameter 'Expenses Prefix', which keeps no last number).
    /// </summary>
    public partial class ResetPrefixLastInvoice : Form
    {
        string Type; long Company_ID; string Name1; object Code; string LastColumn;

        public ResetPrefixLastInvoice(string Type, long Company_ID)
        {
            this.Type = Type;
            this.Company_ID = Company_ID;
            InitializeComponent();
            this.Text = "Reset " + Type + " Prefix";
            // Any Type other than "Receipt", including "Invoice", gets "Expenses Prefix", but the
            // Invoice paths read and write Company.Prefix instead.
            Name1 = Type == "Receipt" ? "Receipt_Prifix" : "Expenses Prefix";
            // Non-receipt types get NULL, and in SQL a comparison with NULL is never true, so
            // Expenses rows are matched by name alone.
            Code = Type == "Receipt" ? (object)4 : DBNull.Value;
            // An empty column name marks a type with no last number; the checks below skip that
            // field.
            LastColumn = Type == "Invoice" ? "Last_Invoice" : Type == "Receipt" ? "Last_Receipt_No" : "";
            label2.Visible = textBox2.Visible = LastColumn != "";
            try
            {
                DataTable dt = Type == "Invoice" ? SqlParam.Select("select Prefix from Company where Company_ID = @p0", Company_ID) : SqlParam.Select("select Parameter_Value from Company_Parameter where Parameter_ID = @p0 and (Parameter_Name = @p1 or Company_Parameter = @p2)", Company_ID, Name1, Code);
                if (dt.Rows.Count > 0) { textBox1.Text = dt.Rows[0][0].ToString(); }
                // The column name comes only from the two fixed names above; a missing company row
                // throws at Rows[0] and the empty catch swallows it.
                if (LastColumn != "") { textBox2.Text = SqlParam.Select("select " + LastColumn + " from Company where Company_ID = @p0", Company_ID).Rows[0][0].ToString(); }
            }
            catch { }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                long last = 0;
                // Trimmed text must parse as a whole number of zero or more: "12" passes, "-1" and
                // "abc" are refused. For Expenses this is skipped and last stays 0, unused.
                if (LastColumn != "" && (!long.TryParse(textBox2.Text.Trim(), out last) || last < 0))
                {
                    MessageBox.Show("Please enter valid last number.");
                    return;
                }
                if (Type == "Invoice")
                {
                    SqlParam.Execute("update Company set Prefix = @p0 where Company_ID = @p1", textBox1.Text.Trim(), Company_ID);
                }
                else if (SqlParam.Execute("update Company_Parameter set Parameter_Value = @p3 where Parameter_ID = @p0 and (Parameter_Name = @p1 or Company_Parameter = @p2)", Company_ID, Name1, Code, textBox1.Text.Trim()) == 0)
                {
                    // Reached only when the update matched no row; the parameter order maps Name1
                    // to Parameter_Name and Code to Company_Parameter, so an Expenses row is
                    // inserted with a NULL code.
                    SqlParam.Execute("insert into Company_Parameter (Parameter_ID,Company_Parameter,Parameter_Name,Parameter_Value) values (@p0,@p2,@p1,@p3)", Company_ID, Name1, Code, textBox1.Text.Trim());
                }
                if (LastColumn != "")
                {
                    // Runs after the prefix write, so the prefix is already saved if this step
                    // throws.
                    SqlParam.Execute("update Company set " + LastColumn + " = @p0 where Company_ID = @p1", last, Company_ID);
                }
                MessageBox.Show("Save Successfully");
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Prefix :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Text = "Last Number :";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(110, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(200, 20);
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(110, 42);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(200, 20);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(220, 74);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 28);
            this.button1.Text = "Save";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ResetPrefixLastInvoice
            // 
            this.ClientSize = new System.Drawing.Size(324, 114);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ResetPrefixLastInvoice";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button button1;
    }
}
