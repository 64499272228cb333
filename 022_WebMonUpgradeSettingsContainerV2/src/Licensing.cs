namespace WebMon.Upgrade.SettingsContainerV2015
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Holds licensing information
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Licensing
    {

        #region Properties

        /// <summary>
        /// Gets sets LicenseKey
        /// </summary>
        [DataMember]
        public string LicenseKey { get; set; }

        #endregion
    }
}
