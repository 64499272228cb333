using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class PolicyViolationNotificationData
    {
        [DataMember]
        public bool NotifyAdministrators;

        [DataMember]
        public bool NotifyUsers;

        [DataMember]
        public string AdminMessage;

        [DataMember]
        public string UserMessage;

        [DataMember]
        public IEnumerable<string> AdminNotificationEmails;
    }
}
