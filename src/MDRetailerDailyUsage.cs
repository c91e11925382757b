/*
 * Wraps a status and message around an array of per-dealer usage rows, each with names, mobile
 * number, service, recharge type and float totals.
 */
namespace TalreFen
{
    public class MDRetailerDailyUsage
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public MDRetailerDailyUsage1[] Data { get; set; }
    }

    /// <summary>
    /// Unlike RetailerDailyUsage1, these rows carry no master distributor name; each float total
    /// reads 0 when never set.
    /// </summary>
    public class MDRetailerDailyUsage1
    {
        public string DealerName { get; set; }
        public string DistributorName { get; set; }

        public string DealerMobileNo { get; set; }
        public float TotalSuccessAmount { get; set; }
        public float TotalCommission { get; set; }
        public float TotalIncentive { get; set; }
        public float TotalSurcharge { get; set; }
        public float TotalPSurcharge { get; set; }
        public float BalanceUsed { get; set; }
        public string ServiceName { get; set; }
        public string RechargeType { get; set; }
    }
}
