/*
 * Holds the SQLite connection string that the invoice sale edit form shares.
 */
using System;
using System.Data.SQLite;
using System.IO.Ports;
using System.Web;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace TalreFen
{
    public partial class EditInvoiceSale : Form
    {
        /// <summary>
        /// Built once at type initialization from the startup folder, and dates use the current
        /// culture's format.
        /// </summary>
        public static string connectionString = @"Data Source=" + Application.StartupPath + @"\DATA\GST.sqlite;Version=3;datetimeformat=CurrentCulture;";
    }
}
