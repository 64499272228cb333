using System;
using System.Text;
using System.Collections.Generic;
using System.Security.Authentication;
using System.Xml.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// This class is used to serialize settings from the ProxyConfiguration class so that they can be passed around remotely efficiently.
    /// </summary>
    [Serializable]
    public class ProxyConfiguration
    {
        /// <summary>
        /// External Interface
        /// </summary>
        public string ExternalInterface;

        /// <summary>
        /// Proxy Interface
        /// </summary>
        public string ProxyInterface;

        /// <summary>
        /// Port Number
        /// </summary>
        public int PortNumber;

        /// <summary>
        /// Authenticatino Type
        /// </summary>
        public string AuthenticationType;

        /// <summary>
        /// Net mask
        /// </summary>
        public string NetMask;

        /// <summary>
        /// Use WPAD Service
        /// </summary>
        public bool UseWPADService;

        /// <summary>
        /// Use Proxy as IP
        /// </summary>
        public bool UseProxyAsIP;

        /// <summary>
        /// Chained Proxy Name
        /// </summary>
        public string ChainedProxyName;

        /// <summary>
        /// Chained Proxy Port
        /// </summary>
        public int ChainedProxyPort;

        /// <summary>
        /// Chained Proxy Username
        /// </summary>
        public string ChainedProxyUserName;

        /// <summary>
        /// Chained Proxy Encrypted Password
        /// </summary>
        public string ChainedProxyEncryptedPassword;

        /// <summary>
        /// IPs without authentication
        /// </summary>
        public List<string> IPsThatWillNotBeAuthenticated;

        /// <summary>
        /// Gets / sets UsersInFila
        /// </summary>
        public string UsersInFilter
        {
            get
            {
                return UsersToString();
            }
            set
            {
                ExtractUsers(value);
            }
        }

        /// <summary>
        /// Gets / sets IPsInFilter
        /// </summary>
        public string IPsInFilter
        {
            get
            {
                return IpsToString();
            }
            set
            {
                ExtractIps(value);
            }
        }


        /// <summary>
        /// Users In Filter
        /// </summary>
        [XmlIgnore]
        public List<string> UsersList;

        /// <summary>
        /// IPs in Filter
        /// </summary>
        [XmlIgnore]
        public List<string> IpsList;


        /// <summary>
        /// Is the proxy cache active
        /// </summary>
        public bool IsCacheActive;

        /// <summary>
        /// The proxy cache path
        /// </summary>
        public string ProxyCachePath;

        /// <summary>
        /// The proxy cache size
        /// </summary>
        public int MaxCacheSizeKb;

        /// <summary>
        /// Enable HTTPS inspection
        /// </summary>
        public bool EnableHTTPSInspection;

        /// <summary>
        /// Display warning when HTTPS inspection is used
        /// </summary>
        public bool DisplayHttpsWarning;
        /// <summary>
        /// Block expired certificates
        /// </summary>
        public bool BlockExpiredCertificates;

        /// <summary>
        /// Extend expired certificate validity
        /// </summary>
        public int ExpiredCertExtendedValidityDays;

        /// <summary>
        /// Block not yet valid certificates
        /// </summary>
        public bool BlockNotYetValidCertificates;
        /// <summary>
        /// Perform online certificate revocation check
        /// </summary>
        public bool CheckForCertificateRevocation;

        /// <summary>
        /// List of domains for the HTTPS inspection exceptions
        /// </summary>
        public List<string> DomainsExceptedFromHTTPSInspection;

        /// <summary>
        /// List of users for the HTTPS inspection exceptions
        /// </summary>
        public List<string> UsersExceptedFromHTTPSInspection;

        /// <summary>
        /// List of IPs for the HTTPS inspection exceptions
        /// </summary>
        public List<string> UserIPsExceptedFromHTTPSInspection;
        /// <summary>
        /// The data for the CA root certificate
        /// </summary>
        public byte[] RawCACertificate;

        /// <summary>
        /// Proxy remote SSL/TLS protocol
        /// </summary>
        public SslProtocols SslProtocolForRemoteServers;
        /// <summary>
        /// Whether or not proxy will set the HTTP VIA and X-Cache headers
        /// </summary>
        public bool SetProxyHTTPHeaders = true;
        /// <summary>
        /// Serialized proxy interfaces
        /// </summary>
        public NetworkConfiguration NetworkConfiguration;

        #region Methods

        /// <summary>
        /// Builds a string from the users present in the user list, separating them by ';'.
        /// </summary>
        /// <returns>The string containing the list of users</returns>
        protected string UsersToString()
        {
            if (UsersList != null && UsersList.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string user in UsersList)
                {
                    sb.AppendFormat("{0};", user);
                }
                sb.Remove(sb.Length - 1, 1);
                return sb.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Sets the <see cref="ProxyConfiguration.UsersList"/> from a string of users.
        /// </summary>
        /// <param name="strUsersList">string containing users separated by ',' ';' '&amp;' or space</param>
        protected void ExtractUsers(string strUsersList)
        {
            // Initialize the UsersList if it's not initialized
            if (UsersList == null)
            {
                UsersList = new List<string>();
            }
            else
            {
                UsersList.Clear();
            }
            string[] users = strUsersList.Split(new char[] { ' ', ',', ';', '&' });

            foreach (var user in users)
            {
                if (user.Length > 0)
                    UsersList.Add(user);
            }
        }

        /// <summary>
        /// Builds a string from the IPs present in the IPs list, separating them by ';'.
        /// </summary>
        /// <returns>The string containing the list of IPs</returns>
        protected string IpsToString()
        {
            if (IpsList != null && IpsList.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string ip in IpsList)
                {
                    sb.AppendFormat("{0};", ip);
                }
                sb.Remove(sb.Length - 1, 1);
                return sb.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Sets the <see cref="ProxyConfiguration.IpsList"/> from a string of IPs.
        /// </summary>
        /// <param name="strIpsList">string containing IPs separated by ',' ';' '&amp;' or space</param>
        protected void ExtractIps(string strIpsList)
        {
            // Initialize the IpsList if it's not initialized
            if (IpsList == null)
            {
                IpsList = new List<string>();
            }
            else
            {
                IpsList.Clear();
            }
            string[] ips = strIpsList.Split(new char[] { ' ', ',', ';', '&' });

            foreach (var ip in ips)
            {
                if (ip.Length > 0)
                    IpsList.Add(ip);
            }
        }

        #endregion

    }
}
