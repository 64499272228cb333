/*
 * Override rule that applies one WebFilteringPolicyAction to a group of categories, with a Guid ID
 * and an integer Priority like WebFilteringPolicyEntity.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebFilteringOverrideEntityPolicy
    {
        [DataMember]
        public Guid ID;
        [DataMember]
        public WebFilteringPolicyAction PolicyAction;
        [DataMember]
        public IEnumerable<Category> Categories;
        [DataMember]
        public int Priority;
    }
}
