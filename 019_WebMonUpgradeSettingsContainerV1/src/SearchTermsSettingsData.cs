/*
 * Groups the search-related data contracts with a Version; SettingsContainer writes it as
 * SearchSettingsData.xml.
 */
namespace WebMon.Upgrade.SettingsContainerV11
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchTermsSettingsData
    {
        /// <summary>
        /// Orders 0 to 3 fix the element sequence; each nested section is a reference and may be
        /// null.
        /// </summary>
        [DataMember(Order = 0)]
        public GoogleEncryptedSearchSettings GoogleSearchSettings { get; set; }

        [DataMember(Order = 1)]
        public SafeSearchSettingsData SafeSearchSettings { get; set; }

        [DataMember(Order = 2)]
        public SearchTermsMonitoringSettings SearchTermsMonitoringSettings { get; set; }

        [DataMember(Order = 3)]
        public int Version { get; set; }
    }
}
