/*
 * Pairs a known FileType with the PolicyAction applied to downloads of that type.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DownloadPolicyEntity
    {
        [DataMember] 
        public FileType FileType;
        [DataMember]
        public PolicyAction PolicyAction;
    }
}
