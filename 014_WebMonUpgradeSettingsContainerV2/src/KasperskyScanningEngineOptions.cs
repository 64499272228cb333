/*
 * Three switches for the scanning engine these options belong to, deciding whether suspicious,
 * corrupted and hidden files are scanned.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class KasperskyScanningEngineOptions
    {
        [DataMember]
        public Boolean IsScanSuspiciousFilesEnabled;
        [DataMember]
        public Boolean IsScanCorruptedFilesEnabled;
        [DataMember]
        public Boolean IsScanHiddenFilesEnabled;
    }
}
