/*
 * Wraps a status and message around an array of per-dealer usage rows with dealer, distributor and
 * master distributor names, service, recharge type and float totals.
 */
namespace TalreFen
{
    public class RetailerDailyUsage
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public RetailerDailyUsage1[] Data { get; set; }
    }

    public class RetailerDailyUsage1
    {
        public string DealerName { get; set; }
        public string DistributorName { get; set; }
        public string MasterDistributorName { get; set; }
        public string DealerMobileNo { get; set; }
        /// <summary>
        /// A float keeps about seven significant digits, so a large total is stored as the nearest
        /// value a float can represent.
        /// </summary>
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
