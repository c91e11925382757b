/*
 * Checks two report forms against a fresh SQLite database. Each test inserts rows with
 * Database.Select1, or with Select2 when a date fills @date, then opens the form, works its
 * private controls through Ui.Field and reads the DataTable bound to the grid. The constructor
 * deletes and rebuilds the database file, so each test starts with no rows.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using TalreFen;
using Xunit;

// Reports the company window opens from its Report menu.
[Collection("Database")]
public class ReportsTests
{
    public ReportsTests()
    {
        // Without the delete, rows left by an earlier test would change the row counts the asserts
        // check.
        File.Delete(Application.StartupPath + "\\DATA\\GST.sqlite");
        Database.CreateDatabase();
    }

    [Fact]
    public void FindCustomer_NeverPurchase_ListsOnlyTheCustomerWithoutASale()
    {
        // The asserts expect the sale with Customer_Name 1 to count for Buyer, which leaves
        // Stranger as the only contact without a sale.
        Database.Select1("insert into ContactList (Contact_ID,Business_Name,Mobile_No,Category) values (1,'Buyer','1',''),(1,'Stranger','2','')");
        Database.Select2("insert into Invoice_Sales (Invoice_ID,Company_ID,Invoice_Date,Customer_Name) values ('INV1',1,@date,1)", DateTime.Now);
        var form = new FindCustomerWhoNeverPurchaseFromYou(1);
        Ui.Field<ToolStripComboBox>(form, "toolStripComboBox1").Text = "All";
        Ui.Field<ToolStripButton>(form, "toolStripButton2").PerformClick();
        DataTable dt = (DataTable)Ui.Field<DataGridView>(form, "dataGridView1").DataSource;
        // Column 3 of the result holds the purchase status text.
        Assert.Equal("Stranger|Never Purchase from you", dt.Rows[0][0] + "|" + dt.Rows[0][3]);
        Assert.Equal(1, dt.Rows.Count);
    }

    // Finished items are summed per item and unit within the dates (commas dropped); raw items only for those entries.
    [Fact]
    public void ProductionReport_SumsTheEntriesBetweenTheDates()
    {
        Database.Select1("insert into ItemList (Item_ID,Item_Description,Cost) values (1,'Bread',''),(1,'Flour','3')");
        // Both entries are dated today, and with the comma dropped 1,200 plus 5 gives 1205.
        Database.Select2("insert into Finished_Production_Item_List (Finished_Production_C_ID,Finished_Production_Item,Unit,Unit_Measurement,Date) values (1,1,'1,200','NOS',@date),(1,1,'5','NOS',@date)", DateTime.Now);
        // This entry is 30 days old, so it falls before yesterday's start date and is left out.
        Database.Select2("insert into Finished_Production_Item_List (Finished_Production_C_ID,Finished_Production_Item,Unit,Unit_Measurement,Date) values (1,1,'7','NOS',@date)", DateTime.Now.AddDays(-30));
        // Raw row 3 belongs to that excluded third entry, so only 50 KG of Flour counts.
        Database.Select1("insert into Finished_Production_Raw_Item_List (Finished_Production_ID,Finished_Production_C_ID_Raw,Finished_Production_Item_Raw,Unit,Unit_Measurement) values (1,1,2,'50','KG'),(3,1,2,'9','KG')");
        var form = new CommonReportForProduct(1);
        form.Show();
        Ui.Field<DateTimePicker>(form, "dateT").Value = DateTime.Now.AddDays(-1);
        Ui.Field<ToolStripButton>(form, "toolStripButton5").PerformClick();
        DataTable made = (DataTable)Ui.Field<DataGridView>(form, "dataGridView1").DataSource, used = (DataTable)Ui.Field<DataGridView>(form, "dataGridView2").DataSource;
        form.Close();
        Assert.Equal("Bread|1205|NOS", made.Rows[0][0] + "|" + made.Rows[0][1] + "|" + made.Rows[0][2]);
        // The value 150 is 50 KG times Flour's cost of 3.
        Assert.Equal("Flour|50|150|KG", used.Rows[0][0] + "|" + used.Rows[0][1] + "|" + used.Rows[0][2] + "|" + used.Rows[0][3]);
        Assert.Equal(2, made.Rows.Count + used.Rows.Count);
    }
}
