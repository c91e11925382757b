/*
 * Looks up the company's message template by name and the contact's mobile number and contact
 * person. It then hands the text, business name, contact person, mobile and Method to
 * Comman.SendWhatsAppText and shows what that call returns in a message box.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Sends the SMS template TemplateName to the contact by WhatsApp without a window; Method
        /// "1" is the api of the WhatsAppSetting row.
        /// </summary>
        public void SelectWhatsAppMethod(long Company_ID, string Type, string Mobile_No, string Business_Name, string Contact_Person, string URL, string SuccessKey, string Contact_ID, bool SendEnter, bool UseGroup, string TemplateName, string Method, bool b1, bool b2)
        {
            try
            {
                // Templates are keyed by SMST_ID, which is matched against the company ID.
                DataTable t = SqlParam.Select("select Message from SMS_Templates where SMST_ID = @p0 and Template_Name = @p1", Company_ID, TemplateName);
                DataTable c = SqlParam.Select("select Mobile_No,Contact_Person from ContactList where ID = @p0", Contact_ID);
                if (t.Rows.Count > 0 && c.Rows.Count > 0)
                {
                    // The contact query returns Mobile_No first, so the contact person (column 1)
                    // is passed before the mobile (column 0).
                    MessageBox.Show(new Comman().SendWhatsAppText(Company_ID, t.Rows[0][0].ToString(), Business_Name, c.Rows[0][1].ToString(), c.Rows[0][0].ToString(), Method));
                }
                else
                {
                    // Also shown when the contact ID matches no row, though the message names only
                    // the template.
                    MessageBox.Show("Please set SMS Template " + TemplateName + ".");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + " ||  " + ex.Message.ToString());
            }
        }
    }
}
