/*
 * Download policy that adds to BasePolicyData a list of per-FileType rules and a list of custom
 * content-type rules, each with a PolicyAction.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    public class DownloadPolicyData : BasePolicyData
    {
        [DataMember]
        public IEnumerable<DownloadPolicyEntity> EntityPolicyList;
        [DataMember]
        public IEnumerable<CustomDownloadPolicyEntity> CustomEntityPolicyList;
    }
}
