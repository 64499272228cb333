/*
 * Search-term criteria used as the Include and Exclude halves of ReporterSearchDataFilter. Each
 * list holds ids, and Groups is optional, so payloads without it still load.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterBasicSearchDataFilter
    {
        [DataMember]
        public IList<string> SearchTermIDs;
        [DataMember]
        public IList<string> EngineIDs;
        [DataMember]
        public IList<string> UserIDs;
        [OptionalField]
        [DataMember]
        public IList<string> Groups;
    }
}
