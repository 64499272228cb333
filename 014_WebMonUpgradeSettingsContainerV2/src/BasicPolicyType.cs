namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Types of policy.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BasicPolicyType
    {
        /// <summary>
        /// Antiphishing policy.
        /// </summary>
        [EnumMember]
        Antiphishing,

        /// <summary>
        /// Download control policy.
        /// </summary>
        [EnumMember]
        DownloadControl,

        /// <summary>
        /// Web filtering policy.
        /// </summary>
        [EnumMember]
        WebFiltering,

        /// <summary>
        /// Scan Engines policy.
        /// </summary>        
        [EnumMember]
        ScanEngines,

        /// <summary>
        /// Blacklist policy.
        /// </summary>
        [EnumMember]
        Blacklist,

        /// <summary>
        /// Web browsing policy.
        /// </summary>        
        [EnumMember]
        WebBrowsing,

        /// <summary>
        /// Instant messaging policy.
        /// </summary>
        [EnumMember]
        InstantMessaging,

        /// <summary>
        /// Streaming media policy.
        /// </summary>
        [EnumMember]
        StreamingMedia,

        /// <summary>
        /// ThreatTrack policy.
        /// </summary>
        [EnumMember]
        ThreatTrack
    }   
}
