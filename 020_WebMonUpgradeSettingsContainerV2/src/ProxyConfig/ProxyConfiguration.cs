/*
 * A flat, [Serializable] set of public fields that SaveProxySettings fills and serializes to
 * Data\ProxyConfig.xml. Its fields gather what the data-contract classes hold separately: general
 * and transparent proxy settings, chaining, authentication exceptions, HTTPS inspection, caching
 * and network mode. A fresh instance is built on every save, so any field whose section is not
 * applied keeps its type default.
 */
using System;
using System.Collections.Generic;
using System.Net.Security;
using System.Security.Authentication;
using System.Text;
using System.Xml.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016.ProxyConfig
{
	[Serializable]
	public class ProxyConfiguration
	{
		// General proxy settings
		public string ProxyInterface;
		public int PortNumber;
        /// <summary>
        /// Held as text here, whereas ProxySettingsData carries AuthenticationType as the
        /// ProxyAuthenticationType enum.
        /// </summary>
        public string AuthenticationType;

		public string NetMask;
		public bool UseWPADService;
		public bool UseProxyAsIP;

        // Proxy Chaining
        public string ChainedProxyName;
        public int ChainedProxyPort;
        public string ChainedProxyUserName;
        public string ChainedProxyEncryptedPassword;

        // Filtering settings
        public List<string> IPsThatWillNotBeAuthenticated;
        public List<string> HostsThatWillNotBeAuthenticated;

        
        // Direct internet caching
        public bool IsCacheActive;
        public string ProxyCachePath;
        public int MaxCacheSizeKb;
        
        // HTTPS parameters
        public bool EnableHTTPSInspection;
		public bool BlockExpiredCertificates;
        /// <summary>
        /// A count of days as an int; ProxyHttpsSettingsData carries the matching value,
        /// initialized to 0.
        /// </summary>
        public int ExpiredCertExtendedValidityDays;
        public bool BlockNotYetValidCertificates;
		public bool CheckForCertificateRevocation;
		public List<string> DomainsExceptedFromHTTPSInspection;       
		public List<string> UsersExceptedFromHTTPSInspection;
		public List<string> UserIPsExceptedFromHTTPSInspection;
        public byte[] RawCACertificate;

        // Transparent proxy parameters
		public bool IsTransparentProxyActive;
		public int TransparentProxyPort;
		public bool InheritGeneralProxyAuthSettings;
		public List<string> TransparentProxyExceptedClientIPs;
		public string TransparentAuthenticationType;
		public List<string> TransparentAuthenticationExceptedIPs;

        //HTTPS parameters
        public SslProtocols SslProtocolForRemoteServers;

        // Direct internet caching - extra settings
        public List<string> CacheWhiteList;

        // Network configuration
        public NetworkConfiguration NetworkConfiguration;

        // Misc parameters

        public bool DisplayHttpsWarning;
        public int AuthenticationCacheInactiveUsersRemovalSec;


        /// <summary>
        /// SaveProxySettings assigns this field itself, from ProxyHiddenSettingsData; other fields
        /// are filled through Utils helpers.
        /// </summary>
        public bool SetProxyHTTPHeaders;
	}
}
