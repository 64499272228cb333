/*
 * Date range contract whose property setters strip the time of day, so Start and End always hold
 * midnight values. The [Serializable] attribute stands alongside the data contract.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [Serializable]
    public class DateRange
    {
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
                // Rebuilding from Year, Month and Day drops hours and DateTimeKind, so 17:30 on
                // some day is stored as 00:00 of that day with Kind Unspecified.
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
                // End is truncated the same way, so a range ending at 23:59 is stored as ending at
                // the start of that day.
                end = new DateTime(value.Year, value.Month, value.Day);
            }
        }
    }
}
