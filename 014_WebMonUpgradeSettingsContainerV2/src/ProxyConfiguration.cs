/*
 * Holds proxy settings as a serializable set of public fields. The user and IP lists are marked
 * XmlIgnore, and XML serialization reaches them through the UsersInFilter and IPsInFilter strings
 * instead. Reading either string joins its list with ';', and setting it splits the string back
 * into the same list. So after a round trip through XML, each list is stored as one delimited
 * string.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [Serializable]
    public class ProxyConfiguration
    {
        public string ExternalInterface;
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

        /// <summary>
        /// Example: UsersList ["a","b"] reads as "a;b", and a null or empty list reads as "".
        /// </summary>
        public string UsersInFilter
        {
            get { return UsersToString(); }
            set { ExtractUsers(value); }
        }

        public List<string> IPsThatWillNotBeAuthenticated;

        public string IPsInFilter
        {
            get { return IpsToString(); }
            set { ExtractIps(value); }
        }

        public FilterByUserType FilterUserType;

        public bool IsCacheActive;
        public string ProxyCachePath;
        public int MaxCacheSizeKb;

        public bool EnableHTTPSInspection;
        public bool BlockExpiredCertificates;
        public int ExpiredCertExtendedValidityDays;
        public bool BlockNotYetValidCertificates;
        public bool CheckForCertificateRevocation;
        public List<string> DomainsExceptedFromHTTPSInspection;
        public List<string> UsersExceptedFromHTTPSInspection;
        public List<string> UserIPsExceptedFromHTTPSInspection;

        /// <summary>
        /// XmlSerializer writes a byte array as base64 text.
        /// </summary>
        public byte[] RawCACertificate;

        public System.Security.Authentication.SslProtocols SslProtocolForRemoteServers;

        [XmlIgnore]
        public List<string> UsersList;

        [XmlIgnore]
        public List<string> IpsList;

        /// <summary>
        /// Appends "item;" for each user and then drops the final ';'; that is only safe because
        /// the Count &gt; 0 check guarantees there is one.
        /// </summary>
        protected string UsersToString()
        {
            if (UsersList != null && UsersList.Count > 0)
            {
                var str = new StringBuilder();
                foreach (var str1 in UsersList)
                {
                    str.AppendFormat("{0};", str1);
                }

                str.Remove(str.Length - 1, 1);
                return str.ToString();
            }

            return "";
        }

        /// <summary>
        /// Reuses the existing list by clearing it, so other holders of the same list see the new
        /// contents. Space, comma, ';' and '&amp;' all split, and empty pieces are dropped, so "a,
        /// b;;c" gives ["a","b","c"]. A name that contains any of these characters is split apart,
        /// and a null string throws.
        /// </summary>
        protected void ExtractUsers(string strUsersList)
        {
            if (UsersList == null)
                UsersList = new List<string>();
            else
                UsersList.Clear();

            var users = strUsersList.Split(new[] { ' ', ',', ';', '&' });
            foreach (var strUser in users)
            {
                if (strUser.Length > 0)
                {
                    UsersList.Add(strUser);
                }
            }
        }

        /// <summary>
        /// Same joining as UsersToString, applied to IpsList.
        /// </summary>
        protected string IpsToString()
        {
            if (IpsList != null && IpsList.Count > 0)
            {
                var str = new StringBuilder();
                foreach (var str1 in IpsList)
                {
                    str.AppendFormat("{0};", str1);
                }

                str.Remove(str.Length - 1, 1);
                return str.ToString();
            }

            return "";
        }

        /// <summary>
        /// Same splitting rules as ExtractUsers, applied to IpsList.
        /// </summary>
        protected void ExtractIps(string strIpsList)
        {
            if (IpsList == null)
                IpsList = new List<string>();
            else
                IpsList.Clear();

            var ips = strIpsList.Split(new[] { ' ', ',', ';', '&' });
            foreach (var strIp in ips)
            {
                if (strIp.Length > 0)
                {
                    IpsList.Add(strIp);
                }
            }
        }

        public List<string> CacheWhiteList;

        public bool SetProxyHTTPHeaders;
    }
}
