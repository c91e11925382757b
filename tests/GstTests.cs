/*
 * Tests the GST return outputs of Comman: the GSTR-1 CSV files, GSTR-1 JSON for one month or a
 * range of months, and the GSTR-3B workbook. The constructor rebuilds the database and copies
 * Setting.txt and the GSTSHEET1.xlsx template into the program folder. It then seeds, through Sql
 * and Sale, three March 2026 sales and one purchase whose totals every test traces. Each test
 * answers the output-path prompt through Ui.Answer with a folder or file under dir, then parses
 * what was written.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using NPOI.SS.UserModel;
using TalreFen;
using Xunit;

// Company 1 in Maharashtra (27) sells in 03-2026: INV1 B2B and INV2 B2C in the state, INV3 B2C to Gujarat (24).
[Collection("Database")]
public class GstTests
{
    /// <summary>
    /// Every seeded invoice falls on this date; Sale's month argument moves it to another month of
    /// 2026.
    /// </summary>
    static readonly DateTime Day = new DateTime(2026, 3, 10);
    /// <summary>
    /// xUnit builds a new instance per test, so each test writes into its own empty temp folder.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

    public GstTests()
    {
        File.Delete(Application.StartupPath + "\\DATA\\GST.sqlite");
        Database.CreateDatabase();
        Directory.CreateDirectory(dir);
        // The program's folder under the test host is not the build output, which holds the shipped files.
        string bin = AppDomain.CurrentDomain.BaseDirectory;
        // The copies overwrite any file already in place.
        File.Copy(Path.Combine(bin, "Setting", "Setting.txt"), Application.StartupPath + "\\Setting\\Setting.txt", true);
        File.Copy(Path.Combine(bin, "GSTSHEET1.xlsx"), Application.StartupPath + "\\GSTSHEET1.xlsx", true);
        Sql("insert into Company (Company_Name,Company_State,GSTIN) values (@a,@b,@c)", "Talre Traders", "Maharashtra", "27AAAAA0000A1Z5");
        // Row ids follow insertion order: 1 is Buyer, 2 is Walk-in and 3 is Far. Sale passes these
        // ids as Customer_Name.
        foreach (var c in new[] { new[] { "Buyer", "Maharashtra", "27BBBBB1111B1Z5" }, new[] { "Walk-in", "Maharashtra", "" }, new[] { "Far", "Gujarat", "" } })
            Sql("insert into ContactList (Contact_ID,Business_Name,State,GSTIN) values (1,@a,@b,@c)", c);
        // INV1: taxable 1000 at 9% CGST + 9% SGST, 1180 in all. INV2: 500 taxed the same way, 590
        // in all.
        Sale("INV1", 1, "B2B", "27BBBBB1111B1Z5", "8471", 1, 1000, 9, 0);
        Sale("INV2", 2, "B2C", "", "8471", 1, 500, 9, 0);
        // INV3: two units, 200 taxable at 18% IGST to Gujarat, 236 in all.
        Sale("INV3", 3, "B2C", "", "3401", 2, 200, 0, 18);
        // The month's only purchase: 300 taxable with 54 IGST, which the GSTR-3B sheet lists as
        // input credit.
        Sql("insert into Invoice_Purchase (Invoice_ID,Company_ID,Invoice_Date,Total_Taxable,Total_IGST,Total_CGST,Total_SGST,Total_CESS,Grand_Total) values ('P1',1,@a,'300','54','0','0','0','354')", Day);
    }


    static void Sql(string q, params object[] v)
    {
        using (var c = new SQLiteConnection(Database.connectionString))
        {
            c.Open();
            var cmd = new SQLiteCommand(q, c);
            for (int i = 0; i < v.Length; i++) cmd.Parameters.AddWithValue("@" + (char)('a' + i), v[i]);
            cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Writes an invoice header and one matching line. CGST and SGST reuse one parameter, so they
    /// are always equal.
    /// </summary>
    static void Sale(string id, int customer, string b2b, string gstin, string hsn, int qty, double taxable, double cgstPer, double igstPer, int month = 3)
    {
        // For INV1: c = 1000 × 9 / 100 = 90, i = 0, total = 1000 + 180 = 1180.
        double c = taxable * cgstPer / 100, i = taxable * igstPer / 100, total = taxable + 2 * c + i;
        // Amounts are stored as text through "" + value. month 4 moves the date to 2026-04-10.
        Sql("insert into Invoice_Sales (Invoice_ID,Company_ID,Invoice_Date,Customer_Name,Grand_Total,Total_Taxable,Total_IGST,Total_CGST,Total_SGST,Total_CESS,GSTIN,B2B) values (@a,1,@b,@c,@d,@e,@f,@g,@g,'0',@h,@i)", id, Day.AddMonths(month - 3), customer, "" + total, "" + taxable, "" + i, "" + c, gstin, b2b);
        Sql("insert into Invoice_Sales_List (Invoice_ID,Company_ID,HSN,QUT,Taxable_Value,CGST_Per,CGST_Amt,SGST_Per,SGST_Amt,IGST_Per,IGST_Amt,CESS_Per,CESS_Amt,Total) values (@a,1,@b,@c,@d,@e,@f,@e,@f,@g,@h,'0','0',@i)", id, hsn, "" + qty, "" + taxable, "" + cgstPer, "" + c, "" + igstPer, "" + i, "" + total);
    }

    [Fact]
    public void GSTR1_WritesTheB2bB2csAndHsnRowsOfTheMonth()
    {
        // The only message expected is the success text; any error box would show up in the array.
        Assert.Equal(new[] { "Create SuccessFully." }, Ui.Answer(dir, () => new Comman().GSTR1("03-2026", 1)));
        string[] b2b = File.ReadAllLines(Path.Combine(dir, "b2b.csv")), b2cs = File.ReadAllLines(Path.Combine(dir, "b2cs.csv")), hsn = File.ReadAllLines(Path.Combine(dir, "hsn.csv"));
        // Rate 18 is the 9 + 9 split. The place of supply 27-Maharashtra comes from the buyer's
        // GSTIN prefix.
        Assert.Equal(new[] { "GSTIN/UIN of Recipient,Invoice Number,Invoice date,Invoice Value,Place Of Supply,Reverse Charge,Invoice Type,E-Commerce GSTIN,Rate,Taxable Value,Cess Amount,", "27BBBBB1111B1Z5,INV1,10-Mar-26,1180,27-Maharashtra,N,Regular,,18,1000,0," }, b2b);
        // Lines are compared sorted, so their written order does not matter; the header sorts last
        // because "OE" precedes "Type".
        Assert.Equal(new[] { "OE,24-Gujarat,18,200,0,,", "OE,27-Maharashtra,18,500,0,,", "Type,Place Of Supply,Rate,Taxable Value,Cess Amount,E-Commerce GSTIN," }, b2cs.OrderBy(l => l));
        // 8471 sums INV1 and INV2: 2 units, 1500 taxable, 1770 value, 135 CGST and 135 SGST. 3401
        // is INV3 alone, with 36 IGST.
        Assert.Equal(new[] { "3401,Goods,NOS-NUMBERS,2,236,200,36,0,0,0,", "8471,Goods,NOS-NUMBERS,2,1770,1500,0,135,135,0," }, hsn.Skip(1));
    }

    [Fact]
    public void GetJson_ListsALargeInterStateInvoiceOnceAtItsOwnValue()
    {
        // 300000 at 18% IGST gives 354000, an inter-state B2C invoice large enough for the b2cl
        // section.
        Sale("INV4", 3, "B2C", "", "3401", 1, 300000, 0, 18);
        // A second, zero-value line for INV4 must neither repeat the invoice in b2cl nor change
        // its value.
        Sql("insert into Invoice_Sales_List (Invoice_ID,Company_ID,HSN,QUT,Taxable_Value,CGST_Per,CGST_Amt,SGST_Per,SGST_Amt,IGST_Per,IGST_Amt,CESS_Per,CESS_Amt,Total) values ('INV4',1,'3401','1','0','0','0','0','0','18','0','0','0','0')");
        string p = Path.Combine(dir, "r.json");
        Ui.Answer(p, () => new Comman().GetJson("03-2026", 1, 0, 0));
        var inv = JObject.Parse(File.ReadAllText(p))["b2cl"][0]["inv"];
        Assert.Equal("INV4|354000|1", inv[0]["inum"] + "|" + inv[0]["val"] + "|" + inv.Count());
    }

    [Fact]
    public void GetJson_WritesTheSectionsWithTheirTotalsAndTheSettingLines()
    {
        string p = Path.Combine(dir, "r.json");
        // GetJson returns its message instead of showing one, so no dialog text is collected.
        Assert.Empty(Ui.Answer(p, () => Assert.Equal("File Create Successfully", new Comman().GetJson("03-2026", 1, 0, 0))));
        var j = JObject.Parse(File.ReadAllText(p));
        // fp is the month written as MMYYYY. The version and hash values are the setting lines the
        // test name refers to.
        Assert.Equal("27AAAAA0000A1Z5|032026|GST3.2|hash", j["gstin"] + "|" + j["fp"] + "|" + j["version"] + "|" + j["hash"]);
        Assert.Equal("27BBBBB1111B1Z5|1180|90|90|1000", string.Join("|", j["b2b"][0]["ctin"], j["b2b"][0]["inv"][0]["val"], j["b2b"][0]["inv"][0]["itms"][0]["itm_det"]["camt"], j["b2b"][0]["inv"][0]["itms"][0]["itm_det"]["samt"], j["b2b"][0]["inv"][0]["itms"][0]["itm_det"]["txval"]));
        // INV3's 236 is far too small for b2cl, so the section is empty.
        Assert.Empty(j["b2cl"]);
        // Intra-state entries carry no iamt, so a missing value reads as 0.
        Assert.Equal(new[] { "INTER|24|200|36", "INTRA|27|500|0" }, j["b2cs"].Select(b => b["sply_ty"] + "|" + b["pos"] + "|" + b["txval"] + "|" + ((double?)b["iamt"] ?? 0)).OrderBy(x => x));
        Assert.Equal(new[] { "3401|2|200|236", "8471|2|1500|1770" }, j["hsn"]["data"].Select(d => d["hsn_sc"] + "|" + d["qty"] + "|" + d["txval"] + "|" + d["val"]).OrderBy(x => x));
    }

    [Fact]
    public void ExportExcel_FillsTheGstr3bTemplate()
    {
        string p = Path.Combine(dir, "3b.xls");
        Assert.Equal(new[] { "File created successfully." }, Ui.Answer(p, () => new Comman().exportExcel("03-2026", 1)));
        using (var f = File.OpenRead(p))
        {
            var w = WorkbookFactory.Create(f);
            Func<int, int, int, string> cell = (s, r, c) => w.GetSheetAt(s).GetRow(r).GetCell(c).StringCellValue;
            Assert.Equal("Talre Traders|27AAAAA0000A1Z5|Maharashtra - 27", cell(0, 1, 1) + "|" + cell(0, 2, 1) + "|" + cell(0, 3, 1));
            // Row 2 of sheet 1 holds the in-state supplies: 1500 taxable with 135 CGST and 135
            // SGST.
            Assert.Equal("1500.00|0.00|135.00|135.00", cell(1, 2, 2) + "|" + cell(1, 2, 4) + "|" + cell(1, 2, 5) + "|" + cell(1, 2, 6));
            // Row 3 holds the inter-state 200 with 36 IGST, and row 10 holds the purchase's 300
            // and 54.
            Assert.Equal("200.00|36.00|0.00|300.00|54.00", cell(1, 3, 3) + "|" + cell(1, 3, 4) + "|" + cell(1, 4, 2) + "|" + cell(1, 10, 2) + "|" + cell(1, 10, 4));
            // Sheet 2 lists inter-state supplies to unregistered buyers by state: Gujarat, 200 and
            // 36.
            Assert.Equal("Gujarat - 24|Unregistered Person|200.00|36.00", cell(2, 2, 0) + "|" + cell(2, 2, 1) + "|" + cell(2, 2, 2) + "|" + cell(2, 2, 3));
        }
    }

    // The monthly grid's range actions pass this condition on Invoice_Sales b (OpenCompany.MonthlyGstReturnActions.cs).
    [Fact]
    public void GetJsonBetweenTwoMonth_TakesEveryMonthOfTheRange()
    {
        // An April B2B sale to Buyer, in a different month from INV1.
        Sale("INV4", 1, "B2B", "27BBBBB1111B1Z5", "8471", 1, 100, 9, 0, 4);
        string p = Path.Combine(dir, "q.json");
        // The condition is SQL on alias b and spans March to April; the last argument, 04-2026,
        // sets the period written as fp.
        Ui.Answer(p, () => Assert.Equal("File Create Successfully", new Comman().GetJsonBetweenTwoMonth("strftime(\"%Y-%m\", b.Invoice_Date) between '2026-03' and '2026-04'", 1, 0, 0, "04-2026")));
        var j = JObject.Parse(File.ReadAllText(p));
        // Invoices from both months sit under Buyer's single b2b entry.
        Assert.Equal("042026|INV1,INV4", j["fp"] + "|" + string.Join(",", j["b2b"][0]["inv"].Select(i => i["inum"])));
    }
}
