/*
 * Carries the settings for forwarding requests to an upstream proxy, with optional separate
 * credentials; ProxySettingsData holds one of these in its ChainedProxyData member.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ChainedProxyData
    {
        [DataMember]
        public bool Enabled = false;

        [DataMember]
        public string Name = null;

        [DataMember]
        public int Port;

        [DataMember]
        public bool UseAlternativeCredentials = false;

        [DataMember]
        public string Username = null;

        [DataMember]
        public string Password = null;
    }
}
