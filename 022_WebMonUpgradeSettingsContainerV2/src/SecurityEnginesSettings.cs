/*
 * Groups the anti-malware engine switches. Four engines are plain booleans, while Kaspersky and
 * WebGrade come as nested objects that hold their own enable flag and options. The explicit Order
 * values 0 to 6 fix the element sequence, so the stored XML must list members in this order. A
 * member found out of sequence is not matched and keeps its default.
 */
namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Namespaces

    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Class, that holds settings for security engines, integrated
    /// using anti-malware interface.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SecurityEnginesSettings
    {

        #region Properties

        /// <summary>
        /// Flag, indicating if BitDefender engine is enabled.
        /// </summary> 
        [DataMember(Order = 0)]
        public bool IsBitDefenderEnabled { get; set; }

        /// <summary>
        /// Flag, indicating if Vipre engine is enabled.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsVipreEnabled { get; set; }

        /// <summary>
        /// Flag, indicating if anti-phishing engine is enabled.
        /// </summary>
        [DataMember(Order = 2)]
        public bool IsAntiPhishingEnabled { get; set; }
        
        /// <summary>
        /// Flag, indicating if Threat Track engine is enabled.
        /// </summary>
        [DataMember(Order = 3)]
        public bool IsThreatTrackEnabled { get; set; }

        /// <summary>
        /// Null when the element is absent.
        /// </summary>
        [DataMember(Order = 4)]
        public KasperskySettings KasperskySettings { get; set; }

        /// <summary>
        /// Webgrade settings.
        /// </summary>
        [DataMember(Order = 5)]
        public WebGradeSettings WebGradeSettings { get; set; }

        /// <summary>
        /// Structure version.
        /// </summary>
        [DataMember(Order = 6)]
        public int Version { get; set; }

        #endregion
    }
}
