/*
 * Streaming media policy that adds to BasePolicyData a schedule string, per-entry media rules, and
 * excluded and included website lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class StreamingMediaPolicyData : BasePolicyData
    {
        [DataMember]
        public String Schedule;
        [DataMember]
        public IEnumerable<StreamingMediaPolicyEntity> EntityPolicyList;
        [DataMember]
        public IEnumerable<String> ExcludedWebsites;
        [DataMember]
        public IEnumerable<String> IncludedWebsites;
    }
}
