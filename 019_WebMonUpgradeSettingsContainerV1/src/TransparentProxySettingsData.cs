/*
 * Data contract for transparent proxy settings: an enable flag, a port, authentication options and
 * two string lists of excepted IPs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class TransparentProxySettingsData
    {
        /// <summary>
        /// Field initializers do not run when DataContractSerializer deserializes, so these values
        /// apply only to objects created with new.
        /// </summary>
        [DataMember]
        public bool Enabled = false;

        [DataMember]
        public int TransparentProxyPort;

        [DataMember]
        public bool InheritGeneralProxyAuthSettings = false;

        [DataMember]
        public bool AuthenticationEnabled = false;

        [DataMember]
        public ProxyAuthenticationType AuthenticationType;

        [DataMember]
        public IEnumerable<string> AuthenticationExceptedIPs = null;

        [DataMember]
        public IEnumerable<string> TransparentProxyExceptedClientIPs = null;
    }
}
