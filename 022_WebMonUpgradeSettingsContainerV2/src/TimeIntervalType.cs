/*
 * Serializable period used as a Threshold's Interval, from Hourly at zero up to Monthly at three.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum TimeIntervalType
    {
        [EnumMember] Hourly,
        [EnumMember] Daily,
        [EnumMember] Weekly,
        [EnumMember] Monthly,
    }
}
