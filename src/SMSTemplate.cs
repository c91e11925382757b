/*
 * Hands MessagingSetting the SMS_Templates names that SendSMS also reads templates from.
 */
namespace TalreFen
{
    public partial class SMSTemplate : MessagingSetting
    {
        public SMSTemplate(long Company_ID)
            : base(Company_ID, "SMS Template", "SMS_Templates", "SMST_ID", "Template_Name", "Message*")
        {
        }
    }
}
