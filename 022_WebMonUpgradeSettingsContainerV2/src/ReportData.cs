/*
 * Describes one report with its identity, title, type, favorite and clone flags, sorting, an
 * optional schedule and a record cap where 0 means the maximum. It holds two filter objects side
 * by side. ReporterDataFilter selects by lists of user, category, domain, site, policy and
 * application IDs. ReporterSearchDataFilter selects by search term, engine and user IDs. Both
 * filters also carry a DateRange and DateRangeType.
 */
namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Namespaces

        using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// ReportData class
    /// </summary>
    [System.Serializable]
    public class ReportData
    {
     
        #region fields
        /// <summary>
        /// definition format version.
        /// </summary>
        [DataMember]
        public string version;

        /// <summary>
        /// Id of the template. Empty for ad-hoc reports. 
        /// </summary>
        [DataMember]
        public string templateId;

        /// <summary>
        /// Unique identifier for this report
        /// </summary>
        [DataMember]
        public string reportId;

        /// <summary>
        /// Title to display in menus/reports
        /// </summary>
        [DataMember] 
        public string reportTitle;
        
        /// <summary>
        /// Indicates the type of report.
        /// </summary>
        [DataMember]
        public ReportType ReportType;

        /// <summary>
        /// Indicates if the report is marked as favorite.
        /// </summary>
        [DataMember]
        public bool IsFavorite;

        /// <summary>
        /// Indicates wether the report has been run before. 
        /// </summary>
        [DataMember]
        public bool IsCloned;

        /// <summary>
        /// Indicates if the report results can be filtered by content type
        /// </summary>
        [DataMember]
        [OptionalField]
        public bool IsFilterableByContentType; 

        /// <summary>
        ///  Indicates if the report results can be filtered by application.
        /// </summary>
        [DataMember] 
        [OptionalField]
        public bool IsFilterableByApplication;

        /// <summary>
        /// Bandwidth limits for the report; the same type appears again on each
        /// ReporterBasicDataFilter.
        /// </summary>
        [DataMember]
        public BandwidthConstraints BandwidthConstraints;

        /// <summary>
        /// Derivative specific action type, only used by certain derivatives.
        /// </summary>
        [DataMember]
        public ActionType ActionType;

        /// <summary>
        /// Date range plus include and exclude ID lists that narrow the report's rows.
        /// </summary>
        [DataMember]
        public ReporterDataFilter ReporterDataFilter;

        /// <summary>
        /// Nullable, so null means no metric was stored, unlike the plain enums above, which always
        /// read back some value.
        /// </summary>
        [DataMember]
        public Metric? Metric;

        /// <summary>
        /// Sorting information
        /// </summary>
        [OptionalField]
        [DataMember]
        public SortInfo SortInfo;

        /// <summary>
        /// Scheduling preferences, if any.
        /// </summary>
        [DataMember]
        public ScheduledSettings ScheduledSettings;

        /// <summary>
        /// Result records should be limited to the amount specified here, or maximum if set to 0.
        /// </summary>
        [DataMember]
        public int RecordSetLimit;

        /// <summary>
        /// Search-term counterpart of ReporterDataFilter. OptionalField lets data without it still
        /// load, and the field then stays null.
        /// </summary>
        [DataMember]
        [OptionalField]
        public ReporterSearchDataFilter ReporterSearchDataFilter;
            
        #endregion

    }
}
