/*
 * Per-category web filtering rule that pairs a Category with the action taken for it and an
 * integer Priority.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebFilteringPolicyEntity
    {
        [DataMember]
        public Category Value;
        [DataMember]
        public WebFilteringPolicyAction PolicyAction;
        [DataMember]
        public int Priority;
    }
}
