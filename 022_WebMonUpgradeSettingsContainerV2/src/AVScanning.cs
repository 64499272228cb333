using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// Used for serializing AV filtering settings.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AVScanning
    {
        /// <summary>
        /// Should the download window be used when infected files are detected.
        /// </summary>
        [DataMember(Order=0)]
        public bool ShouldUseDownloadWindow{get;set;}
        /// <summary>
        /// Indicates if scanning is enabled.
        /// </summary>
        [DataMember(Order=1)]
        public bool IsAVScanningEnabled {get;set;}
    }
}
