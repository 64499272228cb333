namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Possible logging statuses.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum LoggingStatus
    {
        /// <summary>
        /// Logging is enabled.
        /// </summary>
        [EnumMember]
        Enabled = 0, 

        /// <summary>
        /// Logging is disabled.
        /// </summary>
        [EnumMember]
        Disabled = 1, 

        /// <summary>
        /// Logging is set to custom value.
        /// </summary>
        [EnumMember]
        Custom = 2
    }
}
