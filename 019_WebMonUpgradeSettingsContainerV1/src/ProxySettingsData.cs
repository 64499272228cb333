/*
 * Main proxy listener settings as a data contract: interface and port, WPAD use, authentication
 * type with host and IP exemptions, the nested chained proxy, the network mode and the interval
 * for removing inactive users. Utils.SetProxySettingsData reads it when proxy settings are saved.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ProxySettingsData
    {
        [DataMember]
        public string Interface = null;

        [DataMember]
        public int Port;

        [DataMember]
        public bool ListenToAllInterfaces = false;

        [DataMember]
        public string NetMask = null;

        [DataMember]
        public bool UseWPADService = false;

        [DataMember]
        public WPADListeningType WPADType;

        [DataMember]
        public bool AuthenticationEnabled = false;

        [DataMember]
        public ProxyAuthenticationType AuthenticationType;

        [DataMember]
        public IEnumerable<string> HostsThatWillNotBeAuthenticated = null;

        [DataMember]
        public IEnumerable<string> IPsThatWillNotBeAuthenticated = null;

        /// <summary>
        /// Null unless chained proxy data was supplied; the nested object carries its own Enabled
        /// flag.
        /// </summary>
        [DataMember]
        public ChainedProxyData ChainedProxyData = null;

        [DataMember]
        public ProxyConfig.NetworkConfiguration NetworkConfiguration;

        [DataMember]
        public int AuthenticationCacheInactiveUsersRemovalSec;
    }
}
