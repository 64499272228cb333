using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// Describes which column to be sorted and in what direction.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SortInfo
    {
        /// <summary>
        /// Gets or sets which column is to be sorted.
        /// </summary>
        [DataMember]
        public SortColumns SortColumn;

        /// <summary>
        /// Gets or sets in which direction the column is to be sorted.
        /// </summary>
        [DataMember]
        public SortOrder SortDirection;
    }
}
