/*
 * One IM control rule: an integer Id and a Name identifying the entry, plus the PolicyAction
 * applied to it.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class IMControlPolicyEntity
    {
        [DataMember] 
        public Int32 Id;
        [DataMember]
        public String Name;
        [DataMember]
        public PolicyAction PolicyAction;
    }
}
