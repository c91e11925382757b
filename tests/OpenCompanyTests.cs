/*
 * Tests the OpenCompany window for company 1 while company 2 holds an identical set of rows, so
 * any leak between companies shows. For each company c, the constructor puts one row into every
 * table the delete jobs clear. Ids scoped to the company use c, and other ids use 2c − 1, which
 * gives 1 and 3. Tests work the window through toolbar buttons, menu items and grids, reached by
 * field name through Ui.Field. They check page labels, row counts, database rows and the messages
 * Ui.Answer collects. Dispose closes every OpenCompany window still open, including one a test
 * reopens.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TalreFen;
using Xunit;

// The company window as Global opens it: its load, lists, delete mode, delete jobs and closing.
[Collection("Database")]
public class OpenCompanyTests : IDisposable
{
    /// <summary>
    /// The error log is deleted at setup, so the load test can show that nothing was written to it.
    /// </summary>
    readonly string log = Application.StartupPath + "\\Setting\\log.txt";

    public OpenCompanyTests()
    {
        File.Delete(Application.StartupPath + "\\DATA\\GST.sqlite");
        Database.CreateDatabase();
        // Global.f is set before any window opens; the delete-mode test reloads its settings after
        // changing the password.
        Global.f = new Global();
        Database.Select1("insert into Company (Company_Name,Company_State) values ('Talre Traders','Maharashtra'),('Other','Gujarat')");
        Database.Select1("insert into Company_Parameter (Parameter_ID,Parameter_Name,Parameter_Value) values (1,'Receipt_Prifix','RC'),(1,'Expenses Prefix','EX'),(2,'Receipt_Prifix','RC'),(2,'Expenses Prefix','EX')");
        for (int c = 1; c <= 2; c++)
        {
            // The loop runs twice, giving company 1 and company 2 one row each in every table.
            Database.Select1("insert into ContactList (Contact_ID,Business_Name,State,GSTIN) values (" + c + ",'Bee Traders','Maharashtra','')");
            Database.Select1("insert into ItemList (Item_ID,Item_Description,HSN_SAC_Code,Unit_Of_Measurement) values (" + c + ",'Laptop','8471','NOS')");
            // Select2 binds DateTime.Now to @date, so the invoices are dated today; the sales
            // search on toolStripButton52 lists them.
            Database.Select2("insert into Invoice_Sales (Invoice_ID,Company_ID,Invoice_Date,Due_Date,Customer_Name,Grand_Total) values ('INV1'," + c + ",@date,@date," + (2 * c - 1) + ",100)", DateTime.Now);
            // 2c − 1 gives company 1 the value 1 and company 2 the value 3 in the id columns of
            // the line, ledger and receipt rows.
            Database.Select1("insert into Invoice_Sales_List (Invoice_ID,Item_Description,Company_ID,QUT,Rate_Item,Total) values ('INV1'," + (2 * c - 1) + "," + c + ",'1','100','100')");
            Database.Select2("insert into Invoice_Purchase (Invoice_ID,Company_ID,Invoice_Date,Due_Date,Vendor_Name,Grand_Total) values ('P1'," + c + ",@date,@date," + (2 * c - 1) + ",50)", DateTime.Now);
            Database.Select1("insert into Invoice_Purchase_List (Invoice_ID,Item_Description,Company_ID,QUT,Rate_Item,Total) values ('P1'," + (2 * c - 1) + "," + c + ",'1','50','50')");
            Database.Select2("insert into Receipt (Receipt_ID,Receipt_Number,Received_From,Date,Amount,Payment_Method) values (" + c + ",'RC/1'," + (2 * c - 1) + ",@date,100,'Cash')", DateTime.Now);
            Database.Select1("insert into Ledger (MLedger_ID,Balance) values (" + c + ",'100')");
            Database.Select1("insert into Contact_Ledger (Contact_Ledger_ID,Ledger_ID,Balance) values (" + (2 * c - 1) + "," + c + ",'100')");
            Database.Select1("insert into Inventory_Ledger (Inventory_Ledger_ID,Inventory_ID,Balance) values (" + (2 * c - 1) + "," + c + ",'5')");
            Database.Select1("insert into ILedger (ILedger_ID,Item_ID,Balance) values (" + c + "," + (2 * c - 1) + ",'5')");
            Database.Select1("insert into Bank_Detail (Account_ID,Bank_Name) values (" + c + ",'SBI')");
            Database.Select1("insert into Bank_Ledger (Bank_ID,Bank_Ledger_ID) values (" + c + "," + c + ")");
            Database.Select1("insert into BLedger (BLedger_ID,Bank_ID,Balance) values (" + c + "," + c + ",'10')");
            Database.Select1("insert into Email (Email_ID,Template_Name) values (" + c + ",'T')");
            Database.Select1("insert into SMS_Templates (SMST_ID,Template_Name) values (" + c + ",'T')");
            Database.Select1("insert into SMTP (SMTP_ID,Host) values (" + c + ",'127.0.0.1')");
            Database.Select1("insert into SMS (SMS_ID,SMS_URL) values (" + c + ",'http://127.0.0.1/')");
        }
        // The log is removed after seeding, so only writes made during a test can recreate it.
        File.Delete(log);
    }

    /// <summary>
    /// ToArray copies the list first, because closing a form removes it from OpenForms while the
    /// loop runs.
    /// </summary>
    public void Dispose() { foreach (Form f in Application.OpenForms.OfType<OpenCompany>().ToArray()) f.Close(); }

    /// <summary>
    /// Ui.Field reads the window's private control fields by name.
    /// </summary>
    static int Rows(Form f, string grid) => Ui.Field<DataGridView>(f, grid).Rows.Count;

    static void Click(Form f, string item) => Ui.Field<ToolStripItem>(f, item).PerformClick();

    // One digit per table: the rows company c has in each table a delete job clears.
    static string Counts(int c) => string.Concat("ContactList Contact_ID,ItemList Item_ID,Invoice_Sales Company_ID,Invoice_Sales_List Company_ID,Invoice_Purchase Company_ID,Invoice_Purchase_List Company_ID,Receipt Receipt_ID,Ledger MLedger_ID,Contact_Ledger Ledger_ID,ILedger ILedger_ID,Inventory_Ledger Inventory_ID,Bank_Detail Account_ID,Bank_Ledger Bank_ID,BLedger BLedger_ID,Email Email_ID,SMS_Templates SMST_ID,SMTP SMTP_ID,SMS SMS_ID"
        .Split(',').Select(t => Database.selectCount("select count(*) from " + t.Replace(" ", " where ") + " = " + c)));

    /// <summary>
    /// Nine grids each show exactly one row, so company 2's copies stay out of every list.
    /// </summary>
    [Fact]
    public void Load_FillsTheListsWithThisCompanysRows()
    {
        var form = new OpenCompany(1, "Talre Traders");
        form.Show();
        foreach (var g in new[] { "dataGridView5", "dataGridView6", "dataGridView2", "dataGridView1", "dataGridView8", "dataGridView9", "dataGridView10", "dataGridView14", "dataGridView16" })
            Assert.Equal(1, Rows(form, g));
        Assert.Equal("INV1", Ui.Field<DataGridView>(form, "dataGridView2").Rows[0].Cells["Invoice_ID"].Value);
        Assert.Equal("Talre Traders", Ui.Field<Label>(form, "label33").Text);
        Assert.False(File.Exists(log));
    }

    [Fact]
    public void ToolbarTextBoxes_AreWideEnoughToTypeIn()
    {
        var form = new OpenCompany(1, "Talre Traders");
        form.Show();
        // toolStripTextBox9 is the bank name box that the add-bank test types into.
        Assert.True(Ui.Field<ToolStripTextBox>(form, "toolStripTextBox9").Width >= 100);
    }

    [Fact]
    public void TaskMenu_HoldsItsFourItems()
    {
        var form = new OpenCompany(1, "Talre Traders");
        form.Show();
        // Single fails the test unless statusStrip1 has exactly one drop-down button.
        var task = Ui.Field<StatusStrip>(form, "statusStrip1").Items.OfType<ToolStripDropDownButton>().Single();
        Assert.Equal("Clear|See Report|See SMS Report|Download Current Status Into Excel", string.Join("|", task.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text)));
    }

    /// <summary>
    /// 30 sales dated today, with pages of 25. The label reads first row "To" total: Next on
    /// toolStripButton55 shows 26 To 30 with 5 rows, Previous (54) returns to 25 rows, Last (56)
    /// and First (53) jump to the ends.
    /// </summary>
    [Fact]
    public void SalesSearch_PagesThroughTheDatesRows()
    {
        for (int i = 2; i <= 30; i++)
            Database.Select2("insert into Invoice_Sales (Invoice_ID,Company_ID,Invoice_Date,Due_Date,Customer_Name,Grand_Total) values ('INV" + i + "',1,@date,@date,1,100)", DateTime.Now);
        var form = new OpenCompany(1, "Talre Traders");
        form.Show();
        var label = Ui.Field<ToolStripLabel>(form, "toolStripLabel19");
        Click(form, "toolStripButton52");
        Assert.Equal("1 To 30", label.Text);
        Click(form, "toolStripButton55");
        Assert.Equal("26 To 30|5", label.Text + "|" + Rows(form, "dataGridView2"));
        Click(form, "toolStripButton54");
        Assert.Equal("1 To 30|25", label.Text + "|" + Rows(form, "dataGridView2"));
        Click(form, "toolStripButton56");
        Assert.Equal("26 To 30", label.Text);
        Click(form, "toolStripButton53");
        Assert.Equal("1 To 30", label.Text);
    }

    // 50 rows make a full last page: Next and Last stop on rows 26 to 50 in both searches.
    [Fact]
    public void SalesAndPurchaseSearch_StopOnAFullLastPage()
    {
        // 50 rows fill exactly two pages, so rows 26 to 50 are the last page and no empty third
        // page may follow.
        for (int i = 2; i <= 50; i++)
        {
            Database.Select2("insert into Invoice_Sales (Invoice_ID,Company_ID,Invoice_Date,Due_Date,Customer_Name,Grand_Total) values ('INV" + i + "',1,@date,@date,1,100)", DateTime.Now);
            Database.Select2("insert into Invoice_Purchase (Invoice_ID,Company_ID,Invoice_Date,Due_Date,Vendor_Name,Grand_Total) values ('P" + i + "',1,@date,@date,1,50)", DateTime.Now);
        }
        var form = new OpenCompany(1, "Talre Traders");
        form.Show();
        var label = Ui.Field<ToolStripLabel>(form, "toolStripLabel19");
        Click(form, "toolStripButton52");
        Click(form, "toolStripButton55");
        // A second Next on the last page must stay on rows 26 to 50.
        Click(form, "toolStripButton55");
        Assert.Equal("26 To 50|25", label.Text + "|" + Rows(form, "dataGridView2"));
        Click(form, "toolStripButton53");
        Click(form, "toolStripButton56");
        Assert.Equal("26 To 50|25", label.Text + "|" + Rows(form, "dataGridView2"));
        // Purchase search is toolStripButton80, with Next 83, First 81 and Last 84, all showing in
        // dataGridView1.
        Click(form, "toolStripButton80");
        Click(form, "toolStripButton83");
        Click(form, "toolStripButton83");
        Assert.Equal(25, Rows(form, "dataGridView1"));
        Click(form, "toolStripButton81");
        Click(form, "toolStripButton84");
        Assert.Equal(25, Rows(form, "dataGridView1"));
    }

    [Fact]
    public void SalesSearch_ByInvoiceNumber_ListsThatInvoice()
    {
        Database.Select2("insert into Invoice_Sales (Invoice_ID,Company_ID,Invoice_Date,Due_Date,Customer_Name,Grand_Total) values ('INV2',1,@date,@date,1,100)", DateTime.Now);
        var form = new OpenCompany(1, "Talre Traders");
        form.Show();
        // Lowercase "inv2" must still find INV2. InvoiceCheckBox switches the search to invoice
        // numbers.
        Ui.Field<ToolStripTextBox>(form, "toolStripTextBox8").Text = "inv2";
        Ui.Field<CheckBox>(form, "InvoiceCheckBox").Checked = true;
        Click(form, "toolStripButton52");
        Assert.Equal("1 To 1|INV2", Ui.Field<ToolStripLabel>(form, "toolStripLabel19").Text + "|" + Ui.Field<DataGridView>(form, "dataGridView2").Rows[0].Cells[1].Value);
    }

    [Fact]
    public void PurchaseList_PlainPager_PagesThroughTheRows()
    {
        // 30 purchases in all, with the seeded P1. This pager runs without a search: Next is
        // toolStripButton20, Previous 19, Last 21 and First 18, labelled in toolStripLabel5.
        for (int i = 2; i <= 30; i++)
            Database.Select2("insert into Invoice_Purchase (Invoice_ID,Company_ID,Invoice_Date,Due_Date,Vendor_Name,Grand_Total) values ('P" + i + "',1,@date,@date,1,50)", DateTime.Now);
        var form = new OpenCompany(1, "Talre Traders");
        form.Show();
        var label = Ui.Field<ToolStripLabel>(form, "toolStripLabel5");
        Click(form, "toolStripButton20");
        Assert.Equal("26 To 30|5", label.Text + "|" + Rows(form, "dataGridView1"));
        Click(form, "toolStripButton19");
        Assert.Equal("1 To 30|25", label.Text + "|" + Rows(form, "dataGridView1"));
        Click(form, "toolStripButton21");
        Assert.Equal("26 To 30", label.Text);
        Click(form, "toolStripButton18");
        Assert.Equal("1 To 30", label.Text);
    }

    [Fact]
    public void ContactsPager_PagesThroughTheRows()
    {
        // 29 more contacts for company 1 make 30, so the second page holds 5.
        for (int i = 2; i <= 30; i++)
            Database.Select1("insert into ContactList (Contact_ID,Business_Name,State,GSTIN) values (1,'C" + i + "','Maharashtra','')");
        var form = new OpenCompany(1, "Talre Traders");
        form.Show();
        var label = Ui.Field<ToolStripLabel>(form, "toolStripLabel3");
        // The pager buttons are found by their text on the same toolstrip as the page label.
        void Pager(string b) => label.Owner.Items.Cast<ToolStripItem>().First(i => i.Text == b).PerformClick();
        Pager("Next");
        Assert.Equal("26 To 30|5", label.Text + "|" + Rows(form, "dataGridView6"));
        Pager("Previous");
        Assert.Equal("1 To 30|25", label.Text + "|" + Rows(form, "dataGridView6"));
        Pager("Last");
        Assert.Equal("26 To 30", label.Text);
        Pager("First");
        Assert.Equal("1 To 30", label.Text);
    }

    [Fact]
    public void ContactSearch_FiltersByNameAndCancels()
    {
        Database.Select1("insert into ContactList (Contact_ID,Business_Name,State,GSTIN) values (1,'Cee Stores','Maharashtra','')");
        var form = new OpenCompany(1, "Talre Traders");
        form.Show();
        var search = Ui.Field<ToolStripButton>(form, "toolStripButton9");
        // Lowercase text with a trailing space must still find "Cee Stores".
        Ui.Field<ToolStripTextBox>(form, "toolStripTextBox2").Text = "cee stores ";
        search.PerformClick();
        // After a search the same button reads Cancel Search; clicking it again restores the full
        // list of 2.
        Assert.Equal("Cancel Search|1 To 1|Cee Stores", search.Text + "|" + Ui.Field<ToolStripLabel>(form, "toolStripLabel3").Text + "|" + Ui.Field<DataGridView>(form, "dataGridView6").Rows[0].Cells["Business Name"].Value);
        search.PerformClick();
        Assert.Equal("Search|1 To 2|2", search.Text + "|" + Ui.Field<ToolStripLabel>(form, "toolStripLabel3").Text + "|" + Rows(form, "dataGridView6"));
    }

    [Fact]
    public void AddBank_StoresTheBankForThisCompanyAndLists()
    {
        var form = new OpenCompany(1, "Talre Traders");
        form.Show();
        var box = Ui.Field<ToolStripTextBox>(form, "toolStripTextBox9");
        box.Text = "HDFC";
        // toolStripButton94 saves the box's text as a bank for company 1, listed after the seeded
        // SBI.
        Click(form, "toolStripButton94");
        Assert.Equal("SBI,HDFC", string.Join(",", Database.Select("select Bank_Name from Bank_Detail where Account_ID = 1 order by ID").Rows.Cast<System.Data.DataRow>().Select(r => r[0])));
        // The new bank also joins the box's autocomplete list.
        Assert.Equal("2|True", Rows(form, "dataGridView16") + "|" + box.AutoCompleteCustomSource.Contains("HDFC"));
    }

    [Fact]
    public void DeleteMode_SwitchesOnAndOff_BehindThePasswordWhenSet()
    {
        // The form is never shown; the menu item and the column's item list change without it.
        var form = new OpenCompany(1, "Talre Traders");
        var mode = Ui.Field<ToolStripMenuItem>(form, "deleteOperationToolStripMenuItem");
        var column = Ui.Field<DataGridViewComboBoxColumn>(form, "Column1");
        mode.PerformClick();
        // Turning delete mode on adds "Delete" to the grid column's choices, and turning it off
        // removes it.
        Assert.True(mode.Checked && column.Items.Contains("Delete"));
        mode.PerformClick();
        Assert.False(mode.Checked || column.Items.Contains("Delete"));
        // With a password set and deletenadispass = 1, switching the mode on asks for the
        // password; Ui.Answer types "pw" at the prompt.
        Database.Select1("update Password_Setting set Password = 'pw', deletenadispass = 1");
        Global.f.LoadSetting();
        Ui.Answer("pw", mode.PerformClick);
        Assert.True(mode.Checked && column.Items.Contains("Delete"));
    }

    /// <summary>
    /// One menu item per delete job, twelve in all; the tests add the delete-all items themselves.
    /// </summary>
    static readonly string[] jobs = { "deleteAllContactToolStripMenuItem", "deleteAllItemToolStripMenuItem", "deleteSalesInvoiceToolStripMenuItem", "deletePurchaseInvoiceToolStripMenuItem", "deleteAllReceiptToolStripMenuItem", "deleteAccountBalanceToolStripMenuItem", "deleteInventoryManagementToolStripMenuItem", "deleteBankAccountToolStripMenuItem", "deleteEmailTemplateToolStripMenuItem", "deleteSMSTemplateToolStripMenuItem", "deleteSMTPSettingToolStripMenuItem", "deleteAllSMSURLAPISettingToolStripMenuItem" };

    [Fact]
    public void DeleteJobs_AnsweredYes_EmptyThisCompanysTablesOnly()
    {
        var form = new OpenCompany(1, "Talre Traders");
        form.Show();
        // Delete mode is switched on before the jobs are run.
        Click(form, "deleteOperationToolStripMenuItem");
        // "Yes" answers every confirmation; the bank management job is added after the twelve.
        var said = Ui.Answer("Yes", () => { foreach (var j in jobs.Append("deleteAllBankManagementToolStripMenuItem")) Click(form, j); });
        // Any message other than a confirmation or a success notice, such as an error, fails the
        // test.
        Assert.DoesNotContain(said, m => !m.StartsWith("Are you sure") && !m.StartsWith("Successfully"));
        // All 18 counts are 0 for company 1, while company 2 keeps its 1s.
        Assert.Equal("000000000000000000|111111111111111111", Counts(1) + "|" + Counts(2));
    }

    [Fact]
    public void DeleteJobs_AnsweredNo_DeleteNothing()
    {
        var form = new OpenCompany(1, "Talre Traders");
        form.Show();
        // Delete mode stays off here and every prompt is answered No; the counts stay at 1.
        Ui.Answer("No", () => { foreach (var j in jobs.Append("deleteAllToolStripMenuItem")) Click(form, j); });
        Assert.Equal("111111111111111111", Counts(1));
    }

    [Fact]
    public void DeleteAll_AnsweredYes_EmptiesThisCompanyAndReopensTheWindow()
    {
        var form = new OpenCompany(1, "Talre Traders");
        form.Show();
        // Delete all shows exactly one message, its success notice.
        var said = Ui.Answer("Yes", () => Click(form, "deleteAllToolStripMenuItem"));
        Assert.Equal("Successfully Delete all data for this Company.", said.Single());
        Assert.Equal("000000000000000000|111111111111111111", Counts(1) + "|" + Counts(2));
        // The old window is disposed, and a new one for the same company is the only OpenCompany
        // left open.
        Assert.True(form.IsDisposed);
        Assert.Equal("OpenCompany - Talre Traders", Application.OpenForms.OfType<OpenCompany>().Single().Text);
    }

    [Fact]
    public void Closing_IsRefusedWhileABulkJobRuns()
    {
        var form = new OpenCompany(1, "Talre Traders");
        form.Show();
        // A live thread stored in ReadExcel3 stands in for a running bulk job for 3 seconds.
        var job = new System.Threading.Thread(() => System.Threading.Thread.Sleep(3000));
        job.Start();
        typeof(OpenCompany).GetField("ReadExcel3", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, job);
        // Close must be refused with the background-task message, which Ui.Answer dismisses.
        var said = Ui.Answer("", form.Close);
        Assert.Equal("Background Task is running.\nPlease clear background task.", said.Single());
        Assert.False(form.IsDisposed);
        // Once the thread has finished, the same Close goes through.
        job.Join();
        form.Close();
        Assert.True(form.IsDisposed);
    }
}
