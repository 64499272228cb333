/*
 * Contracts for HTTPS inspection. ProxyHttpsSettingsData holds the inspection switch, certificate
 * validation flags, exception lists by domain, user and IP, the CA certificate and the SSL
 * protocol used toward remote servers. CACertificateInformation carries that certificate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Authentication;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class CACertificateInformation
    {
        [DataMember]
        public String IssuerName;
        /// <summary>
        /// Both dates are stored as strings in whatever format the writer produced, and nothing in
        /// this contract parses them.
        /// </summary>
        [DataMember]
        public String EffectiveDate;
        [DataMember]
        public String ExpirationDateString;
        /// <summary>
        /// The certificate itself travels as raw bytes next to the descriptive string fields above.
        /// </summary>
        [DataMember]
        public byte[] RawCACertificate;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ProxyHttpsSettingsData
    {
        [DataMember]
        public Boolean InspectionEnabled;
        [DataMember]
        public Boolean BlockExpiredCertificates;
        [DataMember]
        public int ExpiredCertExtendedValidityDays;
        [DataMember]
        public Boolean BlockNotYetValidCertificates;
        [DataMember]
        public Boolean CheckForCertificateRevocation;
        [DataMember]
        public Boolean DisplayWarning;
        [DataMember]
        public IEnumerable<String> DomainsExcepted;
        [DataMember]
        public IEnumerable<String> UsersExcepted;
        [DataMember]
        public IEnumerable<String> IPsExcepted;
        [DataMember]
        public CACertificateInformation CACertificate;
        /// <summary>
        /// SslProtocols is a flags enum, so one value can combine several protocols.
        /// </summary>
        [DataMember]
        public SslProtocols SslProtocolForRemoteServers;
    }
}
