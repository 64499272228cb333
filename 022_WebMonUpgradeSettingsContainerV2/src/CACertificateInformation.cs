using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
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
}
