using System;
using System.Collections.Generic;

namespace TalreFen
{
    // Purchase invoices with several items from a sheet: one row a line, the lines of one invoice sharing its
    // number (column 1); each invoice is saved as OpenCompany's button4_Click saves one.
    public class CreateBulkPurchaseInvoice : BulkSheetForm
    {
        public CreateBulkPurchaseInvoice(long Company_ID)
        {
            this.Company_ID = Company_ID;
            this.invoices = true;
            this.columns = 7;
            InitializeComponent("Create Bulk Purchase Invoice", "Invoice No", "Invoice Date", "Vendor Business Name", "Item Name", "QTY", "Rate", "Discount");
        }

        protected override string Save(List<string[]> rows)
        {
            List<string[]> lines = Lines(rows, "Vendor", true, out string contact, out DateTime date);
            return "Invoice " + BulkSheet.SavePurchase(Company_ID, rows[0][1], contact, date, lines);
        }
    }
}
