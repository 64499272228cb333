namespace WebMon.Common.Data
{
    /// <summary>
    /// One user's quota under one policy: the value reached and the threshold, in MB or as time.
    /// </summary>
    public class QuotaItem
    {
        public double CurrentThreshold { get; set; }

        public string UserName { get; set; }

        public string PolicyId { get; set; }

        public string PolicyName { get; set; }

        public double Threshold { get; set; }

        public ThresholdType? ThresholdType { get; set; }

        public QuotaStatiscticsMessage QuotaStatisticsTip { get; set; }
    }
}
