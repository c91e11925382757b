using System;
using System.Data;
using System.Windows.Forms;

namespace TalreFen
{
    internal partial class Comman
    {
        /// <summary>
        /// Makes a user's pick in a grid's combo cells work under Mono as on .NET; nothing is wired on .NET.
        /// Mono's combo cell formats its value as it is and commits the editor's text as the value (it raises
        /// no CellParsing), and its grid never raises CurrentCellDirtyStateChanged.
        /// Item columns (bound to a table by ValueMember): the cell shows the item's name for its ID, and a
        /// committed name is turned into its ID once the edit has ended (a pick in the new row is committed
        /// while that row still reads empty), which raises CellValueChanged again for the form to fill the line.
        /// Other combo columns (the actions): a pick leaves the edit and sets the value at once, as the form's
        /// CurrentCellDirtyStateChanged handler commits it on .NET; out of the edit, an action that reloads the
        /// list leaves no edited cell behind in a row it removed.
        /// </summary>
        public static void ComboCells(DataGridView g)
        {
            if (Type.GetType("Mono.Runtime") == null) return;
            g.CellFormatting += (s, e) =>
            {
                DataRow r = ItemRow(g, e.ColumnIndex, e.Value, true);
                if (r != null) { e.Value = r[Bound(g, e.ColumnIndex).DisplayMember].ToString(); e.FormattingApplied = true; }
            };
            g.CellValueChanged += (s, e) =>
            {
                if (e.RowIndex < 0 || !g.IsHandleCreated || Bound(g, e.ColumnIndex) == null) return;
                g.BeginInvoke((MethodInvoker)delegate
                {
                    if (e.RowIndex >= g.Rows.Count) return;
                    DataGridViewCell c = g.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    DataRow r = c.Value is string ? ItemRow(g, e.ColumnIndex, c.Value, false) : null;
                    if (r != null) c.Value = r[Bound(g, e.ColumnIndex).ValueMember];
                });
            };
            EventHandler pick = (s, e) =>
            {
                DataGridViewCell c = g.CurrentCell;
                string v = ((ComboBox)s).Text;
                if (c == null || Bound(g, c.ColumnIndex) != null) return;
                g.BeginInvoke((MethodInvoker)delegate
                {
                    if (g.CurrentCell != c || !c.IsInEditMode) return;
                    g.CancelEdit();
                    c.Value = v;
                });
            };
            g.EditingControlShowing += (s, e) =>
            {
                ComboBox cb = e.Control as ComboBox;
                if (cb != null) { cb.SelectionChangeCommitted -= pick; cb.SelectionChangeCommitted += pick; }
            };
        }

        /// <summary>The grid's column when it is a combo column bound to a table by ValueMember, else null.</summary>
        static DataGridViewComboBoxColumn Bound(DataGridView g, int column)
        {
            DataGridViewComboBoxColumn c = column >= 0 ? g.Columns[column] as DataGridViewComboBoxColumn : null;
            return c != null && c.DataSource is DataTable && !string.IsNullOrEmpty(c.ValueMember) ? c : null;
        }

        /// <summary>The row of the item column's table whose ID (byId) or name is value, else null.</summary>
        static DataRow ItemRow(DataGridView g, int column, object value, bool byId)
        {
            DataGridViewComboBoxColumn c = Bound(g, column);
            if (c == null || value == null) return null;
            foreach (DataRow r in ((DataTable)c.DataSource).Rows)
                if (r[byId ? c.ValueMember : c.DisplayMember].ToString() == value.ToString()) return r;
            return null;
        }
    }
}
