/*
 * Kinds of report, valued 0 for Bandwidth through 2 for Security.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    public enum ReportType
    {
        [EnumMember] Bandwidth,
        [EnumMember] Activity,
        [EnumMember] Security,
    }
}
