using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// Data passed between client and server for the chained proxy settings
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ChainedProxyData
    {
        /// <summary>
        /// Determines if chained proxy is used
        /// </summary>
        [DataMember]
        public bool Enabled;

        /// <summary>
        /// Name of the chained proxy
        /// </summary>
        [DataMember]
        public string Name;

        /// <summary>
        /// Port number used for the chained proxy
        /// </summary>
        [DataMember]
        public int Port;

        /// <summary>
        /// Indicates if we should use different authentication credentials for the chained proxy
        /// </summary>
        [DataMember]
        public bool UseAlternativeCredentials;

        /// <summary>
        /// Username used for chained proxy
        /// </summary>
        [DataMember]
        public string Username;

        /// <summary>
        /// Password used for chained proxy
        /// </summary>
        [DataMember]
        public string Password;
    }
}
