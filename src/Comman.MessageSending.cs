/*
 * Sends messages to a contact by HTTP gateway, SMTP mail or a WhatsApp link, and returns every
 * outcome as text rather than throwing. The email path reads the contact and the company's
 * template, fills the placeholders with Fill, and passes the result to Mail. Mail reads the
 * company's SMTP row and sends the message, attaching the PDF when it exists. Each method catches
 * its own exceptions and returns their type and message.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace TalreFen
{
    internal partial class Comman
    {
        /// <summary>
        /// Gets the gateway URL with #mobile_no# and #message# filled in and returns the reply.
        /// </summary>
        public string MakeWebRequest(string mobile, string text, string url)
        {
            using (WebClient wc = new WebClient())
            {
                wc.Encoding = Encoding.UTF8;
                // Both values are percent-encoded before substitution, so a message of "Hi there"
                // becomes Hi%20there in the URL. The mobile number is trimmed, but the text is
                // not.
                return wc.DownloadString(url.Replace("#mobile_no#", Uri.EscapeDataString(mobile.Trim())).Replace("#message#", Uri.EscapeDataString(text)));
            }
        }

        /// <summary>
        /// Mails the PDF to the contact with the subject and body of the company's Email template
        /// TemplateName, filled as SendBulkSMS fills an SMS. Returns the outcome as text.
        /// </summary>
        public string SendEmail(long Company_ID, string Type, string PDFPath, string Contact_ID, string Invoice_ID, string TemplateName)
        {
            try
            {
                DataTable c = SqlParam.Select("select Business_Name,Contact_Person,Email_ID from ContactList where ID = @p0", Contact_ID);
                DataTable t = SqlParam.Select("select Subject,Body from Email where Email_ID = @p0 and Template_Name = @p1", Company_ID, TemplateName);
                // The contact is checked before the template, so a contact with no email reports
                // that error even when the template is also missing.
                if (c.Rows.Count == 0 || c.Rows[0][2].ToString().Trim() == "")
                {
                    return "Email ID not found.";
                }
                if (t.Rows.Count == 0)
                {
                    return "Email Template not found.";
                }
                return Mail(Company_ID, c.Rows[0][2].ToString(), Fill(t.Rows[0][0].ToString(), c), Fill(t.Rows[0][1].ToString(), c), PDFPath);
            }
            catch (Exception ex)
            {
                return ex.GetType() + " " + ex.Message;
            }
        }

        internal static string Fill(string text, DataTable contact)
        {
            // With no contact row the text is returned unchanged. Only the exact lowercase
            // #business_name# and #contact_name# placeholders are replaced.
            return contact.Rows.Count == 0 ? text : text.Replace("#business_name#", contact.Rows[0]["Business_Name"].ToString()).Replace("#contact_name#", contact.Rows[0]["Contact_Person"].ToString());
        }

        /// <summary>
        /// Sends one mail with the PDF attached through the company's SMTP row.
        /// </summary>
        internal string Mail(long Company_ID, string To, string Subject, string Body, string PDFPath)
        {
            try
            {
                // The SMTP row is looked up with SMTP_ID equal to the company ID. The Email column
                // serves as both the sender address and the login name.
                DataTable s = SqlParam.Select("select Host,Port,Email,Password,SSL from SMTP where SMTP_ID = @p0", Company_ID);
                if (s.Rows.Count == 0)
                {
                    return "Please set SMTP Setting for this company.";
                }
                using (MailMessage m = new MailMessage(s.Rows[0]["Email"].ToString().Trim(), To.Trim(), Subject, Body))
                using (SmtpClient smtp = new SmtpClient(s.Rows[0]["Host"].ToString().Trim(), Convert.ToInt32(s.Rows[0]["Port"].ToString())))
                {
                    // A path that does not exist sends the mail without an attachment instead of
                    // failing.
                    if (File.Exists(PDFPath))
                    {
                        m.Attachments.Add(new Attachment(PDFPath));
                    }
                    // An SSL value that Convert.ToBoolean cannot parse, such as "1", is ignored,
                    // and EnableSsl keeps its default of false.
                    try { smtp.EnableSsl = Convert.ToBoolean(s.Rows[0]["SSL"].ToString()); } catch { }
                    smtp.Credentials = new NetworkCredential(s.Rows[0]["Email"].ToString().Trim(), s.Rows[0]["Password"].ToString());
                    smtp.Send(m);
                }
                return "send successfully.";
            }
            catch (Exception ex)
            {
                return ex.GetType() + " " + ex.Message;
            }
        }

        /// <summary>
        /// Method "1" (api) sends through the WhatsAppSetting URL as SendBulkSMS does; any other
        /// method opens WhatsApp's send link.
        /// </summary>
        public string SendWhatsAppText(long Company_ID, string FormatString, string BusinessName, string Contact_Person, string mobile_no, string Method)
        {
            try
            {
                if (Method == "1")
                {
                    DataTable w = SqlParam.Select("select API_URL,Success_Key from WhatsAppSetting where WhatsApp_ID = @p0", Company_ID);
                    return w.Rows.Count > 0 ? SendBulkSMS(FormatString, BusinessName, Contact_Person, mobile_no, w.Rows[0][0].ToString(), w.Rows[0][1].ToString()) : "Please set WhatsApp Setting.";
                }
                string text = FormatString.Replace("#business_name#", BusinessName).Replace("#contact_name#", Contact_Person);
                // A trimmed 10-digit number gets 91 in front, and any other length is used as
                // given. The text is URL-encoded and opened through the system's default handler
                // for the link.
                Process.Start("https://wa.me/" + (mobile_no.Trim().Length == 10 ? "91" : "") + mobile_no.Trim() + "?text=" + Uri.EscapeDataString(text));
                return "WhatsApp opened.";
            }
            catch (Exception ex)
            {
                return ex.GetType() + " " + ex.Message;
            }
        }
    }
}
