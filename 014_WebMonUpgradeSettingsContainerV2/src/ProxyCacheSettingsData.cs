/*
 * Proxy cache settings: an enable switch, a maximum cache size whose field name gives kilobytes,
 * and the cache storage path.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ProxyCacheSettingsData
    {
        [DataMember]
        public Boolean Enabled;

        [DataMember]
        public Int32 MaxSizeKb;

        [DataMember]
        public String Path;
    }
}
