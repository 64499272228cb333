namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines browsing policy time period.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BrowsingPolicyTimePeriod 
    {
        /// <summary>
        /// Day.
        /// </summary>
        [EnumMember]
        Day,

        /// <summary>
        /// Week.
        /// </summary>
        [EnumMember]
        Week,

        /// <summary>
        /// Month.
        /// </summary>
        [EnumMember]
        Month
    }
}
