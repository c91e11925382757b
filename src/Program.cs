/*
 * Creates the database before any form opens, then runs Global as the main window.
 */
using System;
using System.Windows.Forms;

namespace TalreFen
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Database.CreateDatabase();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Global());
        }
    }
}
