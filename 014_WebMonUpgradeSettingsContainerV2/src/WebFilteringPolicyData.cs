/*
 * Web filtering policy that adds to BasePolicyData a schedule string, per-category actions,
 * override rules over groups of categories, reputation settings, and included and excluded website
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebFilteringPolicyData : BasePolicyData
    {
        [DataMember]
        public String Schedule;
        [DataMember]
        public IEnumerable<WebFilteringPolicyEntity> EntityPolicyList;
        /// <summary>
        /// Each override entry has its own Guid and Priority, so it can be identified and ordered
        /// separately from the entries in EntityPolicyList.
        /// </summary>
        [DataMember]
        public IEnumerable<WebFilteringOverrideEntityPolicy> OverrideEntityPolicyList;
        [DataMember]
        public WebGradeReputationData WebGradeReputation;
        [DataMember]
        public IEnumerable<String> IncludedWebsites;
        [DataMember]
        public IEnumerable<String> ExcludedWebsites;
    }
}
