/*
 * Pairs a boolean status with an array of payment options, each holding a name, an amount kept as
 * a string, and a description.
 */
namespace TalreFen
{
    public class PaymentCheckSales
    {
        public bool status { get; set; }
        public PaymentTypeOpetion[] paymentTypeOpetion { get; set; }
    }

    public class PaymentTypeOpetion
    {
        public string Name { get; set; }
        public string Amount { get; set; }
        public string Des { get; set; }
    }
}
