namespace WebMon.Common.Data
{
    /// <summary>
    /// The tip shown with a quota: the period its limit is counted per and its rule's priority.
    /// </summary>
    public class QuotaStatiscticsMessage
    {
        public BrowsingPolicyTimePeriod LimitPer { get; set; }

        public int Order { get; set; }
    }
}
