using System.Linq;

namespace WebMon.Upgrade.SettingsContainerV2016SR1.ProxyConfig
{
    /// <summary>
    /// Represents how the Proxy Service and Protection Agent operates.
    /// </summary>
    public enum NetworkConfiguration
    {
        /// <summary>
        /// The Proxy Service and Protection Agents operate as a proxy for web Hypertext Transfer Protocol 
        /// (HTTP), and Secure Sockets Layer (SSL)/Transport Layer Security (TLS) protocol requests.
        /// They do not filter any network traffic performed by other protocols (e.g. FTP)
        /// </summary>
        SimpleProxy = 0, 

        /// <summary>
        /// The Proxy Service and Protection Agents operate as a gateway and have the ability to filter 
        /// network traffic related to multiple protocols, including FTP, SMTP, and POP3.
        /// </summary>
        GatewayMode = 1
    }
}
