/*
 * IM control policy that adds to the BasePolicyData fields a list of IMControlPolicyEntity rules,
 * each with its own action.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class IMControlPolicyData : BasePolicyData
    {
        [DataMember]
        public IEnumerable<IMControlPolicyEntity> EntityPolicyList;
    }
}
