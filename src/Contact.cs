/*
 * Builds the entry form at run time, inserts one contact for a company and then writes the result
 * into controls owned by the calling OpenCompany screen. The constructor only stores references to
 * the caller's pickers, adapter, data set, label and form, and the save handler changes those
 * objects directly. The states are loaded after InitializeComponent, because comboBox2 exists only
 * once that call has run.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// "Add Contact" window opened while billing. Saves one ContactList row, then rebinds the
    /// caller's contact pickers (keeping what each had selected) and reloads the caller's contact
    /// page through its adapter when no search is active.
    /// </summary>
    public partial class Contact : Form
    {
        string Type; long Company_ID; ComboBox[] combos; DataGridView dataGridView; SQLiteDataAdapter sda; DataSet ds;
        int pagerecord; long pagecounnter; ToolStripLabel pageLabel; long itemcount; string searchText; ToolStripTextBox searchBox; OpenCompany form;

        /// <summary>
        /// Company_ID arrives as text and goes through Convert.ToInt64, so a non-numeric value
        /// throws before the window is built. The six pickers are kept together in combos so they
        /// can be rebound after a save.
        /// </summary>
        public Contact(string Type, string Company_ID, ComboBox comboBox1, ComboBox comboBox3, DataGridView dataGridView, SQLiteDataAdapter sda, DataSet ds, int pagerecord, long pagecounnter, ToolStripLabel pageLabel, long itemcount, string searchText, ToolStripTextBox searchBox, OpenCompany form, ComboBox comboBox5, ComboBox comboBox8, ComboBox comboBox9, ComboBox comboBox11)
        {
            this.Type = Type;
            this.Company_ID = Convert.ToInt64(Company_ID);
            this.combos = new ComboBox[] { comboBox1, comboBox3, comboBox5, comboBox8, comboBox9, comboBox11 };
            this.dataGridView = dataGridView;
            this.sda = sda;
            this.ds = ds;
            this.pagerecord = pagerecord;
            this.pagecounnter = pagecounnter;
            this.pageLabel = pageLabel;
            this.itemcount = itemcount;
            this.searchText = searchText;
            this.searchBox = searchBox;
            this.form = form;
            InitializeComponent();
            DataTable states = Database.Select("select State_Name from States order by State_Name");
            // comboBox2 is a DropDownList, so State is saved as one of these names or as empty
            // text.
            for (int i = 0; i < states.Rows.Count; i++) { comboBox2.Items.Add(states.Rows[i][0].ToString()); }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Only Business Name is required. It is trimmed, and GSTIN is trimmed and
                // upper-cased, so " ab12 " is saved as "AB12". The other values are saved as
                // typed.
                if (textBoxes[0].Text.Trim() == "")
                {
                    MessageBox.Show("Please Enter Business Name.");
                    return;
                }
                // Same columns as the bulk contact upload; Contact_ID holds the company.
                if (SqlParam.Execute("insert into ContactList (Contact_ID,Contact_Type,Business_Name,Contact_Person,GSTIN,Mobile_No,State,Address,Pincode,City,Email_ID,Landline_NO,User_ID,AadharCard,PANCard,Category) values (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15)",
                    Company_ID, comboBox1.Text, textBoxes[0].Text.Trim(), textBoxes[1].Text, textBoxes[2].Text.Trim().ToUpper(), textBoxes[3].Text, comboBox2.Text, textBoxes[4].Text, textBoxes[5].Text, textBoxes[6].Text, textBoxes[7].Text, textBoxes[8].Text, textBoxes[9].Text, textBoxes[10].Text, textBoxes[11].Text, textBoxes[12].Text) > 0)
                {
                    // Each picker's selected ID is read before its DataSource is replaced and then
                    // put back, because rebinding changes the selection. A picker that had nothing
                    // selected is set to -1, so it stays empty.
                    foreach (ComboBox combo in combos)
                    {
                        object selected = combo.SelectedValue;
                        combo.DataSource = Database.SelectContactList(Company_ID);
                        combo.DisplayMember = "Business_Name";
                        combo.ValueMember = "ID";
                        if (selected != null) { combo.SelectedValue = selected; } else { combo.SelectedIndex = -1; }
                    }
                    // The caller's page is reloaded only when its search box still shows the text
                    // "Search" and a data set with a table was passed. Fill uses the same offset
                    // and page size.
                    if (searchText == "Search" && sda != null && ds != null && ds.Tables.Count > 0)
                    {
                        ds.Clear();
                        sda.Fill(ds, Convert.ToInt32(pagecounnter), pagerecord, ds.Tables[0].TableName);
                        itemcount = Convert.ToInt64(SqlParam.Select("select count(*) from ContactList where Contact_ID = @p0", Company_ID).Rows[0][0]);
                        form.itemcount1 = itemcount;
                        // With offset 20 and rows present, the label reads "21 To n"; on an empty
                        // page it reads "20 To n".
                        pageLabel.Text = (ds.Tables[0].Rows.Count == 0 ? pagecounnter : pagecounnter + 1) + " To " + itemcount;
                    }
                    MessageBox.Show("Save Successfully");
                    this.Close();
                }
                else
                {
                    MessageBox.Show("Fail");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "\n" + ex.Message);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each text box index follows the names array, from 0 (Business Name) to 12 (Category).
        /// button1_Click reads the boxes by these indexes, so reordering names changes which column
        /// each value is saved to.
        /// </summary>
        private void InitializeComponent()
        {
            string[] names = { "Business Name *", "Contact Person", "GSTIN", "Mobile No", "Address", "Pincode", "City", "Email ID", "Landline No", "User ID", "Aadhar Card", "PAN Card", "Category" };
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.textBoxes = new System.Windows.Forms.TextBox[names.Length];
            this.SuspendLayout();
            // 
            // comboBox1 (Contact Type), comboBox2 (State), textBoxes: one label and text box a row
            // 
            this.comboBox1.Items.AddRange(new object[] { "Customer", "Vendor" });
            this.comboBox1.Location = new System.Drawing.Point(150, 12);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(300, 21);
            this.comboBox1.Text = "Customer";
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Location = new System.Drawing.Point(150, 40);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(300, 21);
            this.Controls.Add(new System.Windows.Forms.Label() { Text = "Contact Type :", Location = new System.Drawing.Point(12, 15), AutoSize = true });
            this.Controls.Add(new System.Windows.Forms.Label() { Text = "State :", Location = new System.Drawing.Point(12, 43), AutoSize = true });
            for (int i = 0; i < names.Length; i++)
            {
                this.Controls.Add(new System.Windows.Forms.Label() { Text = names[i] + " :", Location = new System.Drawing.Point(12, 71 + i * 28), AutoSize = true });
                this.textBoxes[i] = new System.Windows.Forms.TextBox();
                this.textBoxes[i].Location = new System.Drawing.Point(150, 68 + i * 28);
                this.textBoxes[i].Name = "textBox" + (i + 1);
                this.textBoxes[i].Size = new System.Drawing.Size(300, 20);
                this.Controls.Add(this.textBoxes[i]);
            }
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(262, 436);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 28);
            this.button1.Text = "Save";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(360, 436);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(90, 28);
            this.button2.Text = "Cancel";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Contact
            // 
            this.ClientSize = new System.Drawing.Size(466, 476);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Contact";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Contact";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.TextBox[] textBoxes;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
