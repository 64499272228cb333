namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Specifies logging entity types.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum LoggingEntityType
    {
        /// <summary>
        /// Domain user.
        /// </summary>
        [EnumMember]
        User = 0,

        /// <summary>
        /// Domain group.
        /// </summary>
        [EnumMember]
        Group = 1,

        /// <summary>
        /// Single IP.
        /// </summary>
        [EnumMember]
        IP = 2,

        /// <summary>
        /// Range of IPs.
        /// </summary>
        [EnumMember]
        IPRange = 3
    }
}
