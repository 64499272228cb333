namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Browsing policy data units.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BrowsingPolicyDataUnits
    {
        /// <summary>
        /// Thresshold in kilobytes.
        /// </summary>
        [EnumMember]
        KB,

        /// <summary>
        /// Thresshold in megabytes.
        /// </summary>
        [EnumMember]
        MB
    }
}
