/*
 * Schedule data for reports: Trigger gives a first run time and an optional expiry, and four
 * subclasses each add one repeat rule (a fixed TimeSpan, a day count, a week count with weekdays,
 * or a day of month with months). ScheduledSettings holds one field per trigger kind, an optional
 * end of repetition, an on/off flag and a list of ScheduleReportDistribution entries, each naming
 * an output format, an export path and mail recipients. ReportData refers to these settings
 * through its ScheduledSettings field.
 */
namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Trigger
    {
        [DataMember] public DateTime RunAt;
        [DataMember] public DateTime? ExpireAt;
    }

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class CustomTimeTrigger : Trigger
    {
        [DataMember] public TimeSpan RunEvery;
    }

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DailyTrigger : Trigger
    {
        [DataMember] public int DaysInterval;
    }

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WeeklyTrigger : Trigger
    {
        [DataMember] public int WeeksInterval;
        [DataMember] public DaysOfTheWeek DaysOfWeek;
    }

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class MonthlyTrigger : Trigger
    {
        [DataMember] public int DayOfMonth;
        [DataMember] public MonthsOfTheYear MonthsOfYear;
    }

    /// <summary>
    /// Each trigger kind has its own field, so stored data can carry any of them side by side; this
    /// type holds no logic that picks one.
    /// </summary>
    [Serializable]
    public class ScheduledSettings
    {
        [DataMember] public Trigger Trigger;
        [DataMember] public CustomTimeTrigger CustomTimeTrigger;
        [DataMember] public DailyTrigger DailyTrigger;
        [DataMember] public WeeklyTrigger WeeklyTrigger;
        [DataMember] public MonthlyTrigger MonthlyTrigger;
        [DataMember] public List<ScheduleReportDistribution> ScheduleReportDistributions;
        [DataMember] public DateTime? RepeatEnds;
        [DataMember] public bool enabled;
    }

    [Serializable]
    public class ScheduleReportDistribution
    {
        [DataMember] public ReportRenderFormat SchedulerFormat;
        [DataMember] public string exportPath;
        [DataMember] public IEnumerable<string> emailRecepients;
        [DataMember] public bool enabled;
    }
}
