using System.Windows.Forms;

namespace TalreFen
{
    public partial class Global
    {
        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.label2 = new Label();
            this.textBox2 = new TextBox();
            this.label3 = new Label();
            this.comboBox1 = new ComboBox();
            this.label4 = new Label();
            this.textBox3 = new TextBox();
            this.label5 = new Label();
            this.textBox4 = new TextBox();
            this.label6 = new Label();
            this.textBox5 = new TextBox();
            this.label7 = new Label();
            this.textBox6 = new TextBox();
            this.button3 = new Button();
            this.button1 = new Button();
            this.button2 = new Button();
            this.label8 = new Label();
            this.textBox7 = new TextBox();
            this.checkBox1 = new CheckBox();
            this.checkBox2 = new CheckBox();
            this.checkBox3 = new CheckBox();
            this.button4 = new Button();
            this.SuspendLayout();
            // dataGridView1
            this.dataGridView1.Location = new System.Drawing.Point(12, 12);
            this.dataGridView1.Size = new System.Drawing.Size(460, 300);
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler((s, e) => this.button2_Click(s, e));
            // button2
            this.button2.Location = new System.Drawing.Point(12, 320);
            this.button2.Size = new System.Drawing.Size(460, 30);
            this.button2.Text = "Open Company";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // company fields
            int y = 12;
            foreach (var pair in new Control[][] {
                new Control[] { label1, textBox1 }, new Control[] { label2, textBox2 }, new Control[] { label3, comboBox1 },
                new Control[] { label4, textBox3 }, new Control[] { label5, textBox4 }, new Control[] { label6, textBox5 },
                new Control[] { label7, textBox6 } })
            {
                pair[0].Location = new System.Drawing.Point(490, y + 3);
                pair[0].Size = new System.Drawing.Size(90, 20);
                pair[1].Location = new System.Drawing.Point(585, y);
                pair[1].Size = new System.Drawing.Size(220, 22);
                y += 30;
            }
            this.label1.Text = "Company Name";
            this.label2.Text = "Address";
            this.label3.Text = "State";
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.label4.Text = "GSTIN";
            this.label5.Text = "PAN";
            this.label6.Text = "Mobile";
            this.label7.Text = "Logo";
            this.textBox6.Size = new System.Drawing.Size(185, 22);
            this.button3.Location = new System.Drawing.Point(775, 192);
            this.button3.Size = new System.Drawing.Size(30, 22);
            this.button3.Text = "...";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.button1.Location = new System.Drawing.Point(585, 225);
            this.button1.Size = new System.Drawing.Size(220, 28);
            this.button1.Text = "Add Company";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // password and switches
            this.label8.Location = new System.Drawing.Point(490, 273);
            this.label8.Size = new System.Drawing.Size(90, 20);
            this.label8.Text = "Password";
            this.textBox7.Location = new System.Drawing.Point(585, 270);
            this.textBox7.Size = new System.Drawing.Size(220, 22);
            this.textBox7.PasswordChar = '*';
            this.checkBox1.Location = new System.Drawing.Point(585, 296);
            this.checkBox1.Size = new System.Drawing.Size(220, 22);
            this.checkBox1.Text = "Ask before editing an invoice";
            this.checkBox2.Location = new System.Drawing.Point(585, 318);
            this.checkBox2.Size = new System.Drawing.Size(220, 22);
            this.checkBox2.Text = "Ask before delete mode";
            this.checkBox3.Location = new System.Drawing.Point(585, 340);
            this.checkBox3.Size = new System.Drawing.Size(220, 22);
            this.checkBox3.Text = "Ask before adjusting a balance";
            this.button4.Location = new System.Drawing.Point(585, 366);
            this.button4.Size = new System.Drawing.Size(220, 28);
            this.button4.Text = "Save Password Setting";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // Global
            this.ClientSize = new System.Drawing.Size(820, 405);
            this.Controls.AddRange(new Control[] { dataGridView1, button2, label1, textBox1, label2, textBox2, label3, comboBox1, label4, textBox3,
                label5, textBox4, label6, textBox5, label7, textBox6, button3, button1, label8, textBox7, checkBox1, checkBox2, checkBox3, button4 });
            this.Text = "Companies";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        internal DataGridView dataGridView1;
        internal Label label1, label2, label3, label4, label5, label6, label7, label8;
        internal TextBox textBox1, textBox2, textBox3, textBox4, textBox5, textBox6, textBox7;
        internal ComboBox comboBox1;
        internal Button button1, button2, button3, button4;
        internal CheckBox checkBox1, checkBox2, checkBox3;
    }
}
