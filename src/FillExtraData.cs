/*
 * Shows a grid of extra invoice fields for the user to fill in, and on OK copies the typed values
 * into a grid supplied by the caller. The constructor builds one labelled row per entry of Fields.
 * OK checks the date rows, then rebuilds the caller's grid. That grid is the only state shared
 * with the caller, and its columns are created here the first time it is filled.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// Extra invoice details. On OK the caller's grid gets 41 rows whose column 2 holds the values in
    /// the order of the ExtraData columns after Invoice_ID (EXTRA_ID left out), which is how the
    /// invoice save reads them. Cancel leaves the caller's grid empty.
    /// </summary>
    public partial class FillExtraData : Form
    {
        /// <summary>
        /// extraData is the caller's grid that OK fills.
        /// </summary>
        DataGridView extraData; long Company_ID; OpenCompany form; string Type;

        static readonly string[] Fields = { "TallyFormatExTerms_of_Delivery", "TallyFormatExMode_Terms_of_Payment", "TallyFormatExSuppliers_Ref", "TallyFormatExOther_Reference", "TallyFormatExPurchase_Order_No", "TallyFormatExDated", "TallyLRFormatSuppliers_Ref", "TallyLRFormatMode_Terms_of_Payment", "TallyLRFormatDelivery_Challan", "TallyLRFormatDelivery_Date", "TallyLRFormatPurchase_Order_No", "TallyLRFormatPurchase_Order_Date", "TallyLRFormatTransportation_Mode", "TallyLRFormatTransport_Company", "TallyLRFormatVehicle_No", "TallyLRFormatDespatch_Date", "TallyLRFormatL_R_No", "Tally_FormatDelivery_Note", "Tally_FormatMode_Terms_of_Payment", "Tally_FormatSuppliers_Ref", "Tally_FormatOther_Reference", "Tally_FormatBuyer_Order_No", "Tally_FormatDated", "Tally_FormatDespatch_Document_No", "Tally_FormatDelivery_Note_Date", "Tally_FormatDespatched_Through", "Tally_FormatTerms_of_Delivery", "WithoutGSTPayment_Terms", "Payment_Due_Date", "MultiChallan_No", "MultiChallan_Date", "MultiOrder_No", "MultiOrder_Date", "MultiDespatched_Through", "Consignee_Name", "Consignee_Address", "State_Name", "GSTIN", "Contact_Person", "Contact_Num", "Email" };

        // Rows the save parses as MM-dd-yyyy dates.
        static readonly int[] DateRows = { 5, 9, 11, 15, 22, 24, 28, 30, 32 };

        public FillExtraData(DataGridView extraData, long Company_ID, OpenCompany form, string Type)
        {
            this.extraData = extraData;
            this.Company_ID = Company_ID;
            this.form = form;
            this.Type = Type;
            InitializeComponent();
            for (int i = 0; i < Fields.Length; i++)
            {
                // Builds the label from the field name: TallyLRFormatL_R_No becomes "Tally LR
                // Format : L R No" and MultiChallan_Date becomes "Multi : Challan Date". The
                // prefixes are replaced before underscores become spaces, because Tally_Format
                // would no longer match after that.
                string name = Fields[i].Replace("TallyFormatEx", "Tally Format Ex : ").Replace("TallyLRFormat", "Tally LR Format : ").Replace("Tally_Format", "Tally Format : ").Replace("WithoutGST", "Without GST : ").Replace("Multi", "Multi : ").Replace("_", " ");
                dataGridView1.Rows.Add(i + 1, name + (Array.IndexOf(DateRows, i) >= 0 ? " (MM-dd-yyyy)" : ""), "");
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited, so a value typed without leaving the cell is
            // read below.
            dataGridView1.EndEdit();
            foreach (int i in DateRows)
            {
                string v = (dataGridView1.Rows[i].Cells[2].Value ?? "").ToString().Trim();
                DateTime d;
                // An empty date is allowed, but any other text must match MM-dd-yyyy exactly, so a
                // month above 12 or a different separator is rejected.
                if (v != "" && !DateTime.TryParseExact(v, "MM-dd-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                {
                    MessageBox.Show("Please enter " + dataGridView1.Rows[i].Cells[1].Value + " as MM-dd-yyyy.");
                    // Returns before the caller's grid is touched, so its earlier contents stay as
                    // they were.
                    return;
                }
            }
            // Clearing first means a second OK on the same grid still leaves 41 rows, not 82.
            extraData.Rows.Clear();
            if (extraData.Columns.Count == 0)
            {
                // Without the blank new-row line, the row count and row indexes match Fields
                // exactly.
                extraData.AllowUserToAddRows = false;
                extraData.Columns.Add("No", "No");
                extraData.Columns.Add("Name", "Name");
                extraData.Columns.Add("Value", "Value");
            }
            for (int i = 0; i < Fields.Length; i++)
            {
                // Column 1 gets the raw field name, not the on-screen label. Column 2 gets the
                // trimmed value, and an untouched cell is stored as an empty string.
                extraData.Rows.Add(i + 1, Fields[i], (dataGridView1.Rows[i].Cells[2].Value ?? "").ToString().Trim());
            }
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.Column1, this.Column2, this.Column3 });
            this.dataGridView1.Location = new System.Drawing.Point(12, 12);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(660, 460);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "No";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 40;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Detail";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 300;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Value";
            this.Column3.Name = "Column3";
            this.Column3.Width = 270;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(484, 482);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 28);
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(582, 482);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(90, 28);
            this.button2.Text = "Cancel";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // FillExtraData
            // 
            this.ClientSize = new System.Drawing.Size(684, 522);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FillExtraData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Extra Invoice Detail";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
