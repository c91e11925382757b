/*
 * Copies one sheet row, picked by j, into dataGridView12 or dataGridView13 of the owning form,
 * joining cells 1 and 4 of loop.xrange with loop.business_na and loop.user_ID. Each method reads
 * the shared loop and j, so both must be set before a call.
 */
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        private sealed partial class br
        {
            internal void AddGrid13RowWithoutSetting()
            {
                // Adds five cells, and the fifth comes from column 5 of the sheet, so this row
                // does no dt1 lookup.
                this.loop.form.dataGridView13.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, this.loop.xrange.Cells[this.j, 5].text);
            }
        }

        private sealed partial class bs
        {
            /// <summary>
            /// Row index into loop.xrange for every method below, while the column indexes 1 and 4
            /// stay fixed.
            /// </summary>
            public int j;

            public OpenCompany.SheetRowLoop loop;
            public bs()
            {
            }
            internal void AddGrid12RowWithoutColumn5()
            {
                // The fifth cell is an empty string and the sixth is the second column of dt1's
                // first row, so an empty dt1 makes the row indexer throw.
                this.loop.form.dataGridView12.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, "", this.loop.dt1.Rows[0][1].ToString());
            }
            internal void AddGrid13RowWithoutColumn5()
            {
                this.loop.form.dataGridView13.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, "", this.loop.dt1.Rows[0][1].ToString());
            }
            internal void AddGrid12RowWithoutColumn5Second()
            {
                this.loop.form.dataGridView12.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, "", this.loop.dt1.Rows[0][1].ToString());
            }
            internal void AddGrid13RowWithoutColumn5Second()
            {
                this.loop.form.dataGridView13.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, "", this.loop.dt1.Rows[0][1].ToString());
            }
            internal void AddGrid12RowWithoutColumn5Third()
            {
                this.loop.form.dataGridView12.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, "", this.loop.dt1.Rows[0][1].ToString());
            }
        }
    }
}
