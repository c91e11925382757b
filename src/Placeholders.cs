using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace TalreFen
{
    // Placeholders: each is finished by its own issue; only the forms the callers use.

    public class BulkInvoice : Form
    {
        public BulkInvoice(string type, long Company_ID, DataGridView grid, long Contact_ID, string Contact_Name) { throw new NotImplementedException(); }
    }

    public class CatagoryReport : Form
    {
        public CatagoryReport(long Company_ID) { throw new NotImplementedException(); }
    }

    public class CreateBulkExpenses : Form
    {
        public CreateBulkExpenses(long Company_ID) { throw new NotImplementedException(); }
    }

    public class CreateBulkPurchaseInvoice : Form
    {
        public CreateBulkPurchaseInvoice(long Company_ID) { throw new NotImplementedException(); }
    }

    public class CreateBulkSalesInvoiceWithMultipleItems : Form
    {
        public CreateBulkSalesInvoiceWithMultipleItems(long Company_ID) { throw new NotImplementedException(); }
    }

    public class UploadBulkItem : Form
    {
        public UploadBulkItem(string s, string s1, ComboBox c1, DataGridViewComboBoxColumn col, DataGridView grid, SQLiteDataAdapter sda, DataSet ds, int pagerecord, long pagecounnter, ToolStripLabel label, long itemcount, string s2, ToolStripTextBox text, TextBox t1, TextBox t2, OpenCompany form, ComboBox c2, ComboBox c3, ComboBox c4, ComboBox c5, ComboBox c6) { throw new NotImplementedException(); }
    }

    public class UploadBulkReceipt : Form
    {
        public UploadBulkReceipt(long Company_ID) { throw new NotImplementedException(); }
    }

    internal partial class Comman
    {
    }

    public partial class OpenCompany
    {
        public void export_to_excel(string type) { throw new NotImplementedException(); }
    }
}
