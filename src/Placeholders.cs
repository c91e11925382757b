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

    public class SendMail : Form
    {
        public SendMail(long Company_ID, string s1, string s2, string s3, string s4) { throw new NotImplementedException(); }
    }

    public class SendSMS : Form
    {
        public SendSMS(long Company_ID, string s1, string s2, string s3, string s4, string s5, string s6, string s7) { throw new NotImplementedException(); }
    }

    public class SendWhatsApp : Form
    {
        public SendWhatsApp(long Company_ID, string s1, string s2, string s3, string s4, string s5, string s6, string s7) { throw new NotImplementedException(); }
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
        public string SendEmail(long Company_ID, string s1, string s2, string s3, string s4, string s5) { throw new NotImplementedException(); }
        public string MakeWebRequest(string mobile_no, string sms, string URL) { throw new NotImplementedException(); }
    }

    public partial class OpenCompany
    {
        public void export_to_excel(string type) { throw new NotImplementedException(); }
        public void SelectWhatsAppMethod(long Company_ID, string s1, string s2, string s3, string s4, string s5, string s6, string s7, bool b1, bool b2, string s8, string s9, bool b3, bool b4) { throw new NotImplementedException(); }
    }
}
