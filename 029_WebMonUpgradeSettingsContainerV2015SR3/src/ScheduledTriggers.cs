/*
 * Schedule triggers. Trigger carries the run time and an optional expiry, and each subclass adds
 * the interval for one recurrence kind. ScheduledSettings keeps a separate field typed to each
 * subclass.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Trigger
    {
        [DataMember]
        public DateTime RunAt;

        /// <summary>
        /// Nullable, so a trigger can be stored with no expiry at all.
        /// </summary>
        [DataMember]
        public DateTime? ExpireAt;
    }

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class CustomTimeTrigger : Trigger
    {
        /// <summary>
        /// A TimeSpan period, such as 01:30:00 for ninety minutes.
        /// </summary>
        [DataMember]
        public TimeSpan RunEvery;
    }

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DailyTrigger : Trigger
    {
        [DataMember]
        public int DaysInterval;
    }

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WeeklyTrigger : Trigger
    {
        [DataMember]
        public int WeeksInterval;

        [DataMember]
        public DaysOfTheWeek DaysOfWeek;
    }

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class MonthlyTrigger : Trigger
    {
        [DataMember]
        public int DayOfMonth;

        [DataMember]
        public MonthsOfTheYear MonthsOfYear;
    }
}
