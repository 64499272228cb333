using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR2
{
    /// <summary>
    /// A surf time threshold.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SurfTimeThreshold:Threshold
    {
        /// <summary>
        /// The units for the surf time.
        /// </summary>
        [DataMember(Order=0)]
        public SurfTimeUnits Units {get; set;}
        /// <summary>
        /// The value for the surf time.
        /// </summary>
        [DataMember(Order=1)]
        public double ThresholdValue {get; set;}
    }
}
