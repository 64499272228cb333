namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Report date range types.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DateRangeType
    {
        /// <summary>
        /// Custom data range.
        /// </summary>
        [EnumMember]
        Custom = 0,

        /// <summary>
        /// Today.
        /// </summary>
        [EnumMember]
        Today,

        /// <summary>
        /// Yesterday.
        /// </summary>
        [EnumMember]
        Yesterday,

        /// <summary>
        /// This week.
        /// </summary>
        [EnumMember]
        ThisWeek,

        /// <summary>
        /// Last week.
        /// </summary>
        [EnumMember]
        LastWeek,

        /// <summary>
        /// This month.
        /// </summary>
        [EnumMember]
        ThisMonth,

        /// <summary>
        /// Last month.
        /// </summary>
        [EnumMember]
        LastMonth
    }
}
