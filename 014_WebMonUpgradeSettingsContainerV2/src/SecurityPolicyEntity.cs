/*
 * Security rule for a known FileType that holds the action to take, whether a download window is
 * shown and whether the file is scanned. CustomSecurityPolicyEntity has the same shape but is
 * keyed by content type.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SecurityPolicyEntity
    {
        [DataMember]
        public FileType FileType;
        [DataMember]
        public PolicyAction PolicyAction;
        [DataMember]
        public Boolean ShowDownloadWindow;
        [DataMember]
        public Boolean IsScanned;
    }
}
