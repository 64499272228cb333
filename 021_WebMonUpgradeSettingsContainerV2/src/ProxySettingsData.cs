using System.Runtime.Serialization;
using System.Collections.Generic;

namespace WebMon.Upgrade.SettingsContainerV2015SR2
{
    /// <summary>
    /// Data passed between client and server for the proxy incoming connections settings
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ProxySettingsData
    {
        /// <summary>
        /// IP of the interface used by web monitor proxy
        /// </summary>
        [DataMember]
        public string Interface;

        /// <summary>
        /// Port number used by web monitor proxy
        /// </summary>
        [DataMember]
        public int Port;

        /// <summary>
        /// Indicates if we should listen to all interfaces or just the specified one
        /// </summary>
        [DataMember]
        public bool ListenToAllInterfaces;

        /// <summary>
        /// Indicates if we should use WPAD
        /// </summary>
        [DataMember]
        public bool UseWPADService;


        /// <summary>
        /// Gets or sets WPAD server type
        /// </summary>
        [DataMember]
        public WPADListeningType WPADType;

        /// <summary>
        /// Indicates if proxy will request authentication credentials from the client
        /// </summary>
        [DataMember]
        public bool AuthenticationEnabled;

        /// <summary>
        /// Authentitication type
        /// </summary>
        [DataMember]
        public ProxyAuthenticationType AuthenticationType;

        /// <summary>
        /// List of IPs that will not be authenticated by the proxy regardless of the settings
        /// </summary>
        [DataMember]
        public IEnumerable<string> IPsThatWillNotBeAuthenticated;

        /// <summary>
        /// Data used for connecting to the chained proxy
        /// </summary>
        [DataMember]
        public ChainedProxyData ChainedProxyData;

        /// <summary>
        /// Data used for gateway mode
        /// </summary>
        [DataMember]
        public GatewaySettingsData GatewaySettingsData;
    }
}
