namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Namespaces

    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// Holds a collection of trigger dates for scheduled reporting.
    /// </summary>
    [System.Serializable]
    public class ScheduledSettings
    {
        #region Types

        /// <summary>
        /// Trigger type.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Trigger Trigger;

        /// <summary>
        /// Trigger type.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public CustomTimeTrigger CustomTimeTrigger;

        /// <summary>
        /// Trigger type.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public DailyTrigger DailyTrigger;

        /// <summary>
        /// Trigger type.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public WeeklyTrigger WeeklyTrigger;

        /// <summary>
        /// Trigger type.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public MonthlyTrigger MonthlyTrigger;

        /// <summary>
        /// List of distribution data.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public List<ScheduleReportDistribution> ScheduleReportDistributions;

        /// <summary>
        /// Date until the scheduled execution stops.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public System.DateTime? RepeatEnds;

        /// <summary>
        /// Can turn scheduling on/off without removing any data.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool enabled;

        #endregion
    }
    
    /// <summary>
    /// Provides scheduled reporting distribution data, such as file format, path and email recepients.
    /// </summary>
    [System.Serializable]
    public class ScheduleReportDistribution
    {
        #region Fields

        /// <summary>
        /// Output format for reports
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public ReportRenderFormat SchedulerFormat;

        /// <summary>
        /// Path for exporting the report.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string exportPath;

        /// <summary>
        /// List of email recepients to receive the generated report.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public IEnumerable<string> emailRecepients;

        /// <summary>
        /// Used to enable/disable distribution, without deleting any data.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool enabled;

        #endregion
    }
}
