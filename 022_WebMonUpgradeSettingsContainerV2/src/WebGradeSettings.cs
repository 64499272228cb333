namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Namespaces

    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Holds WebGrade configuration options.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebGradeSettings
    {
        #region Properties

        /// <summary>
        /// Flag, indicating if WebGrade engine is enabled.
        /// </summary>
        [DataMember(Order = 0)]
        public bool IsWebGradeEnabled { get; set; }

        /// <summary>
        /// Whether we should keep a persistent cache of the webgrades retrieved by the online lookup service.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsOnlineLookupEnabled { get; set; }

        #endregion
    }
}
