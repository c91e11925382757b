/*
 * Drives the stock list grid. The dirty-state handler commits a pick in column 0 at once, so
 * CellValueChanged fires on the pick instead of when the cell is left. Picking "Adjust QTY" opens
 * AddItemForInventory in edit mode for that row's item, and after the modal dialog closes,
 * selectdata23 reloads the list. The toolbar buttons open the same dialog for a new item or send
 * the inventory email.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        private void dataGridView10_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            if (grid.IsCurrentCellDirty)
            {
                grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Runs the action picked in column 0 of the stock list. Cell 4 holds the item ID
        /// (Inventory_Ledger_ID), as AddItemForInventory.selectData19 lays the list out.
        /// </summary>
        private void dataGridView10_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridView grid = (DataGridView)sender;
                if (e.ColumnIndex == 0 && e.RowIndex >= 0)
                {
                    if (grid.Rows[e.RowIndex].Cells[0].FormattedValue.ToString() == "Adjust QTY")
                    {
                        // The dialog gets the grid, its pager controls, this form, the mode "Edit"
                        // and cell 4's ID. The add button below passes an empty mode and no ID.
                        AddItemForInventory f = new AddItemForInventory(Company_ID, grid, sda6, ILedger, pagerecordItem6, pagecounnterItem6, toolStripLabel13, itemcount6, toolStripButton45.Text.ToString(), toolStripTextBox7, this, "Edit", grid.Rows[e.RowIndex].Cells[4].FormattedValue.ToString());
                        f.ShowDialog();
                        selectdata23();
                    }
                    // Every pick is put back to "Click Here", so the same action can be picked
                    // again on that row.
                    grid.Rows[e.RowIndex].Cells[0].Value = "Click Here";
                }
            }
            catch (Exception ex)
            {
                // Appends the time, the exception type, the message and the last space-separated
                // piece of the stack trace to the log file.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        private void toolStripButton90_Click(object sender, EventArgs e)
        {
            AddItemForInventory f = new AddItemForInventory(Company_ID, dataGridView10, sda6, ILedger, pagerecordItem6, pagecounnterItem6, toolStripLabel13, itemcount6, toolStripButton45.Text.ToString(), toolStripTextBox7, this, "");
            f.ShowDialog();
            selectdata23();
        }

        private void toolStripButton91_Click(object sender, EventArgs e)
        {
            SendInventoryEmail();
        }
    }
}
