namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Report metrics.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum Metric : int
    {
        /// <summary>
        /// Hits.
        /// </summary>
        [EnumMember]
        Hits = 0,

        /// <summary>
        /// Blocked hits.
        /// </summary>
        [EnumMember]
        BlockedHits,

        /// <summary>
        /// Bandwidth.
        /// </summary>
        [EnumMember]
        Bandwidth,

        /// <summary>
        /// Downloads.
        /// </summary>
        [EnumMember]
        Download,

        /// <summary>
        /// Uploads.
        /// </summary>
        [EnumMember]
        Upload,

        /// <summary>
        /// Surf Time.
        /// </summary>
        [EnumMember]
        SurfTime
    };
}
