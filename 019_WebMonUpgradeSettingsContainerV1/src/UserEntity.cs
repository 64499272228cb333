/*
 * Data contract pairing a UserEntityType with a string Value, both serialized as members.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class UserEntity
    {
        [DataMember]
        public UserEntityType EntityType;

        [DataMember]
        public string Value;
    }
}
