/*
 * Handles the purchase-line adjustment menus on the OpenCompany form, plus menu actions that stop
 * and reset two background threads (ReadExcel3, ReadExcel31) and view or export the bulk report
 * they fill. The clear action stops whichever thread is alive and replaces its report list,
 * counter and flag. The report viewer and the Excel export read the same bulkreport list. On
 * dataGridView4, a right click stores the hit-test result in hittestinfo1 and builds a menu for
 * the clicked column; f_ItemClicked1 then opens panel7, panel8 or panel9 next to the cursor. The
 * box-quantity item reads hittestinfo1, so it relies on the right click having run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Chooses a branch from whether each thread field is null and whether that thread is
        /// alive. Every branch clears the matching flag, counter and list and resets the progress
        /// bar style. Abort is called only on threads that are alive. Example: when both threads
        /// exist, ReadExcel3 is alive and ReadExcel31 is not, the first block aborts ReadExcel3,
        /// and the else block then also runs, resetting both lists and showing "Already Clear".
        /// </summary>
        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.ReadExcel3 != null)
                {
                    if (this.ReadExcel31 != null)
                    {
                        if (this.ReadExcel3.IsAlive)
                        {
                            // The flag and the counter are reset before Abort, so the form's state
                            // already reads as stopped when the thread is told to end.
                            this.ReadExcelThreadFalg1 = false;
                            this.ProccessingLabel.Text = "Background Task Clear...";
                            this.TotalBulkEmailRecord = 0L;
                            this.p.Style = ProgressBarStyle.Blocks;
                            this.p.Minimum = 0;
                            // The field gets a new list rather than having the old one cleared, so
                            // the report viewer and export read this empty list from now on.
                            this.bulkreport = new List<BulkReport>();
                            this.ReadExcel3.Abort();
                        }
                        if (this.ReadExcel31.IsAlive)
                        {
                            this.ReadExcelThreadFalg11 = false;
                            this.ProccessingLabel.Text = "Background Task Clear...";
                            this.TotalBulkEmailRecord1 = 0L;
                            this.p.Style = ProgressBarStyle.Blocks;
                            this.p.Minimum = 0;
                            this.bulkreport1 = new List<BulkReportSMS>();
                            this.ReadExcel31.Abort();
                        }
                        else
                        {
                            // Reached when ReadExcel31 exists but is not running, whether or not
                            // ReadExcel3 was just aborted. It resets the state of both tasks.
                            this.ReadExcelThreadFalg11 = false;
                            this.ReadExcelThreadFalg1 = false;
                            this.ProccessingLabel.Text = "Background Task Already Clear...";
                            this.TotalBulkEmailRecord = 0L;
                            this.p.Style = ProgressBarStyle.Blocks;
                            this.p.Minimum = 0;
                            this.bulkreport = new List<BulkReport>();
                            this.TotalBulkEmailRecord1 = 0L;
                            this.bulkreport1 = new List<BulkReportSMS>();
                        }
                    }
                    else if (this.ReadExcel3.IsAlive)
                    {
                        // Only the email thread exists here, so only its flag, counter and list
                        // change before the abort.
                        this.ReadExcelThreadFalg1 = false;
                        this.ProccessingLabel.Text = "Background Task Clear...";
                        this.TotalBulkEmailRecord = 0L;
                        this.p.Style = ProgressBarStyle.Blocks;
                        this.p.Minimum = 0;
                        this.bulkreport = new List<BulkReport>();
                        this.ReadExcel3.Abort();
                    }
                    else
                    {
                        // Neither thread is running, so both sets of counters and lists are reset
                        // and the label reports that there was nothing to stop.
                        this.ReadExcelThreadFalg1 = false;
                        this.ProccessingLabel.Text = "Background Task Already Clear...";
                        this.TotalBulkEmailRecord = 0L;
                        this.p.Style = ProgressBarStyle.Blocks;
                        this.p.Minimum = 0;
                        this.bulkreport = new List<BulkReport>();
                        this.TotalBulkEmailRecord1 = 0L;
                        this.bulkreport1 = new List<BulkReportSMS>();
                    }
                }
                else if (this.ReadExcel31 != null)
                {
                    if (this.ReadExcel31.IsAlive)
                    {
                        // Only the SMS thread exists and it is alive, so only the SMS state is
                        // reset before the abort.
                        this.ReadExcelThreadFalg11 = false;
                        this.ProccessingLabel.Text = "Background Task Clear...";
                        this.TotalBulkEmailRecord1 = 0L;
                        this.p.Style = ProgressBarStyle.Blocks;
                        this.p.Minimum = 0;
                        this.bulkreport1 = new List<BulkReportSMS>();
                        this.ReadExcel31.Abort();
                    }
                    else
                    {
                        this.ReadExcelThreadFalg11 = false;
                        this.ProccessingLabel.Text = "Background Task Already Clear...";
                        this.TotalBulkEmailRecord = 0L;
                        this.p.Style = ProgressBarStyle.Blocks;
                        this.p.Minimum = 0;
                        this.bulkreport = new List<BulkReport>();
                        this.TotalBulkEmailRecord1 = 0L;
                        this.bulkreport1 = new List<BulkReportSMS>();
                    }
                }
                else
                {
                    // Neither thread was ever created. The label and all counters and lists are
                    // still reset, so the menu item always leaves the form in the same idle state.
                    this.ReadExcelThreadFalg11 = false;
                    this.ReadExcelThreadFalg1 = false;
                    this.ProccessingLabel.Text = "Background Task Already Clear...";
                    this.TotalBulkEmailRecord = 0L;
                    this.p.Style = ProgressBarStyle.Blocks;
                    this.p.Minimum = 0;
                    this.bulkreport = new List<BulkReport>();
                    this.TotalBulkEmailRecord1 = 0L;
                    this.bulkreport1 = new List<BulkReportSMS>();
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex2)
            {
                try
                {
                    // If any reset above threw, this repeats the full reset for both tasks and
                    // then shows the exception type and message.
                    this.ReadExcelThreadFalg11 = false;
                    this.ReadExcelThreadFalg1 = false;
                    this.ProccessingLabel.Text = "Background Task Already Clear...";
                    this.TotalBulkEmailRecord = 0L;
                    this.p.Style = ProgressBarStyle.Blocks;
                    this.p.Minimum = 0;
                    this.bulkreport = new List<BulkReport>();
                    this.TotalBulkEmailRecord1 = 0L;
                    this.bulkreport1 = new List<BulkReportSMS>();
                    MessageBox.Show(ex2.GetType().ToString() + "             " + ex2.Message.ToString());
                }
                catch (Exception ex3)
                {
                    System.IO.File.AppendAllText(this.file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex3.GetType() + Environment.NewLine + ex3.Message.ToString() + ex3.StackTrace.Substring(ex3.StackTrace.LastIndexOf(' ')));
                }
            }
        }

        /// <summary>
        /// Shows the collected bulk email report in a modal grid. The fields go to the columns by
        /// position: id, firstname, lastname, QTYReport, BillingPriceReport, error fill the six
        /// headers in order, whatever the field names say.
        /// </summary>
        private void seeReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                foreach (string c in new string[] { "Invoice ID", "Business Name", "Invoice Date", "Invoice Due Date", "Grand Total", "Message / Status" })
                {
                    dt.Columns.Add(c);
                }
                // A null list becomes an empty one, giving a table with headers and no rows.
                // ToArray copies the list before the loop, so rows added to bulkreport during the
                // loop don't break the enumeration.
                foreach (BulkReport b in (bulkreport ?? new List<BulkReport>()).ToArray())
                {
                    dt.Rows.Add(b.id, b.firstname, b.lastname, b.QTYReport, b.BillingPriceReport, b.error);
                }
                Form f = new Form();
                // The title compares rows collected with the expected total, for example "Bulk
                // Email Report 40 / 120".
                f.Text = "Bulk Email Report " + dt.Rows.Count + " / " + TotalBulkEmailRecord;
                f.Size = new Size(900, 500);
                f.Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = dt });
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetType() + "     " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Writes bulkreport to the chosen .xls path through Comman.BulkEmailReportExcel. A result
        /// of "1" is shown as "File Created", and any other returned text is shown as is.
        /// </summary>
        private void downloadCurrentStatusIntoExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog SFD = new SaveFileDialog();
            SFD.Filter = "Excel Files|*.xls";
            if (SFD.ShowDialog() == DialogResult.OK && SFD.FileName != "")
            {
                string str = new Comman().BulkEmailReportExcel((bulkreport ?? new List<BulkReport>()).ToList(), SFD.FileName);
                MessageBox.Show(str == "1" ? "File Created" : str);
            }
        }

        /// <summary>
        /// Closes the amount-entry panel. It clears textBox20, sets label109 back to "0" and hides
        /// panel7, so the next action that reopens panel7 starts from empty input.
        /// </summary>
        private void label112_Click(object sender, EventArgs e)
        {
            try
            {
                this.textBox20.Text = "";
                this.label109.Text = "0";
                this.panel7.Visible = false;
            }
            catch (Exception ex)
            {
                System.IO.File.AppendAllText(this.file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Builds a context menu only on right clicks. The menu items depend on the column under
        /// the pointer: 17 gives reverse and discount options, 4 gives box quantity, 6 or 7 give
        /// discount application. For any other column the menu is built but never shown.
        /// </summary>
        private void dataGridView4_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Right)
                    return;
                ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
                // The hit test is kept in hittestinfo1 because the ManageBoxQTY case in
                // f_ItemClicked1 reads its RowIndex to find the item ID in column 0.
                this.hittestinfo1 = this.dataGridView4.HitTest(e.X, e.Y);
                int columnIndex = this.dataGridView4.HitTest(e.X, e.Y).ColumnIndex;
                if (columnIndex == 17)
                {
                    this.label110.Visible = true;
                    this.label109.Visible = true;
                    // salesX and salesY keep the click point relative to the grid. The panels
                    // below are instead placed from the screen cursor position.
                    this.salesX = e.X;
                    this.salesY = e.Y;
                    // Cursor.Position is in screen coordinates, and subtracting the form's Left
                    // and Top turns it into a point relative to the form, raised by 17. Example:
                    // cursor (500,400) with the form at (100,50) gives (400,333).
                    this.panel7.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17);
                    this.panel9.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17);
                    this.panel8.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17);
                    contextMenuStrip.Items.Add("Reverse").Name = "Reverse";
                    contextMenuStrip.Items.Add("Reverse With Fix QTY").Name = "ReverseWithFixQTY";
                    contextMenuStrip.Items.Add("Reverse With QTY 1").Name = "ReverseWithQTY1";
                    contextMenuStrip.Items.Add("Discount (RS)").Name = "DiscountRS";
                    contextMenuStrip.Items.Add("Discount (%)").Name = "DiscountPer";
                    contextMenuStrip.Show(this.dataGridView4, new Point(e.X, e.Y));
                }
                if (columnIndex == 4)
                {
                    // Only panel9 is hidden here, so a panel8 or panel7 left open from earlier
                    // stays visible until an item is chosen.
                    this.panel9.Visible = false;
                    this.panel7.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17);
                    contextMenuStrip.Items.Add("Manage Box QTY").Name = "ManageBoxQTY";
                    contextMenuStrip.Show(this.dataGridView4, new Point(e.X, e.Y));
                }
                if (columnIndex == 6 || columnIndex == 7)
                {
                    this.panel9.Visible = false;
                    this.panel7.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17);
                    contextMenuStrip.Items.Add("Apply Discount Forward (%)").Name = "ApplyDiscountForward";
                    contextMenuStrip.Items.Add("Apply Discount Reverse (%)").Name = "ApplyDiscountReversePer";
                    contextMenuStrip.Items.Add("Apply Discount Reverse (Rs)").Name = "ApplyDiscountReverseRs";
                    contextMenuStrip.Show(this.dataGridView4, new Point(e.X, e.Y));
                }
                // Every new strip gets f_ItemClicked1 attached, and that handler tells the actions
                // apart by the Name values set above.
                contextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(this.f_ItemClicked1);
            }
            catch (Exception ex)
            {
                System.IO.File.AppendAllText(this.file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Runs the chosen context menu action by item Name. Most cases raise the panel 60 pixels
        /// above the usual cursor offset, show one panel and hide the others. panel7 serves as a
        /// shared entry panel: each case sets its caption in label111, the text and position of
        /// button23, and whether label110 and label109 show.
        /// </summary>
        private void f_ItemClicked1(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string name = e.ClickedItem.Name.ToString();
                switch (name)
                {
                    case "DiscountRS":
                        // The RS and percent discount cases differ only in the caption and the
                        // button text. Both place button23 at (11,77) and hide the
                        // label109/label110 pair.
                        this.panel7.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        this.button23.Location = new Point(11, 77);
                        this.label111.Text = "Dis (RS)";
                        this.panel7.Show();
                        this.label110.Visible = false;
                        this.label109.Visible = false;
                        this.panel8.Visible = false;
                        this.panel9.Visible = false;
                        this.button23.Text = "Discount RS";
                        break;
                    case "DiscountPer":
                        this.panel7.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        this.button23.Location = new Point(11, 77);
                        this.label111.Text = "Dis (%)";
                        this.panel7.Show();
                        this.label110.Visible = false;
                        this.label109.Visible = false;
                        this.panel8.Visible = false;
                        this.panel9.Visible = false;
                        this.button23.Text = "Discount Per";
                        break;
                    // Fixed-quantity reverse uses panel9 instead of panel7. The panel is resized
                    // to 218x139 each time before it is shown.
                    case "ReverseWithFixQTY":
                        this.panel7.Visible = false;
                        this.panel8.Visible = false;
                        this.panel9.Size = new Size(218, 139);
                        this.panel9.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        this.panel9.Show();
                        this.button25.Text = "Reverse With Fix QTY";
                        break;
                    case "ApplyDiscountReverseRs":
                        // button23 is placed twice here, and the second assignment, (11,54), is
                        // the one that takes effect. The same happens in the next two cases.
                        this.panel7.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        this.button23.Location = new Point(11, 55);
                        this.label110.Visible = false;
                        this.label111.Text = "Dis (Rs)";
                        this.label109.Visible = false;
                        this.panel8.Visible = false;
                        this.button23.Location = new Point(11, 54);
                        this.panel7.Show();
                        this.panel9.Visible = false;
                        this.panel8.Visible = false;
                        this.button23.Text = "Apply Discount Reverse (Rs)";
                        break;
                    case "ApplyDiscountForward":
                        this.panel7.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        this.button23.Location = new Point(11, 55);
                        this.label111.Text = "Dis (%)";
                        this.panel8.Visible = false;
                        this.panel9.Visible = false;
                        this.label110.Visible = false;
                        this.label109.Visible = false;
                        this.button23.Location = new Point(11, 54);
                        this.panel7.Show();
                        this.button23.Text = "Apply Discount Forward";
                        break;
                    case "ApplyDiscountReversePer":
                        this.panel7.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        this.button23.Location = new Point(11, 55);
                        this.label110.Visible = false;
                        this.label111.Text = "Dis (%)";
                        this.label109.Visible = false;
                        this.panel8.Visible = false;
                        this.button23.Location = new Point(11, 54);
                        this.panel9.Visible = false;
                        this.panel7.Show();
                        this.button23.Text = "Apply Discount Reverse (%)";
                        break;
                    // This case has its own try, so a lookup failure is shown in a message box
                    // rather than written to the log by the outer catch. Each path ends in break
                    // because a switch section can't fall through.
                    case "ManageBoxQTY":
                        try
                        {
                            DataTable dataTable2 = new DataTable();
                            // Column 0 of the row saved at right click must parse as a long ID. If
                            // it doesn't, dataTable2 stays empty and the "Error in fetching data"
                            // branch runs. A header-row hit (RowIndex -1) or an empty cell throws
                            // and is caught below.
                            long itemId;
                            if (long.TryParse(this.dataGridView4.Rows[this.hittestinfo1.RowIndex].Cells[0].Value.ToString(), out itemId))
                                dataTable2 = Database.Select("Select IsBoxPurchase From ItemList where ID = " + itemId.ToString());
                            if (dataTable2.Rows.Count > 0)
                            {
                                // Only an IsBoxPurchase value whose text is "1" opens the box
                                // amount panel. Any other value, including an empty or null field,
                                // is reported as not a box item.
                                if (dataTable2.Rows[0][0].ToString() == "1")
                                {
                                    this.panel7.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                                    this.button23.Location = new Point(11, 77);
                                    this.label111.Text = "Enter Box \n Amount";
                                    this.panel7.Show();
                                    this.label110.Visible = false;
                                    this.label109.Visible = false;
                                    this.panel8.Visible = false;
                                    this.panel9.Visible = false;
                                    this.button23.Text = "Apply Box";
                                }
                                else
                                {
                                    MessageBox.Show("It is not a Box Item.");
                                }
                            }
                            else
                            {
                                MessageBox.Show("Error in fetching data");
                            }
                            break;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.GetType().ToString() + "\n" + ex.Message);
                            break;
                        }
                    // Plain reverse is the only panel7 case that shows label110 and label109,
                    // which label112_Click later resets to "0".
                    case "Reverse":
                        this.panel7.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        this.button23.Location = new Point(11, 77);
                        this.label111.Text = "Bill Amount";
                        this.panel7.Show();
                        this.label110.Visible = true;
                        this.label109.Visible = true;
                        this.panel8.Visible = false;
                        this.panel9.Visible = false;
                        this.button23.Text = "Apply Reverse";
                        break;
                    // Reverse with quantity 1 needs no entry fields, so it shows panel8 alone and
                    // hides both other panels.
                    case "ReverseWithQTY1":
                        this.panel7.Visible = false;
                        this.panel9.Visible = false;
                        this.panel8.Location = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 17 - 60);
                        this.panel8.Show();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any error outside the box lookup is only appended to the log file in the same
                // format as the other handlers, and the user sees no message.
                System.IO.File.AppendAllText(this.file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
