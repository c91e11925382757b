using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int conn, int val);

        string ComapnyNameMain;
        private DataSet item;
        private DataSet Sales;
        private DataSet ReceiptSet;
        private DataSet ExpensesDataSet;
        private SQLiteDataAdapter sda;
        private SQLiteDataAdapter sda2;
        private SQLiteDataAdapter sda3;
        private SQLiteDataAdapter sda4;
        private SQLiteDataAdapter sda5;
        private SQLiteDataAdapter sda6;
        private SQLiteDataAdapter sda8;
        Thread ReadExcel;
        Thread ReadExcel3;
        Thread ReadExcel31;
        ProgressForm progress;
        Form2 form2;
        List<BulkReport> bulkreport;
        List<BulkReportSMS> bulkreport1;
        DialogResult BrowseFileResult;
        DataGridView.HitTestInfo hittestinfo;
        DataGridView.HitTestInfo hittestinfo1;
        bool IsHeaderCheckBoxClicked = false;
        bool IsHeaderCheckBoxClicked1 = false;
        bool ReadExcelThreadFalg = false;
        bool ReadExcelThreadFalg1 = false;
        bool ReadExcelThreadFalg11 = false;
        bool checkcontactstate = false;
        internal bool deleteAll = false;
        internal bool deleteContact = false;
        internal bool deleteItem = false;
        internal bool deleteInvoice = false;
        internal bool deletePurchase = false;
        internal bool deleteReceipt = false;
        internal bool deleteAccount = false;
        internal bool deleteInventory = false;
        internal bool deleteBank = false;
        internal bool deleteSMTP = false;
        internal bool deleteSMS = false;
        internal bool deleteSMST = false;
        internal bool deleteSMTPT = false;
        int TotalCheckBoxes = 0;
        int TotalCheckBoxes1 = 0;
        int TotalCheckedCheckBoxes = 0;
        int TotalCheckedCheckBoxes1 = 0;
        int salesX = 0;
        int salesY = 0;
        long TotalBulkEmailRecord = 0;
        long TotalBulkEmailRecord1 = 0;
        long pagecounnterItem = 0;
        long pagecounnterItem2 = 0;
        long pagecounnterItem3 = 0;
        long pagecounnterItem4 = 0;
        long pagecounnterItem5 = 0;
        long pagecounnterItem6 = 0;
        long pagecounnterItem7 = 0;
        long pagecounnterItem8 = 0;
        public long itemcount = 0;
        public long itemcount2 = 0;
        public long itemcount3 = 0;
        public long itemcount4 = 0;
        public long itemcount5 = 0;
        public long itemcount6 = 0;
        public long itemcount7 = 0;
        public long itemcount8 = 0;

        /// <summary>
        /// Shared state of one ReadExcel1 row loop; bp to bs read the current row through it.
        /// </summary>
        private sealed class bo
        {
            public OpenCompany cys;
            public Excel.Range xrange;
            public string business_na;
            public string user_ID;
            public DataTable dt1;
        }

        private sealed partial class bp
        {
            public int j;
            public OpenCompany.bo dei;
        }
//METHODS
    }
}
