/*
 * Wraps a status and message around an array of top-up rows, each with amounts, credit and payment
 * type names and codes, a creation time and invoice fields.
 */
using System;

namespace TalreFen
{
    public class MyTopUp
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public MyTopUp1[] Data { get; set; }
    }
    public class MyTopUp1
    {
        public object PaymentTypeId { get; set; }
        public float Amount { get; set; }
        public float CurrentAmount { get; set; }
        public string Remark { get; set; }
        public string UserName { get; set; }
        public object RechargeId { get; set; }
        public int PayTrfId { get; set; }
        public string CreditTypeName { get; set; }
        public string PaymentTypeName { get; set; }
        public int CreditType { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// InvoiceName and InvoiceUrl are typed object here, not string as in MyDownloadPayment1.
        /// </summary>
        public object InvoiceName { get; set; }
        public object InvoiceUrl { get; set; }
    }
}
