/*
 * Schedule settings as a data contract: an on/off switch, two intervals, a weekday value and a run
 * time, with ToString listing all five for logging.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class EngineSettings
    {
        [DataMember]
        public bool Enabled = false;

        [DataMember]
        public int CheckInterval = 0;

        [DataMember]
        public int WeeksInterval = 0;

        [DataMember]
        public DaysOfTheWeek DayOfTheWeek;

        [DataMember]
        public DateTime RunAt;

        /// <summary>
        /// Formats the five members in declaration order; RunAt uses the current culture's default
        /// DateTime format.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Enabled: {0}, CheckInterval: {1}, WeeksInterval: {2}, DayOfTheWeek: {3}, RunAt: {4}",
                Enabled, CheckInterval, WeeksInterval, DayOfTheWeek, RunAt);
        }
    }
}
