/*
 * A data-contract record of a Windows account: its name, its SID text, and whether it is a group.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WindowsAccount
    {
        [DataMember]
        public String Name { get; set; }
        [DataMember]
        public String Sid { get; set; }
        [DataMember]
        public Boolean IsGroup { get; set; }
    }
}
