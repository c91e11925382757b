/*
 * Hands MessagingSetting the SMS title, table names and gateway field labels.
 */
namespace TalreFen
{
    public partial class SMSSetting : MessagingSetting
    {
        public SMSSetting(long Company_ID)
            : base(Company_ID, "SMS URL / API Setting", "SMS", "SMS_ID", null, "SMS_URL", "Response_Keyword")
        {
        }
    }
}
