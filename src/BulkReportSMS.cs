namespace TalreFen
{
    /// <summary>
    /// One row of the bulk SMS report.
    /// </summary>
    public class BulkReportSMS
    {
        public string Business_Name { get; set; }
        public string Contact_Person { get; set; }
        public string GSTIN { get; set; }
        public string MobileNO { get; set; }
        public string UserID { get; set; }
        public string error { get; set; }
    }
}
