/*
 * Mail settings for notifications: server name and port, an authentication flag with username and
 * password, an SSL switch, the sender address and the recipient list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class NotificationsSettingsData
    {
        [DataMember]
        public string Name;

        [DataMember]
        public int Port;

        [DataMember]
        public bool RequiresAuthentication;

        [DataMember]
        public string Username;

        [DataMember]
        public string Password;

        [DataMember]
        public bool EnableSsl;

        [DataMember]
        public string FromEmailAddress;

        [DataMember]
        public IEnumerable<string> RecipientsEmails;

        /// <summary>
        /// Prints every field except Password. RecipientsEmails is joined with ", " or shown as the
        /// word null when the list is null, so two recipients a and b print as "RecipientsEmails:
        /// a, b".
        /// </summary>
        public override string ToString()
        {
           return string.Format("Name: {0}, Port: {1}, RequiresAuthentication: {2}, Username: {3}, EnableSsl: {4}, FromEmailAddress: {5}, RecipientsEmails: {6}", Name, Port, RequiresAuthentication, Username, EnableSsl, FromEmailAddress, RecipientsEmails != null ? string.Join(", ", RecipientsEmails) : "null");
        }
    }
}
