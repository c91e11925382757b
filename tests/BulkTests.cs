/*
 * Tests the bulk spreadsheet paths: sales invoices from a sheet, items, purchase invoices and
 * contacts. The constructor rebuilds the SQLite file for every test with one company, two contacts
 * in different states, one item and zeroed ledgers. Each test writes a throwaway .xls with Sheet,
 * hands it to the form under test, then checks stored rows, ledger balances and the grid of
 * refused rows. Sharing the "Database" collection with the other test classes keeps them from
 * running in parallel on the same database file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using TalreFen;
using Xunit;

[Collection("Database")]
public class BulkTests
{
    /// <summary>
    /// Deleting the file before CreateDatabase gives every test an empty schema, so ids and invoice
    /// numbers start from 1.
    /// </summary>
    public BulkTests()
    {
        File.Delete(Application.StartupPath + "\\DATA\\GST.sqlite");
        Database.CreateDatabase();
        Database.Select1("insert into Company (Company_Name,Company_State) values ('Talre Traders','Maharashtra')");
        // Both contacts carry Contact_ID 1, the company's id. 'Local' shares the company's state
        // and 'Far' is in Gujarat, so only Far's sale is taxed as IGST, as the first test checks.
        Database.Select1("insert into ContactList (Contact_ID,Business_Name,State,Address,GSTIN) values (1,'Local','Maharashtra','Pune',''),(1,'Far','Gujarat','Surat','24AAACF1234A1Z5')");
        Database.Select1("insert into ItemList (Item_ID,Item_Description,Item_Type,HSN_SAC_Code,Selling_Price,Purchase_Price,Discount,Item_Notes) values (1,'Laptop','Goods','8471','1000','800','','')");
        // Balances start at 0, so a test reads each movement directly: row 1 is read as Local's
        // ledger and row 2 as Far's.
        Database.Select1("insert into Contact_Ledger (Contact_Ledger_ID,Ledger_ID,Balance) values (1,1,'0'),(2,1,'0')");
        // Stock starts at 10. Selling 2 + 1 leaves 7, and buying 2 makes 12.
        Database.Select1("insert into Inventory_Ledger (Inventory_Ledger_ID,Inventory_ID,Balance) values (1,1,'10')");
    }

    /// <summary>
    /// Every cell is written as text, numbers included. Rows may be longer than the header row,
    /// which the item test relies on.
    /// </summary>
    static string Sheet(params string[][] rows)
    {
        var wb = new HSSFWorkbook();
        var s = wb.CreateSheet("Sheet1");
        for (int i = 0; i < rows.Length; i++)
        {
            var r = s.CreateRow(i);
            for (int c = 0; c < rows[i].Length; c++) r.CreateCell(c).SetCellValue(rows[i][c]);
        }
        // A GUID name keeps runs apart; each test deletes its own file at the end.
        string p = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
        using (var f = File.Create(p)) wb.Write(f);
        return p;
    }

    /// <summary>
    /// Balances are compared as numbers, so the text format of the stored value does not matter.
    /// </summary>
    static double Value(string q) => Convert.ToDouble(Database.selectCount(q));

    // Mode 2 (QTY + billing price): the rate is worked back from the billing price; an unknown customer gets no invoice.
    [Fact]
    public void BulkInvoice_InvoicesEachKnownCustomerAndReportsTheUnknownOne()
    {
        // Local buys 2 for 2360 and Far buys 1 for 1180, while 'Nobody' is no contact. The
        // asserted figures imply 18% tax: 2360 / 2 = 1180 per unit, and 1180 / 1.18 = 1000 rate
        // plus 180 tax.
        string p = Sheet(new[] { "Sr No", "Business Name", "User ID", "QTY", "Billing Price" }, new[] { "1", "Local", "", "2", "2360" }, new[] { "2", "Far", "", "1", "1180" }, new[] { "3", "Nobody", "", "1", "100" });
        var grid = new DataGridView();
        for (int i = 0; i < 6; i++) grid.Columns.Add("c" + i, "c" + i);
        // Copies cells 1 to 5 of each row that BulkSheet.Read returns into the grid, and leaves
        // the sixth column empty.
        foreach (var r in BulkSheet.Read(p, 5)) grid.Rows.Add(r[1], r[2], r[3], r[4], r[5], "");
        // "2" is the QTY + billing price mode that radioButton2 selects in button20_Click.
        var form = new BulkInvoice("2", 1, grid, 1, "Laptop");
        form.button1_Click(null, null);
        // Invoices are numbered in sheet order, so Far's sale is invoice 2.
        Assert.Equal("1180.00", Database.selectCount("select Grand_Total from Invoice_Sales where Invoice_ID = '2'"));
        Assert.Equal("1000.00", Database.selectCount("select Rate_Item from Invoice_Sales_List where Invoice_ID = '1'"));
        Assert.Equal("180.00", Database.selectCount("select IGST_Amt from Invoice_Sales_List where Invoice_ID = '2'"));
        // Nobody's row uses no invoice number, so the counter stops at 2.
        Assert.Equal("2", Database.selectCount("select Last_Invoice from Company"));
        // The sale is booked as a negative balance for the customer, -2360 for Local's two units.
        Assert.Equal(-2360, Value("select Balance from Contact_Ledger where Contact_Ledger_ID = 1"));
        // 10 - 2 - 1 = 7; Nobody's unit is never taken out of stock.
        Assert.Equal(7, Value("select Balance from Inventory_Ledger"));
        Assert.Equal("Customer not found", form.dataGridView1.Rows[2].Cells[4].Value);
        File.Delete(p);
    }

    // The company window's Bulk Invoice "Read" (QTY + Billing Price): a known customer is matched, a row with no customer goes to the fail grid.
    [Fact]
    public void BulkInvoiceRead_MatchesTheKnownCustomerAndFailsTheRowWithNone()
    {
        // Row 2 holds only its Sr No, so it has no customer.
        string p = Sheet(new[] { "Sr No", "Business Name", "User ID", "QTY", "Billing Price" }, new[] { "1", "Local", "", "2", "2360" }, new[] { "2", "", "", "", "" }, new[] { "3", "Far", "", "1", "1180" });
        // This test opens the company window itself, so company 1's receipt and expense prefixes
        // are stored first.
        Database.Select1("insert into Company_Parameter (Parameter_ID,Parameter_Name,Parameter_Value) values (1,'Receipt_Prifix','RC'),(1,'Expenses Prefix','EX')");
        var form = new OpenCompany(1, "Talre Traders");
        form.Show();
        // Sets OperationType to "2" when button20_Click reads the radio buttons.
        Ui.Field<RadioButton>(form, "radioButton2").Checked = true;
        // The handler is private, so it is invoked by reflection. Ui.Answer gives p to the file
        // dialog it opens; without a chosen file, button20_Click only shows "Please Select File
        // First."
        Ui.Answer(p, () => typeof(OpenCompany).GetMethod("linkLabel9_LinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { null, null }));
        var read = Ui.Field<Button>(form, "button20");
        // PerformClick does nothing unless the button can be selected, so the tab page that holds
        // it (its grandparent) is made current.
        Ui.Field<TabControl>(form, "tabControl1").SelectedTab = (TabPage)read.Parent.Parent;
        // button20_Click waits in ShowDialog on the progress form, so the grids are filled by the
        // time it returns.
        read.PerformClick();
        Assert.Equal("Local|Far", Ui.Field<DataGridView>(form, "dataGridView12").Rows[0].Cells[1].Value + "|" + Ui.Field<DataGridView>(form, "dataGridView12").Rows[1].Cells[1].Value);
        // The refused row is identified by its Sr No, 2.
        Assert.Equal("2", Ui.Field<DataGridView>(form, "dataGridView13").Rows[0].Cells[0].Value);
        form.Close();
        File.Delete(p);
    }

    [Fact]
    public void UploadBulkItem_AddsGoodRowsAndListsTheRowWithAnUnknownHsn()
    {
        // Mouse has cells past the header, including a Yes that is expected as 1 in
        // WithSellingTAX. Chair's HSN 1234 is not a stored code.
        string p = Sheet(new[] { "Item Name", "Item Type", "HSN SAC Code" }, new[] { "Mouse", "Goods", "8471", "M1", "500", "400", "", "Yes", "No" }, new[] { "Chair", "Goods", "1234" });
        // These arguments only satisfy the constructor; Upload is then handed the path directly.
        var form = new UploadBulkItem("Add", "1", new DataGridViewComboBoxColumn(), new DataGridViewComboBoxColumn(), null, null, null, 25, 0, null, 0, "Search", null, null, null, null, new ComboBox(), new ComboBox(), new ComboBox(), new ComboBox(), new ComboBox());
        form.Upload(p);
        Assert.Equal("1", Database.selectCount("select WithSellingTAX from ItemList where Item_Description = 'Mouse'"));
        Assert.Equal("0", Database.selectCount("select count(*) from ItemList where Item_Description = 'Chair'"));
        // Row numbers count the header as row 1, so Chair, the second data row, is row 3.
        Assert.Equal("Row 3: HSN/SAC Code '1234' not found", form.dataGridView2.Rows[0].Cells[17].Value);
        File.Delete(p);
    }

    // An invoice with a bad line is not saved at all; the good one moves the vendor's balance and the stock.
    [Fact]
    public void CreateBulkPurchaseInvoice_SavesTheGoodInvoiceAndListsTheBadOnesLines()
    {
        // Lines are grouped by Invoice No. With Rate empty, the 1888 total follows from the item's
        // purchase price: 2 × 800 = 1600, plus 18% IGST from Gujarat (288) = 1888. P2 mixes a good
        // line with the unknown item Ghost.
        string p = Sheet(new[] { "Invoice No", "Invoice Date", "Vendor", "Item", "QTY", "Rate", "Discount" }, new[] { "P1", "2024-01-15", "Far", "Laptop", "2", "", "" }, new[] { "P2", "2024-01-15", "Local", "Laptop", "1", "", "" }, new[] { "P2", "2024-01-15", "Local", "Ghost", "1", "", "" });
        var form = new CreateBulkPurchaseInvoice(1);
        form.Upload(p);
        Assert.Equal("P1", Database.selectCount("select group_concat(Invoice_ID) from Invoice_Purchase"));
        Assert.Equal("1888.00", Database.selectCount("select Grand_Total from Invoice_Purchase"));
        // A purchase raises the vendor's balance, the opposite sign to a sale.
        Assert.Equal(1888, Value("select Balance from Contact_Ledger where Contact_Ledger_ID = 2"));
        // 10 + 2 = 12: P2's good line adds no stock because P2 is refused whole.
        Assert.Equal(12, Value("select Balance from Inventory_Ledger"));
        Assert.Equal(2, form.dataGridView2.Rows.Count);
        // Ghost is on sheet row 4, counting the header as row 1.
        Assert.Equal("Row 4: Item 'Ghost' not found", form.dataGridView2.Rows[0].Cells[8].Value);
        File.Delete(p);
    }

    // The window's "Upload Bulk Contact" dialog: a row whose state is unknown is refused, the rest saved and listed.
    [Fact]
    public void UploadBulkContact_SavesGoodRowsAndListsTheRowWithAnUnknownState()
    {
        // Asha's row is complete, with state Maharashtra. Nowhere Co gives the state Atlantis and
        // stops there.
        string p = Sheet(new[] { "Business Name", "User ID" }, new[] { "Asha Stores", "U1", "Customer", "Asha", "", "", "", "9800000001", "Maharashtra", "Pune", "411001" }, new[] { "Nowhere Co", "U2", "Customer", "Nil", "", "", "", "9800000002", "Atlantis" });
        var form = new UploadBulkContact(new OpenCompany(1, "Talre Traders"), 1);
        form.Show();
        // Ui.Answer supplies p to the file prompt and returns the messages shown. button1 picks
        // the file and button2 uploads it.
        var said = Ui.Answer(p, () => { Ui.Field<Button>(form, "button1").PerformClick(); Ui.Field<Button>(form, "button2").PerformClick(); });
        // The upload still reports success when one row is refused.
        Assert.Equal("Upload Successfully.", said[0]);
        Assert.Equal("Asha|9800000001|411001", Database.selectCount("select Contact_Person || '|' || Mobile_No || '|' || Pincode from ContactList where Business_Name = 'Asha Stores'"));
        Assert.Equal("0", Database.selectCount("select count(*) from ContactList where Business_Name = 'Nowhere Co'"));
        Assert.Equal("Nowhere Co", Ui.Field<DataGridView>(form, "dataGridView2").Rows[0].Cells[0].Value);
        File.Delete(p);
    }
}
