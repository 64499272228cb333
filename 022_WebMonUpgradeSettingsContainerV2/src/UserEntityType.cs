/*
 * Serializable kind of identifier a UserEntity's Value holds: user, group or IP address.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum UserEntityType
    {
        [EnumMember] User,
        [EnumMember] Group,
        [EnumMember] IPAddress,
    }
}
