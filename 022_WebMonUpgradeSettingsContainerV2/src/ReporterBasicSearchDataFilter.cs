/*
 * String ID lists for search terms, engines and users, plus optional groups, used as one side of
 * ReporterSearchDataFilter.
 */
namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Usings

    using System.Collections.Generic;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Class.
    /// </summary>
    [System.Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterBasicSearchDataFilter
    {
        #region Properties

        /// <summary>
        /// IDs are strings here, while ReporterBasicFilter holds single numeric IDs.
        /// </summary>
        [DataMember]
        public IList<string> SearchTermIDs;

        [DataMember]
        public IList<string> EngineIDs;

        [DataMember]
        public IList<string> UserIDs;

        /// <summary>
        /// User groups
        /// </summary>
        [OptionalField]
        [DataMember]
        public IList<string> Groups;

        #endregion
    }
}
