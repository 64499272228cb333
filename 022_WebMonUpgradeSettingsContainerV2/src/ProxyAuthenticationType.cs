/*
 * Chooses how the proxy authenticates clients; Basic is fixed at 0, so Integrated takes 1.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ProxyAuthenticationType
    {
        [EnumMember]
        Basic = 0,
        [EnumMember]
        Integrated
    }
}
