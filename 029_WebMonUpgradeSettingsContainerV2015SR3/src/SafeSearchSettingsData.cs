using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// Represents a data structure containing safe search settings.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SafeSearchSettingsData
    {
        /// <summary>
        /// Gets or sets a value indicating whether safe search is enabled or not.
        /// </summary>
        [DataMember]
        public bool IsSafeSearchEnabled { get; set; }
    }
}
