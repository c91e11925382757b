using System.Windows.Forms;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        private sealed partial class br
        {
            /// <summary>
            /// Adds one imported row to dataGridView13: spreadsheet columns 1, 4 and 5 of row j,
            /// with the business name and user ID placed between them as the second and third
            /// cells.
            /// </summary>
            internal void dfi()
            {
                this.dfa.cys.dataGridView13.Rows.Add(this.dfa.xrange.Cells[this.j, 1].text, this.dfa.business_na, this.dfa.user_ID, this.dfa.xrange.Cells[this.j, 4].text, this.dfa.xrange.Cells[this.j, 5].text);
            }
        }

        private sealed partial class bs
        {
            /// <summary>
            /// Spreadsheet row index read by every method below; it must be set before any of them
            /// runs.
            /// </summary>
            public int j;

            public OpenCompany.bo dfj;
            public bs()
            {
            }
            internal void dfk()
            {
                // Column 5 of the sheet is not read here; an empty string fills that cell and the
                // sixth cell takes column 1 of the first row of dt1, so dt1 must hold at least one
                // row.
                this.dfj.cys.dataGridView12.Rows.Add(this.dfj.xrange.Cells[this.j, 1].text, this.dfj.business_na, this.dfj.user_ID, this.dfj.xrange.Cells[this.j, 4].text, "", this.dfj.dt1.Rows[0][1].ToString());
            }
            internal void dfl()
            {
                this.dfj.cys.dataGridView13.Rows.Add(this.dfj.xrange.Cells[this.j, 1].text, this.dfj.business_na, this.dfj.user_ID, this.dfj.xrange.Cells[this.j, 4].text, "", this.dfj.dt1.Rows[0][1].ToString());
            }
            internal void dfm()
            {
                this.dfj.cys.dataGridView12.Rows.Add(this.dfj.xrange.Cells[this.j, 1].text, this.dfj.business_na, this.dfj.user_ID, this.dfj.xrange.Cells[this.j, 4].text, "", this.dfj.dt1.Rows[0][1].ToString());
            }
            internal void dfn()
            {
                this.dfj.cys.dataGridView13.Rows.Add(this.dfj.xrange.Cells[this.j, 1].text, this.dfj.business_na, this.dfj.user_ID, this.dfj.xrange.Cells[this.j, 4].text, "", this.dfj.dt1.Rows[0][1].ToString());
            }
            internal void dfo()
            {
                this.dfj.cys.dataGridView12.Rows.Add(this.dfj.xrange.Cells[this.j, 1].text, this.dfj.business_na, this.dfj.user_ID, this.dfj.xrange.Cells[this.j, 4].text, "", this.dfj.dt1.Rows[0][1].ToString());
            }
        }
    }
}
