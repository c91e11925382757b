/*
 * Copies one spreadsheet row into the company form's grids: each helper reads cells 1, 4 and 5 of
 * row j from the loop's xrange, adds the loop's business_na and user_ID, and appends them as a new
 * row of dataGridView12 or dataGridView13. The caller must set j and loop first, because every
 * method reads them.
 */
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        private sealed partial class bq
        {
            /// <summary>
            /// Values fill the grid's columns in argument order, with the sixth taken from dt1's
            /// first row and second column, so dt1 must hold at least one row.
            /// </summary>
            internal void AddGrid13Row()
            {
                this.loop.form.dataGridView13.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, this.loop.xrange.Cells[this.j, 5].text, this.loop.dt1.Rows[0][1].ToString());
            }

            internal void AddGrid13RowSecond()
            {
                this.loop.form.dataGridView13.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, this.loop.xrange.Cells[this.j, 5].text, this.loop.dt1.Rows[0][1].ToString());
            }

            /// <summary>
            /// Passes only five values, so the row's sixth column gets no value.
            /// </summary>
            internal void AddGrid13RowWithoutSetting()
            {
                this.loop.form.dataGridView13.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, this.loop.xrange.Cells[this.j, 5].text);
            }
        }

        private sealed partial class br
        {
            /// <summary>
            /// Spreadsheet row index passed to xrange.Cells by both methods.
            /// </summary>
            public int j;

            public OpenCompany.SheetRowLoop loop;

            internal void AddGrid12Row()
            {
                // Builds the same six values as the dataGridView13 methods, but appends them to
                // dataGridView12.
                this.loop.form.dataGridView12.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, this.loop.xrange.Cells[this.j, 5].text, this.loop.dt1.Rows[0][1].ToString());
            }

            internal void AddGrid13Row()
            {
                this.loop.form.dataGridView13.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, this.loop.xrange.Cells[this.j, 5].text, this.loop.dt1.Rows[0][1].ToString());
            }
        }
    }
}
