namespace WebMon.Common.Data
{
    /// <summary>
    /// Web sessions in which a threat was detected, and how many of them were blocked.
    /// </summary>
    public class SecurityStatus
    {
        public long ThreatsDetected { get; set; }

        public long ThreatsBlocked { get; set; }
    }
}
