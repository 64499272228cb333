namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Namespaces
        
        using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Describes a single WPAD service address, which can be defined as FQDN or IP address.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WPADIPAddress
    {
        /// <summary>
        /// Stores WPAD service address. Might be defined as FQDN or IP address.
        /// </summary>
        [DataMember]
        public string Name;

        /// <summary>
        /// Describes how to resolve WPAD server address - via FQDN, DNS or DHCP. Might be defined as IPV4 or IPV6 address as well.
        /// </summary>
        [DataMember]
        public WPADIPAddressType WPADIPAddressType;
    }
}
