/*
 * Two data contracts for HTTPS inspection. ProxyHttpsSettingsData holds the inspection switches,
 * certificate validity rules, exception lists and the protocol choice for remote servers. It nests
 * a CACertificateInformation that describes the CA certificate by issuer, date strings and raw
 * bytes. SettingsContainer passes it to Utils.SetProxyHttpsSettings when building
 * ProxyConfiguration.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class CACertificateInformation
    {
        [DataMember]
        public string IssuerName = null;

        [DataMember]
        public string EffectiveDate = null;

        /// <summary>
        /// Dates are kept as strings here, so no DateTime parsing happens on deserialization.
        /// </summary>
        [DataMember]
        public string ExpirationDateString = null;

        [DataMember]
        public byte[] RawCACertificate = null;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ProxyHttpsSettingsData
    {
        [DataMember]
        public bool InspectionEnabled = false;

        [DataMember]
        public bool BlockExpiredCertificates;

        [DataMember]
        public int ExpiredCertExtendedValidityDays = 0;

        [DataMember]
        public bool BlockNotYetValidCertificates;
        
        [DataMember]
        public bool CheckForCertificateRevocation;
        
        [DataMember]
        public bool DisplayWarning;
        
        [DataMember]
        public IEnumerable<string> DomainsExcepted = null;

        [DataMember]
        public IEnumerable<string> UsersExcepted = null;

        [DataMember]
        public IEnumerable<string> IPsExcepted = null;

        [DataMember]
        public CACertificateInformation CACertificate = null;

        /// <summary>
        /// SslProtocols is a flags enum, so several protocol bits can be combined in this one
        /// value.
        /// </summary>
        [DataMember]
        public System.Security.Authentication.SslProtocols SslProtocolForRemoteServers;
    }
}
