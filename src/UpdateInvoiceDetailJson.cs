/*
 * Holds only a status string and a message string.
 */
namespace TalreFen
{
    public class UpdateInvoiceDetailJson
    {
        public string Status { get; set; }
        public string Message { get; set; }
    }
}
