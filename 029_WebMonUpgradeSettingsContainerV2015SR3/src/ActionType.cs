/*
 * Serializable flags; each member but None has its own bit, so All (32) and AllBlocked (64) are
 * not unions of the others.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    [Flags]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ActionType
    {
        [EnumMember] None = 0,
        [EnumMember] Allowed = 1,
        [EnumMember] Blocked = 2,
        [EnumMember] Limited = 4,
        [EnumMember] Warned = 8,
        [EnumMember] WarnedAndContinue = 16,
        [EnumMember] All = 32,
        [EnumMember] AllBlocked = 64,
    }
}
