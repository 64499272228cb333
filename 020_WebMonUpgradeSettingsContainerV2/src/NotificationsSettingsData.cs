/*
 * Carries the SMTP settings used for notifications, along with recipients, a version number and an
 * SmtpServiceName, as a data contract. SettingsContainer writes it to
 * NotificationsSettingsData.xml when the NotificationsSettings option is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016 {
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class NotificationsSettingsData {

        [DataMember]
        public string ServerName;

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
        /// Define the current settings version
        /// </summary>
        [DataMember]
        public int Version;

       [DataMember]
       public SmtpServiceName SmtpServiceName;

        /// <summary>
        /// Lists the server, port, flags, sender and recipients, with recipients joined by ", ".
        /// Password, Version and SmtpServiceName are left out, and a null recipient list prints as
        /// null.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Name: {0}, Port: {1}, RequiresAuthentication: {2}, Username: {3}, EnableSsl: {4}, FromEmailAddress: {5}, RecipientsEmails: {6}",
                ServerName, Port, RequiresAuthentication,
                Username, EnableSsl, FromEmailAddress, RecipientsEmails != null ? String.Join(", ", RecipientsEmails) : "null"
                );
        }
    }
}
