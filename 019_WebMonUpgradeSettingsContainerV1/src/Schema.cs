/*
 * Shared data contracts: antivirus scanning flags, a sort column and direction for reports, and a
 * date range whose setters drop the time of day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace WebMon.Upgrade.SettingsContainerV11
{
    #region DataDefinitions

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AVScanning
    {
        /// <summary>
        /// Explicit Order values set the XML element sequence in ascending order; the values do not
        /// need to be contiguous.
        /// </summary>
        [DataMember(Order = 0)]
        public bool ShouldUseDownloadWindow { get; set; }

        [DataMember(Order = 1)]
        public bool IsAVScanningEnabled { get; set; }

        [DataMember(Order = 2)]
        public bool ShouldUseBitdefender { get; set; }

        [DataMember(Order = 4)]
        public bool ShouldUseKaspersky { get; set; }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [Serializable]
    public class SortInfo
    {
        [DataMember]
        public SortColumns SortColumn;

        [DataMember]
        public SortOrder SortDirection;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [Serializable]
    public class DateRange
    {
        /// <summary>
        /// The backing fields let the setters normalize input. Because of [DataContract], the
        /// serializer goes through the properties, so deserialized values are normalized as well.
        /// </summary>
        private DateTime start;
        private DateTime end;

        [DataMember]
        public DateTime Start 
        {
            get 
            {
                return start;
            }
            set 
            {
                // Keeps only the date: a value at 14:30 becomes 00:00 of the same day. Kind
                // becomes Unspecified, so any UTC or local marking is lost.
                start = new DateTime(value.Year, value.Month, value.Day);
            }
        }

        [DataMember]
        public DateTime End 
        {
            get
            {
                return end;
            }
            set
            {
                end = new DateTime(value.Year, value.Month, value.Day);
            }
        }
    }

    #endregion
}
