/*
 * Data-contract enum of named date ranges measured from the current day, plus a custom choice.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DateRangeType
    {
        /// <summary>
        /// Value 0, so an unset field reads as Custom.
        /// </summary>
        [EnumMember] Custom,
        [EnumMember] Today,
        [EnumMember] Yesterday,
        [EnumMember] ThisWeek,
        [EnumMember] LastWeek,
        [EnumMember] ThisMonth,
        [EnumMember] LastMonth,
    }
}
