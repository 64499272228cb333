/*
 * Data contract grouping unrelated settings such as file versions, process information, update
 * status, language, cache hours and display switches, with a version last. The explicit Order
 * values fix the member sequence in the serialized XML.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016SR1 {
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Miscellaneous {

        [DataMember(Order = 1)]
        public string RemoteFilteringFileVersion { get; set; }
        [DataMember(Order = 2)]
        public string IISExpressProcessInformation { get; set; }
        [DataMember(Order = 3)]
        public int DalUpdateStatus { get; set; }
        [DataMember(Order = 4)]
        public string UserWindowLanguage { get; set; }

        /// <summary>
        /// Typed as strings, so the hours and the enabled flag below must be parsed before use.
        /// </summary>
        [DataMember(Order = 5)]
        public string GeneralDownloadCacheHours { get; set; }

        [DataMember(Order = 6)]
        public string ApprovalNotificationsEnabled { get; set; }

        [DataMember(Order = 7)]
        public bool ShowLicenseOverviewStatisticsAsDefault { get; set; }

        [DataMember(Order = 8)]
        public bool ShowDownloadStatusForBrowsersOnly { get; set; }

        [DataMember(Order = 9)]
        public int Version { get; set; }
    }
}
