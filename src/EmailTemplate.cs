/*
 * Settings window for named email templates in the Email table, with Subject and a multi-line
 * Body.
 */
namespace TalreFen
{
    public partial class EmailTemplate : MessagingSetting
    {
        public EmailTemplate(long Company_ID)
            : base(Company_ID, "Email Template", "Email", "Email_ID", "Template_Name", "Subject", "Body*")
        {
        }
    }
}
