using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// A reporter data filter.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterDataFilter
    {
        /// <summary>
        /// The date range for the data filter.
        /// </summary>
        [DataMember]
        public DateRange DateRange;

        /// <summary>
        /// The range type for the data filter.
        /// </summary>
        [DataMember]
        public DateRangeType DateRangeType;

        /// <summary>
        /// The inclusion filter.
        /// </summary>
        [DataMember]
        public ReporterBasicDataFilter Include;
        /// <summary>
        /// The exclusion filter.
        /// </summary>
        [DataMember]
        public ReporterBasicDataFilter Exclude;

        /// <summary>
        /// The name filter.
        /// </summary>
        [DataMember]
        public string NameFilter;

        /// <summary>
        /// The data type filter - Used Exclusively for Reporter Templates.
        /// </summary>
        [DataMember]
        public DataType DataType;
    }

    /// <summary>
    /// A reporter search data filter.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterSearchDataFilter
    {
        /// <summary>
        /// The date range for the data filter.
        /// </summary>
        [DataMember]
        public DateRange DateRange;

        /// <summary>
        /// The range type for the data filter.
        /// </summary>
        [DataMember]
        public DateRangeType DateRangeType;

        /// <summary>
        /// The inclusion filter.
        /// </summary>
        [DataMember]
        public ReporterBasicSearchDataFilter Include;
        /// <summary>
        /// The exclusion filter.
        /// </summary>
        [DataMember]
        public ReporterBasicSearchDataFilter Exclude;

        /// <summary>
        /// The name filter.
        /// </summary>
        [DataMember]
        public string NameFilter;

        /// <summary>
        /// A boolean representing whether to apply 'exact match' on 'Search Key' value
        /// </summary>
        [DataMember]
        public bool ShouldMatchNameFilterExactly;
    }
}
