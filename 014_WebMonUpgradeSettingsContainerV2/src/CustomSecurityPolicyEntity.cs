/*
 * User-defined security rule keyed by a content type string. Besides the action, it has the same
 * download-window and scanned flags as SecurityPolicyEntity.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class CustomSecurityPolicyEntity
    {
        [DataMember] 
        public String ContentType;
        [DataMember] 
        public String Description;
        [DataMember] 
        public PolicyAction PolicyAction;
        [DataMember]
        public Boolean ShowDownloadWindow;
        [DataMember]
        public Boolean IsScanned;
    }
}
