namespace WebMon.Common.Data
{
    /// <summary>
    /// Web sessions counted by what the policy did with them.
    /// </summary>
    public class WebSessionsCount
    {
        public long Allowed { get; set; }

        public long Blocked { get; set; }

        public long Warned { get; set; }
    }
}
