/*
 * Security engine settings: on/off switches for several scanning and reputation engines, nested
 * engine-specific options and a Version. SettingsContainer writes it as
 * SecurityEnginesSettings.xml.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SecurityEnginesSettings
    {
        /// <summary>
        /// Order values run 0, 2, 3, 4, 5, 6; the serializer only needs them to ascend.
        /// </summary>
        [DataMember(Order = 0)]
        public bool IsBitDefenderEnabled { get; set; }


        [DataMember(Order = 2)]
        public bool IsAntiPhishingEnabled { get; set; }

        [DataMember(Order = 3)]
        public bool IsThreatTrackEnabled { get; set; }

        [DataMember(Order = 4)]
        public KasperskySettings KasperskySettings { get; set; }

        [DataMember(Order = 5)]
        public WebGradeSettings WebGradeSettings { get; set; }

        [DataMember(Order = 6)]
        public int Version { get; set; }
    }

    /// <summary>
    /// Options for one engine: its switch plus three blocking rules, for suspicious, corrupted and
    /// password-protected content.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class KasperskySettings
    {
        [DataMember(Order = 0)]
        public bool IsKasperskyEnabled { get; set; }

        [DataMember(Order = 1)]
        public bool BlockSuspicious { get; set; }

        [DataMember(Order = 2)]
        public bool BlockCorrupted { get; set; }

        [DataMember(Order = 3)]
        public bool BlockPasswordProtected { get; set; }
    }

    /// <summary>
    /// Switches for web grading and its online lookup.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebGradeSettings
    {
        [DataMember(Order = 0)]
        public bool IsWebGradeEnabled { get; set; }

        [DataMember(Order = 1)]
        public bool IsOnlineLookupEnabled { get; set; }
    }
}
