/*
 * Data contract that lists blacklisted website strings together with the user entities the
 * blacklist applies to.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BlacklistPolicyData
    {
        [DataMember]
        public IEnumerable<string> Websites;

        [DataMember]
        public IEnumerable<UserEntity> Users;
    }
}
