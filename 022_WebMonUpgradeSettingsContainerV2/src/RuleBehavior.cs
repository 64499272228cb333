/*
 * Behaviors a rule can take, used by RuleInfo.Behavior; Regular is 0, so it is the default value
 * there.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum RuleBehavior
    {
        [EnumMember] Regular,
        [EnumMember] Default,
        [EnumMember] AlwaysAllow,
        [EnumMember] AlwaysBlock,
        [EnumMember] TemporaryAllow,
    }
}
