/*
 * Marquee bar with a fixed wait message; it has no logic of its own and centres on the screen.
 */
using System.Windows.Forms;

namespace TalreFen
{
    /// <summary>
    /// Modal wait window shown while an Excel reader runs; the reader hides or closes it.
    /// </summary>
    public class ProgressForm : Form
    {
        private Label label1;
        private ProgressBar progressBar1;

        public ProgressForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.progressBar1 = new ProgressBar();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Please wait...";
            this.progressBar1.Location = new System.Drawing.Point(20, 40);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(260, 20);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            this.ClientSize = new System.Drawing.Size(300, 80);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ProgressForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Processing";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
