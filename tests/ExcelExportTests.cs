/*
 * Checks that ShowLedger.export_to_excel writes an .xls file that NPOI can read back, with heading
 * text, the table's columns and rows, and a totals row at fixed positions.
 */
using System;
using System.Data;
using System.IO;
using NPOI.SS.UserModel;
using TalreFen;
using Xunit;

[Collection("Database")]
public class ExcelExportTests
{
    // The ledger's "export to Excel" writes a real .xls through the Excel stand-in.
    [Fact]
    public void LedgerExport_WritesHeaderRowsDataAndTotals()
    {
        var t = new DataTable();
        t.Columns.Add("Date");
        t.Columns.Add("Credit");
        t.Rows.Add("01-04-2024", "150.00");
        // Makes sure the database exists before ShowLedger is constructed.
        Database.CreateDatabase();
        string p = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
        Assert.True(new ShowLedger(0, "", "", "", "").export_to_excel(t, p, "Acme", "Pune", "Bee Traders", "Mumbai", "01-04-2024", "31-03-2025", "150.00", "0.00"));
        using (var f = File.OpenRead(p))
        {
            var s = WorkbookFactory.Create(f).GetSheetAt(0);
            // Expected layout: the company heading in row 0, column headers in row 6, the single
            // data row in row 7, totals in row 9, and seven merged regions.
            Assert.Equal("Company Name : Acme", s.GetRow(0).GetCell(0).StringCellValue);
            Assert.Equal("Credit", s.GetRow(6).GetCell(1).StringCellValue);
            Assert.Equal("150.00", s.GetRow(7).GetCell(1).StringCellValue);
            Assert.Equal("Total  : ", s.GetRow(9).GetCell(0).StringCellValue);
            Assert.Equal("0.00", s.GetRow(9).GetCell(5).StringCellValue);
            Assert.Equal(7, s.NumMergedRegions);
        }
        File.Delete(p);
    }
}
