using System;
using System.Threading;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class CommonReportForProduct : Form
    {
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            Export(ReadExcel1);
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            Export(ReadExcel2);
        }

        /// <summary>
        /// Asks for the file, then runs the export on ReadExcel once the progress dialog it closes
        /// is shown.
        /// </summary>
        private void Export(ThreadStart job)
        {
            SaveFileDialog SFD = new SaveFileDialog();
            SFD.Filter = "Excel Files|*.xls";
            if (SFD.ShowDialog() == DialogResult.OK && SFD.FileName != "")
            {
                FileName = SFD.FileName;
                ReadExcel = new Thread(job);
                progress = new ProgressForm();
                progress.Shown += (s, a) => ReadExcel.Start();
                progress.ShowDialog();
            }
        }
    }
}
