using System.Data.SQLite;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        private sealed partial class bq
        {
            /// <summary>
            /// Adds one grid row per sheet row j: sheet column 1, the business name, the user,
            /// sheet columns 4 and 5, then the second column of the first row of dt1. Sheet columns
            /// 2 and 3 are not copied. The argument order must match the column order of
            /// dataGridView12. If dt1 has no rows, indexing Rows[0] throws.
            /// </summary>
            internal void AddGrid12Row()
            {
                // For dataGridView12
                this.loop.form.dataGridView12.Rows.Add(
                    this.loop.xrange.Cells[this.j, 1].text,
                    this.loop.business_na,
                    this.loop.user_ID,
                    this.loop.xrange.Cells[this.j, 4].text,
                    this.loop.xrange.Cells[this.j, 5].text,
                    this.loop.dt1.Rows[0][1].ToString()
                );
            }
            /// <summary>
            /// Same six cells as AddGrid12Row, but into dataGridView13, so that grid needs the same column
            /// order. Every row gets the one dt1 value.
            /// </summary>
            internal void AddGrid13RowThird()
            {
                // For dataGridView13
                this.loop.form.dataGridView13.Rows.Add(
                    this.loop.xrange.Cells[this.j, 1].text,
                    this.loop.business_na,
                    this.loop.user_ID,
                    this.loop.xrange.Cells[this.j, 4].text,
                    this.loop.xrange.Cells[this.j, 5].text,
                    this.loop.dt1.Rows[0][1].ToString()
                );
            }
            /// <summary>
            /// Adds the same row to dataGridView12 as AddGrid12Row does.
            /// </summary>
            internal void AddGrid12RowSecond()
            {
                // For dataGridView12
                this.loop.form.dataGridView12.Rows.Add(
                    this.loop.xrange.Cells[this.j, 1].text,
                    this.loop.business_na,
                    this.loop.user_ID,
                    this.loop.xrange.Cells[this.j, 4].text,
                    this.loop.xrange.Cells[this.j, 5].text,
                    this.loop.dt1.Rows[0][1].ToString()
                );
            }
            /// <summary>
            /// Adds the same row to dataGridView13 as AddGrid13RowThird does.
            /// </summary>
            internal void AddGrid13RowFourth()
            {
                // For dataGridView13
                this.loop.form.dataGridView13.Rows.Add(
                    this.loop.xrange.Cells[this.j, 1].text,
                    this.loop.business_na,
                    this.loop.user_ID,
                    this.loop.xrange.Cells[this.j, 4].text,
                    this.loop.xrange.Cells[this.j, 5].text,
                    this.loop.dt1.Rows[0][1].ToString()
                );
            }
            /// <summary>
            /// Adds the same row to dataGridView12 as AddGrid12Row does.
            /// </summary>
            internal void AddGrid12RowThird()
            {
                // For dataGridView12
                this.loop.form.dataGridView12.Rows.Add(
                    this.loop.xrange.Cells[this.j, 1].text,
                    this.loop.business_na,
                    this.loop.user_ID,
                    this.loop.xrange.Cells[this.j, 4].text,
                    this.loop.xrange.Cells[this.j, 5].text,
                    this.loop.dt1.Rows[0][1].ToString()
                );
            }
        }
    }
}
