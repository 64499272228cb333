namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Alert monitoring types.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum AlertMonitoringType  
    {
            /// <summary>
            /// Report for all users.
            /// </summary>
            [EnumMember]
            AllUsers,

            /// <summary>
            /// Report for each user.
            /// </summary>
            [EnumMember]
            PerUser,

            /// <summary>
            /// No monitoring.
            /// </summary>
            [EnumMember]
            None
    }
}
