/*
 * Serializable snapshot of known agents: a versioned container holds a list of per-agent records
 * kept as public data-member fields, and each record can render itself as a single line of text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AgentsInfoData
    {
        [DataMember]
        public int Version;

        [DataMember]
        public List<AgentInfo> AgentsInfo;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AgentInfo
    {
        [DataMember]
        public string ID;

        [DataMember]
        public List<string> IPs;

        [DataMember]
        public DateTime LastRequest;

        [DataMember]
        public int Version;

        [DataMember]
        public int Build;

        [DataMember]
        public bool Outdated;

        [DataMember]
        public string Hostname;

        [DataMember]
        public bool IsRelayAgent;

        /// <summary>
        /// Joins the IPs with commas and writes an empty string when the list is null, so a record
        /// without IPs still formats; IsRelayAgent is left out of the text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("ID: {0}, IPs: {1}, LastRequest: {2}, Version: {3}, Build: {4}, Outdated: {5}, Hostname: {6} ",
                ID,
                IPs != null ? string.Join(",", IPs.ToArray()) : "",
                LastRequest,
                Version,
                Build,
                Outdated,
                Hostname);
        }
    }
}
