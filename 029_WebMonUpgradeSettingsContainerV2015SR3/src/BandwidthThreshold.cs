using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// A bandwidth threshold.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BandwidthThreshold:Threshold
    {
        /// <summary>
        /// The direction for the bandwidth.
        /// </summary>
        [DataMember(Order=0)]
        public InetDirection Direction {get; set;}
        /// <summary>
        /// The units for the bandwidth.
        /// </summary>
        [DataMember(Order=1)]
        public BandwithDataUnits Units {get; set;}
        /// <summary>
        /// The value for the bandwidth.
        /// </summary>
        [DataMember(Order=2)]
        public double ThresholdValue {get; set;}
    }
}
