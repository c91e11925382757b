/*
 * Tests receipts and expenses in OpenCompany and in the bulk upload forms. The constructor
 * rebuilds the database with one company whose last receipt number is 41, one contact, and the RC
 * and EX prefixes. It also adds the category Office with subcategories Rent and Tea. The tests
 * cover receipt and expense PDFs and their regeneration, the expense list's company filter, bulk
 * receipts and expenses from an .xlsx sheet, and the category report totals.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.XSSF.UserModel;
using TalreFen;
using Xunit;

[Collection("Database")]
public class ReceiptsTests
{
    public ReceiptsTests()
    {
        File.Delete(Application.StartupPath + "\\DATA\\GST.sqlite");
        Database.CreateDatabase();
        Database.Select1("insert into Company (Company_Name,Company_Address,Company_State,GSTIN,Mobile,PAN,Last_Receipt_No) values ('Talre Traders','Pune','Maharashtra','','','',41)");
        Database.Select1("insert into ContactList (Contact_ID,Business_Name,Address) values (1,'Bee Traders','Mumbai')");
        Database.Select1("insert into Company_Parameter (Parameter_ID,Company_Parameter,Parameter_Name,Parameter_Value) values (1,4,'Receipt_Prifix','RC'),(1,null,'Expenses Prefix','EX')");
        Database.Select1("insert into MainCategory (Main_ID,Main_Name) values (1,'Office')");
        Database.Select1("insert into SubCategory (Sub_ID,SubMain_ID,Sub_Name) values (1,1,'Rent'),(1,1,'Tea')");
    }

    /// <summary>
    /// Builds a one-sheet .xlsx in the temp folder from string rows, which may differ in length,
    /// and returns its path.
    /// </summary>
    static string Sheet(params string[][] rows)
    {
        var w = new XSSFWorkbook();
        var s = w.CreateSheet("Sheet1");
        for (int i = 0; i < rows.Length; i++)
            for (int k = 0; k < rows[i].Length; k++) (s.GetRow(i) ?? s.CreateRow(i)).CreateCell(k).SetCellValue(rows[i][k]);
        string p = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
        using (var f = File.Create(p)) w.Write(f);
        return p;
    }

    [Theory]
    [InlineData("SAMPLE1")]
    [InlineData("SAMPLE2")]
    public void ReceiptPdf_IsWrittenForASavedReceipt(string layout)
    {
        // Receipt number RC/7 is written to the file RC7.pdf, without its slash.
        Database.Select2("insert into Receipt (Receipt_ID,Receipt_Number,Received_From,Date,Amount,Payment_Method,Account_Name,Account_Number,Transcation_Reference_Number,Invoice_Name,Collection_Type) values (1,'RC/7',1,@date,1250,'Cash','','-','','','Full')", DateTime.Now);
        string pdf = Application.StartupPath + "\\Receipt\\RC7.pdf";
        File.Delete(pdf);
        var form = new OpenCompany(1, "Talre Traders");
        form.selectData14();
        form.Generate_Receipt(null, new DataGridViewCellEventArgs(0, 0), "", layout);
        // Blanking the file means the %PDF check below can pass only if the regenerate call
        // rewrote it.
        File.WriteAllText(pdf, "");
        // made again in the same run, as Re-Generate does: the first file was let go
        Assert.Equal(new[] { "Re-Generate Successfully" }, Ui.Answer("", () => form.Generate_Receipt(null, new DataGridViewCellEventArgs(0, 0), "regenerate", layout)));
        Assert.StartsWith("%PDF", File.ReadAllText(pdf));
    }

    [Fact]
    public void ExpensePdf_IsWrittenForASavedExpense()
    {
        Database.Select2("insert into Expenses (Expenses,Print_ID,Date,Sub_Category,Purchase_Invoice_ID,Customer_ID,Amount,Payment_Method,Remark,Purchase_On) values (1,'EX1',@date,1,'',1,300,'Cash','May rent','0')", DateTime.Now);
        string pdf = Application.StartupPath + "\\Expenses\\EX1.pdf";
        File.Delete(pdf);
        var form = new OpenCompany(1, "Talre Traders");
        form.selectData38();
        form.Generate_Expenses(null, new DataGridViewCellEventArgs(0, 0), "");
        // Regeneration reports exactly one message, "Re-Generate Successfully".
        Assert.Equal(new[] { "Re-Generate Successfully" }, Ui.Answer("", () => form.Generate_Expenses(null, new DataGridViewCellEventArgs(0, 0), "regenerate")));
        Assert.StartsWith("%PDF", File.ReadAllText(pdf));
    }

    [Fact]
    public void ExpensesList_ShowsThisCompanysExpensesWithOrWithoutABankAndNoOther()
    {
        Database.Select1("insert into Company (Company_Name,Company_Address,Company_State,GSTIN,Mobile,PAN) values ('Other Co','Pune','Maharashtra','','','')");
        Database.Select1("insert into ContactList (Contact_ID,Business_Name,Address) values (2,'Sea Traders','Goa')");
        Database.Select1("insert into MainCategory (Main_ID,Main_Name) values (2,'Car'),(1,'Travel')");
        Database.Select1("insert into SubCategory (Sub_ID,SubMain_ID,Sub_Name) values (1,3,'Taxi'),(2,2,'Fuel')");
        Database.Select1("insert into Bank_Detail (Account_ID,Bank_Name) values (1,'SBI')");
        // With the IDs these inserts get, Travel is main category 3 with Taxi as subcategory 3
        // under it, while Fuel, subcategory 4, sits under company 2's Car. EX1 has no bank and EX2
        // has a bank, and both belong to company 1; EX9 belongs to company 2 and is left out.
        Database.Select2("insert into Expenses (Expenses,Print_ID,Date,Sub_Category,Customer_ID,Amount,Payment_Method,My_Bank) values (1,'EX1',@date,1,1,300,'Cash',null),(1,'EX2',@date,3,1,80,'Bank',1),(2,'EX9',@date,4,2,50,'Cash',null)", DateTime.Now);
        var form = new OpenCompany(1, "Talre Traders");
        form.selectData38();
        var grid = Ui.Field<DataGridView>(form, "dataGridView15");
        // The grid's new-row placeholder is skipped.
        Assert.Equal("EX1|EX2", string.Join("|", grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[2].Value)));
    }

    [Fact]
    public void BulkReceipt_SavesNumberedReceiptWithLedgerAndListsTheUnknownContact()
    {
        var form = new UploadBulkReceipt(1);
        // The sheet has a header row, a row for "bee traders" in lower case, and a row for an
        // unknown name.
        form.upload(Sheet(new[] { "Business Name", "Date", "Amount" }, new[] { "bee traders", "2026-03-15", "500", "Cash" }, new[] { "Nobody", "2026-03-15", "100" }));
        // The number is the RC prefix plus the last receipt number 41 plus one, and
        // Company.Last_Receipt_No moves to 42.
        Assert.Equal("RC42", form.dataGridView1.Rows[0].Cells[2].Value);
        // The unknown row goes to the second grid with this reason, and only one receipt is saved.
        Assert.Equal("Business Name not found.", form.dataGridView2.Rows[0].Cells[2].Value);
        Assert.Equal("1|RC42|500|Cash|42", Database.selectCount("select count(*) || '|' || Receipt_Number || '|' || Amount || '|' || Payment_Method || '|' || (select Last_Receipt_No from Company) from Receipt"));
        // The receipt's 500 becomes the contact's ledger balance and both the balance and the
        // closing balance of its Ledger row.
        Assert.Equal("500", Database.selectCount("select Balance from Contact_Ledger where Ledger_ID = 1 and Contact_Ledger_ID = 1"));
        Assert.Equal("500|500", Database.selectCount("select Balance || '|' || Closing_Balance from Ledger where Type = 'Receipt' and Invoice_ID = 'RC42' and Con_ID = 1"));
    }

    // A sheet naming categories the company lacks adds them once and saves every expense; the category report shows them.
    [Fact]
    public void BulkExpenses_AddsMissingCategoriesAndSavesTheExpensesWithLedger()
    {
        var form = new CreateBulkExpenses(1);
        // After the header, row one uses the existing Office and Rent, row two names Travel and
        // Fuel, and row three names them again as "travel " and "fuel".
        form.upload(Sheet(new[] { "Business Name" }, new[] { "Bee Traders", "2026-03-15", "Office", "Rent", "300", "Cash", "", "", "", "May rent", "Billed" }, new[] { "Bee Traders", "2026-03-15", "Travel", "Fuel", "50" }, new[] { "Bee Traders", "2026-03-16", "travel ", "fuel", "20" }));
        Assert.Equal("EX1,EX2,EX3|0", form.dataGridView1.Rows[0].Cells[2].Value + "," + form.dataGridView1.Rows[1].Cells[2].Value + "," + form.dataGridView1.Rows[2].Cells[2].Value + "|" + form.dataGridView2.Rows.Count);
        // Travel and Fuel are added once despite the case and space difference, giving 2 main
        // categories and 3 subcategories.
        Assert.Equal("2|3", Database.selectCount("select (select count(*) from MainCategory) || '|' || (select count(*) from SubCategory)"));
        // An expense is posted to Ledger as a negative amount.
        Assert.Equal("-300|-300", Database.selectCount("select Balance || '|' || Closing_Balance from Ledger where Type = 'Expenses' and Invoice_ID = 'EX1'"));
        var report = new CatagoryReport(1);
        // Only the start date is set here.
        report.dateTimePicker1.Value = new DateTime(2026, 3, 1);
        report.button1_Click(null, EventArgs.Empty);
        var t = (DataTable)report.dataGridView1.DataSource;
        // Fuel totals 50 + 20 = 70.
        Assert.Equal("Office|Rent|300,Travel|Fuel|70", string.Join(",", t.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1] + "|" + r[2])));
    }

    [Fact]
    public void CategoryReport_TotalsExpensesPerCategoryBetweenTheDates()
    {
        // In March, Rent totals 300 + 200 = 500 and Tea 40; EX4, dated 2 April, falls outside the
        // range.
        Database.Select2("insert into Expenses (Expenses,Print_ID,Date,Sub_Category,Customer_ID,Amount) values (1,'EX1',@date,1,1,300),(1,'EX2',@date,1,1,200),(1,'EX3',@date,2,1,40)", new DateTime(2026, 3, 15));
        Database.Select2("insert into Expenses (Expenses,Print_ID,Date,Sub_Category,Customer_ID,Amount) values (1,'EX4',@date,2,1,999)", new DateTime(2026, 4, 2));
        var report = new CatagoryReport(1);
        report.dateTimePicker1.Value = new DateTime(2026, 3, 1);
        report.dateTimePicker2.Value = new DateTime(2026, 3, 31);
        report.button1_Click(null, EventArgs.Empty);
        var t = (DataTable)report.dataGridView1.DataSource;
        Assert.Equal(2, t.Rows.Count);
        Assert.Equal("Office|Rent|500", t.Rows[0][0] + "|" + t.Rows[0][1] + "|" + t.Rows[0][2]);
        Assert.Equal("Office|Tea|40", t.Rows[1][0] + "|" + t.Rows[1][1] + "|" + t.Rows[1][2]);
    }
}
