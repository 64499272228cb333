using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// A class describing notifications settings data.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class NotificationsSettingsData
    {
        /// <summary>
        /// Gets or sets the SMTP server name.
        /// </summary>
        [DataMember(IsRequired=false)]
        public string ServerName;

        /// <summary>
        /// Gets or sets the port used to connect to the SMTP server.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int Port;

        /// <summary>
        /// Gets or sets a value indicating whether sender authentication is required.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool RequiresAuthentication;
        
        /// <summary>
        /// Gets or sets the username for authentication.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Username;

        /// <summary>
        /// Gets or sets the password for the SMTP authentication.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Password;

        /// <summary>
        /// Gets or sets a value indicating whether Ssl is enabled or not.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool EnableSsl;

        /// <summary>
        /// Gets or sets the sender's e-mail address.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string FromEmailAddress;

        /// <summary>
        /// Gets or sets the recepients' email information.
        /// </summary>
        [DataMember(IsRequired = false)]
        public IEnumerable<string> RecipientsEmails;

        /// <summary>
        /// Gets or sets the settings version.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int Version;

        /// <summary>
        /// Gets or sets the information about the way SMTP service is configured.
        /// </summary>
        [DataMember(IsRequired = false)]
        public SmtpServiceName SmtpServiceName;

        /// <summary>
        /// Returns a string format of the information found in the notificaiton settings.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("Name: {0}, Port: {1}, RequiresAuthentication: {2}, Username: {3}, EnableSsl: {4}, FromEmailAddress: {5}, RecipientsEmails: {6}",
                ServerName, Port, RequiresAuthentication, Username, EnableSsl, FromEmailAddress, RecipientsEmails != null ? String.Join(", ", RecipientsEmails) : "null");
        }

    }
}
