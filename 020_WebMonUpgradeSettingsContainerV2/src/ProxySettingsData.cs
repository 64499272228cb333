/*
 * Data contract for the general and transparent proxy settings: listening interface and port,
 * WPAD, authentication and its exception lists, chaining, network mode and authentication cache
 * timing. SaveProxySettings passes the whole SettingsData to Utils.SetProxySettingsData when
 * ProxySettings is selected and this object is non-null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ProxySettingsData
    {
        /// <summary>
        /// The null and false initializers run only for objects made with new. The
        /// DataContractSerializer creates instances without running them, so members absent from
        /// the XML get type defaults, which here are the same values.
        /// </summary>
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

        [DataMember]
        public ChainedProxyData ChainedProxyData = null;

        [DataMember]
        public ProxyConfig.NetworkConfiguration NetworkConfiguration;

        [DataMember]
        public int AuthenticationCacheInactiveUsersRemovalSec;

        [DataMember]
        public bool IsTransparentProxyActive = false;

        [DataMember]
        public int TransparentProxyPort;

        [DataMember]
        public bool InheritGeneralProxyAuthSettings = false;

        [DataMember]
        public IEnumerable<string> TransparentProxyExceptedClientIPs = null;

        [DataMember]
        public ProxyAuthenticationType TransparentAuthenticationType;

        [DataMember]
        public IEnumerable<string> TransparentAuthenticationExceptedIPs = null;
    }
}
