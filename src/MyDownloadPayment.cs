/*
 * Wraps a status and message around an array of payment rows, each recording amounts, user names,
 * debit and payment types, a creation time, and an invoice name and link.
 */
using System;

namespace TalreFen
{
    public class MyDownloadPayment
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public MyDownloadPayment1[] Data { get; set; }
    }

    public class MyDownloadPayment1
    {
        public int ClientId { get; set; }
        /// <summary>
        /// PaymentTypeId and RechargeId are typed object, so they accept any value and need a
        /// runtime type check before use.
        /// </summary>
        public object PaymentTypeId { get; set; }
        public float Amount { get; set; }
        public float CurrentAmount { get; set; }
        public string Remark { get; set; }
        public string UserName { get; set; }
        public object RechargeId { get; set; }
        public int PayTrfId { get; set; }
        public string DebitTypeName { get; set; }
        public string PaymentTypeName { get; set; }
        public DateTime CreatedDate { get; set; }
        public int DebitType { get; set; }
        public string CreditUserName { get; set; }
        public string InvoiceName { get; set; }
        public string InvoiceUrl { get; set; }
    }
}
