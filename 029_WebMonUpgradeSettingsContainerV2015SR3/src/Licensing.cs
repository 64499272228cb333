using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// A class describing the licensing information.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Licensing
    {
        /// <summary>
        /// Gets or sets the license key.
        /// </summary>
        [DataMember]
        public string LicenseKey { get; set; }
    }
}
