/*
 * Drives one line of the Quotation grid dataGridView3. Picking item 1 and typing a quantity totals
 * the line, then the right-click Reverse entry solves the rate back from a typed total. The
 * database holds one company and a Pen item priced 10 with HSN 8471.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TalreFen;
using Xunit;

// The quotation window's lines: item pick, then a line adjustment through the right-click menu.
[Collection("Database")]
public class QuotationTests : IDisposable
{
    readonly Quotation form;

    public QuotationTests()
    {
        File.Delete(Application.StartupPath + "\\DATA\\GST.sqlite");
        Database.CreateDatabase();
        Database.Select1("insert into Company (Company_Name,Company_State) values ('Talre Traders','Maharashtra')");
        Database.Select1("insert into ItemList (Item_ID,Item_Description,HSN_SAC_Code,Selling_Price) values (1,'Pen','8471','10')");
        form = new Quotation(1);
        form.Show();
    }

    public void Dispose() => form.Dispose();

    /// <summary>
    /// Invokes a private handler by reflection, with a null sender.
    /// </summary>
    void Call(string name, object e) => typeof(Quotation).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, e });

    [Fact]
    public void ReverseFromTheMenu_SolvesTheRateAndRetotals()
    {
        var g = Ui.Field<DataGridView>(form, "dataGridView3");
        g.Rows.Add();
        g.Rows[0].Cells[0].Value = 1L;
        // A quantity of 5 at 10 gives 50 taxable, and 9% CGST plus 9% SGST add 9, so the line
        // total is 59.
        Ui.Type(g, 4, "5");
        Assert.Equal("59", "" + g.Rows[0].Cells[17].Value);
        // Scrolls column 17 into view so that its display rectangle is not empty for the click.
        g.FirstDisplayedScrollingColumnIndex = 17;
        var r = g.GetCellDisplayRectangle(17, 0, false);
        Call("dataGridView3_MouseClick", new MouseEventArgs(MouseButtons.Right, 1, r.X + 2, r.Y + 2, 0));
        Call("f_ItemClicked", new ToolStripItemClickedEventArgs(new ToolStripMenuItem { Name = "Reverse" }));
        Assert.True(Ui.Field<Panel>(form, "panel1").Visible);
        Ui.Field<TextBox>(form, "textBox1").Text = "118";
        Call("button5_Click", EventArgs.Empty);
        // A total of 118 divided by 1.18 gives 100 taxable, a rate of 100 / 5 = 20, and 9 each of
        // CGST and SGST.
        Assert.Equal("20|100.00|9|9|118|118.00", string.Join("|", g.Rows[0].Cells[5].Value, g.Rows[0].Cells[8].Value, g.Rows[0].Cells[10].Value, g.Rows[0].Cells[12].Value, g.Rows[0].Cells[17].Value, Ui.Field<TextBox>(form, "TotalGrand").Text));
    }
}
