using System.Runtime.Serialization;
using System;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// DataContract-serializable interval definition with a start and an end time.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class TimeInterval
    {
        /// <summary>
        /// The interval's start time.
        /// </summary>
        [DataMember(Order = 0)]
        public DateTime Start;

        /// <summary>
        /// The interval's end time.
        /// </summary>
        [DataMember(Order = 1)]
        public DateTime End;
    }
}
