using System;
using System.Collections.Generic;

namespace TalreFen
{
    // Sales invoices with several items from a sheet: one row a line, the lines of one invoice sharing its number
    // (column 1); each invoice is saved as OpenCompany's button1_Click saves one, under the next invoice number.
    public class CreateBulkSalesInvoiceWithMultipleItems : BulkSheetForm
    {
        public CreateBulkSalesInvoiceWithMultipleItems(long Company_ID)
        {
            this.Company_ID = Company_ID;
            this.invoices = true;
            this.columns = 7;
            InitializeComponent("Create Bulk Sales Invoice With Multiple Items", "Invoice No", "Invoice Date", "Business Name", "Item Name", "QTY", "Rate", "Discount");
        }

        protected override string Save(List<string[]> rows)
        {
            List<string[]> lines = Lines(rows, "Customer", false, out string contact, out DateTime date);
            return "Invoice " + BulkSheet.SaveSales(Company_ID, contact, date, lines, 27);
        }
    }
}
