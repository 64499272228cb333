/*
 * Pairs one Category with the RemoteFilteringPolicyAction taken for it, and unlike
 * WebFilteringPolicyEntity it has no Priority.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RemoteFilteringPolicyEntity
    {
        [DataMember]
        public Category Value;
        [DataMember]
        public RemoteFilteringPolicyAction PolicyAction;
    }
}
