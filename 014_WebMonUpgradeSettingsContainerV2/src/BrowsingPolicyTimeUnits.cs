namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Browsing policy hours or minutes.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BrowsingPolicyTimeUnits
    {
        /// <summary>
        /// Minutes.
        /// </summary>
        [EnumMember]
        Minutes,

        /// <summary>
        /// Hours.
        /// </summary>
        [EnumMember]
        Hours
    }
}
