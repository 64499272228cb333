/*
 * Lists the measures that figures can be counted in; members take implicit values from 0 (Hits) to
 * 5 (SurfTime).
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum Metric
    {
        [EnumMember] Hits,
        [EnumMember] BlockedHits,
        [EnumMember] Bandwidth,
        [EnumMember] Download,
        [EnumMember] Upload,
        [EnumMember] SurfTime,
    }
}
