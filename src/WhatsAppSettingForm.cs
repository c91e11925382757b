/*
 * Only passes the company ID, a "WhatsApp Setting" title and a fixed list of field strings to the
 * MessagingSetting base constructor.
 */
namespace TalreFen
{
    public partial class WhatsAppSettingForm : MessagingSetting
    {
        public WhatsAppSettingForm(long Company_ID)
            : base(Company_ID, "WhatsApp Setting", "WhatsAppSetting", "WhatsApp_ID", null, "Method|api|web", "API_URL", "Success_Key", "IsGlobal?", "AccountCr_Name", "AccountDr_Name", "SendEnter?")
        {
        }
    }
}
