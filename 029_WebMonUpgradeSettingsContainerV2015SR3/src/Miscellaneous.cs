using System.Runtime.Serialization;
using System.Xml.Serialization;
using System;
namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// Miscellaneous settings.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Miscellaneous
    {
        /// <summary>
        /// The version of the MFS file.
        /// </summary>
        [DataMember(Order = 1)]
        public string RemoteFilteringFileVersion { get; set; }

        /// <summary>
        /// The process infromation of IIS Express.
        /// </summary>
        [DataMember(Order = 2)]
        public string IISExpressProcessInformation { get; set; }

        /// <summary>
        /// Keeps track of dal version update failure
        /// </summary>
        [DataMember(Order = 3)]
        public string DalUpdateStatus { get; set; }

        /// <summary>
        /// Gets or sets the language of the Web monitor UI
        /// </summary>
        [DataMember(Order = 4)]
        public string UserWindowLanguage { get; set; }


        /// <summary>
        /// Gets or sets the general download cache hours.
        /// </summary>
        [DataMember(Order = 5)]
        public string GeneralDownloadCacheHours { get; set; }

        /// <summary>
        /// Gets or sets whether the approval notification for a user should be shown from within the Web monitor.
        /// </summary>
        [DataMember(Order = 6)]
        public string ApprovalNotificationsEnabled { get; set; }

        /// <summary>
        /// Miscellaneous version.
        /// </summary>
        [DataMember(Order = 7)]
        public int Version { get; set; }
    }
}
