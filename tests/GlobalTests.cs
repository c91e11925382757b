/*
 * Tests the main window Global on a fresh database: a company it adds is listed and opens, and the
 * password dialog sets checklogin.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TalreFen;
using Xunit;

// The start: the database Program.Main creates, the main window Global and its password dialog.
[Collection("Database")]
public class GlobalTests
{
    readonly Global main;

    public GlobalTests()
    {
        File.Delete(Application.StartupPath + "\\DATA\\GST.sqlite");
        Database.CreateDatabase();
        main = new Global();
        main.Show();
    }

    [Fact]
    public void AddedCompany_IsListedAndOpens()
    {
        // A fresh database has no companies and lists 36 states.
        Assert.Equal("0|36", main.dataGridView1.Rows.Count + "|" + main.comboBox1.Items.Count);
        main.textBox1.Text = "Talre Traders";
        main.comboBox1.Text = "Maharashtra";
        main.button1.PerformClick();
        Assert.Equal("Talre Traders", main.dataGridView1.Rows[0].Cells[1].Value);
        // The receipt and expense prefix rows are added before button2 opens the company window.
        Database.Select1("insert into Company_Parameter (Parameter_ID,Parameter_Name,Parameter_Value) values (1,'Receipt_Prifix','RC'),(1,'Expenses Prefix','EX')");
        main.button2.PerformClick();
        // Last() takes the most recently opened OpenCompany.
        Form oc = Application.OpenForms.OfType<OpenCompany>().Last();
        Assert.Equal("OpenCompany - Talre Traders", oc.Text);
        oc.Close();
        main.Close();
    }

    [Theory]
    [InlineData("pw", "pw", true)]
    [InlineData("pw", "bad", false)]
    [InlineData("", "", false)]
    public void PasswordForm_SetsCheckloginOnlyOnAMatch(string stored, string typed, bool match)
    {
        // Sets the stored password on every Password_Setting row.
        SqlParam.Execute("update Password_Setting set Password = @p0", stored);
        var p = new PasswordForm("1");
        p.textBox1.Text = typed;
        Ui.Answer("", () => p.button1_Click(null, null));
        // The "" case shows that an empty typed password against an empty stored one still leaves
        // checklogin false.
        Assert.Equal(match, Global.f.checklogin);
        main.Close();
    }
}
