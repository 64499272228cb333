using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// Base class for thresholds.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/"), KnownType(typeof(SurfTimeThreshold)), KnownType(typeof(BandwidthThreshold))]
    public class Threshold
    {
        /// <summary>
        /// The threshold's interval.
        /// </summary>
        [DataMember]
        public TimeIntervalType Interval{get;set;}
    }
}
