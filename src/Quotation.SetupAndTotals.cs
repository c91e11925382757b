/*
 * Sets up the quotation form and totals its lines. The constructor binds the grid's item column to
 * the company's item list, showing Item_Description and storing ID. A line's Value is therefore
 * the item ID, while its FormattedValue is the description FillLine looks items up by. Calcinvoice
 * adds up the discount, taxable, tax and total columns of every line with an item and writes each
 * sum to its box.
 */
using System;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class Quotation : Form
    {
        /// <summary>
        /// The catch blocks of this form append to this log file, in a Setting folder beside the
        /// program.
        /// </summary>
        string file = Application.StartupPath + "\\Setting\\log.txt";
        long Company_ID;
        /// <summary>
        /// dataGridView3_MouseClick sets this on a right-click, and f_ItemClicked reads the row
        /// from it.
        /// </summary>
        DataGridView.HitTestInfo hittestinfo;

        public Quotation(long Company_ID)
        {
            this.Company_ID = Company_ID;
            // InitializeComponent creates dataGridView3, so the column binding has to follow it.
            InitializeComponent();
            DataGridViewComboBoxColumn c0 = (DataGridViewComboBoxColumn)dataGridView3.Columns[0];
            c0.DataSource = Database.SelectItemList(Company_ID);
            c0.DisplayMember = "Item_Description";
            c0.ValueMember = "ID";
        }

        /// <summary>
        /// Sums the quotation lines (all but the grid's new-row) into the total boxes, as
        /// EditInvoiceSale.Calcinvoice does.
        /// </summary>
        public void Calcinvoice()
        {
            try
            {
                double Invoiceval = 0, totdisc = 0, Totaltaval = 0, TotaligstVal = 0, TotalSGGSTVal = 0, TotalCGGSTVal = 0, TotaCessVal = 0;
                for (int i = 0; i < dataGridView3.Rows.Count - 1; i++)
                {
                    // A line whose item or amount cells are null throws here, and the catch leaves
                    // every total box showing its old text.
                    if (dataGridView3.Rows[i].Cells[0].Value.ToString() != "")
                    {
                        Invoiceval = Invoiceval + Convert.ToDouble(dataGridView3.Rows[i].Cells[17].Value.ToString());
                        totdisc = totdisc + Convert.ToDouble(dataGridView3.Rows[i].Cells[7].Value.ToString());
                        Totaltaval = Totaltaval + Convert.ToDouble(dataGridView3.Rows[i].Cells[8].Value.ToString());
                        TotaligstVal = TotaligstVal + Convert.ToDouble(dataGridView3.Rows[i].Cells[14].Value.ToString());
                        TotalSGGSTVal = TotalSGGSTVal + Convert.ToDouble(dataGridView3.Rows[i].Cells[12].Value.ToString());
                        TotalCGGSTVal = TotalCGGSTVal + Convert.ToDouble(dataGridView3.Rows[i].Cells[10].Value.ToString());
                        TotaCessVal = TotaCessVal + Convert.ToDouble(dataGridView3.Rows[i].Cells[16].Value.ToString());
                    }
                }
                // "F" writes fixed-point numbers with the culture's usual count of decimals, for
                // example 336.3 as 336.30 where that count is two.
                TotalInvoce.Text = Invoiceval.ToString("F");
                TotalDiscount.Text = totdisc.ToString("F");
                TotalTaxable.Text = Totaltaval.ToString("F");
                TotalIGST.Text = TotaligstVal.ToString("F");
                TotalCGST.Text = TotalCGGSTVal.ToString("F");
                TotalSGST.Text = TotalSGGSTVal.ToString("F");
                TotalCESS.Text = TotaCessVal.ToString("F");
                // The grand total is the sum of the line totals, with nothing added on top.
                TotalGrand.Text = Invoiceval.ToString("F");
            }
            catch (Exception ex)
            {
                System.IO.File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
