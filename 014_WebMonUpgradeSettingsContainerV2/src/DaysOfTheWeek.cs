namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Days of the week.
    /// </summary>
    [System.FlagsAttribute]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DaysOfTheWeek : short
    {
        /// <summary>
        /// Sunday.
        /// </summary>
        [EnumMember]
        Sunday = 1,

        /// <summary>
        /// Monday.
        /// </summary>
        [EnumMember]
        Monday = 2,

        /// <summary>
        /// Tuesday.
        /// </summary>
        [EnumMember]
        Tuesday = 4,

        /// <summary>
        /// Wednesday.
        /// </summary>
        [EnumMember]
        Wednesday = 8,

        /// <summary>
        /// Thursday.
        /// </summary>
        [EnumMember]
        Thursday = 16,

        /// <summary>
        /// Friday.
        /// </summary>
        [EnumMember]
        Friday = 32,

        /// <summary>
        /// Saturday.
        /// </summary>
        [EnumMember]
        Saturday = 64,

        /// <summary>
        /// All days.
        /// </summary>
        [EnumMember]
        AllDays = 127
    }
}
