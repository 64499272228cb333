using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// Data passed between client and server for settings that are not accessible via UI
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ProxyHiddenSettingsData
    {
        /// <summary>
        /// Whether or not proxy will set the HTTP VIA and X-Cache headers
        /// </summary>
        [DataMember]
        public bool SetProxyHTTPHeaders;
    }
}
