/*
 * Builds a form of labelled inputs from field specs and saves them to one table row, keyed by
 * company or by company and template name. InitializeComponent turns each spec into a control, and
 * LoadRow copies the matching row's columns into those controls. Save runs an update when the row
 * exists and an insert otherwise. Names and Boxes are parallel arrays, where entry i of each
 * belongs to field spec i.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// Window editing the company's row of one messaging settings table (or, with NameColumn, one
    /// row per template name). A field "X?" is a check box, "X*" a multi-line box and "X|a|b" a
    /// choice of a or b.
    /// </summary>
    public partial class MessagingSetting : Form
    {
        long Company_ID;
        string Table, Key, NameColumn;
        string[] Names;
        Control[] Boxes;
        private ComboBox comboBox1;
        private Button button1;

        public MessagingSetting(long Company_ID, string Title, string Table, string Key, string NameColumn, params string[] Fields)
        {
            this.Company_ID = Company_ID;
            this.Table = Table;
            this.Key = Key;
            this.NameColumn = NameColumn;
            InitializeComponent(Title, Fields);
            // With a name column, the list is filled with the company's existing names, and the
            // fields stay blank until a name is picked from the list, which calls LoadRow.
            if (NameColumn != null)
            {
                foreach (DataRow r in SqlParam.Select("select " + NameColumn + " from " + Table + " where " + Key + " = @p0", Company_ID).Rows)
                {
                    comboBox1.Items.Add(r[0].ToString());
                }
            }
            else
            {
                LoadRow();
            }
        }

        string Where
        {
            // @p0 is the company and @p1 the name, which is the order KeyValues returns them in.
            get { return " where " + Key + " = @p0" + (NameColumn != null ? " and " + NameColumn + " = @p1" : ""); }
        }

        List<object> KeyValues()
        {
            List<object> v = new List<object> { Company_ID };
            if (NameColumn != null) v.Add(comboBox1.Text.Trim());
            return v;
        }

        private void LoadRow()
        {
            DataTable dt = SqlParam.Select("select * from " + Table + Where, KeyValues().ToArray());
            for (int i = 0; i < Names.Length; i++)
            {
                // When no row matches, every text becomes empty and every check box is cleared by
                // the catch below.
                string s = dt.Rows.Count > 0 ? dt.Rows[0][Names[i]].ToString() : "";
                if (Boxes[i] is CheckBox)
                {
                    // Only text that Convert.ToBoolean accepts, such as True, can check the box.
                    // Anything else, including empty text, leaves it unchecked.
                    try { ((CheckBox)Boxes[i]).Checked = Convert.ToBoolean(s); } catch { ((CheckBox)Boxes[i]).Checked = false; }
                }
                else
                {
                    Boxes[i].Text = s;
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                if (NameColumn != null && comboBox1.Text.Trim() == "")
                {
                    MessageBox.Show("Please enter Template Name.");
                    return;
                }
                List<object> v = KeyValues();
                // Field i takes parameter @p(k+i), after the k key values. For an email template k
                // is 2, so Subject is @p2 and Body is @p3, and the update sets Subject = @p2,Body
                // = @p3 where Email_ID = @p0 and Template_Name = @p1.
                int k = v.Count;
                bool exists = Convert.ToInt64(SqlParam.Select("select count(*) from " + Table + Where, v.ToArray()).Rows[0][0]) > 0;
                string set = "", cols = Key + (NameColumn != null ? "," + NameColumn : ""), vals = NameColumn != null ? "@p0,@p1" : "@p0";
                for (int i = 0; i < Names.Length; i++)
                {
                    v.Add(Boxes[i] is CheckBox ? (object)((CheckBox)Boxes[i]).Checked : Boxes[i].Text);
                    set += (i > 0 ? "," : "") + Names[i] + " = @p" + (k + i);
                    cols += "," + Names[i];
                    vals += ",@p" + (k + i);
                }
                SqlParam.Select(exists ? "update " + Table + " set " + set + Where : "insert into " + Table + " (" + cols + ") values (" + vals + ")", v.ToArray());
                // A newly typed name is added to the list so it can be picked later.
                if (NameColumn != null && !comboBox1.Items.Contains(comboBox1.Text.Trim())) comboBox1.Items.Add(comboBox1.Text.Trim());
                MessageBox.Show("Successfully Saved.");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + " ||  " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// A trailing * as in Body* gives a multi-line box 120 high, and the next row then starts
        /// 130 lower instead of 30.
        /// </summary>
        private void InitializeComponent(string Title, string[] Fields)
        {
            this.comboBox1 = new ComboBox();
            this.button1 = new Button();
            this.Names = new string[Fields.Length];
            this.Boxes = new Control[Fields.Length];
            this.SuspendLayout();
            int y = 12;
            if (NameColumn != null)
            {
                this.Controls.Add(new Label { Location = new System.Drawing.Point(12, y + 3), Size = new System.Drawing.Size(110, 20), Text = "Template Name" });
                this.comboBox1.Location = new System.Drawing.Point(130, y);
                this.comboBox1.Size = new System.Drawing.Size(300, 21);
                this.comboBox1.SelectedIndexChanged += (s, e) => LoadRow();
                this.Controls.Add(this.comboBox1);
                y += 30;
            }
            for (int i = 0; i < Fields.Length; i++)
            {
                string[] f = Fields[i].Split('|');
                Names[i] = f[0].TrimEnd('?', '*');
                this.Controls.Add(new Label { Location = new System.Drawing.Point(12, y + 3), Size = new System.Drawing.Size(110, 20), Text = Names[i].Replace('_', ' ') });
                if (f[0].EndsWith("?"))
                {
                    Boxes[i] = new CheckBox();
                }
                else if (f.Length > 1)
                {
                    ComboBox c = new ComboBox();
                    for (int j = 1; j < f.Length; j++) c.Items.Add(f[j]);
                    Boxes[i] = c;
                }
                else
                {
                    TextBox t = new TextBox();
                    t.Multiline = f[0].EndsWith("*");
                    t.ScrollBars = ScrollBars.Vertical;
                    if (Names[i] == "Password") t.PasswordChar = '*';
                    Boxes[i] = t;
                }
                Boxes[i].Location = new System.Drawing.Point(130, y);
                Boxes[i].Size = new System.Drawing.Size(300, f[0].EndsWith("*") ? 120 : 21);
                this.Controls.Add(Boxes[i]);
                y += f[0].EndsWith("*") ? 130 : 30;
            }
            this.button1.Location = new System.Drawing.Point(350, y);
            this.button1.Size = new System.Drawing.Size(80, 26);
            this.button1.Text = "Save";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.Controls.Add(this.button1);
            this.ClientSize = new System.Drawing.Size(444, y + 38);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Title;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
