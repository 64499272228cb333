/*
 * Remote filtering policy that adds to BasePolicyData a schedule string, an integer order,
 * per-category actions, web-grade reputation settings, and included and excluded website lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RemoteFilteringPolicyData : BasePolicyData
    {
        /// <summary>
        /// Schedule is an opaque string whose format is defined by the code that reads it.
        /// </summary>
        [DataMember]
        public string Schedule;

        [DataMember]
        public int Order;

        [DataMember]
        public IEnumerable<RemoteFilteringPolicyEntity> EntityPolicyList;

        [DataMember]
        public WebGradeReputationData WebGradeReputation;

        [DataMember]
        public IEnumerable<string> IncludedWebsites;

        [DataMember]
        public IEnumerable<string> ExcludedWebsites;
    }
}
