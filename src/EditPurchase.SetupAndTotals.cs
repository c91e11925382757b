/*
 * Loads a stored purchase into the edit form and keeps the invoice total boxes in step with the
 * grid. The constructor fills the vendor list, the header fields and the item column's choices. It
 * then adds one grid row per stored line, in the same column order the save handler writes back,
 * and finally totals them with Calcinvoice1. The fields set here are shared with the menu and save
 * handlers.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class EditPurchase : Form
    {
        /// <summary>
        /// This is the log file that every catch block in the form appends to.
        /// </summary>
        string file = Application.StartupPath + "\\Setting\\log.txt";
        /// <summary>
        /// This is the company window whose lists are refreshed after a save.
        /// </summary>
        OpenCompany form;
        long Company_ID;
        string Invoice_ID;
        /// <summary>
        /// This holds the last right-click hit on the line grid, read later by f_ItemClicked1.
        /// </summary>
        DataGridView.HitTestInfo hittestinfo1;

        public EditPurchase(OpenCompany form, long Company_ID, string Invoice_ID)
        {
            this.form = form;
            this.Company_ID = Company_ID;
            this.Invoice_ID = Invoice_ID;
            InitializeComponent();
            // When no purchase matches, the constructor stops here and the form opens with its
            // designer defaults.
            DataTable dt = SqlParam.Select("select * from Invoice_Purchase where Invoice_ID = @p0 and Company_ID = @p1", Invoice_ID, Company_ID);
            if (dt.Rows.Count == 0) return;
            DataRow r = dt.Rows[0];
            comboBox3.DataSource = Database.SelectContactList(Company_ID);
            comboBox3.DisplayMember = "Business_Name";
            comboBox3.ValueMember = "ID";
            // Vendor_Name holds the contact ID, matched against the list's ID values; the save
            // handler writes SelectedValue back to it.
            comboBox3.SelectedValue = Convert.ToInt64(r["Vendor_Name"]);
            PurchaseInvoiceID.Text = Invoice_ID;
            dateTimePicker4.Value = Convert.ToDateTime(r["Invoice_Date"]);
            dateTimePicker3.Value = Convert.ToDateTime(r["Due_Date"]);
            PurchaseReference.Text = r["Reference"].ToString();
            comboBox4.Text = r["Terms"].ToString();
            PurchaseGST.Text = r["GSTIN"].ToString();
            DataGridViewComboBoxColumn c0 = (DataGridViewComboBoxColumn)dataGridView4.Columns[0];
            // The item column's choices are set before any row is added, so the ID values placed
            // in column 0 have entries to match.
            c0.DataSource = Database.SelectItemList(Company_ID);
            c0.DisplayMember = "Item_Description";
            c0.ValueMember = "ID";
            // The select order mirrors grid columns 0 to 18: the literal 'Add' fills column 1, and
            // QUT*Discount rebuilds the unstored discount amount in column 7. Example: QUT 5 at
            // Discount 2 gives 10.
            foreach (DataRow l in SqlParam.Select("select Item_Description,'Add',Item_Type,HSN,QUT,Rate_Item,Discount,QUT*Discount,Taxable_Value,CGST_Per,CGST_Amt,SGST_Per,SGST_Amt,IGST_Per,IGST_Amt,CESS_Per,CESS_Amt,Total,Item_Notes from Invoice_Purchase_List where Invoice_ID = @p0 and Company_ID = @p1 order by ID", Invoice_ID, Company_ID).Rows)
                dataGridView4.Rows.Add(l.ItemArray);
            Calcinvoice1();
        }

        /// <summary>
        /// Sums the purchase lines (all but the grid's new-row) into the total boxes, as
        /// EditInvoiceSale.Calcinvoice does for sales.
        /// </summary>
        public void Calcinvoice1()
        {
            try
            {
                double Invoiceval = 0, totdisc = 0, Totaltaval = 0, TotaligstVal = 0, TotalSGGSTVal = 0, TotalCGGSTVal = 0, TotaCessVal = 0;
                // The loop skips the trailing new-row and any line whose item cell is blank.
                for (int i = 0; i < dataGridView4.Rows.Count - 1; i++)
                {
                    if (dataGridView4.Rows[i].Cells[0].Value.ToString() != "")
                    {
                        Invoiceval = Invoiceval + Convert.ToDouble(dataGridView4.Rows[i].Cells[17].Value.ToString());
                        totdisc = totdisc + Convert.ToDouble(dataGridView4.Rows[i].Cells[7].Value.ToString());
                        Totaltaval = Totaltaval + Convert.ToDouble(dataGridView4.Rows[i].Cells[8].Value.ToString());
                        TotaligstVal = TotaligstVal + Convert.ToDouble(dataGridView4.Rows[i].Cells[14].Value.ToString());
                        TotalSGGSTVal = TotalSGGSTVal + Convert.ToDouble(dataGridView4.Rows[i].Cells[12].Value.ToString());
                        TotalCGGSTVal = TotalCGGSTVal + Convert.ToDouble(dataGridView4.Rows[i].Cells[10].Value.ToString());
                        TotaCessVal = TotaCessVal + Convert.ToDouble(dataGridView4.Rows[i].Cells[16].Value.ToString());
                    }
                }
                PurchaseTotal.Text = Invoiceval.ToString("F");
                PurchaseTotalDiscount.Text = totdisc.ToString("F");
                PurchaseTotalTaxable.Text = Totaltaval.ToString("F");
                PurchaseTotalIGST.Text = TotaligstVal.ToString("F");
                PurchaseTotalCGST.Text = TotalCGGSTVal.ToString("F");
                PurchaseTotalSGST.Text = TotalSGGSTVal.ToString("F");
                PurchaseTotalCESS.Text = TotaCessVal.ToString("F");
                // The grand total is the same sum as the total, with nothing added on top. "F"
                // writes two decimals, so 1234.5 shows as 1234.50.
                PurchaseTotalGrand.Text = Invoiceval.ToString("F");
            }
            catch (Exception ex)
            {
                // The boxes are written only after the loop, so a failure inside it is logged and
                // leaves them as they were.
                System.IO.File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
