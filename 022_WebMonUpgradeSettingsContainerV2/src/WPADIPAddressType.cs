using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// Supported WPAD IP address determination type.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum WPADIPAddressType
    {
        /// <summary>
        /// Use DNS to determine the appropriate IP address
        /// </summary>
        [EnumMember]
        DNS = 0,
        /// <summary>
        /// Use DHCP to determine the appropriate IP address
        /// </summary>
        [EnumMember]
        DHCP
    }
}
