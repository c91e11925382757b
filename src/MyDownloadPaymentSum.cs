/*
 * Holds a single payment record with the same property names and types as MyDownloadPayment1, but
 * with no status or message wrapper around it.
 */
using System;

namespace TalreFen
{
    public class MyDownloadPaymentSum
    {
        public int ClientId { get; set; }
        public object PaymentTypeId { get; set; }
        public float Amount { get; set; }
        public float CurrentAmount { get; set; }
        public string Remark { get; set; }
        public string UserName { get; set; }
        public object RechargeId { get; set; }
        public int PayTrfId { get; set; }
        public string DebitTypeName { get; set; }
        public string PaymentTypeName { get; set; }
        /// <summary>
        /// CreatedDate is a non-nullable DateTime, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime CreatedDate { get; set; }
        public int DebitType { get; set; }
        public string CreditUserName { get; set; }
        public string InvoiceName { get; set; }
        public string InvoiceUrl { get; set; }
    }
}
