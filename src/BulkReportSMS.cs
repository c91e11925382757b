namespace TalreFen
{
    /// <summary>
    /// One row of the bulk SMS report.
    /// </summary>
    public class BulkReportSMS
    {
    }
}
