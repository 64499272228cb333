/*
 * Models saved reports and their schedules. ReportEntry and ReportsEntries form the report index
 * lists, ReportData holds one report's full definition with its filters, sort and schedule, and
 * ScheduledSettings groups the triggers and distribution targets. SettingsContainer writes each
 * ReportData as Report_{id}.xml, builds a ReportsEntries index from them and then rewrites the XML
 * namespace of both. The data contract serializer handles types marked only [Serializable] through
 * all their fields, whether or not a field carries [DataMember]. Types that also have
 * [DataContract] serialize only their [DataMember] members.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    #region Report Entries

    /// <summary>
    /// One row of a report index. SaveReportsSettings fills it from a ReportData and leaves
    /// ScheduledRunType and LastRun at their defaults, with LastRun null.
    /// </summary>
    [Serializable]
    public class ReportEntry
    {
        [DataMember]
        public string reportId;
        [DataMember]
        public string templateId;
        [DataMember]
        public string reportTitle;
        [DataMember]
        public ReportType ReportType;

        [DataMember]
        public bool IsFavorite;
        [DataMember]
        public bool IsCloned;
        [DataMember]
        public ScheduledRunType ScheduledRunType;

        [DataMember]
        public DateRange DateRange;
        [DataMember]
        public DateRangeType DateRangeType;
        [DataMember]
        public DateTime? LastRun;
    }

    /// <summary>
    /// Content of an index file: the report entries plus a Version number. SettingsContainer writes
    /// one instance as ReportsDefault.xml and another as Reports.xml.
    /// </summary>
    [Serializable]
    public class ReportsEntries
    {
        [DataMember]
        public List<ReportEntry> ReportsList;
        [DataMember]
        public int Version;
    }
    #endregion

    #region Report Settings Classes

    /// <summary>
    /// Complete definition of one saved report, including filters, metric, sort, row limit and
    /// schedule; each instance is saved as Report_{reportId}.xml.
    /// </summary>
    [Serializable]
    public class ReportData
    {
        [DataMember]
        public string version;
        [DataMember]
        public string templateId;
        [DataMember]
        public string reportId;
        [DataMember]
        public string reportTitle;
        [DataMember]
        public ReportType ReportType;
        [DataMember]
        public bool IsFavorite;
        [DataMember]
        public bool IsCloned;

        /// <summary>
        /// On this [Serializable] type a field without OptionalField is required when reading. With
        /// it, input that lacks the field still loads and the field stays false.
        /// </summary>
        [DataMember]
        [OptionalField]
        public bool IsFilterableByContentType;

        [OptionalField]
        [DataMember]
        public bool IsFilterableByApplication;

        [DataMember]
        public BandwidthConstraints BandwidthConstraints;
        [DataMember]
        public ActionType ActionType;
        [DataMember]
        public ReporterDataFilter ReporterDataFilter;
        /// <summary>
        /// Nullable, so "no metric" is stored as null, distinct from every enum value.
        /// </summary>
        [DataMember]
        public Metric? Metric;

        [DataMember]
        [OptionalField]
        public SortInfo SortInfo;

        [DataMember]
        public ScheduledSettings ScheduledSettings;

        [DataMember]
        public int RecordSetLimit;

        [OptionalField]
        [DataMember]
        public ReporterSearchDataFilter ReporterSearchDataFilter;
    }

    /// <summary>
    /// Date range, include and exclude sets, name filter and data type for a report.
    /// SaveReportsSettings copies DateRangeType from here into the index entry, so it dereferences
    /// this object for every indexed report.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterDataFilter
    {
        [DataMember]
        public DateRange DateRange;
        [DataMember]
        public DateRangeType DateRangeType;

        [DataMember]
        public ReporterBasicDataFilter Include;
        [DataMember]
        public ReporterBasicDataFilter Exclude;
        [DataMember]
        public string NameFilter;

        [DataMember]
        public DataType DataType;
    }

    /// <summary>
    /// Search-report counterpart of ReporterDataFilter, with search include and exclude sets and a
    /// switch for exact name matching instead of a data type.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterSearchDataFilter
    {
        [DataMember]
        public DateRange DateRange;
        [DataMember]
        public DateRangeType DateRangeType;

        [DataMember]
        public ReporterBasicSearchDataFilter Include;
        [DataMember]
        public ReporterBasicSearchDataFilter Exclude;
        [DataMember]
        public string NameFilter;
        [DataMember]
        public bool ShouldMatchNameFilterExactly;
    }

    /// <summary>
    /// Include or exclude set for a report: each IList holds string ids of one kind, and PolicyType
    /// and SecurityType are nullable so they can stay unset.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterBasicDataFilter
    {
        [DataMember]
        public IList<string> UserIds;
        [DataMember]
        public IList<string> WebCategoryIds;
        [DataMember]
        public IList<string> DomainIds;
        [DataMember]
        public IList<string> SiteIds;
        [DataMember]
        public IList<string> PolicyIds;
        [DataMember]
        public IList<string> AppCategoryIds;
        [DataMember]
        public IList<string> ApplicationIds;
        [DataMember]
        public ActionType Action;
        [DataMember]
        public PolicyType? PolicyType;
        [DataMember]
        public BandwidthConstraints BandwidthConstraints;

        /// <summary>
        /// Because of OptionalField, input without this member still deserializes and leaves it
        /// null.
        /// </summary>
        [OptionalField]
        [DataMember]
        public IList<string> FileTypeNames;

        [OptionalField]
        [DataMember]
        public IList<string> Groups;

        [OptionalField]
        [DataMember]
        public SecurityType? SecurityType;
    }

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterBasicSearchDataFilter
    {
        [DataMember]
        public IList<string> SearchTermIDs;

        [DataMember]
        public IList<string> EngineIDs;

        [DataMember]
        public IList<string> UserIDs;

        [DataMember, OptionalField]
        public IList<string> Groups;
    }

    #endregion Report Settings Classes

    #region Scheduler Settings Classes

    /// <summary>
    /// Schedule for one report: a base Trigger, four typed trigger fields, the distribution
    /// targets, a nullable RepeatEnds and an enabled flag.
    /// </summary>
    [Serializable]
    public class ScheduledSettings
    {
        [DataMember]
        public Trigger Trigger;
        [DataMember]
        public CustomTimeTrigger CustomTimeTrigger;
        [DataMember]
        public DailyTrigger DailyTrigger;
        [DataMember]
        public WeeklyTrigger WeeklyTrigger;
        [DataMember]
        public MonthlyTrigger MonthlyTrigger;

        [DataMember]
        public List<ScheduleReportDistribution> ScheduleReportDistributions;

        [DataMember]
        public DateTime? RepeatEnds;
        [DataMember]
        public bool enabled;
    }

    /// <summary>
    /// One delivery target for a scheduled run: output format, export path, e-mail recipients and
    /// an enabled flag.
    /// </summary>
    [Serializable]
    public class ScheduleReportDistribution
    {
        [DataMember]
        public ReportRenderFormat SchedulerFormat;
        [DataMember]
        public string exportPath;
        [DataMember]
        public IEnumerable<string> emailRecepients;
        [DataMember]
        public bool enabled;
    }

    /// <summary>
    /// Base trigger with a start time and a nullable expiry; each of the four subclasses below adds
    /// its own recurrence fields.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Trigger
    {
        [DataMember]
        public DateTime RunAt;

        [DataMember]
        public DateTime? ExpireAt;
    }

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class CustomTimeTrigger : Trigger
    {
        /// <summary>
        /// Interval between runs; for example, 01:30:00 means every ninety minutes.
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

    #endregion Scheduler Settings Classes
}
