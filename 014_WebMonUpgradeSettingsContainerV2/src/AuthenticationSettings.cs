/*
 * Data contract that pairs an overall authentication switch with a list of
 * AuthorizationRuleSettings rules.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AuthenticationSettings
    {
        #region -   Public Properties   -
        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// The list is null when the member is missing from the serialized input, so readers should
        /// allow for null as well as empty.
        /// </summary>
        [DataMember]
        public IEnumerable<AuthorizationRuleSettings> AuthorizationRulesList { get; set; }
        #endregion
    }
}
