namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines service engine types.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum EngineType
    {
        /// <summary>
        /// Bitdefender antivirus engine.
        /// </summary>
        [EnumMember]
        BitDefender = 1,

        /// <summary>
        /// Kaspersky antivirus engine.
        /// </summary>
        [EnumMember]
        Kaspersky = 2,

        /// <summary>
        /// Vipre antivirus engine.
        /// </summary>
        [EnumMember]
        Vipre = 3,

        /// <summary>
        /// BrightCloud engine.
        /// </summary>
        [EnumMember]
        BrightCloud = 4,

        /// <summary>
        /// Anti-Phishing engine.
        /// </summary>
        [EnumMember]
        AntiPhishing = 5,

        /// <summary>
        /// Threat Track.
        /// </summary>
        [EnumMember]
        ThreatTrack = 6,

        /// <summary>
        /// Patch Files.
        /// </summary>
        [EnumMember]
        PatchFiles = 7
    }
}
