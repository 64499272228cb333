namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Namespaces

    using System;
    using System.Runtime.Serialization;
    
    #endregion

    /// <summary>
    /// Reporter class.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Trigger
    {
        #region Fields

        /// <summary>
        /// Date when the report will run.
        /// </summary> 
        [DataMember]
        public DateTime RunAt;

        /// <summary>
        /// Date when the report stop being available for execution.
        /// </summary>
        [DataMember]
        public DateTime? ExpireAt;

        #endregion
    }

    /// <summary>
    /// Reporter class.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class CustomTimeTrigger : Trigger
    {
        #region Fields
      
        /// <summary>
        /// Custom time interval for scheduled rerun.
        /// </summary>
        [DataMember]
        public TimeSpan RunEvery;

        #endregion
    }

    /// <summary>
    /// Reporter class.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DailyTrigger : Trigger
    {
        #region Fields
       
        /// <summary>
        /// How many days between runs
        /// </summary>
        [DataMember]
        public int DaysInterval;

        #endregion
    }

    /// <summary>
    /// Reporter class.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WeeklyTrigger : Trigger
    {
        #region Fields
       
        /// <summary>
        /// How many weeks between runs.
        /// </summary>
        [DataMember]
        public int WeeksInterval;

        /// <summary>
        /// Days in the week the report should be run on.
        /// </summary>
        [DataMember]
        public DaysOfTheWeek DaysOfWeek;

        #endregion
    }

    /// <summary>
    /// Reporter class.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class MonthlyTrigger : Trigger
    {
        #region Fields
       
        /// <summary>
        /// Day in the month the report should be run on. 
        /// </summary>
        [DataMember]
        public int DayOfMonth;

        /// <summary>
        /// Months in the year the report should be run on.
        /// </summary>
        [DataMember]
        public MonthsOfTheYear MonthsOfYear;

        #endregion
    }
}
