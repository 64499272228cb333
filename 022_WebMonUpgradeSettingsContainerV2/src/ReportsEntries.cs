/*
 * Wraps the list of saved report entries together with an integer version.
 */
namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Imports

        using System.Collections.Generic;
        using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Marked Serializable without a DataContract, unlike most types here.
    /// </summary>
    [System.Serializable]
    public class ReportsEntries
    {
        #region Fields

        /// <summary>
        /// List of custom saved reports.
        /// </summary>
        [DataMember]
        public List<ReportEntry> ReportsList;

        [DataMember]
        public int Version;

        #endregion
    }
}
