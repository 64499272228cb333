namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Namespaces
        
        using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Holds Kasperski configuration options.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class KasperskySettings
    {
        #region Properties

        /// <summary>
        /// Flag, indicating if Kasperski engine is enabled.
        /// </summary>
        [DataMember(Order = 0)]
        public bool IsKasperskyEnabled { get; set; }

        /// <summary>
        /// Block suspicious content.
        /// </summary>
        [DataMember(Order = 1)]
        public bool BlockSuspicious { get; set; }

        /// <summary>
        /// Block corrupted content.
        /// </summary>
        [DataMember(Order = 2)]
        public bool BlockCorrupted { get; set; }

        /// <summary>
        /// Block password proctected content.
        /// </summary>
        [DataMember(Order = 3)]
        public bool BlockPasswordProtected { get; set; }

        #endregion
    }
}
