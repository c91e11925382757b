/*
 * Appends one spreadsheet row to a grid on the form. Each method reads columns 1, 4 and 5 of row j
 * in the loop's xrange and adds business_na and user_ID. All but the last method also add the
 * second column of dt1's first row. j and loop must be set before any call; bq carries the same
 * pair of fields.
 */
using System.Windows.Forms;

namespace TalreFen
{
	public partial class OpenCompany : Form
	{
		private sealed partial class bp
		{
			internal void AddRowToGrid13()
			{
				// Rows[0] needs dt1 to hold at least one row with two or more columns.
				this.loop.form.dataGridView13.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, this.loop.xrange.Cells[this.j, 5].text, this.loop.dt1.Rows[0][1].ToString());
			}

			internal void AddRowToGrid12()
			{
				// Adds the same six values as AddRowToGrid13, but to dataGridView12.
				this.loop.form.dataGridView12.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, this.loop.xrange.Cells[this.j, 5].text, this.loop.dt1.Rows[0][1].ToString());
			}

			internal void AddSecondRowToGrid13()
			{
				this.loop.form.dataGridView13.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, this.loop.xrange.Cells[this.j, 5].text, this.loop.dt1.Rows[0][1].ToString());
			}

			internal void AddThirdRowToGrid13()
			{
				this.loop.form.dataGridView13.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, this.loop.xrange.Cells[this.j, 5].text, this.loop.dt1.Rows[0][1].ToString());
			}

			internal void AddRowToGrid13WithoutCompany()
			{
				// Passes only five values and leaves out the dt1 value, so dt1 may be empty here.
				this.loop.form.dataGridView13.Rows.Add(this.loop.xrange.Cells[this.j, 1].text, this.loop.business_na, this.loop.user_ID, this.loop.xrange.Cells[this.j, 4].text, this.loop.xrange.Cells[this.j, 5].text);
			}
		}

		private sealed partial class bq
		{
			public int j;

			public OpenCompany.SheetRowLoop loop;
		}
	}
}
