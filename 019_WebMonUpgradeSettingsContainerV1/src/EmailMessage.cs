using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.vendor.example/WebMonitor/Services/")]
    public class EmailMessage
    {
        [DataMember]
        public string Subject = null;

        [DataMember]
        public string Body = null;

        [DataMember]
        public IEnumerable<EmailAttachment> Attachments = null;

        [DataMember]
        public IEnumerable<string> ToEmailAddresses = null;
    }
}
