/*
 * Proxy cache settings as a data contract: on/off, maximum size in kilobytes, cache folder and a
 * whitelist. SaveProxySettings copies it into ProxyConfiguration through
 * Utils.SetProxyCacheSettings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ProxyCacheSettingsData
    {
        [DataMember]
        public bool Enabled = false;

        [DataMember]
        public int MaxSizeKb;

        [DataMember]
        public string Path = null;

        [DataMember]
        public IEnumerable<string> CacheWhiteList = null;

    }
}
