/*
 * Groups a bandwidth threshold, a time threshold and the browsing period they apply to.
 */
namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    public class ThresholdFilter
    {
        public long BandwidthThreshold { get; set; }
        public int TimeThreshold { get; set; }
        public BrowsingPolicyTimePeriod Period { get; set; }
    }
}
