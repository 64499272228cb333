/*
 * Narrows report results by date range, data type, name filter, and an include and an exclude
 * ReporterBasicDataFilter.
 */
namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Namespaces

    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Model class.
    /// </summary>
    [System.Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterDataFilter
    {
        #region Properties

        [DataMember]
        public DateRange DateRange;

        [DataMember]
        public DateRangeType DateRangeType;

        /// <summary>
        /// Include and Exclude share one type, so both sides hold the same ID lists.
        /// </summary>
        [DataMember]
        public ReporterBasicDataFilter Include;

        [DataMember]
        public ReporterBasicDataFilter Exclude;

        [DataMember]
        public string NameFilter;

        [DataMember]
        public DataType DataType;

        #endregion
    }
}
