using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// Describes the kind of WebMonitor available.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum WebMonVersionType
    {
        /// <summary>
        /// StandAlone version (non-ISA version).
        /// </summary>
        [EnumMember]
        Standalone,
        /// <summary>
        /// ISA 2006 version.
        /// </summary>
        [EnumMember]
        ISA2006,
        /// <summary>
        /// TMG version.
        /// </summary>
        [EnumMember]
        TMG,
        /// <summary>
        /// StandAlone version (non-ISA version) for 64-bit systems.
        /// </summary>
        [EnumMember]
        StandaloneX64,
        /// <summary>
        /// All versions.
        /// </summary>
        [EnumMember]
        AllVersions
    }
}
