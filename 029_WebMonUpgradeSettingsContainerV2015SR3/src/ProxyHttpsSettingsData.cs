using System.Runtime.Serialization;
using System.Security.Authentication;
using System.Collections.Generic;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// Contains information about the proxy CA root certificate
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class CACertificateInformation
    {
        /// <summary>
        /// Issuer name for the CA root
        /// </summary>
        [DataMember]
        public string IssuerName;
        /// <summary>
        /// Effective Date for the CA root
        /// </summary>
        [DataMember]
        public string EffectiveDate;
        /// <summary>
        /// Expiration Date for the CA root in string format
        /// </summary>
        [DataMember]
        public string ExpirationDateString;
        /// <summary>
        /// Data for the CA Certificate
        /// </summary>
        [DataMember]
        public byte[] RawCACertificate;
    }

    /// <summary>
    /// Data passed between client and server for proxy http settings
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ProxyHttpsSettingsData
    {
        /// <summary>
        /// HTTPS Inspection enabled
        /// </summary>
        [DataMember]
        public bool InspectionEnabled;

        /// <summary>
        /// Block expired certificates
        /// </summary>
        [DataMember]
        public bool BlockExpiredCertificates;

        /// <summary>
        /// Extended validity days
        /// </summary>
        [DataMember]
        public int ExpiredCertExtendedValidityDays;

        /// <summary>
        /// Block not yet valid certificates
        /// </summary>
        [DataMember]
        public bool BlockNotYetValidCertificates;

        /// <summary>
        /// Check for certificate revocation
        /// </summary>
        [DataMember]
        public bool CheckForCertificateRevocation;

        /// <summary>
        /// Display warning
        /// </summary>
        [DataMember]
        public bool DisplayWarning;

        /// <summary>
        /// Excluded domains
        /// </summary>
        [DataMember]
        public IEnumerable<string> DomainsExcepted;

        /// <summary>
        /// Excluded users
        /// </summary>
        [DataMember]
        public IEnumerable<string> UsersExcepted;

        /// <summary>
        /// Excluded IPs
        /// </summary>
        [DataMember]
        public IEnumerable<string> IPsExcepted;

        /// <summary>
        /// The CA Certificate
        /// </summary>
        [DataMember]
        public CACertificateInformation CACertificate;

        /// <summary>
        /// Proxy remote SSL/TLS protocol
        /// </summary>
        [DataMember]
        public SslProtocols SslProtocolForRemoteServers;
    }
}
