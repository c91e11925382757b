/*
 * Wraps a status and message around an array of ledger rows; each row names a credit party and a
 * debit party and holds each side's opening and closing balance.
 */
namespace TalreFen
{
    public class MyDownloadPayment111
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public Datum85[] Data { get; set; }
    }

    public class Datum85
    {
        public float Amount { get; set; }
        public float CrCBal { get; set; }
        public string CreditType { get; set; }
        public string CrName { get; set; }
        public float CrOBal { get; set; }
        /// <summary>
        /// Date is a plain string, so any parsing or ordering by date is left to the caller.
        /// </summary>
        public string Date { get; set; }
        public float DrCBal { get; set; }
        public string DrName { get; set; }
        public float DrOBal { get; set; }
        public string IpAddress { get; set; }
        public string PaymentType { get; set; }
        public string Source { get; set; }
        public string UName { get; set; }
        public string Invoice_No { get; set; }
        public string Invoice_Url { get; set; }
        public string AutoNo { get; set; }
    }
}
