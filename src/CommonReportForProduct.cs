/*
 * A Windows Forms report that, for one company and a date range, shows summed finished-production
 * quantities in one grid and summed raw-material quantities with cost in a second grid. The load
 * handler adds two date pickers to the toolbar, and the button handler reads them, so load must
 * run first. The button runs three queries through Database.Select. The first fills the upper
 * grid, the second collects matching production entry IDs, and the third uses those IDs to fill
 * the lower grid. Any exception is shown in a message box with its type and message.
 */
namespace TalreFen
{
    using System.Data;
    using System.Windows.Forms;
    using System;
    using System.Threading;

    public partial class CommonReportForProduct : Form
    {
        string FileName = "";
        /// <summary>
        /// Filters both the production rows and the item list; the parameterless constructor leaves
        /// it at 0.
        /// </summary>
        private long Company_ID;
        private DateTimePicker dateT;
        private DateTimePicker dateT1;
        private System.Threading.Thread ReadExcel;
        private ProgressForm progress;
        private System.ComponentModel.IContainer components;
        private DataGridView dataGridView1;
        private ToolStrip toolStrip2;
        private ToolStripLabel toolStripLabel8;
        private ToolStripLabel toolStripLabel9;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButton5;
        private ToolStripButton toolStripButton1;
        private DataGridView dataGridView2;
        private ToolStripButton toolStripButton2;

        public CommonReportForProduct()
        {
            this.InitializeComponent();
        }

        public CommonReportForProduct(long Company_ID)
        {
            this.Company_ID = Company_ID;
            this.InitializeComponent();
        }

        private void CommonReportForProduct_Load(object sender, EventArgs e)
        {
            try
            {
                dateT = new DateTimePicker();
                dateT1 = new DateTimePicker();
                ToolStripControlHost host = new ToolStripControlHost(dateT);
                this.toolStrip2.Items.Insert(1, host);
                ToolStripControlHost host1 = new ToolStripControlHost(dateT1);
                // The second insert index counts the first host already inserted, so each picker
                // sits just after its own toolbar item.
                this.toolStrip2.Items.Insert(3, host1);
            }
            catch (Exception m1)
            {

                MessageBox.Show(m1.GetType() + "\n" + m1.Message.ToString());
            }
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                // The strftime calls compare dates by day only, so the time part of each picker is
                // ignored; @date and @date1 take the two picker values in that order. Total sums
                // Unit after commas are stripped, so "1,200" counts as 1200.
                dt = Database.Select("select b.Item_Description as 'Production Items',Total(replace(a.Unit,',','')) as 'Total Unit',a.Unit_Measurement as 'Unit Measurement' from Finished_Production_Item_List a join ItemList b on a.Finished_Production_Item = b.ID  where a.Finished_Production_C_ID = " + Company_ID + " and b.Item_ID = " + Company_ID + "  and strftime(\"%Y-%m-%d\", a.Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", a.Date) <= strftime(\"%Y-%m-%d\", @date1)  group by a.Finished_Production_Item,a.Unit_Measurement", dateT.Value, dateT1.Value);
                dataGridView1.DataSource = dt;
                string Id = "";
                DataTable dt1 = new DataTable();
                dt1 = Database.Select("select a.ID  from Finished_Production_Item_List a where a.Finished_Production_C_ID = " + Company_ID + " and strftime(\"%Y-%m-%d\", a.Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", a.Date) <= strftime(\"%Y-%m-%d\", @date1)", dateT.Value, dateT1.Value);
                // Joins the IDs with commas and gives the last one no trailing comma; rows 4, 7
                // and 9 give "4,7,9" for the IN clause below.
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    if (dt1.Rows.Count - 1 == i)
                    {
                        Id += dt1.Rows[i][0].ToString().Trim();
                    }
                    else
                    {
                        Id += dt1.Rows[i][0].ToString().Trim() + ",";
                    }
                }
                DataTable dt2 = new DataTable();
                // Sums raw-material quantities only for production entries whose IDs are in the
                // list built above, so the date filter reaches this query through those IDs alone.
                // Cost multiplies the same comma-stripped total as the 'Total Unit' column by
                // b.Cost; a null b.Cost gives 0.
                dt2 = Database.Select("Select b.Item_Description as 'Item Name',Total(Replace(a.Unit,',','')) as 'Total Unit',case when (b.Cost is null) then 0 else Total(Replace(a.Unit,',','')) * b.Cost end as 'Cost',a.Unit_Measurement as 'Unit Measurement' from Finished_Production_Raw_Item_List a join ItemList b on b.ID = a.Finished_Production_Item_Raw where a.Finished_Production_ID in (" + Id + ") and a.Finished_Production_C_ID_Raw = " + Company_ID + " and b.Item_ID = " + Company_ID + " group by a.Finished_Production_Item_Raw ,a.Unit_Measurement");
                dataGridView2.DataSource = dt2;
            }
            catch (Exception m1)
            {

                MessageBox.Show(m1.GetType() + "\n" + m1.Message);
            }
        }
    }
}
