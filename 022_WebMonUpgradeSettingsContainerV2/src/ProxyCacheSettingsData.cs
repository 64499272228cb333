using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// Data passed between client and server for the proxy cache settings
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ProxyCacheSettingsData
    {
        /// <summary>
        /// Determines if cache is enabled
        /// </summary>
        [DataMember]
        public bool Enabled;
        /// <summary>
        /// Maximum possible cache size allowed in kb
        /// </summary>
        [DataMember]
        public int MaxSizeKb;

        /// <summary>
        /// Path to cache persistent storage
        /// </summary>
        [DataMember]
        public string Path;
    }
}
