/*
 * Flat [Serializable] form of the whole proxy configuration, which SettingsContainer fills from
 * the separate proxy, HTTPS, cache and hidden settings and writes as Data\ProxyConfig.xml. Its
 * public fields are grouped by area: listening, chaining, authentication exemptions, caching,
 * HTTPS inspection, transparent proxy and miscellaneous. UsersList and IpsList are kept out of XML
 * serialization. They are read and written as delimited strings through two protected helper
 * pairs: one parses a string into the list, the other joins the list back with semicolons.
 */
using System;
using System.Collections.Generic;
using System.Net.Security;
using System.Security.Authentication;
using System.Text;
using System.Xml.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11.ProxyConfig
{
	[Serializable]
	public class ProxyConfiguration
	{
		// General proxy settings
		public string ProxyInterface;
		public int PortNumber;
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
        public int ExpiredCertExtendedValidityDays;
        public bool BlockNotYetValidCertificates;
		public bool CheckForCertificateRevocation;
		public List<string> DomainsExceptedFromHTTPSInspection;       
		public List<string> UsersExceptedFromHTTPSInspection;
		public List<string> UserIPsExceptedFromHTTPSInspection;
        /// <summary>
        /// Raw CA certificate bytes, in the same form as CACertificateInformation.RawCACertificate.
        /// </summary>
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
		/// XmlIgnore keeps this list out of the XmlSerializer output, so its content does not
		/// survive a save and reload as XML.
		/// </summary>
		[XmlIgnore]
		public List<string> UsersList;

		/// <summary>
		/// Appends each user followed by ';' and then removes the last character. For example,
		/// ["a","b"] gives "a;b", while a null or empty list gives an empty string.
		/// </summary>
		protected string UsersToString()
		{
			if(UsersList != null && UsersList.Count > 0)
			{
				StringBuilder sb = new StringBuilder();
				foreach(string s in UsersList)
				{
					sb.AppendFormat("{0};",s);
				}
				sb.Remove(sb.Length-1,1);
                return sb.ToString();
			}
			else
				return "";
		}
		/// <summary>
		/// Reuses the existing list instance when there is one, so any other holder of that
		/// reference sees the new content.
		/// </summary>
		protected void ExtractUsers(string strUsersList)
		{
			if (UsersList == null)
				UsersList = new List<string>();
			else
				UsersList.Clear();
			// Splits on space, comma, semicolon and ampersand, and the check below drops empty
			// pieces, so "a, b;;c" yields a, b and c. A null argument throws at Split.
			string[] arrUsers = strUsersList.Split(new char[] {' ', ',', ';', '&'});
			foreach (string strUser in arrUsers)
			{
				if(strUser.Length > 0)
					UsersList.Add(strUser);
			}
		}

		[XmlIgnore]
		public List<string> IpsList;
		/// <summary>
		/// Same joining rule as UsersToString, applied to IpsList.
		/// </summary>
		protected string IpsToString()
		{
			if(IpsList != null && IpsList.Count > 0)
			{
				StringBuilder sb = new StringBuilder();
				foreach(string s in IpsList)
				{
					sb.AppendFormat("{0};",s);
				}
				sb.Remove(sb.Length-1,1);
                return sb.ToString();
			}
			else
				return "";
		}
		/// <summary>
		/// Same parsing as ExtractUsers, refilling IpsList in place.
		/// </summary>
		protected void ExtractIps(string strIpsList)
		{
			if (IpsList == null)
				IpsList = new List<string>();
			else
				IpsList.Clear();
			string[] arrIps = strIpsList.Split(new char[] {' ', ',', ';', '&'});
			foreach (string strUser in arrIps)
			{
				if(strUser.Length > 0)
					IpsList.Add(strUser);
			}
		}

        public bool SetProxyHTTPHeaders;
	}
}
