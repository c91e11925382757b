/*
 * Reuses the SendSMS window but sends each message through Comman.SendWhatsAppText, with a mode
 * flag read from the company's WhatsAppSetting row.
 */
using System.Data;

namespace TalreFen
{
    /// <summary>
    /// The SendSMS window sending through the company's WhatsAppSetting row instead.
    /// </summary>
    public partial class SendWhatsApp : SendSMS
    {
        public SendWhatsApp(long Company_ID, string Type, string Mobile_No, string Business_Name, string Contact_Person, string URL, string SuccessKey, string Contact_ID)
            : base(Company_ID, Type, Mobile_No, Business_Name, Contact_Person, URL, SuccessKey, Contact_ID)
        {
        }

        protected override string Send(string mobile, string text)
        {
            DataTable w = SqlParam.Select("select Method from WhatsAppSetting where WhatsApp_ID = @p0", Company_ID);
            // The last argument is "1" only when the first Method value, trimmed and lower-cased,
            // equals "api", so " API " also counts; no row or any other value gives "0".
            return new Comman().SendWhatsAppText(Company_ID, text, Business_Name, Contact_Person, mobile, w.Rows.Count > 0 && w.Rows[0][0].ToString().Trim().ToLower() == "api" ? "1" : "0");
        }
    }
}
