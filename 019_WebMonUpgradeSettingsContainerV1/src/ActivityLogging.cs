/*
 * Data contract for activity logging settings: two retention periods held as strings, an
 * anonymization status, two password strings and a container version.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11 {
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ActivityLogging {
       
        /// <summary>
        /// The Order values make the serialized elements follow this declaration order, 1 to 6,
        /// rather than alphabetical order.
        /// </summary>
        [DataMember(Order = 1)]
        public string ActivityDataRetentionDays {get; set;}

        [DataMember(Order = 2)]
        public string EventLogDataRetentionDays {get; set;}

        [DataMember(Order = 3)]
        public string AnonymizationStatus { get; set; }

        [DataMember(Order = 4)]
        public string PasswordOne { get; set; }

        [DataMember(Order = 5)]
        public string PasswordTwo { get; set; }

        [DataMember(Order = 6)]
        public int Version { get; set; }
    }
}
