using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Common.Data
{
    /// <summary>
    /// One agent in the registry; the contract is the one the settings container writes to
    /// Data\AgentsInfoData.xml.
    /// </summary>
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
    }
}
