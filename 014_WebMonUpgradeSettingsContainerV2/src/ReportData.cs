/*
 * Full stored definitions of reports: ReportData keeps a report's identity, type and flags, its
 * data filter, metric, sort, schedule and row limit. ReporterSearchDataFilter describes a
 * search-term filter as a date range and name filter plus an Include and an Exclude
 * ReporterBasicSearchDataFilter, each holding lists of search term, engine, user and group ids.
 * SettingsData keeps the ReportData records in its ReportSettings list.
 */
namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Has [Serializable] but no [DataContract], so a data contract serializer writes every field
    /// under its own name and the [DataMember] marks add nothing; renaming a field changes the
    /// stored name.
    /// </summary>
    [Serializable]
    public class ReportData
    {
        [DataMember] public string version;
        [DataMember] public string templateId;
        [DataMember] public string reportId;
        [DataMember] public string reportTitle;
        [DataMember] public ReportType ReportType;
        [DataMember] public bool IsFavorite;
        [DataMember] public bool IsCloned;
        /// <summary>
        /// [OptionalField] lets data written without this field still load, leaving it false.
        /// </summary>
        [OptionalField][DataMember] public bool IsFilterableByContentType;
        [DataMember]public BandwidthConstraints BandwidthConstraints;
        [DataMember] public ActionType ActionType;
        [DataMember] public ReporterDataFilter ReporterDataFilter;
        [DataMember] public Metric? Metric;
        [OptionalField] [DataMember] public SortInfo SortInfo;
        [DataMember] public ScheduledSettings ScheduledSettings;
        [DataMember] public int RecordSetLimit;
        [OptionalField] [DataMember] public ReporterSearchDataFilter ReporterSearchDataFilter;
    }

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterBasicSearchDataFilter
    {
        [DataMember] public IList<string> SearchTermIDs;
        [DataMember] public IList<string> EngineIDs;
        [DataMember] public IList<string> UserIDs;
        [OptionalField] [DataMember] public IList<string> Groups;
    }

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterSearchDataFilter
    {
        [DataMember] public DateRange DateRange;
        [DataMember] public DateRangeType DateRangeType;
        [DataMember] public ReporterBasicSearchDataFilter Include;
        [DataMember] public ReporterBasicSearchDataFilter Exclude;
        [DataMember] public string NameFilter;
        [DataMember] public bool ShouldMatchNameFilterExactly;
    }
}
