using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// Represents a data structure containing information about user identifier. This could be wildcard, Windows identity, IP address or Active Directory Group.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class UserEntity
    {
        /// <summary>
        /// Gets or sets the entity type.
        /// </summary>
        [DataMember]
        public UserEntityType EntityType;

        /// <summary>
        /// Gets or sets the entity value.
        /// </summary>
        [DataMember]
        public string Value;
    }
}
