using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// A class used to specify a date interval.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [Serializable]
    public class DateRange
    {
        private DateTime start;
        private DateTime end;

        /// <summary>
        /// Gets or sets the Start date.
        /// </summary>
        [DataMember]
        public DateTime Start 
        {
            get { return start; }
            set
            {
                start = new DateTime(value.Year, value.Month, value.Day);
            }
        }

        /// <summary>
        /// Gets or sets the End date.
        /// </summary>
        [DataMember]
        public DateTime End 
        {
            get { return end; }
            set
            {
                end = new DateTime(value.Year, value.Month, value.Day);
            }
        }
    }
}
