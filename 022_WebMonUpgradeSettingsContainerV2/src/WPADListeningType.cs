using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// The WPAD protocol can either listen on the current IP address of the proxy or the hostname
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum WPADListeningType
    {
        /// <summary>
        /// Listen on the current IP address of the proxy
        /// </summary>
        [EnumMember]
        PublishIP = 0,
        /// <summary>
        /// Listen on the current hostname of the proxy
        /// </summary>
        [EnumMember]
        PublishHostName
    }
}
