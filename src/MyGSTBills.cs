/*
 * Wraps a status and message around an array of bill rows; each row links a from-user and a
 * to-user by id and holds the invoice month, year, number, dates, tax parts and link.
 */
using System;

namespace TalreFen
{
    public class MyGSTBills
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public MyGSTBills1[] Data { get; set; }
    }

    public class MyGSTBills1
    {
        public int AutoNo { get; set; }
        public int BillFromId { get; set; }
        public int BillToId { get; set; }
        public string BillFromUserName { get; set; }
        public object BillToUserName { get; set; }
        public string BillMonth { get; set; }
        public string BillYear { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime InvoiceDate { get; set; }
        /// <summary>
        /// Subtotal, CGST, SGST, IGST and GrandTotal are int while TotalTax is a string, so the int
        /// fields can hold only whole amounts.
        /// </summary>
        public int SubTotal { get; set; }
        public int CGST { get; set; }
        public int SGST { get; set; }
        public int IGST { get; set; }
        public string TotalTax { get; set; }
        public int GrandTotal { get; set; }
        public string InvoiceURL { get; set; }
        public DateTime UploadDate { get; set; }
        public string OtherParameter { get; set; }
    }
}
