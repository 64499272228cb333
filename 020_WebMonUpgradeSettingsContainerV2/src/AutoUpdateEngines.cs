/*
 * Holds automatic-update settings: three notification flags, a version and a list of
 * AutoUpdateEngineData entries. Each entry pairs an engine type with its schedule settings and its
 * UpdateStatus. UpdateStatus records a status message, the last engine versions seen on the server
 * and locally, and when the last update happened.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AutoUpdateSettings
    {
        [DataMember]
        public bool NotifySuccessfulAppliedPatches;
        [DataMember]
        public bool NotifySuccessfulUpdatesForSecEngines;
        [DataMember]
        public bool NotifySuccessfulUpdatesForWebgrade;

        /// <summary>
        /// Starts as null, and deserialization leaves it null when the list is absent, so code that
        /// reads it must handle null as well as an empty list.
        /// </summary>
        [DataMember]
        public List<AutoUpdateEngineData> Engines = null;
        [DataMember]
        public int Version { get; set; }
    }
    

  
  /// <summary>
  /// Engine Data Container
  /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AutoUpdateEngineData
    {
        [DataMember]
        public EngineType EngineType;
        [DataMember]
        public EngineSettings EngineSettings = null;
        [DataMember]
        public UpdateStatus UpdateStatus = null;
    }

  /// <summary>
  /// Update status Container
  /// </summary>
  [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class UpdateStatus
    {

        [DataMember]
        public StatusMessage StatusMessage;

        [DataMember]
        public long LastServerEngineVersion;

        [DataMember]
        public long LastLocalEngineVersion;

        /// <summary>
        /// DateTime.MinValue equals default(DateTime). Objects read by the data contract
        /// serializer, which skips field initializers, therefore get the same value when this
        /// member is missing.
        /// </summary>
        [DataMember]
        public DateTime LastUpdated = DateTime.MinValue;

    }

}
