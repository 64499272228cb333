namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Namespaces
        
        using System.Collections.Generic;
        using System.Runtime.Serialization;

    #endregion
    
    /// <summary>
    /// Data structure, that holds settings for SSL traffic
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ProxyHttpsSettingsData
    {        
        /// <summary>
        /// Flag, indicating if inspection is enabled.
        /// </summary>
        [DataMember]
        public bool InspectionEnabled;

        /// <summary>
        /// Flag, indicating if expired SSL should be blocked.
        /// </summary>
        [DataMember]
        public bool BlockExpiredCertificates;

        /// <summary>
        /// Number of days to check if SSL certificate is expired.
        /// </summary>
        [DataMember]
        public int ExpiredCertExtendedValidityDays;


        /// <summary>
        /// Flag, indicating if not yet valid SSL certificates should be blocked.
        /// </summary>
        [DataMember]
        public bool BlockNotYetValidCertificates;
   
        
        /// <summary>
        /// Flag, indicating if SSL certificate revocation should be checked.
        /// </summary>
        [DataMember]
        public bool CheckForCertificateRevocation;


        /// <summary>
        /// Flag, indicating if warning should be displayed in the browser on every non trusted website.
        /// </summary>
        [DataMember]
        public bool DisplayWarning;

        /// <summary>
        /// List of domains, for which inspection - is not needed.
        /// </summary>
        [DataMember]
        public IEnumerable<string> DomainsExcepted;


        /// <summary>
        /// List of users, for which inspection - is not needed.
        /// </summary>
        [DataMember]
        public IEnumerable<string> UsersExcepted;


        /// <summary>
        /// List of IP addresses, for which inspection - is not needed.
        /// </summary>
        [DataMember]
        public IEnumerable<string> IPsExcepted;

        /// <summary>
        /// Stores certificate data
        /// </summary>
        [DataMember]
        public CACertificateInformation CACertificate;

        /// <summary>
        /// Stores SslProtocol used for connections to remote servers.
        /// </summary>
        [DataMember]
        public System.Security.Authentication.SslProtocols SslProtocolForRemoteServers;

        #region Constructors

        /// <summary>
        /// Stores setting for ssl inspection.
        /// </summary>
        public ProxyHttpsSettingsData()
        {            
        }

        #endregion
    }
}
