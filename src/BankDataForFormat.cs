/*
 * Adds or edits one Bank_Detail_For_Print row of a company, with the mode decided by the type
 * string given at construction. In Edit mode the load handler binds the company's rows to
 * comboBox1, each selection copies that row's fields into the four text boxes, and Save writes
 * them back by ID. In any other mode the combo stays hidden and Save inserts a new row. Load
 * errors go to the log file and save errors to a message box. The form closes only when a row was
 * written.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class BankDataForFormat : Form
    {
        string file = Application.StartupPath + "\\Setting\\log.txt";

        /// <summary>
        /// Print_Bank_ID that scopes the listing, the update and the insert.
        /// </summary>
        long Company_ID;
        /// <summary>
        /// Compared only with "Edit". Any other value, "Add" included, takes the insert path.
        /// </summary>
        string type;

        /// <summary>
        /// The bank details printed on invoices (Bank_Detail_For_Print). type "Add" adds one;
        /// "Edit" picks one in comboBox1 and updates it.
        /// </summary>
        public BankDataForFormat(long Company_ID, string type)
        {
            this.Company_ID = Company_ID;
            this.type = type;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Text = "Select Bank :";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(123, 13);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(300, 24);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 50);
            this.label2.Name = "label2";
            this.label2.Text = "Bank Name :";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(123, 47);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(300, 22);
            this.textBox1.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 84);
            this.label3.Name = "label3";
            this.label3.Text = "Account No :";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(123, 81);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(300, 22);
            this.textBox2.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 118);
            this.label4.Name = "label4";
            this.label4.Text = "IFSC Code :";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(123, 115);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(300, 22);
            this.textBox3.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 152);
            this.label5.Name = "label5";
            this.label5.Text = "Branch :";
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(123, 149);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(300, 22);
            this.textBox4.TabIndex = 4;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(123, 183);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 28);
            this.button1.TabIndex = 5;
            this.button1.Text = "Save";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(231, 183);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 28);
            this.button2.TabIndex = 6;
            this.button2.Text = "Cancel";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // BankDataForFormat
            // 
            this.ClientSize = new System.Drawing.Size(450, 225);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BankDataForFormat";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bank Detail For Print";
            this.Load += new System.EventHandler(this.BankDataForFormat_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;

        private void BankDataForFormat_Load(object sender, EventArgs e)
        {
            try
            {
                // The picker only makes sense when editing, so the label and combo are hidden
                // otherwise.
                label1.Visible = comboBox1.Visible = type == "Edit";
                if (type == "Edit")
                {
                    // Returns the raw columns that the selection handler copies into the text
                    // boxes, plus a Name column used only for display.
                    comboBox1.DataSource = SqlParam.Select("select ID,Bank_Name,Account_No,IFSC_Code,Branch,Bank_Name || ' - ' || Account_No as 'Name' from Bank_Detail_For_Print where Print_Bank_ID = @p0", Company_ID);
                    comboBox1.DisplayMember = "Name";
                    comboBox1.ValueMember = "ID";
                    // With no rows to edit, Save stays disabled, so the update never runs without
                    // a picked row.
                    button1.Enabled = comboBox1.Items.Count > 0;
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType().ToString() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Bound to a DataTable, each item is a DataRowView. Setting DataSource at load raises
            // this event, which fills the boxes from the first row.
            DataRowView r = comboBox1.SelectedItem as DataRowView;
            if (r != null)
            {
                textBox1.Text = r["Bank_Name"].ToString();
                textBox2.Text = r["Account_No"].ToString();
                textBox3.Text = r["IFSC_Code"].ToString();
                textBox4.Text = r["Branch"].ToString();
            }
        }

        /// <summary>
        /// The first bank added for a company is made the active one.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the bank name is required. Account number, IFSC code and branch may be
                // saved blank.
                if (textBox1.Text.Trim() == "")
                {
                    MessageBox.Show("Enter Bank Name.");
                    return;
                }
                int result;
                if (type == "Edit")
                {
                    // Matching Print_Bank_ID as well as ID keeps the update inside this company. A
                    // row that no longer matches yields 0 and shows "Fail".
                    result = SqlParam.Execute("update Bank_Detail_For_Print set Bank_Name = @p0,Account_No = @p1,IFSC_Code = @p2,Branch = @p3 where ID = @p4 and Print_Bank_ID = @p5", textBox1.Text.Trim(), textBox2.Text.Trim(), textBox3.Text.Trim(), textBox4.Text.Trim(), comboBox1.SelectedValue, Company_ID);
                }
                else
                {
                    // The subquery count(*) = 0 evaluates to 1 while the company has no rows yet,
                    // and to 0 once it has any. So a second bank is stored with Active 0. @p0 is
                    // used twice: as Print_Bank_ID and in the subquery filter.
                    result = SqlParam.Execute("insert into Bank_Detail_For_Print (Print_Bank_ID,Bank_Name,Account_No,IFSC_Code,Branch,Active) values(@p0,@p1,@p2,@p3,@p4,(select count(*) = 0 from Bank_Detail_For_Print where Print_Bank_ID = @p0))", Company_ID, textBox1.Text.Trim(), textBox2.Text.Trim(), textBox3.Text.Trim(), textBox4.Text.Trim());
                }
                // result is the affected row count, so only a written row counts as success and
                // closes the form.
                MessageBox.Show(result > 0 ? "Save Success" : "Fail");
                if (result > 0)
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message.ToString());
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
