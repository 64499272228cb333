using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR2
{
    /// <summary>
    /// PolicyViolationNotificationData container.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class PolicyViolationNotificationData
    {
        /// <summary>
        /// Should administrators be notified.
        /// </summary>
        [DataMember]
        public bool NotifyAdministrators = false;

        /// <summary>
        /// Should the user be notified.
        /// </summary>
        [DataMember]
        public bool NotifyUsers = false;

        /// <summary>
        /// Administrator message.
        /// </summary>
        [DataMember]
        public string AdminMessage;

        /// <summary>
        /// User notification message.
        /// </summary>
        [DataMember]
        public string UserMessage;

        /// <summary>
        /// List of administrator emails.
        /// </summary>
        [DataMember]
        public IEnumerable<string> AdminNotificationEmails;
    }
}
