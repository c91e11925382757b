using System.Drawing;
using System.Windows.Forms;

namespace TalreFen
{
    partial class CommonReportForProduct
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip2 = new ToolStrip();
            this.toolStripLabel8 = new ToolStripLabel();
            this.toolStripLabel9 = new ToolStripLabel();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.toolStripButton5 = new ToolStripButton();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton2 = new ToolStripButton();
            this.dataGridView1 = new DataGridView();
            this.dataGridView2 = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip2: the date pickers are put after the two labels on Load
            // 
            this.toolStrip2.Items.AddRange(new ToolStripItem[] { this.toolStripLabel8, this.toolStripLabel9, this.toolStripSeparator5, this.toolStripButton5, this.toolStripButton1, this.toolStripButton2 });
            this.toolStrip2.Name = "toolStrip2";
            this.toolStripLabel8.Text = "From";
            this.toolStripLabel9.Text = "To";
            this.toolStripButton5.Text = "Show";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            this.toolStripButton1.Text = "Production Items To Excel";
            this.toolStripButton2.Text = "Raw Items To Excel";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // dataGridView1: finished items; dataGridView2: raw material used
            // 
            this.dataGridView1.Location = new Point(0, 28);
            this.dataGridView1.Size = new Size(900, 280);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView2.Location = new Point(0, 312);
            this.dataGridView2.Size = new Size(900, 280);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.ReadOnly = true;
            this.dataGridView2.AllowUserToAddRows = false;
            // 
            // CommonReportForProduct
            // 
            this.ClientSize = new Size(900, 595);
            this.Controls.Add(this.dataGridView2);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.toolStrip2);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "CommonReportForProduct";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Production Report";
            this.Load += new System.EventHandler(this.CommonReportForProduct_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
