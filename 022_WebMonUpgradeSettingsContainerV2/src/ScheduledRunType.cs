/*
 * Repeat options for a scheduled run, valued 0 for No up to 5 for Yearly in declared order.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ScheduledRunType
    {
        [EnumMember] No,
        [EnumMember] RunOnce,
        [EnumMember] Daily,
        [EnumMember] Weekly,
        [EnumMember] Monthly,
        [EnumMember] Yearly,
    }
}
