/*
 * Asks whether to delete the named kind of data. On Yes it raises the matching delete flag on the
 * OpenCompany window it was given, and No closes without changing anything.
 */
using System;
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// Confirmation before a delete job; Yes sets the window's flag for that job.
    /// </summary>
    public class Form2 : Form
    {
        OpenCompany form;
        string type;
        private Label label1;
        private Button button1;
        private Button button2;

        /// <summary>
        /// type appears in the question text and also selects the flag.
        /// </summary>
        public Form2(OpenCompany form, string type)
        {
            this.form = form;
            this.type = type;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Text = "Are you sure you want to delete " + type + " data?";
            this.button1.Location = new System.Drawing.Point(60, 60);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 25);
            this.button1.Text = "Yes";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Location = new System.Drawing.Point(160, 60);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 25);
            this.button2.Text = "No";
            this.button2.Click += new EventHandler(this.button2_Click);
            this.ClientSize = new System.Drawing.Size(300, 100);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form2";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Delete";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Most type names match their flag, but Sales sets deleteInvoice. A type not listed
            // here sets no flag, yet the window still closes.
            switch (type)
            {
                case "All": form.deleteAll = true; break;
                case "Contact": form.deleteContact = true; break;
                case "Item": form.deleteItem = true; break;
                case "Sales": form.deleteInvoice = true; break;
                case "Purchase": form.deletePurchase = true; break;
                case "Receipt": form.deleteReceipt = true; break;
                case "Account": form.deleteAccount = true; break;
                case "Inventory": form.deleteInventory = true; break;
                case "BANK": form.deleteBank = true; break;
                case "SMTP": form.deleteSMTP = true; break;
                case "SMS": form.deleteSMS = true; break;
                case "SMST": form.deleteSMST = true; break;
                case "SMTPT": form.deleteSMTPT = true; break;
            }
            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
