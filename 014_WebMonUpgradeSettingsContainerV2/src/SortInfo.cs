/*
 * Sort request naming a column from SortColumns and a direction from SortOrder, marked
 * [Serializable] as well as being a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [Serializable]
    public class SortInfo
    {       
        [DataMember]
        public SortColumns SortColumn;

        [DataMember]
        public SortOrder SortDirection;
    }
}
