/*
 * Holds one user's profile as settable string properties, from names and contact details to tax
 * and identity numbers.
 */
namespace TalreFen
{
    public class Datum123456
    {
        public string AddharNo { get; set; }
        /// <summary>
        /// Address alone is typed object, so it accepts any value and needs a runtime type check
        /// before use.
        /// </summary>
        public object Address { get; set; }
        public string CityId { get; set; }
        public string ComapanyName { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string GSTNo { get; set; }
        public string LastName { get; set; }
        public string MobileNo { get; set; }
        public string PanNo { get; set; }
        public string StateId { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
    }
}
