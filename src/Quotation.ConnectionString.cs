/*
 * Holds one shared SQLite connection string for Quotation, pointing at a database beside the
 * executable.
 */
using System;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class Quotation : Form
    {
        /// <summary>
        /// Set once when the class first loads; the path follows the executable's folder, not the
        /// working directory.
        /// </summary>
        public static string connectionString = "Data Source=" + Application.StartupPath + "\\DATA\\GST.sqlite;Version=3;datetimeformat=CurrentCulture;";
        
    }
}
