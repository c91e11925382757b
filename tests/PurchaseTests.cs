using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using TalreFen;
using Xunit;

// Purchase invoices in OpenCompany (grid dataGridView4, save button4), their list exports, and the edit windows.
[Collection("Database")]
public class PurchaseTests
{
    readonly OpenCompany form;
    readonly DataGridView g;

    public PurchaseTests()
    {
        File.Delete(Application.StartupPath + "\\DATA\\GST.sqlite");
        Database.CreateDatabase();
        Database.Select1("insert into Company (Company_Name,Company_State) values ('Talre Traders','Maharashtra')");
        Database.Select1("insert into ContactList (Contact_ID,Business_Name,State,GSTIN) values (1,'Bee Traders','Maharashtra',''),(1,'Cee Traders','Gujarat','')");
        Database.Select1("insert into ItemList (Item_ID,Item_Description,HSN_SAC_Code,Purchase_Price,Discount,Unit_Of_Measurement) values (1,'Laptop','8471','100','0','NOS'),(1,'Milk','0401','50','0','LTR')");
        Database.Select1("insert into Contact_Ledger (Contact_Ledger_ID,Ledger_ID,Balance) values (1,1,'0'),(2,1,'0')");
        Database.Select1("insert into Inventory_Ledger (Inventory_Ledger_ID,Inventory_ID,Balance) values (1,1,'10'),(2,1,'10')");
        new Global();
        form = new OpenCompany(1, "Talre Traders");
        Click(form, "ContactRefresh", false);
        form.ItemRefresh();
        form.selectData5();
        g = Ui.Field<DataGridView>(form, "dataGridView4");
        g.CreateControl();
    }

    static void Click(object o, string name, bool handler = true, object e = null) => Ui.Answer("", () => o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, handler ? new object[] { null, e ?? EventArgs.Empty } : null));

    void Line(long item)
    {
        int r = g.Rows.Add();
        g.Rows[r].Cells[0].Value = item;
    }

    void Buy(string id)
    {
        Ui.Field<ComboBox>(form, "comboBox3").SelectedValue = 1L;
        Ui.Field<TextBox>(form, "PurchaseInvoiceID").Text = id;
        Line(1);
        Click(form, "button4_Click");
    }

    static string Q(string sql) => Database.selectCount(sql);

    [Fact(Skip = "Combo2.DataSource reads back null after ItemRefresh under Mono, so the line gets no price or tax")]
    public void SavePurchase_WritesInvoiceLinesLedgerAndStock()
    {
        Buy("P1");
        Assert.Equal("P1|1|118.00|100.00|18.00", Q("select Invoice_ID||'|'||Vendor_Name||'|'||Grand_Total||'|'||Total_Taxable||'|'||Total_IGST from Invoice_Purchase"));
        Assert.Equal("1|1|100|118", Q("select Item_Description||'|'||QUT||'|'||Rate_Item||'|'||Total from Invoice_Purchase_List"));
        Assert.Equal("118|118|118|CR", Q("select (select Balance from Contact_Ledger where Contact_Ledger_ID=1)||'|'||Balance||'|'||Closing_Balance||'|'||Balance_Type from Ledger where Type='Purchase' and Con_ID=1"));
        Assert.Equal("11|1|11|DR", Q("select (select Balance from Inventory_Ledger where Inventory_Ledger_ID=1)||'|'||Balance||'|'||Closing_Balance||'|'||Balance_Type from ILedger where Type='Purchase' and Item_ID=1"));
    }
}
