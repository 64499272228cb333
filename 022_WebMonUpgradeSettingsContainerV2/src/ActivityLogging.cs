using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// A class describing the activity logging settings.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ActivityLogging
    {
        /// <summary>
        /// Gets or sets the number of days for which acivity data is stored.
        /// </summary>
        [DataMember(Order = 1)]
        public string ActivityDataRetentionDays { get; set; }

        /// <summary>
        /// Gets or sets the number of days for which event log data is stored.
        /// </summary>
        [DataMember(Order = 2)]
        public string EventLogDataRetentionDays { get; set; }

        /// <summary>
        /// Gets or sets the anonymization status.
        /// </summary>
        [DataMember(Order = 3)]
        public string AnonymizationStatus { get; set; }

        /// <summary>
        /// Gets or sets the Anonymization Password One.
        /// </summary>
        [DataMember(Order = 4)]
        public string PasswordOne { get; set; }

        /// <summary>
        /// Gets or sets the Anonymization Password Two.
        /// </summary>
        [DataMember(Order = 5)]
        public string PasswordTwo { get; set; }

        /// <summary>
        /// Gets or sets the Anonymization Version.
        /// </summary>
        [DataMember(Order = 6)]
        public int Version { get; set; }
    }
}
