/*
 * Drives the sales list's action column in OpenCompany. The constructor rebuilds the database with
 * one company, one contact, one item and two sales, INV1 and INV2, each with one line. It then
 * loads the list through selectData9. The tests pick "Delete" with delete mode on, pick "PDF", and
 * pick "Delete" through the cell's editor while the form is shown.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TalreFen;
using Xunit;

// The sales list's action column (Column1 of dataGridView2, wired to dataGridView2_CellValueChanged).
[Collection("Database")]
public class ListsTests
{
    /// <summary>
    /// Field initialisers run before the constructor body, so this form is built before the
    /// database file is deleted and recreated; its rows come from the selectData9 call.
    /// </summary>
    readonly OpenCompany form = new OpenCompany(1, "Talre Traders");

    public ListsTests()
    {
        File.Delete(Application.StartupPath + "\\DATA\\GST.sqlite");
        Database.CreateDatabase();
        Database.Select1("insert into Company (Company_Name,Company_Address,Company_State,GSTIN,Mobile,PAN) values ('Talre Traders','Pune','Maharashtra','','','')");
        Database.Select1("insert into ContactList (Contact_ID,Business_Name,Address,State,GSTIN,Mobile_No) values (1,'Bee Traders','Mumbai','Maharashtra','','')");
        Database.Select1("insert into ItemList (Item_ID,Item_Description,Unit_Of_Measurement) values (1,'Pen','NOS')");
        Database.Select2("insert into Invoice_Sales (Invoice_ID,Company_ID,Invoice_Date,Due_Date,Customer_Name,Reference,Grand_Total,Total_Taxable,Total_Discount,Total_IGST,Total_CGST,Total_SGST,Total_CESS) values ('INV1',1,@date,@date,1,'',100,100,0,0,0,0,0),('INV2',1,@date,@date,1,'',100,100,0,0,0,0,0)", DateTime.Now);
        Database.Select1("insert into Invoice_Sales_List (Invoice_ID,Item_Description,Company_ID,QUT,Rate_Item,Total) values ('INV1',1,1,'1','100','100'),('INV2',1,1,'1','100','100')");
        form.selectData9(); // newest first: row 0 is INV2
    }

    [Fact]
    public void DeleteAction_InDeleteMode_RemovesOnlyThatInvoiceAndItsLines()
    {
        // Setting Checked turns delete mode on without a click.
        Ui.Field<ToolStripMenuItem>(form, "deleteOperationToolStripMenuItem").Checked = true;
        Ui.Answer("", () => Ui.Field<DataGridView>(form, "dataGridView2").Rows[0].Cells[0].Value = "Delete");
        // INV2's sale and its line are gone, while INV1's one sale and one line remain.
        Assert.Equal("0|0|1|1", Database.selectCount("select (select count(*) from Invoice_Sales where Invoice_ID = 'INV2') || '|' || (select count(*) from Invoice_Sales_List where Invoice_ID = 'INV2') || '|' || (select count(*) from Invoice_Sales) || '|' || (select count(*) from Invoice_Sales_List)"));
    }

    [Fact]
    public void PdfAction_WritesTheInvoicePdf()
    {
        // The file is named after the invoice ID and the contact's business name.
        string pdf = Application.StartupPath + "\\PDF\\INV2_Bee Traders.pdf";
        File.Delete(pdf);
        // Setting the cell value alone triggers the action; no dialog is answered here.
        Ui.Field<DataGridView>(form, "dataGridView2").Rows[0].Cells[0].Value = "PDF";
        Assert.StartsWith("%PDF", File.ReadAllText(pdf));
    }

    [Fact]
    public void DeletePickedInTheCellsEditor_RunsAtOnceAndTheListStaysUsable()
    {
        Global.f = new Global();
        Database.Select1("insert into Company_Parameter (Parameter_ID,Parameter_Name,Parameter_Value) values (1,'Receipt_Prifix','RC'),(1,'Expenses Prefix','EX')");
        form.Show();
        // PerformClick turns delete mode on through the menu item's handler.
        Ui.Field<ToolStripMenuItem>(form, "deleteOperationToolStripMenuItem").PerformClick();
        var g = Ui.Field<DataGridView>(form, "dataGridView2");
        // Row 1 is INV1, so after the delete only INV2 is left.
        Ui.Answer("", () => Ui.Pick(g, 1, "Delete"));
        Assert.Equal("1|INV2", Database.selectCount("select count(*) || '|' || Invoice_ID from Invoice_Sales"));
        // Moving the current cell after the delete must not throw, and the grid holds the one
        // remaining row.
        g.CurrentCell = g.Rows[0].Cells[2];
        Assert.Equal(1, g.Rows.Count);
    }
}

