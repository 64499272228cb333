using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Security.Authentication;

namespace WMCfgUpgradeTool
{
    [Serializable]
    public class ProxyConfiguration
    {
        public ProxyConfiguration()
        {
            AuthenticationType = "None";
            PortNumber = 8080;
            ProxyInterface = "0.0.0.0";
            NetMask = "255.255.255.0";
            UseWPADService = true;
            ChainedProxyPort = 0;
            UseProxyAsIP = true;
            UsersList = new List<string>();
            IpsList = new List<string>();
            IPsThatWillNotBeAuthenticated = new List<string>();

            IsCacheActive = false;
            MaxCacheSizeKb = 512000;

            EnableHTTPSInspection = false;

            BlockExpiredCertificates = false;
            ExpiredCertExtendedValidityDays = 0;
            BlockNotYetValidCertificates = false;

            CheckForCertificateRevocation = false;

            DomainsExceptedFromHTTPSInspection = new List<string>();

            UsersExceptedFromHTTPSInspection = new List<string>();
            UserIPsExceptedFromHTTPSInspection = new List<string>();

            SslProtocolForRemoteServers = SslProtocols.Default;
            CacheWhiteList = new List<string>();
        }

        #region Public properties

        public string ProxyInterface;
        public int PortNumber;
        public string AuthenticationType;
        public string DomainName;
        public string NetMask;
        public bool UseWPADService;
        public bool UseProxyAsIP;
        public string ChainedProxyName;
        public int ChainedProxyPort;
        public string ChainedProxyUserName;
        public string ChainedProxyEncryptedPassword;

        public List<string> IPsThatWillNotBeAuthenticated;

        public FilterByUserType FilterUserType;
        
        [XmlIgnore]
        public List<string> UsersList;

        [XmlIgnore]
        public List<string> IpsList;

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

        public bool IsCacheActive = true;

        public string ProxyCachePath;

        public int MaxCacheSizeKb = 512000;

        /// <summary>
        /// The boolean flag that enables decryption of HTTPS traffic.
        /// </summary>
        public bool EnableHTTPSInspection;

        /// <summary>
        /// The boolean flag that enables blocking of servers that have expired SSL/TLS certificates.
        /// </summary>
        public bool BlockExpiredCertificates;

        /// <summary>
        /// The value in days by how much the start time of certificates should be moved back.
        /// This is useful for servers constantly using expired SSL/TLS certificates.
        /// </summary>
        public int ExpiredCertExtendedValidityDays;

        /// <summary>
        /// The boolean flag that enables blocking of servers that have SSL/TLS certificates
        /// that haven't become valid yet.
        /// </summary>
        public bool BlockNotYetValidCertificates;

        /// <summary>
        /// The boolean flag that enables certificate revocation checks.
        /// </summary>
        public bool CheckForCertificateRevocation;

        /// <summary>
        /// The collection of domains that are excluded from Https decryption.
        /// </summary>
        public List<string> DomainsExceptedFromHTTPSInspection;

        /// <summary>
        /// The collection of users whose traffic shouldn't be decrypted even when
        /// the https decryption is on.
        /// </summary>
        public List<string> UsersExceptedFromHTTPSInspection;

        /// <summary>
        /// The collection of user IPs that identify users whose traffic shouldn't be decrypted even when
        /// the https decryption is on.
        /// </summary>
        public List<string> UserIPsExceptedFromHTTPSInspection;

        /// <summary>
        /// The raw CA certificate used for https decryption.
        /// </summary>
        public byte[] RawCACertificate;

        /// <summary>
        /// Get or sets the SSL protocol used to connect to remote servers.
        /// </summary>
        public SslProtocols SslProtocolForRemoteServers;

        /// <summary>
        /// Holds whitelisted domains' names.
        /// </summary>
        public List<string> CacheWhiteList;

        #endregion Public properties

        #region Private methods

        /// <summary>
        /// Returns a string that represents current object.
        /// </summary>
        /// <returns>Semicolon seperated values that indicate all names users currently filtered or excepted.</returns>
        protected string UsersToString()
        {
            if (this.UsersList != null && this.UsersList.Count > 0)
            {
                StringBuilder sb = new StringBuilder();

                foreach (string user in this.UsersList)
                {
                    sb.AppendFormat("{0};", user);
                }

                sb.Remove(sb.Length - 1, 1);

                return sb.ToString();
            }

            return "";
        }

        /// <summary>
        /// Parses a comma seperated string and extracts 
        /// user names that this object should keep track of.
        /// </summary>
        /// <param name="strUsersList">Comma seperated user names.</param>
        protected void ExtractUsers(string strUsersList)
        {
            if (this.UsersList == null)
            {
                this.UsersList = new List<string>();
            }
            else
            {
                this.UsersList.Clear();
            }

            string[] arrUser = strUsersList.Split(' ', ',', ';', '&');

            foreach (string user in arrUser)
            {
                if (user.Length > 0)
                    this.UsersList.Add(user);
            }
        }

        /// <summary>
        /// Returns a string that represents current object.
        /// </summary>
        /// <returns>Semicolon seperated IP addresses and IP ranges.</returns>
        protected string IpsToString()
        {
            if (this.IpsList != null && this.IpsList.Count > 0)
            {
                StringBuilder sb = new StringBuilder();

                foreach (string user in this.IpsList)
                {
                    sb.AppendFormat("{0};", user);
                }

                sb.Remove(sb.Length - 1, 1);

                return sb.ToString();
            }

            return "";
        }

        /// <summary>
        /// Parses a comma seperated string and extracts 
        /// IP addresses and IP ranges that this object should keep track of.
        /// </summary>
        /// <param name="strIpsList">Comma speerated IP addresses and IP ranges.</param>
        protected void ExtractIps(string strIpsList)
        {
            if (this.IpsList == null)
            {
                this.IpsList = new List<string>();
            }
            else
            {
                this.IpsList.Clear();
            }

            string[] arrIPs = strIpsList.Split(' ', ',', ';', '&');

            foreach (string ip in arrIPs)
            {
                if (ip.Length > 0)
                    this.IpsList.Add(ip);
            }
        }

        #region Serialization

        /// <summary>
        /// Serializes given configuration to a specified location.
        /// </summary>
        /// <param name="targetPath">Path to the file where serialized data will be saved.</param>
        /// <param name="config">Valid configuration object to be serialized.</param>
        /// <returns>True if all data was saved successfully otherwise false.</returns>
        public static bool SerializeConfiguration(string targetPath, ProxyConfiguration config)
        {
            if (config == null)
                return false;

            try
            {
                using (FileStream fs = new FileStream(targetPath, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    XmlSerializer s = new XmlSerializer(typeof(ProxyConfiguration));

                    s.Serialize(fs, config);
                }
            }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// Deserializes proxy configuration from a specified location.
        /// </summary>
        /// <param name="sourcePath">Path to the file containing data in a serialized format.</param>
        /// <returns>Deserialized object or null if operation wasn't successful.</returns>
        public static ProxyConfiguration DeserializeConfiguration(string sourcePath)
        {
            try
            {
                if (!File.Exists(sourcePath))
                    return null;

                using (FileStream fs = new FileStream(sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    XmlSerializer s = new XmlSerializer(typeof(ProxyConfiguration));

                    return s.Deserialize(fs) as ProxyConfiguration;
                }
            }
            catch { return null; }
        }

        #endregion Serialization

        #endregion Private methods

        #region Internal methods

        /// <summary>
        /// Indicates if user should be filtered or ignored based on the configuration.
        /// </summary>
        /// <param name="userName">User name.</param>
        /// <param name="domainName">User's domain or machine name.</param>
        /// <returns>If true then filtering doesn't need to take place.</returns>
        public bool IsUserAcceptedByConfig(string userName, string domainName)
        {
            // all users are allowed (no filters excist)
            if (this.FilterUserType == FilterByUserType.None)
            {
                return true;
            }

            // everyone that isn't defined is handled by filter type
            // exclude others - exclude that u
            // no users - exclude all others
            // include others - include that u

            // we exclude that u or no one

            string smallCaseU = userName.ToLower();

            string fullUserName = String.Format(
                "{0}\\{1}", domainName.ToLower(), smallCaseU
                );

            // no users excluded
            if (this.UsersList == null || this.UsersList.Count == 0)
                return (this.FilterUserType == FilterByUserType.ExcludeOnly);

            bool blnUserFound = false;

            // loop through expections
            string strExceptedUser;

            foreach (string user in this.UsersList)
            {
                strExceptedUser = user.ToLower();

                // if that u is in the list
                if (strExceptedUser.Equals(smallCaseU) ||
                    strExceptedUser.Equals(fullUserName))
                {
                    blnUserFound = true;
                    break; // break loop
                }
            }

            // we exclude only those that are specefied or we
            // include only people and if that u is on the list it should not be filtered
            // so we return true

            // all other u's and IPs get filtered (already when retrieving user name extended)

            // filter when true
            bool blnFilter = ((this.FilterUserType == FilterByUserType.ExcludeOnly) == blnUserFound);

            return !blnFilter;
        }

        /// <summary>
        /// Test if a specific IP is accepted by this configuration.
        /// </summary>
        /// <param name="ip">The IP you want to test</param>
        /// <returns>If true IP isn't filtered otherwise it should be filtered.</returns>
        public bool IsIPAccepted(string ip)
        {
            // IPs that aren't authenticated should always be accepted
            if (IPsThatWillNotBeAuthenticated.Contains(ip))
                return true;

            // all users are allowed (no filters excist)
            if (this.FilterUserType == FilterByUserType.None)
            {
                return true;
            }

            // everyone that isn't defined is handled by filter type
            // exclude others - exclude that ip
            // no users - exclude all others
            // include others - include that ip

            // we exclude that ip or no one

            // no users excluded
            if (this.IpsList == null || this.IpsList.Count == 0)
                return (this.FilterUserType == FilterByUserType.ExcludeOnly);

            bool ipFound = false;

            // loop through expections
            foreach (string _ip in this.IpsList)
            {
                // if that ip is in the list
                if (_ip.Equals(ip))
                {
                    ipFound = true;
                    break; // break loop
                }
            }

            // we exclude only those that are specefied or we
            // include only people and if that ip is on the list it should not be filtered
            // so we return true

            // all other IPs get filtered (already when retrieving user name extended)

            // filter when true
            bool filter = ((this.FilterUserType == FilterByUserType.ExcludeOnly) == ipFound);

            return !filter;
        }

        #endregion Internal methods
    }
}
