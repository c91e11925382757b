/*
 * Tests drive the accounts, bank, stock and print-bank features of the company window against a
 * database rebuilt for every test. xUnit builds a new instance per test, so the constructor
 * deletes the SQLite file, recreates the schema, seeds one company, one contact, one item and two
 * bank rows, and only then opens OpenCompany for company 1. The shared "Database" collection stops
 * these classes from running in parallel, since they all rewrite the same file. Each test acts
 * through the window's grids and dialogs, then checks both the stored rows and what the screens
 * show.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using TalreFen;
using Xunit;

// Accounts, bank and stock tabs of OpenCompany and the dialogs they open.
[Collection("Database")]
public class AccountsTests
{
    /// <summary>
    /// Company window built fresh in every test; tests read its private grids, adapters and
    /// datasets by name and hand them to the dialogs they open.
    /// </summary>
    readonly OpenCompany form;

    public AccountsTests()
    {
        // The file is removed first so CreateDatabase starts from an empty schema rather than rows
        // left by an earlier test.
        File.Delete(Application.StartupPath + "\\DATA\\GST.sqlite");
        Database.CreateDatabase();
        Global.f = new Global();
        Database.Select1("insert into Company (Company_Name,Company_Address,Company_State,GSTIN,Mobile,PAN) values ('Talre Traders','Pune','Maharashtra','','','')");
        Database.Select1("insert into ContactList (Contact_ID,Business_Name,Address) values (1,'Bee Traders','Mumbai')");
        Database.Select1("insert into ItemList (Item_ID,Item_Description,Unit_Of_Measurement) values (1,'Pen','NOS')");
        // Nothing in the program adds bank accounts (Bank_Detail): they are set here.
        Database.Select1("insert into Bank_Detail (Account_ID,Bank_Name) values (1,'SBI'),(1,'HDFC')");
        // Created after the seed rows, so the window opens on company 1 with them already in
        // place.
        form = new OpenCompany(1, "Talre Traders");
    }

    // Rows as the sales save (OpenCompany.QuickInvoiceSave.cs) and the receipt save (OpenCompany.SalesInvoiceSave.cs) write them.
    static void SaleAndReceipt()
    {
        // The stored balance of -700 must equal the closing balance of the last Ledger row below:
        // opening 0, then the sale of -1200 gives -1200, then the receipt of +500 gives -700.
        Database.Select1("insert into Contact_Ledger (Contact_Ledger_ID,Ledger_ID,Balance) values (1,1,-700)");
        Database.Select2("insert into Ledger (MLedger_ID,Type,Account_Name,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID) values (1,'Opening','',0.00,0.00,'CR',1,@date,null),(1,'Sales',null,-1200,-1200,'CR',1,@date,'INV1'),(1,'Receipt',null,500,-700,'CR',1,@date,'RC1')", DateTime.Now);
    }

    [Fact]
    public void ShowLedger_FromTheAccountList_ShowsRunningBalanceAndExports()
    {
        SaleAndReceipt();
        form.selectData12();
        // Setting the first cell of the account row to "Show Ledger" opens the ShowLedger window,
        // which is then the last open form.
        Ui.Field<DataGridView>(form, "dataGridView9").Rows[0].Cells[0].Value = "Show Ledger";
        ShowLedger f = Application.OpenForms.OfType<ShowLedger>().Last();
        DataGridView g = Ui.Field<DataGridView>(f, "dataGridView1");
        // Row 0 is the opening line. The sale of -1200 shows as 1200 in column 5 and the receipt
        // of 500 in column 4, while column 6 carries the running balance, -1200 and then -700.
        Assert.Equal("Sales|0|1200|-1200", string.Join("|", g.Rows[1].Cells[1].Value, g.Rows[1].Cells[4].Value, g.Rows[1].Cells[5].Value, g.Rows[1].Cells[6].Value));
        Assert.Equal("Receipt|500|0|-700", string.Join("|", g.Rows[2].Cells[1].Value, g.Rows[2].Cells[4].Value, g.Rows[2].Cells[5].Value, g.Rows[2].Cells[6].Value));
        // A new file name on each run, so an older export can never satisfy the checks.
        string xls = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
        Assert.Contains("Export Successfully.", Ui.Answer(xls, () => Ui.Field<Button>(f, "button1").PerformClick()));
        f.Close();
        using (var s = File.OpenRead(xls))
        {
            var sh = new HSSFWorkbook(s).GetSheetAt(0);
            // The sheet repeats the business name and the final balance of -700. Row 11 holds
            // 500.00 and 1200.00, which are the sums of the two amount columns.
            Assert.Equal("Business Name : Bee Traders", sh.GetRow(4).GetCell(0).StringCellValue);
            Assert.Equal("-700", sh.GetRow(9).GetCell(6).StringCellValue);
            Assert.Equal("500.00|1200.00", sh.GetRow(11).GetCell(4).StringCellValue + "|" + sh.GetRow(11).GetCell(5).StringCellValue);
        }
    }

    [Fact]
    public void AdjustBalance_DebitLowersTheBalanceAndAddsAnAdjustEntry()
    {
        SaleAndReceipt();
        form.selectData12();
        // ContactLedger opens in Edit mode on account 1 with the company window's account grid,
        // adapter and dataset, so the adjustment can refresh that grid.
        var f = new ContactLedger(1, Ui.Field<DataGridView>(form, "dataGridView9"), Ui.Field<SQLiteDataAdapter>(form, "sda4"), Ui.Field<DataSet>(form, "Contact_Ledger"), 25, 0, new ToolStripLabel(), 1, "Search", null, form, "Edit", "1");
        f.Show();
        Ui.Field<TextBox>(f, "textBox1").Text = "200";
        // radioButton2 makes the adjustment a debit. The 200 is taken off, so -700 becomes -900,
        // and the Adjust entry is stored as -200 with closing -900 and type DB; the account list
        // then shows 900 without its sign.
        Ui.Field<RadioButton>(f, "radioButton2").Checked = true;
        Assert.Contains("Adjust Success", Ui.Answer("", () => Ui.Field<Button>(f, "button1").PerformClick()));
        Assert.Equal("-900.0", Database.selectCount("select Balance from Contact_Ledger where Contact_Ledger_ID = 1"));
        Assert.Equal("-200.0|-900.0|DB", Database.selectCount("select Balance || '|' || Closing_Balance || '|' || Balance_Type from Ledger where Type = 'Adjust' and Con_ID = 1"));
        Assert.Equal("900", Ui.Field<DataGridView>(form, "dataGridView9").Rows[0].Cells[2].Value.ToString());
    }

    /// <summary>
    /// Saves one bank entry for account 1. comboBox2, the second bank, is set only for a transfer,
    /// and Single requires exactly one message, "Save Success".
    /// </summary>
    static void Bank(string type, string amount, string from, string to = null)
    {
        var f = new WidrawDepositTransfer(1, type);
        f.Show();
        Ui.Field<ComboBox>(f, "comboBox1").Text = from;
        if (to != null) Ui.Field<ComboBox>(f, "comboBox2").Text = to;
        Ui.Field<TextBox>(f, "textBox1").Text = amount;
        Assert.Equal("Save Success", Ui.Answer("", () => Ui.Field<Button>(f, "button1").PerformClick()).Single());
    }

    [Fact]
    public void DepositWithdrawAndTransfer_PostBankBalancesAndEntries()
    {
        Bank("Deposit", "1000", "SBI");
        Bank("Widraw", "300", "SBI");
        // An empty type saves a transfer, as the Transfer rows in BLedger show.
        Bank("", "200", "SBI", "HDFC");
        // Bank_Ledger_ID 1 and 2 follow the seeded SBI and HDFC rows: SBI is 1000 - 300 - 200 =
        // 500 and HDFC is 200.
        Assert.Equal("1:500.0|2:200.0", Database.selectCount("select group_concat(Bank_Ledger_ID || ':' || Balance, '|') from Bank_Ledger where Bank_ID = 1"));
        // Money out is stored negative with type DB and money in positive with CR. A transfer
        // writes one row for each bank, read here in ID order.
        Assert.Equal("Deposit 1 1000.0 1000.0 CR|Widraw 1 -300.0 700.0 DB|Transfer 1 -200.0 500.0 DB|Transfer 2 200.0 200.0 CR",
            Database.selectCount("select group_concat(Type || ' ' || Bank_ID || ' ' || Balance || ' ' || Closing_Balance || ' ' || Balance_Type, '|') from (select * from BLedger where BLedger_ID = 1 order by ID)"));
    }

    [Fact]
    public void OpeningStockThenAdjustQty_PostStockAndItsLedger()
    {
        form.selectData19();
        var grid = Ui.Field<DataGridView>(form, "dataGridView10");
        // This first dialog, in the empty mode, saves 50 as the opening stock of item 1.
        var f = new AddItemForInventory(1, grid, Ui.Field<SQLiteDataAdapter>(form, "sda6"), Ui.Field<DataSet>(form, "ILedger"), 25, 0, new ToolStripLabel(), 0, "Search", new ToolStripTextBox(), form, "");
        f.Show();
        Ui.Field<TextBox>(f, "textBox1").Text = "50";
        Assert.Equal("Save Success", Ui.Answer("", () => Ui.Field<Button>(f, "button1").PerformClick()).Single());
        f.Close();
        // Reopened in Edit mode on item 1 with radioButton2 set, the dialog takes the 5 off: 50 -
        // 5 = 45. This is recorded as an Adjust row of -5, type DB, in the item's unit NOS.
        f = new AddItemForInventory(1, grid, Ui.Field<SQLiteDataAdapter>(form, "sda6"), Ui.Field<DataSet>(form, "ILedger"), 25, 0, new ToolStripLabel(), 1, "Search", new ToolStripTextBox(), form, "Edit", "1");
        f.Show();
        Ui.Field<TextBox>(f, "textBox1").Text = "5";
        Ui.Field<RadioButton>(f, "radioButton2").Checked = true;
        Assert.Equal("Adjust Success", Ui.Answer("", () => Ui.Field<Button>(f, "button1").PerformClick()).Single());
        Assert.Equal("45", Database.selectCount("select Balance from Inventory_Ledger where Inventory_Ledger_ID = 1 and Inventory_ID = 1"));
        Assert.Equal("Opening 50 50 CR NOS|Adjust -5 45 DB NOS", Database.selectCount("select group_concat(Type || ' ' || Balance || ' ' || Closing_Balance || ' ' || Balance_Type || ' ' || Unit, '|') from (select * from ILedger where ILedger_ID = 1 and Item_ID = 1 order by ID)"));
        Assert.Equal("Pen|45", grid.Rows[0].Cells[1].Value + "|" + grid.Rows[0].Cells[2].Value);
    }

    [Fact]
    public void BankDetailForPrint_AddTwoThenMakeTheSecondActive()
    {
        // Each pass adds one print bank through the dialog's Add mode.
        foreach (string bank in new[] { "SBI", "HDFC" })
        {
            var a = new BankDataForFormat(1, "Add");
            a.Show();
            Ui.Field<TextBox>(a, "textBox1").Text = bank;
            Ui.Field<TextBox>(a, "textBox2").Text = "123";
            Ui.Answer("", () => Ui.Field<Button>(a, "button1").PerformClick());
        }
        // The first bank added is stored active and the second inactive.
        Assert.Equal("SBI:1|HDFC:0", Database.selectCount("select group_concat(Bank_Name || ':' || Active, '|') from Bank_Detail_For_Print where Print_Bank_ID = 1"));
        var f = new ActiveBankDetail(1);
        f.Show();
        // Picking index 1 moves the active flag to HDFC and clears it on SBI, so exactly one bank
        // stays active.
        Ui.Field<ComboBox>(f, "comboBox1").SelectedIndex = 1;
        Assert.Equal("Save Success", Ui.Answer("", () => Ui.Field<Button>(f, "button1").PerformClick()).Single());
        Assert.Equal("SBI:0|HDFC:1", Database.selectCount("select group_concat(Bank_Name || ':' || Active, '|') from Bank_Detail_For_Print where Print_Bank_ID = 1"));
    }
}
