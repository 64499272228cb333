/*
 * Search-term monitoring switch plus a list of excluded users; SearchTermsSettingsData nests it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchTermsMonitoringSettings
    {
        [DataMember(Order = 0)]
        public bool Enabled { get; set; }

        [DataMember(Order = 1)]
        public List<UserEntity> ExcludedUsers { get; set; }

        /// <summary>
        /// Lists excluded users by their Value. A null list prints null, an empty list prints
        /// nothing after the label, and a null entry throws inside Select.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Enabled: {0}, ExcludedUsers: {1}", Enabled,
                ExcludedUsers == null ? "null" : string.Join(", ", ExcludedUsers.Select(x => x.Value)));
        }
    }
}
