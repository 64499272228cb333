/*
 * Narrows search results by date range, an include and an exclude ReporterBasicSearchDataFilter,
 * and a name filter whose matching is set by ShouldMatchNameFilterExactly.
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
    public class ReporterSearchDataFilter
    {
        #region Properties

        [DataMember]
        public DateRange DateRange;

        [DataMember]
        public DateRangeType DateRangeType;

        /// <summary>
        /// Include and Exclude share one type, so both sides can list search terms, engines, users
        /// and groups.
        /// </summary>
        [DataMember]
        public ReporterBasicSearchDataFilter Include;

        [DataMember]
        public ReporterBasicSearchDataFilter Exclude;

        [DataMember]
        public string NameFilter;

        /// <summary>
        /// Set only if the name value comes from a drop-down list of previously filled entries.
        /// </summary> 
        [DataMember]
        public bool ShouldMatchNameFilterExactly;

        #endregion
    }
}
