/*
 * Search-term monitoring switch together with the list of users excluded from monitoring.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchTermsMonitoringSettings
    {
        [DataMember]
        public bool Enabled;

        [DataMember]
        public List<UserEntity> ExcludedUsers;

        /// <summary>
        /// Prints only each excluded user's Value joined with ", ", or the word null when the list
        /// is null. For example, users u1 and u2 print as "ExcludedUsers: u1, u2".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Enabled: {0}, ExcludedUsers: {1}", Enabled, ExcludedUsers != null ? string.Join(", ", ExcludedUsers.Select(x => x.Value)) : "null");
        }
    }
}
