/*
 * Serializable sort direction in the service namespace; SortDefault, the first member, has value
 * zero.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SortOrder
    {
        [EnumMember] SortDefault,
        [EnumMember] SortAscending,
        [EnumMember] SortDescending,
    }
}
