/*
 * Holds a status string, a message string and a Data value typed object.
 */
namespace TalreFen
{
    public class UpdateInvoiceDetailForDSMDS
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public object Data { get; set; }
    }
}
