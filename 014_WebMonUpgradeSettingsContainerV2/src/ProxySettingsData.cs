/*
 * Proxy listener settings: the interface and port to listen on, the WPAD switch and listening
 * type, the authentication switch and type, IPs exempt from authentication, and the upstream
 * ChainedProxyData.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ProxySettingsData
    {
		[DataMember]
		public String Interface;

        [DataMember]
        public Int32 Port;

        [DataMember]
        public Boolean ListenToAllInterfaces;

        [DataMember]
        public Boolean UseWPADService;

        [DataMember]
        public WPADListeningType WPADType;

        [DataMember]
        public Boolean AuthenticationEnabled;

        [DataMember]
        public ProxyAuthenticationType AuthenticationType;

        /// <summary>
        /// IP addresses are kept as plain strings, and this contract does not parse or validate
        /// them.
        /// </summary>
        [DataMember]
        public IEnumerable<String> IPsThatWillNotBeAuthenticated;

        [DataMember]
        public ChainedProxyData ChainedProxyData;
    }
}
