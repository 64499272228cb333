namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Imports

        using System;
        using System.Runtime.Serialization;

    #endregion
    
    /// <summary>
    /// Class.
    /// </summary>
    [Serializable]
    public class ReportEntry
    {
        #region Fields
        
        /// <summary>
        /// Id of the report.
        /// </summary>
        [DataMember]
        public string reportId;

        /// <summary>
        /// id of the template for this report.
        /// </summary>
        [DataMember]
        public string templateId;

        /// <summary>
        /// Name of the report.
        /// </summary>
        [DataMember]
        public string reportTitle;

        /// <summary>
        /// Report Type.
        /// </summary>
        [DataMember]
        public ReportType ReportType;

        /// <summary>
        /// True if this report is one of the user's favorites.
        /// </summary>
        [DataMember]
        public bool IsFavorite;

        /// <summary>
        /// If this is a cloned instance.
        /// </summary>
        [DataMember]
        public bool IsCloned;

        /// <summary>
        /// Indicates if the report is scheduled to run at a given time.
        /// </summary>
        [DataMember]
        public ScheduledRunType ScheduledRunType;
        
        /// <summary>
        /// Required for data aggregation.
        /// </summary>
        [DataMember]
        public DateRange DateRange;

        /// <summary>
        /// When specified, this type has precedence over <see cref="DateRange"/>.
        /// </summary>
        [DataMember]
        public DateRangeType DateRangeType;

        /// <summary>
        /// Last time this report was run on.
        /// </summary>
        [DataMember]
        public DateTime? LastRun;

        #endregion
    }
}
