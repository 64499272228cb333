/*
 * Report scheduling and listing data. ScheduledSettings holds one field per trigger kind plus a
 * list of distribution targets, and ReportsEntries wraps the ReportEntry list that
 * SettingsContainer writes to the custom report entries file. None of these types has a
 * DataContract attribute, so DataContractSerializer treats them as [Serializable] types: it writes
 * every field under its own field name, and renaming any field, including the lower-case ones,
 * changes the saved XML.
 */
using System;
using System.Collections.Generic;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    [Serializable]
    public class ScheduledSettings
    {
        [System.Runtime.Serialization.DataMember]
        public Trigger Trigger;

        [System.Runtime.Serialization.DataMember]
        public CustomTimeTrigger CustomTimeTrigger;

        [System.Runtime.Serialization.DataMember]
        public DailyTrigger DailyTrigger;

        [System.Runtime.Serialization.DataMember]
        public WeeklyTrigger WeeklyTrigger;

        [System.Runtime.Serialization.DataMember]
        public MonthlyTrigger MonthlyTrigger;

        /// <summary>
        /// Each distribution pairs a render format with an export path and e-mail recipients, and
        /// its own enabled flag can switch it off by itself.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public List<ScheduleReportDistribution> ScheduleReportDistributions;

        [System.Runtime.Serialization.DataMember]
        public DateTime? RepeatEnds;

        [System.Runtime.Serialization.DataMember]
        public bool enabled;
    }

    [Serializable]
    public class ScheduleReportDistribution
    {
        [System.Runtime.Serialization.DataMember]
        public ReportRenderFormat SchedulerFormat;

        [System.Runtime.Serialization.DataMember]
        public string exportPath;

        [System.Runtime.Serialization.DataMember]
        public IEnumerable<string> emailRecepients;

        [System.Runtime.Serialization.DataMember]
        public bool enabled;
    }

    /// <summary>
    /// Listing summary of a report: it repeats ReportData's identity fields and adds the date
    /// range, the schedule kind and the nullable time of the last run.
    /// </summary>
    [Serializable]
    public class ReportEntry
    {
        [System.Runtime.Serialization.DataMember]
        public string reportId;

        [System.Runtime.Serialization.DataMember]
        public string templateId;

        [System.Runtime.Serialization.DataMember]
        public string reportTitle;

        [System.Runtime.Serialization.DataMember]
        public ReportType ReportType;

        [System.Runtime.Serialization.DataMember]
        public bool IsFavorite;

        [System.Runtime.Serialization.DataMember]
        public bool IsCloned;

        [System.Runtime.Serialization.DataMember]
        public ScheduledRunType ScheduledRunType;

        [System.Runtime.Serialization.DataMember]
        public DateRange DateRange;

        [System.Runtime.Serialization.DataMember]
        public DateRangeType DateRangeType;

        [System.Runtime.Serialization.DataMember]
        public DateTime? LastRun;
    }

    [Serializable]
    public class ReportsEntries
    {
        [System.Runtime.Serialization.DataMember]
        public List<ReportEntry> ReportsList;

        [System.Runtime.Serialization.DataMember]
        public int Version;
    }
}
