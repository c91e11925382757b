/*
 * Holds the SQLite connection string shared by the form and small helpers that reset counter
 * labels to "0", empty two grids and close the progress window. Each helper does one reset step.
 */
using System;
using System.Windows.Forms;
using System.Data.SQLite;
using Excel = Microsoft.Office.Interop.Excel;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Built from the startup path, so the database is looked for in a DATA folder beside the
        /// executable. Being static, every instance shares it.
        /// </summary>
        public static string connectionString = "Data Source=" + Application.StartupPath + "\\DATA\\GST.sqlite" + ";Version=3;datetimeformat=CurrentCulture;"; 
       

        void lsrval()
        {
            label103.Text = "0";
        }
        void lsrsucval()
        {
            label104.Text = "0";
        }
        void lsrremval()
        {
            label105.Text = "0";
        }
        void lsrfailval()
        {
            label106.Text = "0";
        }
        void lsrextrval()
        {
            label108.Text = "0";
        }
        void lsrcle()
        {
            dataGridView13.Rows.Clear();
        }
        void lsrcle1()
        {
            dataGridView12.Rows.Clear();
        }
        void lsrpro()
        {
            
            // Closes the window held in the progress field.
            progress.Close();
        }
    }
}
