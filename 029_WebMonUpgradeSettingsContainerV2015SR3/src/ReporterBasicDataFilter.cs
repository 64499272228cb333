/*
 * Include or exclude criteria for a report, used as both halves of ReporterDataFilter. Each list
 * holds ids of the entities to match, and the nullable PolicyType and SecurityType can be left
 * unset to skip that criterion.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterBasicDataFilter
    {
        [DataMember]
        public IList<string> UserIds;
        [DataMember]
        public IList<string> WebCategoryIds;
        [DataMember]
        public IList<string> DomainIds;
        [DataMember]
        public IList<string> SiteIds;
        [DataMember]
        public IList<string> PolicyIds;
        [DataMember]
        public IList<string> AppCategoryIds;
        [DataMember]
        public IList<string> ApplicationIds;
        [DataMember]
        public ActionType Action;
        [DataMember]
        public PolicyType? PolicyType;
        [DataMember]
        public BandwidthConstraints BandwidthConstraints;
        /// <summary>
        /// OptionalField lets readers using [Serializable] rules accept payloads that lack these
        /// members, leaving them null.
        /// </summary>
        [OptionalField]
        [DataMember]
        public IList<string> FileTypeNames;
        [DataMember]
        [OptionalField]
        public IList<string> Groups;
        [OptionalField]
        [DataMember]
        public SecurityType? SecurityType;
    }
}
