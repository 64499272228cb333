using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// Describes the updates settings.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AutoUpdateSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether a notification should be sent after a patch was successfully applied to the master.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool NotifySuccessfulAppliedPatches;

        /// <summary>
        /// Gets or sets a value indicating whether a notification should be sent after the engines for security checks were successfully updated.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool NotifySuccessfulUpdatesForSecEngines;

        /// <summary>
        /// Gets or sets a value indicating whether a notification should be sent after the engine for WebGrade was successfully updated.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool NotifySuccessfulUpdatesForWebgrade;

        /// <summary>
        /// Gets or sets the autoupdated engines.
        /// </summary>
        [DataMember]
        public List<AutoUpdateEngineData> Engines;

        /// <summary>
        /// Gets or sets the settings version.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int Version { get; set; }

    }

    /// <summary>
    /// Describes the settings for a custom engine.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class EngineSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether the update for the engine is enabled or not.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool Enabled;

        /// <summary>
        /// Gets or sets the interval for updating security engines in minutes.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int CheckInterval;

        /// <summary>
        /// Gets or sets the interval for updating WebGrade database in weeks.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int WeeksInterval;

        /// <summary>
        /// Gets or sets the day of the week when the update for the WebGrade database should start.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DaysOfTheWeek DayOfTheWeek;

        /// <summary>
        /// Gets or sets the hour when the update for the engine should start.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime RunAt;

        /// <summary>
        /// Returns a string format of the information found in the engine settings.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("Enabled: {0}, CheckInterval: {1}, WeeksInterval: {2}, DayOfTheWeek: {3}, RunAt: {4}",
                Enabled,
                CheckInterval,
                WeeksInterval,
                DayOfTheWeek,
                RunAt);
        }

    }

    /// <summary>
    /// Describes an autoupdated engine.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AutoUpdateEngineData
    {
        /// <summary>
        /// Gets or sets the type of the engine.
        /// </summary>
        [DataMember]
        public EngineType EngineType;

        /// <summary>
        /// Gets or sets the settings of the engine.
        /// </summary>
        [DataMember]
        public EngineSettings EngineSettings;

        /// <summary>
        /// Gets or sets the update status.
        /// </summary>
        [DataMember]
        public UpdateStatus UpdateStatus;
    }

    /// <summary>
    /// Describes the update status.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class UpdateStatus
    {
        /// <summary>
        /// Gets or sets the status message.
        /// </summary>
        [DataMember]
        public StatusMessage StatusMessage;

        /// <summary>
        /// Gets or sets the last server version.
        /// </summary>
        [DataMember]
        public long LastServerEngineVersion;

        /// <summary>
        /// Gets or sets the update date.
        /// </summary>
        [DataMember]
        public DateTime LastUpdated;
    }
}
