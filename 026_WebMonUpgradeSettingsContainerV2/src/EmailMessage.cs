/*
 * Data contract for an outgoing email: subject, body, attachments and recipient addresses. Every
 * member starts as null, so senders must fill in each part they need.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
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
