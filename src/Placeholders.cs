using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace TalreFen
{
    // Placeholders: each is finished by its own issue; only the forms the callers use.
    public class Collection : Form
    {
        public Collection(string s, long Company_ID, double total, PaymentCheckSales ap, string Invoice_ID) { throw new NotImplementedException(); }
    }

    public class Contact : Form
    {
        public Contact(string s, string s1, ComboBox c1, ComboBox c2, DataGridView grid, SQLiteDataAdapter sda, DataSet ds, int pagerecord, long pagecounnter, ToolStripLabel label, long itemcount, string s2, ToolStripTextBox text, OpenCompany form, ComboBox c3, ComboBox c4, ComboBox c5, ComboBox c6) { throw new NotImplementedException(); }
    }

    public class FillExtraData : Form
    {
        public FillExtraData(DataGridView grid, long Company_ID, OpenCompany form, string s) { throw new NotImplementedException(); }
    }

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

    public class ContactLedger : Form
    {
        public ContactLedger(long Company_ID, DataGridView grid, SQLiteDataAdapter sda, DataSet ds, int pagerecord, long pagecounnter, ToolStripLabel label, long itemcount, string s, ToolStripTextBox text, OpenCompany form, string s1, string s2) { throw new NotImplementedException(); }
    }

    public class WidrawDepositTransfer : Form
    {
        public WidrawDepositTransfer(long Company_ID, string type) { throw new NotImplementedException(); }
    }

    public class BankDataForFormat : Form
    {
        public BankDataForFormat(long Company_ID, string s) { throw new NotImplementedException(); }
    }

    public class ActiveBankDetail : Form
    {
        public ActiveBankDetail(long Company_ID) { throw new NotImplementedException(); }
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

    public class CreatePurchaseInvoiceFromJSON : Form
    {
        public CreatePurchaseInvoiceFromJSON(string json) { throw new NotImplementedException(); }
    }

    public class UploadBulkItem : Form
    {
        public UploadBulkItem(string s, string s1, ComboBox c1, DataGridViewComboBoxColumn col, DataGridView grid, SQLiteDataAdapter sda, DataSet ds, int pagerecord, long pagecounnter, ToolStripLabel label, long itemcount, string s2, ToolStripTextBox text, TextBox t1, TextBox t2, OpenCompany form, ComboBox c2, ComboBox c3, ComboBox c4, ComboBox c5, ComboBox c6) { throw new NotImplementedException(); }
    }

    public class UploadBulkReceipt : Form
    {
        public UploadBulkReceipt(long Company_ID) { throw new NotImplementedException(); }
    }

    public class Path_Setting : Form
    {
        public Path_Setting() { throw new NotImplementedException(); }
    }

    public class TakeAllPDFBackUpReport : Form
    {
        public TakeAllPDFBackUpReport(Dictionary<string, int> report) { throw new NotImplementedException(); }
    }

    public class ResetPrefixLastInvoice : Form
    {
        public ResetPrefixLastInvoice(string type, long Company_ID) { throw new NotImplementedException(); }
    }

    internal partial class Comman
    {
        public string generateInvoicePdf1(string s1, string s2, string s3, string s4, long Company_ID, string s5) { throw new NotImplementedException(); }
        public string SendEmail(long Company_ID, string s1, string s2, string s3, string s4, string s5) { throw new NotImplementedException(); }
        public string MakeWebRequest(string mobile_no, string sms, string URL) { throw new NotImplementedException(); }
    }

    public partial class OpenCompany
    {
        public void export_to_excel(string type) { throw new NotImplementedException(); }
        public void SelectWhatsAppMethod(long Company_ID, string s1, string s2, string s3, string s4, string s5, string s6, string s7, bool b1, bool b2, string s8, string s9, bool b3, bool b4) { throw new NotImplementedException(); }
    }
}
