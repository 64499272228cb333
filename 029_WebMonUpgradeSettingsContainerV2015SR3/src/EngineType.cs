/*
 * Explicitly numbered kinds of engines that are kept up to date, used by
 * AutoUpdateEngineData.EngineType.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum EngineType
    {
        /// <summary>
        /// Numbering starts at 1, so a default value of 0 matches no named member.
        /// </summary>
        [EnumMember] BitDefender = 1,
        [EnumMember] AntiPhishing = 2,
        [EnumMember] Kaspersky = 3,
        [EnumMember] VIPRE = 4,
        [EnumMember] ThreatTrack = 5,
        [EnumMember] Categorization = 6,
        [EnumMember] PatchFiles = 7,
    }
}
