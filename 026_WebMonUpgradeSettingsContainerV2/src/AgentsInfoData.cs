using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AgentsInfoData
    {
        [DataMember]
        public int Version;    // Container version for future upgrade

        [DataMember]
        public List<AgentInfo> AgentsInfo = null;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AgentInfo
    {
      [DataMember]        
      public string ID; // Unique id string for indentifing the machine

      [DataMember]
      public List<string> IPs = null; // The IPs the machine has configured

      [DataMember]
      public DateTime LastRequest; // DateTime when the last request from the agent was received

      [DataMember]
      public int Version = 0; // int representation of Agent version hold in an integer value

      [DataMember]
      public int Build = 0;    // Agent build version

      [DataMember]
      public bool Outdated = false; // Shows whether the Agent is up to date in regards to the stipulated software version

      [DataMember]
      public string Hostname; // The computer name of the machine with agent

        public override string ToString()
        {
            return string.Format("ID: {0}, IPs: {1}, LastRequest: {2}, Version: {3}, Build: {4}, Outdated: {5}, Hostname: {6} ",
                ID,
                IPs != null ? String.Join(",", IPs.ToArray()) : "",
                LastRequest,
                Version,
				Build,
                Outdated,
                Hostname
                );
        }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class AgentInfoColumnFilter
	{
        [DataMember]
        public string ID = null; // Unique id string for indentifing the machine

        [DataMember]
        public DateTime? LastRequest = null; // DateTime when the last request from the agent was received

        [DataMember]
        public int? Version = null; // int representation of Agent version hold in an integer value

        [DataMember]
        public int? Build = null; // int representation of Agent build hold in an integer value

        [DataMember]
        public string Hostname = null; // The computer name of the machine with agent

        [DataMember]
        public string IPNameFilter = null; // The hostname to filter for
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AgentFilterItem
    {
        [DataMember]
        public int Build
        {
            get; set;
        }

        [DataMember]
        public int Version
        {
            get; set;
        }

        [DataMember]
        public int Outdated
        {
            get; set;
        }

        [DataMember]
        public int Uptodate
        {
            get; set;
        }

        [DataMember]
        public DateTime LastRequest
        {
            get; set;
        }
    }
}
