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
            internal void des()
            {
                // For dataGridView12
                this.der.cys.dataGridView12.Rows.Add(
                    this.der.xrange.Cells[this.j, 1].text,
                    this.der.business_na,
                    this.der.user_ID,
                    this.der.xrange.Cells[this.j, 4].text,
                    this.der.xrange.Cells[this.j, 5].text,
                    this.der.dt1.Rows[0][1].ToString()
                );
            }
            /// <summary>
            /// Same six cells as des, but into dataGridView13, so that grid needs the same column
            /// order. Every row gets the one dt1 value.
            /// </summary>
            internal void det()
            {
                // For dataGridView13
                this.der.cys.dataGridView13.Rows.Add(
                    this.der.xrange.Cells[this.j, 1].text,
                    this.der.business_na,
                    this.der.user_ID,
                    this.der.xrange.Cells[this.j, 4].text,
                    this.der.xrange.Cells[this.j, 5].text,
                    this.der.dt1.Rows[0][1].ToString()
                );
            }
            /// <summary>
            /// Adds the same row to dataGridView12 as des does.
            /// </summary>
            internal void deu()
            {
                // For dataGridView12
                this.der.cys.dataGridView12.Rows.Add(
                    this.der.xrange.Cells[this.j, 1].text,
                    this.der.business_na,
                    this.der.user_ID,
                    this.der.xrange.Cells[this.j, 4].text,
                    this.der.xrange.Cells[this.j, 5].text,
                    this.der.dt1.Rows[0][1].ToString()
                );
            }
            /// <summary>
            /// Adds the same row to dataGridView13 as det does.
            /// </summary>
            internal void dev()
            {
                // For dataGridView13
                this.der.cys.dataGridView13.Rows.Add(
                    this.der.xrange.Cells[this.j, 1].text,
                    this.der.business_na,
                    this.der.user_ID,
                    this.der.xrange.Cells[this.j, 4].text,
                    this.der.xrange.Cells[this.j, 5].text,
                    this.der.dt1.Rows[0][1].ToString()
                );
            }
            /// <summary>
            /// Adds the same row to dataGridView12 as des does.
            /// </summary>
            internal void dew()
            {
                // For dataGridView12
                this.der.cys.dataGridView12.Rows.Add(
                    this.der.xrange.Cells[this.j, 1].text,
                    this.der.business_na,
                    this.der.user_ID,
                    this.der.xrange.Cells[this.j, 4].text,
                    this.der.xrange.Cells[this.j, 5].text,
                    this.der.dt1.Rows[0][1].ToString()
                );
            }
        }
    }
}
