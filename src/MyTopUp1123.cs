/*
 * Wraps a status and message around an array of rows, each recording an amount with the balance
 * before and after, the credit and debit party names, and source details.
 */
namespace TalreFen
{
    public class MyTopUp1123
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public Datum4125[] Data { get; set; }
    }

    public class Datum4125
    {
        /// <summary>
        /// Nothing here enforces that AfterBalance differs from BeforeBalance by exactly Amount.
        /// </summary>
        public float AfterBalance { get; set; }
        public float Amount { get; set; }
        public float BeforeBalance { get; set; }
        public string CreditType { get; set; }
        public string CrName { get; set; }
        public string Date { get; set; }
        public string DrName { get; set; }
        public string IpAddress { get; set; }
        public string PaymentType { get; set; }
        public string Source { get; set; }
        public string UName { get; set; }
    }
}
