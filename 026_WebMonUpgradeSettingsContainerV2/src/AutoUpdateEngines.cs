/*
 * Data contracts for automatic updates. AutoUpdateSettings holds three notification switches, a
 * version and a list of engines. Each AutoUpdateEngineData ties an engine type to its settings and
 * to an UpdateStatus that records download progress, resume and cancel flags, server and local
 * version numbers, schedule times and failed files. PatchesUpdateInfo pairs patch-manager settings
 * with a list of patches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016SR1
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
        /// Null until set, so readers must handle a missing engine list.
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
        /// <summary>
        /// Identifies which engine the settings and status in this entry belong to.
        /// </summary>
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
        /// <summary>
        /// Bytes received so far. Compared with TotalDownloadSize, it gives progress, for example
        /// 512 of 2048 bytes is a quarter done.
        /// </summary>
        [DataMember]
        public long DownloadedBytes;
        [DataMember]
        public long TotalDownloadSize;
        [DataMember]
        public StatusMessage StatusMessage;

        [DataMember]
        public bool DownloadCompleted = false;
        /// <summary>
        /// Set together with DownloadedBytes, this marks a download that can continue instead of
        /// starting over.
        /// </summary>
        [DataMember]
        public bool ShouldResume = false;
        /// <summary>
        /// Server-side version numbers for the engine and C1 to C3 are kept apart from the local
        /// ones below, so each part can be compared with its own local value.
        /// </summary>
        [DataMember]
        public long LastServerEngineVersion;
        [DataMember]
        public long LastServerC1Version;
        [DataMember]
        public long LastServerC2Version;
        [DataMember]
        public long LastServerC3Version;
        [DataMember]
        public long LastLocalEngineVersion;
        [DataMember]
        public long LastLocalC1Version;
        [DataMember]
        public long LastLocalC2Version;
        [DataMember]
        public long LastLocalC3Version;
        [DataMember]
        public bool IsUpdateCanceled = false;
        /// <summary>
        /// DateTime.MinValue is the default for both times until an update has been recorded or
        /// scheduled.
        /// </summary>
        [DataMember]
        public DateTime LastUpdated = DateTime.MinValue;
        [DataMember]
        public DateTime NextUpdate = DateTime.MinValue;
        [DataMember]
        public List<string> FailedDownloadFiles = null;
    }

    /// <summary>
    /// Online patch manager container
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class PatchesUpdateInfo
    {
        /// <summary>
        /// Both members are null until assigned.
        /// </summary>
        [DataMember]
        public PatchManagerSettings PatchManagerSettings = null;

        [DataMember]
        public List<Patch> Patches = null;
    }
}
