/*
 * These tests rebuild the SQLite database, seed one company with two contacts, two items, their
 * ledgers and parameters, then open the company form and drive its purchase grid, sale grid and
 * edit windows by reflection. Private handlers run through Call; Click wraps them in Ui.Answer so
 * any dialog they raise is answered with an empty string. Buy and Line put a fixed one-line
 * invoice in place, Menu opens a line's context menu, and Cells and Totals turn cells and total
 * boxes into pipe-joined strings. Q reads saved rows back for the assertions. The "Database"
 * collection makes xUnit run these tests one after another rather than in parallel.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using TalreFen;
using Xunit;

// Purchase invoices in OpenCompany (grid dataGridView4, save button4), their list exports, and the edit windows.
[Collection("Database")]
public class PurchaseTests : IDisposable
{
    readonly OpenCompany form;
    readonly DataGridView g;

    public PurchaseTests()
    {
        // xUnit builds a new instance for each test, so each test starts from a freshly created
        // database file.
        File.Delete(Application.StartupPath + "\\DATA\\GST.sqlite");
        Database.CreateDatabase();
        Database.Select1("insert into Company (Company_Name,Company_State) values ('Talre Traders','Maharashtra')");
        Database.Select1("insert into ContactList (Contact_ID,Business_Name,State,GSTIN) values (1,'Bee Traders','Maharashtra',''),(1,'Cee Traders','Gujarat','')");
        Database.Select1("insert into ItemList (Item_ID,Item_Description,HSN_SAC_Code,Purchase_Price,Discount,Unit_Of_Measurement) values (1,'Laptop','8471','100','0','NOS'),(1,'Milk','0401','50','0','LTR')");
        Database.Select1("insert into Contact_Ledger (Contact_Ledger_ID,Ledger_ID,Balance) values (1,1,'0'),(2,1,'0')");
        // Both stock balances start at 10, so buying 5 laptops must leave 15 (checked in
        // SavePurchase).
        Database.Select1("insert into Inventory_Ledger (Inventory_Ledger_ID,Inventory_ID,Balance) values (1,1,'10'),(2,1,'10')");
        Database.Select1("insert into Company_Parameter (Parameter_ID,Company_Parameter,Parameter_Name,Parameter_Value) values (1,4,'Receipt_Prifix','RC'),(1,null,'Expenses Prefix','EX')");
        Global.f = new Global();
        form = new OpenCompany(1, "Talre Traders");
        form.Show();
        g = Ui.Field<DataGridView>(form, "dataGridView4");
    }

    public void Dispose() => form.Dispose();

    /// <summary>
    /// With handler true the method gets (null sender, e or EventArgs.Empty), as an event handler
    /// would; with handler false it gets no arguments. An exception inside the method reaches the
    /// test wrapped in TargetInvocationException.
    /// </summary>
    static void Call(object o, string name, bool handler = true, object e = null) => o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, handler ? new object[] { null, e ?? EventArgs.Empty } : null);

    // Answers with "" what the call asks; a test that reads the answers calls Ui.Answer around Call, as one Answer at a time sees them.
    static void Click(object o, string name, bool handler = true, object e = null) => Ui.Answer("", () => Call(o, name, handler, e));

    // One line: 5 laptops at 10, 9% CGST and 9% SGST, totals summed by Calcinvoice1; saved as invoice id.
    void Buy(string id)
    {
        Line();
        Ui.Field<TextBox>(form, "PurchaseInvoiceID").Text = id;
        Click(form, "button4_Click");
    }

    void Line()
    {
        // This selects vendor 1, which the save stores as Vendor_Name 1.
        Ui.Field<ComboBox>(form, "comboBox3").SelectedValue = 1L;
        // Columns: 0 item id, 3 HSN, 4 qty, 5 rate, 6 and 7 discount, 8 taxable, 9 to 12 CGST and
        // SGST rate and amount, 13 to 16 IGST and cess, 17 total. The values agree: 5 × 10 = 50,
        // 9% of 50 is 4.5 twice, and 50 + 4.5 + 4.5 = 59.
        g.Rows.Add(1L, "", "Goods", "8471", "5", "10", "0", "0", "50", "9", "4.5", "9", "4.5", "0", "0", "0", "0", "59", "");
        // Adding a row in code does not re-total the invoice, so the total boxes are filled here.
        form.Calcinvoice1();
    }

    // Right-clicks row 0's total cell of f's grid and picks the item named name from the line menu (handled by picked).
    static void Menu(Form f, string grid, string picked, string name)
    {
        var g = Ui.Field<DataGridView>(f, grid);
        // GetCellDisplayRectangle returns an empty rectangle for a cell that is scrolled out of
        // view, so column 17 is brought into view first.
        g.FirstDisplayedScrollingColumnIndex = 17;
        var c = g.GetCellDisplayRectangle(17, 0, false);
        // A right-click at the cell's centre lets the grid's handler find row 0 before the menu
        // item is picked.
        Click(f, grid + "_MouseClick", e: new MouseEventArgs(MouseButtons.Right, 1, c.X + c.Width / 2, c.Y + c.Height / 2, 0));
        Click(f, picked, e: new ToolStripItemClickedEventArgs(new ToolStripMenuItem { Name = name }));
    }

    /// <summary>
    /// FormattedValue gives each cell as the grid shows it, so the expected strings carry the
    /// grid's own decimals.
    /// </summary>
    static string Cells(DataGridViewRow r, params int[] c) => string.Join("|", c.Select(i => r.Cells[i].FormattedValue));
    string Totals() => string.Join("|", new[] { "PurchaseTotalDiscount", "PurchaseTotalTaxable", "PurchaseTotalCGST", "PurchaseTotalSGST", "PurchaseTotalIGST", "PurchaseTotalGrand" }.Select(n => Ui.Field<Control>(form, n).Text));

    [Fact]
    public void AdjustLine_DiscountRsRepricesLineAndTotals_CancelLeavesIt()
    {
        Line();
        Menu(form, "dataGridView4", "f_ItemClicked1", "DiscountRS");
        var p = Ui.Field<Panel>(form, "panel7");
        Assert.True(p.Visible);
        Assert.Equal("Discount RS", Ui.Field<Button>(form, "button23").Text);
        // 5.9 counts as tax-inclusive: 5.9 / 1.18 = 5 off, 1 per unit, taxable 45, 9% = 4.05
        // twice, total 53.10.
        Ui.Field<TextBox>(form, "textBox20").Text = "5.9";
        Click(form, "button23_Click");
        Assert.False(p.Visible);
        string line = Cells(g.Rows[0], 4, 5, 6, 7, 8, 10, 12, 17);
        // Only the start of the total is matched, because its decimals are not fixed.
        Assert.StartsWith("5|10|1.000000|5.000000|45.00|4.05|4.05|53.", line);
        Assert.Equal("5.00|45.00|4.05|4.05|0.00|53.10", Totals());
        // Reverse reopens the adjust panel; 100 is typed and label112 cancels it, so the row must
        // equal what was captured above.
        Click(form, "f_ItemClicked1", e: new ToolStripItemClickedEventArgs(new ToolStripMenuItem("Reverse") { Name = "Reverse" }));
        Ui.Field<TextBox>(form, "textBox20").Text = "100";
        Click(form, "label112_Click");
        Assert.False(p.Visible);
        Assert.Equal(line, Cells(g.Rows[0], 4, 5, 6, 7, 8, 10, 12, 17));
    }

    [Fact]
    public void PickItem_FillsRateTaxAndTotals()
    {
        Ui.Field<ComboBox>(form, "comboBox3").SelectedValue = 1L;
        g.Rows.Add();
        // Setting the item name fills the line from ItemList: rate 100, qty 1, 9% CGST and SGST,
        // total 100 + 9 + 9 = 118.
        g.Rows[0].Cells[0].Value = "Laptop";
        Assert.Equal("8471|1|100|0|100|9|9|0|9|9|118", Cells(g.Rows[0], 3, 4, 5, 6, 8, 9, 11, 13, 10, 12, 17));
        Assert.Equal("0.00|100.00|9.00|9.00|0.00|118.00", Totals());
    }

    /// <summary>
    /// Each query joins several columns with || into one value, so one string compare checks them
    /// all.
    /// </summary>
    static string Q(string sql) => Database.selectCount(sql);

    [Fact]
    public void SavePurchase_WritesInvoiceLinesLedgerAndStock()
    {
        Buy("P1");
        Assert.Equal("P1|1|59.00|50.00|4.50", Q("select Invoice_ID||'|'||Vendor_Name||'|'||Grand_Total||'|'||Total_Taxable||'|'||Total_CGST from Invoice_Purchase"));
        Assert.Equal("1|5|10|59", Q("select Item_Description||'|'||QUT||'|'||Rate_Item||'|'||Total from Invoice_Purchase_List"));
        // The contact ledger moves from 0 to 59 and the purchase ledger entry is a credit.
        Assert.Equal("59|59|59|CR", Q("select (select Balance from Contact_Ledger where Contact_Ledger_ID=1)||'|'||Balance||'|'||Closing_Balance||'|'||Balance_Type from Ledger where Type='Purchase' and Con_ID=1"));
        // Stock goes 10 + 5 = 15 as a debit, with the unit NOS taken from the item.
        Assert.Equal("15|5|15|DR|NOS", Q("select (select Balance from Inventory_Ledger where Inventory_Ledger_ID=1)||'|'||Balance||'|'||Closing_Balance||'|'||Balance_Type||'|'||Unit from ILedger where Type='Purchase' and Item_ID=1"));
    }

    [Fact]
    public void PurchaseListCsv_HasHeaderAndOneRowPerInvoice()
    {
        Buy("P1");
        string csv = Path.Combine(Path.GetTempPath(), "purchase.csv");
        // Deleting first means only this run's export is read back.
        File.Delete(csv);
        Ui.Answer(csv, () => Call(form, "toolStripButton77_Click"));
        string[] rows = File.ReadAllLines(csv);
        // The file holds one header row plus one row for invoice P1.
        Assert.Equal(2, rows.Length);
        Assert.StartsWith("P1,", rows[1]);
        Assert.EndsWith(",Bee Traders,Maharashtra,,0.00,50.00,0.00,4.50,4.50,0.00,59.00,", rows[1]);
    }

    [Fact]
    public void PurchaseListExcel_ListsInvoicesAndSummarySheetTotals()
    {
        Buy("P1");
        string xls = Path.Combine(Path.GetTempPath(), "purchase.xls");
        File.Delete(xls);
        // The message box text is collected by Ui.Answer, which also fills the save dialog with
        // xls.
        Assert.Contains("File Created.", Ui.Answer(xls, () => Call(form, "toolStripButton76_Click")));
        using (var f = File.OpenRead(xls))
        {
            var b = WorkbookFactory.Create(f);
            Assert.Equal("P1", b.GetSheetAt(0).GetRow(1).GetCell(0).StringCellValue);
            var r = b.GetSheetAt(1).GetRow(1);
            // The second sheet's row 1 holds the summary; 9.00 is CGST 4.50 plus SGST 4.50.
            Assert.Equal("1.00|4.50|4.50|0.00|0.00|9.00|59.00", string.Join("|", Enumerable.Range(0, 7).Select(c => r.GetCell(c).StringCellValue)));
        }
    }

    [Fact]
    public void EditSale_NewQuantitySavesLinesTotalsAndLedger()
    {
        // The sale path uses comboBox1, grid dataGridView3, Calcinvoice and button1_Click in place
        // of the purchase controls.
        Ui.Field<ComboBox>(form, "comboBox1").SelectedIndex = 0;
        Ui.Field<DataGridView>(form, "dataGridView3").Rows.Add(1L, "", "Goods", "8471", "5", "10", "0", "0", "50", "9", "4.5", "9", "4.5", "0", "0", "0", "0", "59", "");
        form.Calcinvoice();
        Click(form, "button1_Click");
        string id = Q("select Invoice_ID from Invoice_Sales");
        var e = new EditInvoiceSale(form, "1", id, Ui.Field<ToolStripButton>(form, "toolStripButton38").Text, Ui.Field<ToolStripButton>(form, "toolStripButton24").Text, Ui.Field<ToolStripButton>(form, "toolStripButton52").Text);
        e.Show();
        var r = Ui.Field<DataGridView>(e, "dataGridView3").Rows[0];
        // Cells set in code are given consistent values: 10 × 10 = 100, 9 tax each, 118 total.
        r.Cells[4].Value = "10"; r.Cells[8].Value = "100"; r.Cells[10].Value = "9"; r.Cells[12].Value = "9"; r.Cells[17].Value = "118";
        e.Calcinvoice();
        Assert.Contains("Update Successfully", Ui.Answer("", () => Call(e, "button1_Click")));
        Assert.Equal("118.00|10|118", Q("select Grand_Total||'|'||(select QUT from Invoice_Sales_List)||'|'||(select Total from Invoice_Sales_List) from Invoice_Sales"));
        // Sales entries are stored as negative amounts, so 118 appears as -118 in the ledger and
        // in contact 1's balance.
        Assert.Equal("-118|-118|-118", Q("select Balance||'|'||Closing_Balance||'|'||(select Balance from Contact_Ledger where Contact_Ledger_ID=1) from Ledger where Type='Sales'"));
    }

    // The menu's adjustments write the line's cells themselves: a typed-QTY re-total must not redo them unrounded.
    [Fact]
    public void EditSale_DiscountRsFromTheMenuKeepsTheRoundedTaxableValue()
    {
        Ui.Field<ComboBox>(form, "comboBox1").SelectedIndex = 0;
        Ui.Field<DataGridView>(form, "dataGridView3").Rows.Add(1L, "", "Goods", "8471", "10", "100", "0", "0", "1000", "9", "90", "9", "90", "0", "0", "0", "0", "1180", "");
        form.Calcinvoice();
        Click(form, "button1_Click");
        var e = new EditInvoiceSale(form, "1", Q("select Invoice_ID from Invoice_Sales"), Ui.Field<ToolStripButton>(form, "toolStripButton38").Text, Ui.Field<ToolStripButton>(form, "toolStripButton24").Text, Ui.Field<ToolStripButton>(form, "toolStripButton52").Text);
        e.Show();
        var g3 = Ui.Field<DataGridView>(e, "dataGridView3");
        Menu(e, "dataGridView3", "f_ItemClicked", "DiscountRS");
        Ui.Field<TextBox>(e, "textBox1").Text = "100";
        Click(e, "button5_Click");
        // Raw Value is compared, so unrounded figures show: 100 / 1.18 = 84.7457 off, 8.474576 per
        // unit, taxable 1000 − 84.75 = 915.25, 9% = 82.3725, total 915.25 + 2 × 82.3725 =
        // 1079.995.
        Assert.Equal("8.474576|915.25|82.3725|1079.995", string.Join("|", g3.Rows[0].Cells[6].Value, g3.Rows[0].Cells[8].Value, g3.Rows[0].Cells[10].Value, g3.Rows[0].Cells[17].Value));
    }

    [Fact]
    public void EditPurchase_NewQuantityMovesLedgerAndStockByTheDifference()
    {
        Buy("P1");
        var e = new EditPurchase(form, 1, "P1");
        e.Show();
        var r = Ui.Field<DataGridView>(e, "dataGridView4").Rows[0];
        r.Cells[4].Value = "10"; r.Cells[8].Value = "100"; r.Cells[10].Value = "9"; r.Cells[12].Value = "9"; r.Cells[17].Value = "118";
        e.Calcinvoice1();
        Assert.Contains("Update Successfully", Ui.Answer("", () => Call(e, "button1_Click")));
        Assert.Equal("118.00|10|118", Q("select Grand_Total||'|'||(select QUT from Invoice_Purchase_List)||'|'||(select Total from Invoice_Purchase_List) from Invoice_Purchase"));
        // Contact 1's balance goes from 59 to 118.
        Assert.Equal("118.0|118.0|118.0", Q("select (select Balance from Contact_Ledger where Contact_Ledger_ID=1)||'|'||Balance||'|'||Closing_Balance from Ledger where Type='Purchase'"));
        // Stock moves by the 5 extra units, from 15 to 20; the entry's own balance is the new
        // quantity 10.
        Assert.Equal("20.0|10.0|20.0", Q("select (select Balance from Inventory_Ledger where Inventory_Ledger_ID=1)||'|'||Balance||'|'||Closing_Balance from ILedger where Type='Purchase'"));
    }

    [Fact]
    public void EditPurchase_ReverseFromTheMenuSolvesTheRate()
    {
        Buy("P1");
        var e = new EditPurchase(form, 1, "P1");
        e.Show();
        var g4 = Ui.Field<DataGridView>(e, "dataGridView4");
        Menu(e, "dataGridView4", "f_ItemClicked1", "Reverse");
        // With quantity 5 fixed, 118 / 1.18 = 100 taxable, so the solved rate is 100 / 5 = 20.
        Ui.Field<TextBox>(e, "textBox20").Text = "118";
        Click(e, "button5_Click");
        Assert.Equal("20|100.00|118|118.00", string.Join("|", g4.Rows[0].Cells[5].Value, g4.Rows[0].Cells[8].Value, g4.Rows[0].Cells[17].Value, Ui.Field<TextBox>(e, "PurchaseTotalGrand").Text));
    }

    [Fact]
    public void TypedQuantity_RetotalsLineInvoiceAndSave()
    {
        Line();
        // Ui.Type commits through the cell editor, so the grid's own edit handlers re-total the
        // line: 10 × 10 = 100 taxable, 9 tax each, 118 total.
        Ui.Type(g, 4, "10");
        Assert.Equal("100|9|9|118", Cells(g.Rows[0], 8, 10, 12, 17));
        Assert.Equal("0.00|100.00|9.00|9.00|0.00|118.00", Totals());
        Ui.Field<TextBox>(form, "PurchaseInvoiceID").Text = "P1";
        Click(form, "button4_Click");
        Assert.Equal("118.00|10|100|118", Q("select Grand_Total||'|'||(select QUT||'|'||Taxable_Value||'|'||Total from Invoice_Purchase_List) from Invoice_Purchase"));
    }

    [Fact]
    public void EditPurchase_TypedQuantityAndRateRetotalAndSave()
    {
        Buy("P1");
        var e = new EditPurchase(form, 1, "P1");
        e.Show();
        var g4 = Ui.Field<DataGridView>(e, "dataGridView4");
        Ui.Type(g4, 4, "10");
        // Quantity 10 at rate 20 gives 200 taxable, 18 tax each and 236 total.
        Ui.Type(g4, 5, "20");
        Assert.Contains("Update Successfully", Ui.Answer("", () => Call(e, "button1_Click")));
        Assert.Equal("236.00|10|20|236", Q("select Grand_Total||'|'||(select QUT||'|'||Rate_Item||'|'||Total from Invoice_Purchase_List) from Invoice_Purchase"));
    }

    [Fact]
    public void ReverseWithFixQty_SolvesDiscountForTheBillAmount()
    {
        Line();
        Menu(form, "dataGridView4", "f_ItemClicked1", "ReverseWithFixQTY");
        var p = Ui.Field<Panel>(form, "panel9");
        Assert.True(p.Visible);
        Ui.Field<TextBox>(form, "textBox24").Text = "10";
        // The rate stays 10, so the gross is 10 × 10 = 100; a bill of 59 gives 59 / 1.18 = 50
        // taxable, which is 50 discount, or 5 per unit.
        Ui.Field<TextBox>(form, "textBox25").Text = "59";
        Click(form, "button25_Click");
        Assert.False(p.Visible);
        Assert.Equal("10|10|5.000000|50.000000|50.00|4.5|4.5|59", Cells(g.Rows[0], 4, 5, 6, 7, 8, 10, 12, 17));
        Assert.Equal("50.00|50.00|4.50|4.50|0.00|59.00", Totals());
    }
}
