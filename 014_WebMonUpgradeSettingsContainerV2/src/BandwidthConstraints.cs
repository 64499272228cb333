namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines bandwidth constraint for download control policy.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BandwidthConstraints
    {
        /// <summary>
        /// No constraints.
        /// </summary>
        [EnumMember]
        NoConstraints,

        /// <summary>
        /// Download only.
        /// </summary>
        [EnumMember]
        DownloadOnly,

        /// <summary>
        /// Upload only.
        /// </summary>
        [EnumMember]
        UploadOnly
    }
}
