/*
 * Tests drive the sales invoice tab of the company window against a database rebuilt for every
 * test. The seed gives prefix TT with last invoice 6, so the first save is TT7. It also adds one
 * customer with balance 500, one item Pen (HSN 8471, price 10, 12 to a box), receipt prefix RC and
 * stock of 40. Private event handlers run through reflection with a null sender. The window is
 * shown in the constructor and disposed after each test. Modal dialogs are handled by When, which
 * must be set up before the call that opens them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TalreFen;
using Xunit;

// The sales invoice tab of the company window: save, quick invoice, line adjustment, list exports.
[Collection("Database")]
public class SalesTests : IDisposable
{
    readonly OpenCompany form;

    public SalesTests()
    {
        File.Delete(Application.StartupPath + "\\DATA\\GST.sqlite");
        Database.CreateDatabase();
        // Last_Invoice 6 with prefix TT makes the first saved number TT7 and the next one TT8.
        Database.Select1("insert into Company (Company_Name,Company_Address,Company_State,GSTIN,Mobile,PAN,Prefix,Last_Invoice) values ('Talre Traders','Pune','Maharashtra','','','','TT',6)");
        Database.Select1("insert into ContactList (Contact_ID,Business_Name,Address,State,GSTIN,Mobile_No) values (1,'Bee Traders','Mumbai','Maharashtra','','')");
        // IsBox 1 with ItemCount 12 lets the box adjustment turn 2 boxes into 24 units.
        Database.Select1("insert into ItemList (Item_ID,Item_Description,HSN_SAC_Code,Selling_Price,Unit_Of_Measurement,IsBox,ItemCount) values (1,'Pen','8471','10','NOS',1,'12')");
        Database.Select1("insert into Company_Parameter (Parameter_ID,Company_Parameter,Parameter_Name,Parameter_Value) values (1,4,'Receipt_Prifix','RC'),(1,null,'Expenses Prefix','EX')");
        // Starting balance of 500: a 59 sale leaves 441.
        Database.Select1("insert into Contact_Ledger (Contact_Ledger_ID,Ledger_ID,Balance) values (1,1,'500')");
        // Stock of 40: selling 5 leaves 35.
        Database.Select1("insert into Inventory_Ledger (Inventory_Ledger_ID,Inventory_ID,Balance) values (1,1,'40')");
        form = new OpenCompany(1, "Talre Traders");
        form.Show();
    }

    /// <summary>
    /// xUnit calls Dispose after each test, so every test's window is released before the next one
    /// is built.
    /// </summary>
    public void Dispose() => form.Dispose();

    /// <summary>
    /// Shorthand for Ui.Field on this test's company window.
    /// </summary>
    T F<T>(string name) => Ui.Field<T>(form, name);

    // Acts once on the modal window of type T when it opens.
    static void When<T>(Action<T> act) where T : Form
    {
        // A WinForms timer ticks on the UI thread, so it keeps firing while a modal dialog runs
        // its own message loop. Every 300 ms it scans the open forms and stops itself before
        // acting, so act runs once. If no such form ever opens, it keeps polling.
        var t = new Timer { Interval = 300 };
        t.Tick += (s, e) => { foreach (Form f in Application.OpenForms) if (f is T) { t.Stop(); act((T)f); return; } };
        t.Start();
    }

    /// <summary>
    /// Looks up a private instance handler of OpenCompany by name and invokes it with a null sender
    /// and empty event args. A misspelled name makes GetMethod return null and the call throw
    /// NullReferenceException.
    /// </summary>
    System.Collections.Generic.List<string> Call(string handler) => Ui.Answer("", () => typeof(OpenCompany).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty }));

    // One line: 5 pens at 10, 9% CGST and 9% SGST, totals summed by Calcinvoice.
    void Line()
    {
        var g = F<DataGridView>("dataGridView3");
        // Cells in order: item id 1, quantity 5 in column 4, rate 10 in column 5, zeros in columns
        // 6 and 7, taxable 50 in column 8. CGST 9% = 4.5 sits in columns 9 and 10, SGST 9% = 4.5
        // in 11 and 12, zeros through column 16, and the total of 59 in column 17.
        g.Rows.Add(1L, "", "Goods", "8471", "5", "10", "0", "0", "50", "9", "4.5", "9", "4.5", "0", "0", "0", "0", "59", "");
        // Calcinvoice is needed before the form's totals, such as TotalGrand, reflect the added
        // row.
        form.Calcinvoice();
    }

    [Fact]
    public void SaveInvoice_WritesInvoiceLinesLedgerAndStock()
    {
        // Index 0 is Bee Traders, the only seeded contact.
        F<ComboBox>("comboBox1").SelectedIndex = 0;
        Line();
        Call("button1_Click");
        Assert.Equal("TT7|59.00|1|5|59", Database.selectCount("select Invoice_ID || '|' || Grand_Total || '|' || (select count(*) from Invoice_Sales_List) || '|' || (select QUT from Invoice_Sales_List) || '|' || (select Total from Invoice_Sales_List) from Invoice_Sales"));
        // The sale posts -59 to the customer's ledger. 500 - 59 = 441 becomes both the account
        // balance and the invoice's outstanding amount.
        Assert.Equal("-59|441|441", Database.selectCount("select (select Balance from Ledger where Type = 'Sales' and Invoice_ID = 'TT7') || '|' || (select Balance from Contact_Ledger) || '|' || (select Total_outstanding from Invoice_Sales)"));
        // Stock drops by 40 - 5 = 35, with a -5 ILedger row in the item's unit.
        Assert.Equal("35|-5|NOS", Database.selectCount("select (select Balance from Inventory_Ledger) || '|' || Balance || '|' || Unit from ILedger where Invoice_ID = 'TT7'"));
        // After saving, the number box already shows the next number.
        Assert.Equal("TT8", F<TextBox>("Invoice_IDtxt").Text);
    }

    [Fact]
    public void QuickInvoice_PreviewTotalsAndSave()
    {
        F<ComboBox>("comboBox5").SelectedIndex = 0;
        F<ComboBox>("comboBox6").SelectedIndex = 0;
        F<TextBox>("textBox11").Text = "5";
        // button9 builds the preview in dataGridView11. Rows 13, 19, 20 and 23 carry 50, 4.50,
        // 4.50 and 59.00 for 5 pens at 10.
        Call("button9_Click");
        var g = F<DataGridView>("dataGridView11");
        Assert.Equal("50.00|4.50|4.50|59.00", string.Join("|", g.Rows[13].Cells[1].Value, g.Rows[19].Cells[1].Value, g.Rows[20].Cells[1].Value, g.Rows[23].Cells[1].Value));
        // button10 saves the same invoice as TT7, leaving the customer at 441.
        Call("button10_Click");
        Assert.Equal("TT7|59.00|5|441", Database.selectCount("select Invoice_ID || '|' || Grand_Total || '|' || (select QUT from Invoice_Sales_List) || '|' || (select Balance from Contact_Ledger) from Invoice_Sales"));
    }

    // Right-clicks row 0's cell col of the line grid, picks the menu item name and applies text.
    DataGridView Adjust(int col, string name, string text)
    {
        Line();
        var g = F<DataGridView>("dataGridView3");
        // The grid's tab is selected first, because GetCellDisplayRectangle returns an empty
        // rectangle for a cell not on screen and the click would miss.
        var tab = (TabPage)g.Parent;
        ((TabControl)tab.Parent).SelectedTab = tab;
        var r = g.GetCellDisplayRectangle(col, 0, false);
        // A right-click 2 pixels inside the cell, then the menu item picked by name; button5 then
        // applies the text.
        typeof(OpenCompany).GetMethod("dataGridView3_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { g, new MouseEventArgs(MouseButtons.Right, 1, r.X + 2, r.Y + 2, 0) });
        typeof(OpenCompany).GetMethod("f_ItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem { Name = name }) });
        F<TextBox>("textBox1").Text = text;
        Call("button5_Click");
        return g;
    }

    [Fact]
    public void ManageBoxQty_SetsQuantityFromBoxesAndRetotals()
    {
        // 2 boxes × 12 = 24 units. Taxable is 24 × 10 = 240 and CGST 9% is 21.6, so the total is
        // 240 + 21.6 + 21.6 = 283.2, which is also the new grand total.
        var g = Adjust(4, "ManageBoxQTY", "2");
        Assert.Equal("24|240|21.6|283.2|283.20", string.Join("|", g.Rows[0].Cells[4].Value, g.Rows[0].Cells[8].Value, g.Rows[0].Cells[10].Value, g.Rows[0].Cells[17].Value, F<TextBox>("TotalGrand").Text));
    }

    [Fact]
    public void DiscountForwardPercent_OnTheLineDiscount_TakesEveryUnit()
    {
        // 10% of the line's 50 is 5, stored in column 7. Taxable becomes 45.00, and column 6 holds
        // the per-unit share, 5 / 5 = 1.
        var g = Adjust(7, "ApplyDiscountForward", "10");
        Assert.Equal("5|45.00|1.000000", string.Join("|", g.Rows[0].Cells[7].Value, g.Rows[0].Cells[8].Value, g.Rows[0].Cells[6].Value));
    }

    [Fact]
    public void SaveInvoice_KeepsAnExtraDataDate()
    {
        F<ComboBox>("comboBox1").SelectedIndex = 0;
        Line();
        var extra = new DataGridView();
        extra.Columns.Add("Name", "Name");
        extra.Columns.Add("Type", "Type");
        extra.Columns.Add("Value", "Value");
        // 41 rows with only row 5 filled; it holds the date 12-14-2026, month first.
        for (int i = 0; i < 41; i++) extra.Rows.Add("", "", i == 5 ? "12-14-2026" : "");
        typeof(OpenCompany).GetField("extraData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, extra);
        // The sheet's dates are month first, whatever the machine's culture (here India's, day first).
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        // Under en-IN a day-first parse would take 14 as the month, so this checks that the save
        // still stores 14 December. The old culture is restored even if the save throws.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-IN");
        try { Call("button1_Click"); }
        finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        Assert.Equal("TT7|2026-12-14", Database.selectCount("select Invoice_ID || '|' || date(TallyFormatExDated) from ExtraData"));
    }

    [Fact]
    public void SalesListCsv_HasHeaderAndOneRowPerInvoice()
    {
        F<ComboBox>("comboBox1").SelectedIndex = 0;
        Line();
        Call("button1_Click");
        // Reloads the sales list so the new invoice is in it before the export.
        form.selectData9();
        string csv = Path.Combine(Path.GetTempPath(), "sales.csv");
        // Removed first so the row count comes from this export alone.
        File.Delete(csv);
        Ui.Answer(csv, () => typeof(OpenCompany).GetMethod("toolStripButton78_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty }));
        string[] rows = File.ReadAllLines(csv);
        // One header line plus TT7's row.
        Assert.Equal(2, rows.Length);
        Assert.StartsWith("TT7,", rows[1]);
        Assert.Contains(",Bee Traders,Maharashtra,", rows[1]);
    }

    [Fact]
    public void PdfBackup_CopiesEachInvoicePdfToTheBackupFolder()
    {
        // The test expects the PDF at this folder path plus the file name, so the folder is given
        // with its trailing separator.
        string dir = Path.Combine(Path.GetTempPath(), "salesbackup") + "/";
        Directory.CreateDirectory(dir);
        // Deleted first so the file check later passes only for a PDF written by this run.
        File.Delete(dir + "TT7_Bee Traders.pdf");
        Database.Select1("update System_Parameter set Backup_Path = '" + dir + "'");
        F<ComboBox>("comboBox1").SelectedIndex = 0;
        Line();
        Call("button1_Click");
        form.selectData9();
        string said = null;
        // Registered before the click because the report window is modal. It records the label and
        // closes the window so the handler can return.
        When<TakeAllPDFBackUpReport>(f => { said = Ui.Field<Label>(f, "label1").Text; f.Close(); });
        Call("toolStripButton79_Click");
        Assert.StartsWith("Total : 1     Backup Done : 1", said);
        // The copy must begin with the PDF header "%PDF".
        Assert.StartsWith("%PDF", File.ReadAllText(dir + "TT7_Bee Traders.pdf"));
    }

    [Fact]
    public void ResetInvoicePrefix_ChangesTheNextInvoiceNumber()
    {
        // Set up before the menu click, since the reset dialog blocks. Prefix INV with last number
        // 100 makes the next invoice INV101.
        When<ResetPrefixLastInvoice>(f => { Ui.Field<TextBox>(f, "textBox1").Text = "INV"; Ui.Field<TextBox>(f, "textBox2").Text = "100"; Ui.Field<Button>(f, "button1").PerformClick(); });
        Call("invoiceToolStripMenuItem_Click");
        Assert.Equal("INV101", F<TextBox>("Invoice_IDtxt").Text);
    }

    [Fact]
    public void AddContactLink_AddsContactAndRefreshesPickers()
    {
        // Opens the Contact window. It stays open after the handler returns and is then found
        // among the open forms.
        typeof(OpenCompany).GetMethod("linkLabel2_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
        Contact c = Application.OpenForms.OfType<Contact>().Single();
        Ui.Field<TextBox[]>(c, "textBoxes")[0].Text = "Cee Stores";
        Ui.Answer("", () => Ui.Field<Button>(c, "button1").PerformClick());
        // Both customer pickers now list the seeded contact and Cee Stores.
        Assert.Equal(2, F<ComboBox>("comboBox1").Items.Count);
        Assert.Equal(2, F<ComboBox>("comboBox11").Items.Count);
    }

    // The Setting menu's cash memo switch: on, the save asks for the split, stores it with a cash
    // receipt and opens the customer's account; switched off again, the next save asks nothing.
    [Fact]
    public void CashMemoSwitch_OnStoresTheSplitAndOpensTheAccount_OffSavesWithoutIt()
    {
        var memo = F<ToolStripMenuItem>("cashMemoToolStripMenuItem");
        // With no account row left, the save has to open the customer's account, which the Opening
        // ledger count checks.
        Database.Select1("delete from Contact_Ledger");
        memo.PerformClick();
        F<ComboBox>("comboBox1").SelectedIndex = 0;
        Line();
        // Accepting the Collection dialog as it opens books the whole 59 as Cash.
        When<Collection>(f => Ui.Field<Button>(f, "button1").PerformClick());
        Call("button1_Click");
        Assert.Equal("Cash|59", Database.selectCount("select Payment_Name || '|' || Payment_Amount from SalesCollectionPayment where Invoice_ID = 'TT7'"));
        // Receipt RC1 comes from the RC prefix. The new account ends at 0, since the 59 sale is
        // met by the 59 cash receipt.
        Assert.Equal("RC1|1|0", Database.selectCount("select Receipt_Number || '|' || (select count(*) from Ledger where Type = 'Opening' and Con_ID = 1) || '|' || (select Balance from Contact_Ledger where Contact_Ledger_ID = 1) from Receipt where Invoice_Name = 'TT7'"));
        // The second click switches the memo off. Afterwards the item's text reads Disable, 'allow
        // case memo' is stored as false, and TT8 saves with no split rows.
        memo.PerformClick();
        F<ComboBox>("comboBox1").SelectedIndex = 0;
        Line();
        Call("button1_Click");
        Assert.Equal("Disable|false|1|0", memo.Text + "|" + Database.selectCount("select (select Parameter_Value from Company_Parameter where Parameter_Name = 'allow case memo') || '|' || (select count(*) from Invoice_Sales where Invoice_ID = 'TT8') || '|' || (select count(*) from SalesCollectionPayment where Invoice_ID = 'TT8')"));
    }

    [Fact]
    public void CashMemo_CancelledCollectionSavesNothing()
    {
        F<ToolStripMenuItem>("cashMemoToolStripMenuItem").PerformClick();
        F<ComboBox>("comboBox1").SelectedIndex = 0;
        Line();
        // Closing the Collection dialog instead of accepting it makes the save report "Operation
        // Fail." and write no invoice.
        When<Collection>(f => f.Close());
        Assert.Contains("Operation Fail.", Call("button1_Click"));
        Assert.Equal("0", Database.selectCount("select count(*) from Invoice_Sales"));
    }

    [Fact]
    public void PickingAnItem_FillsTheLineAndQtyRetotalsIt()
    {
        F<ComboBox>("comboBox1").SelectedIndex = 0;
        var g = F<DataGridView>("dataGridView3");
        g.Rows.Add();
        // Item id 1 goes straight into the cell. Entering 5 in the quantity column then fills the
        // line from the item and retotals it: 5 × 10 = 50, 4.5 each of CGST and SGST, IGST 0,
        // total 59.
        g.Rows[0].Cells[0].Value = 1L;
        Ui.Type(g, 4, "5");
        Assert.Equal("50|4.5|4.5|0|59|59.00", string.Join("|", g.Rows[0].Cells[8].Value, g.Rows[0].Cells[10].Value, g.Rows[0].Cells[12].Value, g.Rows[0].Cells[14].Value, g.Rows[0].Cells[17].Value, F<TextBox>("TotalGrand").Text));
    }

    [Fact]
    public void ItemPickedInTheCellsEditor_FillsTheLineAndSavesTheItemsId()
    {
        F<ComboBox>("comboBox1").SelectedIndex = 0;
        var g = F<DataGridView>("dataGridView3");
        Ui.Pick(g, 0, "Pen");
        // Moving the current cell to quantity ends the edit in column 0. DoEvents then runs the
        // queued messages before the row is read.
        g.CurrentCell = g.Rows[0].Cells[4];
        Application.DoEvents();
        // The cell keeps id 1 but displays Pen. One pen totals 10 + 0.9 + 0.9 = 11.8.
        Assert.Equal("1|Pen|11.8", g.Rows[0].Cells[0].Value + "|" + g.Rows[0].Cells[0].FormattedValue + "|" + g.Rows[0].Cells[17].Value);
        Call("button1_Click");
        // The saved line stores the item's id, 1, in Item_Description.
        Assert.Equal("1|1", Database.selectCount("select count(*) || '|' || Item_Description from Invoice_Sales_List"));
    }
}

