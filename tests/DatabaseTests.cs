/*
 * Checks the Database helpers against a freshly built SQLite file. The constructor deletes the
 * file and recreates it through CreateDatabase. It seeds one company in Maharashtra, a local
 * contact and one in Gujarat with a GSTIN, and four items with HSN or SAC codes. The tests cover
 * the shipped reference data, GST rate lookup, the customer state comparison, the invoice counter,
 * saving and editing a sale, deleting invoice lines and error propagation.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using TalreFen;
using Xunit;

// Every test class that touches StartupPath\DATA\GST.sqlite shares this collection, so they do not run at once.
[Collection("Database")]
public class DatabaseTests
{
    /// <summary>
    /// The tests address the company as ID 1 and the two contacts as "1" and "2", in insertion
    /// order.
    /// </summary>
    public DatabaseTests()
    {
        File.Delete(Application.StartupPath + "\\DATA\\GST.sqlite");
        Database.CreateDatabase();
        Database.Select1("insert into Company (Company_Name,Company_State) values ('Talre Traders','Maharashtra')");
        Database.Select1("insert into ContactList (Contact_ID,Business_Name,State,GSTIN) values (1,'Local','Maharashtra',''),(1,'Far','Gujarat','24AAACF1234A1Z5')");
        Database.Select1("insert into ItemList (Item_ID,Item_Description,HSN_SAC_Code) values (1,'Laptop','8471'),(1,'Milk','0401'),(1,'Design','998314'),(1,'Odd','1234')");
    }

    [Fact]
    public void CreateDatabase_ShipsReferenceDataAndKeepsAnExistingFile()
    {
        // A second CreateDatabase on an existing file leaves the seeded company in place, so the
        // count stays 1.
        Database.CreateDatabase();
        Assert.Equal("1", Database.selectCount("select count(*) from Company"));
        // The state table ships with 36 rows, with Maharashtra carrying TIN 27.
        Assert.Equal("27", Database.selectCount("select TIN from States where State_Name = 'Maharashtra'"));
        Assert.Equal("36", Database.selectCount("select count(*) from States"));
        Assert.True(Directory.Exists(Application.StartupPath + "\\Receipt"));
    }

    [Fact]
    public void GetPer_TakesTheRatesOfTheItemsHsnOrSacCode()
    {
        // Code 8471 gives CGST 9, 0401 gives IGST 0 and 998314 gives IGST 18. Code 1234 has no
        // rate row and company 2 has no Laptop item, so both return no rows.
        Assert.Equal("9", Database.GetPer("Laptop", 1).Rows[0]["CGST"].ToString());
        Assert.Equal("0", Database.GetPer("Milk", 1).Rows[0]["IGST"].ToString());
        Assert.Equal("18", Database.GetPer("Design", 1).Rows[0]["IGST"].ToString());
        Assert.Equal(0, Database.GetPer("Odd", 1).Rows.Count);
        Assert.Equal(0, Database.GetPer("Laptop", 2).Rows.Count);
    }

    [Fact]
    public void CheckState_DiffersOnlyForACustomerInAnotherState()
    {
        // The first two columns are equal for the Maharashtra contact and differ for the Gujarat
        // one.
        var local = Database.CheckState("1").Rows[0];
        var far = Database.CheckState("2").Rows[0];
        Assert.Equal(local[0], local[1]);
        Assert.NotEqual(far[0], far[1]);
        // The local contact's GSTIN is empty.
        Assert.Equal("", Database.CheckB2B("1").Rows[0][0]);
    }

    [Fact]
    public void UpdateLength_AdvancesTheCompanysInvoiceCounter()
    {
        // Each call returns 1 for the row it updates; after two calls the counter reads 2, and a
        // missing company updates no row.
        Assert.Equal(1, Database.UpdateLength(1));
        Assert.Equal(1, Database.UpdateLength(1));
        Assert.Equal("2", Database.selectCount("select Last_Invoice from Company where Company_ID = 1"));
        Assert.Equal(0, Database.UpdateLength(9));
    }

    [Fact]
    public void SavedSale_IsCountedByTheDateFilterAndEditedInPlace()
    {
        DateTime day = new DateTime(2026, 3, 15, 17, 30, 0);
        // The sale is timed 17:30, but the filter compares only the yyyy-mm-dd part, so a range of
        // that day alone counts it and the next two days do not.
        Assert.Equal(1, Database.AddInvoiceSales("INV1", 1, day, "", day, "2", "", "", "100", "", "118", "0", "100", "18", "0", "0", "0", "", "", "", "B2B", "118"));
        string count = "select count(*) from Invoice_Sales where Company_ID = 1 and strftime(\"%Y-%m-%d\", Invoice_Date) >=  strftime(\"%Y-%m-%d\", @date) ANd  strftime(\"%Y-%m-%d\", Invoice_Date) <=  strftime(\"%Y-%m-%d\", @date1)";
        Assert.Equal("1", Database.selectCount1(count, day.Date, day.Date));
        Assert.Equal("0", Database.selectCount1(count, day.AddDays(1), day.AddDays(2)));
        // The update takes no outstanding amount, so afterwards Grand_Total is 236 while
        // Total_outstanding keeps the 118 saved above. Company 2 has no INV1, so that second
        // update changes nothing.
        Assert.Equal(1, Database.UpdateInvoiceSales("INV1", 1, day, "R", day, "2", "", "", "200", "", "236", "0", "200", "36", "0", "0", "0", "", "", "", "B2B"));
        Assert.Equal(0, Database.UpdateInvoiceSales("INV1", 2, day, "R", day, "2", "", "", "200", "", "236", "0", "200", "36", "0", "0", "0", "", "", "", "B2B"));
        Assert.Equal("236|118", Database.selectCount("select Grand_Total || '|' || Total_outstanding from Invoice_Sales"));
    }

    [Fact]
    public void DeleteInvoiceList_RemovesOnlyThatInvoicesLines()
    {
        Database.AddInvoiceList("INV1", 1, "Goods", "8471", "1", "100", "0", "100", "0", "0", "0", "0", "18", "18", "0", "0", "118", "1", "");
        Database.AddInvoiceList("INV2", 1, "Goods", "8471", "1", "100", "0", "100", "0", "0", "0", "0", "18", "18", "0", "0", "118", "1", "");
        // Only INV1's line is removed; INV2's line stays.
        Assert.Equal(1, Database.DeleteInvoiceList("INV1", "1"));
        Assert.Equal("INV2", Database.selectCount("select Invoice_ID from Invoice_Sales_List"));
    }

    [Fact]
    public void Select_LetsSQLiteExceptionReachTheCaller()
    {
        // A query on a missing table throws SQLiteException out of Select rather than returning an
        // empty result.
        Assert.Throws<SQLiteException>(() => Database.Select("select * from NoSuchTable"));
    }
}
