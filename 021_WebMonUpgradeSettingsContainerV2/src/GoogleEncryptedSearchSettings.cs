using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR2
{
    /// <summary>
    /// Represents a data structure containing information about Google encrypted search settings.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class GoogleEncryptedSearchSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether Goggle encrypted search should be disabled or not.
        /// </summary>
        [DataMember]
        public bool DisableEncryptedGoogleSearch { get; set; }
    }
}
