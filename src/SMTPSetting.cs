/*
 * Hands MessagingSetting the SMTP title, names and its five field labels.
 */
namespace TalreFen
{
    public partial class SMTPSetting : MessagingSetting
    {
        public SMTPSetting(long Company_ID)
            : base(Company_ID, "SMTP Setting", "SMTP", "SMTP_ID", null, "Host", "Port", "Email", "Password", "SSL?")
        {
        }
    }
}
