/*
 * Data contracts for email servers. EmailServerData describes one server by service name, address,
 * port and SSL flag. EmailServerSettingsData holds a version and a sequence of these servers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class EmailServerData
    {
        [DataMember(Order = 1)]
        public SmtpServiceName SmtpServiceName { get; set; }

        [DataMember(Order = 2)]
        public string Address { get; set; }

        /// <summary>
        /// Unsigned, so a negative port cannot be stored.
        /// </summary>
        [DataMember(Order = 3)]
        public uint Port { get; set; }

        [DataMember(Order = 4)]
        public bool EnableSsl { get; set; }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class EmailServerSettingsData
    {
        /// <summary>
        /// Has no Order, so the data contract serializer writes it before the ordered
        /// EmailServerList.
        /// </summary>
        [DataMember]
        public int Version;    // Container version for future upgrade

        [DataMember(Order = 2)]
        public IEnumerable<EmailServerData> EmailServerList { get; set; }
    }
}
