using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// Defines remote report data.
    /// </summary>
    [Serializable]
    public class ReportData
    {
        /// <summary>
        /// Version of the report.
        /// </summary>
        [DataMember]
        public string version; //required

        /// <summary>
        /// Id of the report template.
        /// </summary>
        [DataMember]
        public string templateId; // required

        /// <summary>
        /// Id of the report.
        /// </summary>
        [DataMember]
        public string reportId; // required for saved reports

        /// <summary>
        /// Title of the report.
        /// </summary>
        [DataMember]
        public string reportTitle;

        /// <summary>
        /// The type of report.
        /// </summary>
        [DataMember]
        public ReportType ReportType;

        /// <summary>
        /// Is the report a favorite.
        /// </summary>
        [DataMember]
        public bool IsFavorite;

        /// <summary>
        /// Is the report cloned.
        /// </summary>
        [DataMember]
        public bool IsCloned;

        /// <summary>
        /// Is the report filterable by the content type.
        /// </summary>
        [OptionalField]
        [DataMember]
        public bool IsFilterableByContentType;

        /// <summary>
        /// Is the report filterable by application (for report types supporting this).
        /// </summary>
        [OptionalField]
        [DataMember]
        public bool IsFilterableByApplication;

        /// <summary>
        /// The bandwidth constraints for the report.
        /// </summary>
        [DataMember]
        public BandwidthConstraints BandwidthConstraints;

        /// <summary>
        /// The type of action for the report.
        /// </summary>
        [DataMember]
        public ActionType ActionType;

        /// <summary>
        /// Defines the reporter filter.
        /// </summary>
        [DataMember]
        public ReporterDataFilter ReporterDataFilter;

        /// <summary>
        /// The metric for the report.
        /// </summary>
        [DataMember]
        public Metric? Metric;

        /// <summary>
        /// The report's sorting.
        /// </summary>
        [DataMember, OptionalField]
        public SortInfo SortInfo;

        /// <summary>
        /// The report's schedule settings.
        /// </summary>
        [DataMember]
        public ScheduledSettings ScheduledSettings;

        /// <summary>
        /// The maximum amount of records to record in the DB.
        /// </summary>
        [DataMember]
        public int RecordSetLimit;

        /// <summary>
        /// The search filter of this report template, if any; not applicable for 'Top' reports.
        /// </summary>
        [DataMember, OptionalField]
        public ReporterSearchDataFilter ReporterSearchDataFilter;
    }
}
