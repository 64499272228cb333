using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR2
{
    /// <summary>
    /// Represents a data structure containing search terms settings.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchTermsSettingsData
    {
        /// <summary>
        /// Gets or sets the Google search settings.
        /// </summary>
        [DataMember(Order = 0)]
        public GoogleEncryptedSearchSettings GoogleSearchSettings { get; set; }
        /// <summary>
        /// Gets or sets the safe search settings.
        /// </summary>
        [DataMember(Order = 1)]
        public SafeSearchSettingsData SafeSearchSettings { get; set; }

        /// <summary>
        /// Gets or sets the search terms monitoring settings.
        /// </summary>
        [DataMember(Order = 2)]
        public SearchTermsMonitoringSettings SearchTermsMonitoringSettings { get; set; }

        /// <summary>
        /// SearchTerms settings version.
        /// </summary>
        [DataMember(Order = 3)]
        public int Version { get; set; }
    }
}
