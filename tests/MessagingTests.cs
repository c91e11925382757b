/*
 * Tests Comman.SendEmail, Comman.SendBulkSMS and the bulk SMS action of OpenCompany against
 * servers on the loopback address. A minimal SMTP responder keeps the message text it receives. An
 * HttpListener gateway answers "status=SENT" and reports each query string it gets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TalreFen;
using Xunit;

// Shares the "Database" collection: each test starts from a new StartupPath\DATA\GST.sqlite.
[Collection("Database")]
public class MessagingTests
{
    /// <summary>
    /// The company ID used for every inserted row and every call.
    /// </summary>
    const long Company = 1;

    public MessagingTests()
    {
        File.Delete(Application.StartupPath + "\\DATA\\GST.sqlite");
        Database.CreateDatabase();
    }

    /// <summary>
    /// Inserts a contact with the given email, which may be empty, and returns the highest
    /// ContactList ID, which is the row just added.
    /// </summary>
    static long Contact(string mail)
    {
        SqlParam.Select("insert into ContactList (Contact_ID,Business_Name,Contact_Person,Mobile_No,Email_ID) values (@p0,'Ravi Traders','Ravi','9876543210',@p1)", Company, mail);
        return Convert.ToInt64(SqlParam.Select("select max(ID) from ContactList").Rows[0][0]);
    }

    // A few lines of SMTP on 127.0.0.1: accepts one message and keeps what it was sent.
    static string Smtp(TcpListener l)
    {
        // Every command gets 250 until QUIT; after DATA the responder sends 354 and collects lines
        // up to the lone "." as the message text.
        using (TcpClient c = l.AcceptTcpClient())
        using (StreamReader r = new StreamReader(c.GetStream()))
        using (StreamWriter w = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
        {
            StringBuilder data = new StringBuilder();
            w.WriteLine("220 test");
            // The loop also ends if the client closes the stream.
            for (string line; (line = r.ReadLine()) != null && !line.StartsWith("QUIT");)
            {
                if (line == "DATA")
                {
                    w.WriteLine("354 go");
                    while ((line = r.ReadLine()) != ".") data.AppendLine(line);
                }
                w.WriteLine("250 OK");
            }
            w.WriteLine("221 bye");
            return data.ToString();
        }
    }

    [Fact]
    public void SendEmail_DeliversTemplateAndPdfThroughCompanySmtp()
    {
        // Port 0 lets the system choose a free port, which is read back from LocalEndpoint when
        // the SMTP row is written.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        string received = null;
        // The server runs on its own thread because SendEmail talks to it from the test thread.
        Thread server = new Thread(() => received = Smtp(l));
        server.Start();
        SqlParam.Select("insert into SMTP (SMTP_ID,Host,Port,Email,Password,SSL) values (@p0,'127.0.0.1',@p1,'shop@example.com','pw',0)", Company, ((IPEndPoint)l.LocalEndpoint).Port);
        // The body's #contact_name# and #business_name# placeholders are expected to be filled
        // from the contact.
        SqlParam.Select("insert into Email (Email_ID,Template_Name,Subject,Body) values (@p0,'Bill','Invoice','Dear #contact_name# of #business_name#')", Company);
        string pdf = Path.Combine(Path.GetTempPath(), "INV-7_Ravi Traders.pdf");
        File.WriteAllText(pdf, "%PDF-1.4 test");

        string result = new Comman().SendEmail(Company, "Sales Invoice", pdf, Contact("ravi@example.com").ToString(), "INV-7", "Bill");

        // The ten-second cap keeps a stuck exchange from hanging the run.
        server.Join(10000);
        l.Stop();
        Assert.Equal("send successfully.", result);
        Assert.Contains("To: ravi@example.com", received);
        Assert.Contains("Dear Ravi of Ravi Traders", received);
        Assert.Contains("INV-7_Ravi Traders.pdf", received);
        // The attachment travels base64-encoded, so the file's encoded bytes must appear in the
        // message text.
        Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(pdf)), received);
    }

    [Fact]
    public void SendEmail_WithoutContactEmailSendsNothing()
    {
        // With an empty contact email no server is needed, and SendEmail returns this message.
        Assert.Equal("Email ID not found.", new Comman().SendEmail(Company, "Sales Invoice", "x.pdf", Contact("").ToString(), "INV-8", "Bill"));
    }

    // A gateway on 127.0.0.1 answering "status=SENT" to n requests; seen gets each query.
    static HttpListener Gateway(int n, Action<string> seen, out string url)
    {
        // Next's upper bound is exclusive, so the port lies between 20000 and 39999.
        int port = new Random().Next(20000, 40000);
        HttpListener h = new HttpListener();
        h.Prefixes.Add("http://127.0.0.1:" + port + "/");
        h.Start();
        // The thread serves exactly n requests and then ends.
        new Thread(() =>
        {
            for (int i = 0; i < n; i++)
            {
                HttpListenerContext c = h.GetContext();
                seen(c.Request.Url.Query);
                byte[] b = Encoding.UTF8.GetBytes("status=SENT");
                c.Response.OutputStream.Write(b, 0, b.Length);
                c.Response.Close();
            }
        }).Start();
        // #mobile_no# and #message# are the slots the sender fills.
        url = "http://127.0.0.1:" + port + "/send?to=#mobile_no#&text=#message#";
        return h;
    }

    [Fact]
    public void SendBulkSMS_SuccessOnlyWhenGatewayReplyHoldsKey()
    {
        string query = null;
        HttpListener h = Gateway(2, q => query = q, out string url);

        // "Hi #contact_name#" becomes "Hi Ravi", and the space reaches the gateway as %20.
        Assert.Equal("send successfully.", new Comman().SendBulkSMS("Hi #contact_name#", "Ravi Traders", "Ravi", "9876543210", url, "SENT"));
        Assert.Equal("?to=9876543210&text=Hi%20Ravi", query);
        // The same "status=SENT" reply lacks "DELIVERED", so the second call reports failure; n is
        // 2 so that both calls are served.
        Assert.Equal("send fail.", new Comman().SendBulkSMS("Hi #contact_name#", "Ravi Traders", "Ravi", "9876543210", url, "DELIVERED"));
        h.Stop();
    }

    // The window's "Send Bulk SMS" with "All" checked: the chosen template goes to every contact on ReadExcel31.
    [Fact]
    public void BulkSms_SendsTheTemplateToEveryContactAndReportsEach()
    {
        var queries = new List<string>();
        // The lock guards the list, which the gateway's thread fills.
        HttpListener h = Gateway(2, q => { lock (queries) queries.Add(q); }, out string url);
        SqlParam.Select("insert into SMS (SMS_ID,SMS_URL,Response_Keyword) values (@p0,@p1,'SENT')", Company, url);
        SqlParam.Select("insert into SMS_Templates (SMST_ID,Template_Name,Message) values (@p0,'Offer','Hi #contact_name#')", Company);
        SqlParam.Select("insert into Company_Parameter (Parameter_ID,Parameter_Name,Parameter_Value) values (@p0,'Expenses Prefix','EX'),(@p0,'Receipt_Prifix','RC')", Company);
        // The first contact, Ravi Traders, has an empty email; both contacts have mobile numbers,
        // so two requests are expected.
        Contact("");
        SqlParam.Select("insert into ContactList (Contact_ID,Business_Name,Contact_Person,Mobile_No) values (@p0,'Mina Stores','Mina','9800000001')", Company);
        var form = new OpenCompany(Company, "Talre Traders");
        form.Show();
        Ui.Field<CheckBox>(form, "sendBulkSMS").Checked = true;
        Ui.Field<ToolStripComboBox>(form, "toolStripComboBox9").Text = "Offer";
        // The click starts the ReadExcel31 thread, which sends the message to each contact.
        Ui.Field<ToolStripButton>(form, "toolStripButton93").PerformClick();
        while (Ui.Field<Thread>(form, "ReadExcel31").IsAlive) Application.DoEvents();
        h.Stop();
        // The report holds one entry per contact, in insertion order.
        Assert.Equal("Ravi Traders send successfully.|Mina Stores send successfully.", string.Join("|", Ui.Field<List<BulkReportSMS>>(form, "bulkreport1").Select(r => r.Business_Name + " " + r.error)));
        Assert.Contains("?to=9800000001&text=Hi%20Mina", queries);
        // The label shows this text once the thread has finished.
        Assert.Equal("Background Task Done...", Ui.Field<Label>(form, "ProccessingLabel").Text);
    }
}
