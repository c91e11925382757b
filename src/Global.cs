/*
 * Lists the companies, adds new ones, opens a chosen one in its own OpenCompany window, and stores
 * the password with its three ask-before switches. The constructor loads the switches, the company
 * list and the state choices. The add and save handlers write to the database and then reload, so
 * the grid and the public flags follow the stored data.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// The main window: the companies of the Company table, adding one, opening one in OpenCompany,
    /// and the password with the three switches that decide where it is asked (kept in Password_Setting).
    /// </summary>
    public partial class Global : Form
    {
        /// <summary>
        /// Set in the constructor to the most recently created Global, so other code can reach this
        /// window.
        /// </summary>
        public static Global f;

        public bool checklogin = false;
        public bool editenadispass = false;
        public bool deletenadispass = false;
        public bool adjustenadispass = false;

        public Global()
        {
            // Must run first, because LoadSetting and LoadCompany write to the check boxes and
            // grid it creates.
            InitializeComponent();
            f = this;
            LoadSetting();
            LoadCompany();
            DataTable dt = Database.Select("Select State_Name from States order by State_Name");
            foreach (DataRow dr in dt.Rows)
                comboBox1.Items.Add(dr[0].ToString());
        }

        internal void LoadSetting()
        {
            DataTable dt = Database.Select("Select Password, editenadispass, deletenadispass, adjustenadispass from Password_Setting");
            // With no settings row, the flags keep their false defaults.
            if (dt.Rows.Count == 0)
                return;
            // Only the first row is read, and a stored 1 turns a switch on while any other number
            // turns it off. Each public flag is set together with its check box.
            editenadispass = checkBox1.Checked = Convert.ToInt32(dt.Rows[0][1]) == 1;
            deletenadispass = checkBox2.Checked = Convert.ToInt32(dt.Rows[0][2]) == 1;
            adjustenadispass = checkBox3.Checked = Convert.ToInt32(dt.Rows[0][3]) == 1;
        }

        internal void LoadCompany()
        {
            dataGridView1.DataSource = Database.Select("Select Company_ID, Company_Name, GSTIN, Company_State from Company order by Company_Name");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Trim() == "" || comboBox1.Text == "")
            {
                MessageBox.Show("Enter the company name and choose its state.");
                return;
            }
            // GSTIN and PAN are upper-cased before saving, and the logo is stored as the chosen
            // file path.
            SqlParam.Execute("Insert into Company (Company_Name, Company_Address, Company_State, GSTIN, PAN, Mobile, Photos) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                textBox1.Text.Trim(), textBox2.Text.Trim(), comboBox1.Text, textBox3.Text.Trim().ToUpper(), textBox4.Text.Trim().ToUpper(), textBox5.Text.Trim(), textBox6.Text.Trim());
            textBox1.Text = textBox2.Text = textBox3.Text = textBox4.Text = textBox5.Text = textBox6.Text = "";
            LoadCompany();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (dataGridView1.CurrentRow == null)
                return;
            // Cells 0 and 1 hold Company_ID and Company_Name, following the column order of
            // LoadCompany's select. Each click opens a separate window.
            OpenCompany oc = new OpenCompany(Convert.ToInt64(dataGridView1.CurrentRow.Cells[0].Value), dataGridView1.CurrentRow.Cells[1].Value.ToString());
            oc.Show();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp";
            if (fd.ShowDialog() == DialogResult.OK)
                textBox6.Text = fd.FileName;
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // A blank password box keeps the stored password, so the switches can be saved on
            // their own.
            if (textBox7.Text != "")
                SqlParam.Execute("Update Password_Setting set Password = @p0", textBox7.Text);
            SqlParam.Execute("Update Password_Setting set editenadispass = @p0, deletenadispass = @p1, adjustenadispass = @p2",
                checkBox1.Checked ? 1 : 0, checkBox2.Checked ? 1 : 0, checkBox3.Checked ? 1 : 0);
            textBox7.Text = "";
            // Reloads so the public flags match what was just written.
            LoadSetting();
            MessageBox.Show("Saved.");
        }
    }
}
