namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Usings

        using System.Collections.Generic;
        using System.Runtime.Serialization;
        
    #endregion

    /// <summary>
    /// Declares flters to use during report
    /// generation. 
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterBasicFilter
    {
        #region Properties

        /// <summary>
        /// True if this filter was created by a dasboard widget.
        /// </summary>
        [DataMember]
        public bool DashboardFilter { get; set; }

        /// <summary>
        /// When set, add this condition to the query.
        /// </summary>
        [DataMember]
        public DateRange DateRange { get; set; }

        /// <summary>
        /// When set, add this condition to the query.
        /// </summary>
        [DataMember]
        public long WebCategoryID {get; set;}

        /// <summary>
        /// When set, add this condition to the query.
        /// </summary>
        [DataMember]
        public long DomainID { get; set; }

        /// <summary>
        /// When set, add this condition to the query.
        /// </summary>
        [DataMember]
        public long SiteID { get; set; }

        /// <summary>
        /// When set, add this condition to the query.
        /// </summary>
        [DataMember]
        public long UserID { get; set; }

        /// <summary>
        /// When set, add this condition to the query.
        /// </summary>
        [DataMember]
        public long PolicyID { get; set; }

        /// <summary>
        /// When set, add this condition to the query.
        /// </summary>
        [DataMember]
        public ActionType PolicyAction { get; set; }

        /// <summary>
        /// When set, add this condition to the query.
        /// </summary>
        [DataMember]
        public int SearchTermID { get; set; }

        /// <summary>
        ///  When set, add this condition to the query.
        /// </summary>
        [DataMember]
        public int EngineID { get; set; }

        /// <summary>
        /// When set, add this condition to the query.
        /// </summary> 
        [DataMember]
        public int VirusID { get; set; }

        /// <summary>
        /// Application ID of the record to look for
        /// </summary>
        [DataMember]
        public long ApplicationID { get; set; }

        /// <summary>
        /// Application category ID to optionally filter by
        /// </summary>
        [DataMember]
        public long AppCategoryID { get; set; }

        /// <summary>
        /// List of users that must be included if feasible.
        /// </summary>
        [DataMember]
        public List<long> IncludeUsers { get; set; }

        #endregion
    }
}
