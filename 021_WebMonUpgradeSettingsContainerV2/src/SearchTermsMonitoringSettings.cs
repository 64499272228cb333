using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace WebMon.Upgrade.SettingsContainerV2015SR2
{
    /// <summary>
    /// Represents a data structure containing search terms monitoring settings.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchTermsMonitoringSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether search terms monitoring is enabled or not.
        /// </summary>
        [DataMember(Order = 0)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the users to be excluded from search terms monitoring.
        /// </summary>
        [DataMember(Order = 1)]
        public List<UserEntity> ExcludedUsers { get; set; }

        /// <summary>
        /// Returns a friendly string representation of the current object.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return $"Enabled: {Enabled}, ExcludedUsers: {(ExcludedUsers != null ? string.Join(", ", ExcludedUsers.Select(x => x.Value)) : "null")}";
        }
    }
}
