/*
 * Keeps the agents registry in memory behind one lock, so listener threads can update it while it
 * is saved. LoadAgentsInfo replaces the list with the one in the XML file, and SaveAgentsInfo
 * writes it back. Until the first load the list is empty, and updates made before a load are lost
 * when the load replaces them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using WebMon.Common.Data;
using WebMon.Common.Interfaces;

namespace WebMon.Service
{
    /// <summary>
    /// The agents registry, kept in memory and loaded from and saved to Data\AgentsInfoData.xml.
    /// </summary>
    public class AgentsInfoManager : IAgentsInfoManager
    {
        /// <summary>
        /// The contract name and namespace are part of the saved XML; changing them stops existing
        /// files from loading.
        /// </summary>
        [DataContract(Name = "AgentsInfoData", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
        private class AgentsInfoData
        {
            [DataMember]
            public int Version;

            [DataMember]
            public List<AgentInfo> AgentsInfo;
        }

        private readonly string dataPath;
        private readonly object syncObj = new object();
        private AgentsInfoData data = new AgentsInfoData { AgentsInfo = new List<AgentInfo>() };

        public AgentsInfoManager(string installFolder)
        {
            this.dataPath = Path.Combine(installFolder, "Data", "AgentsInfoData.xml");
        }

        public void LoadAgentsInfo()
        {
            if (!File.Exists(this.dataPath))
            {
                return;
            }
            using (var stream = File.OpenRead(this.dataPath))
            {
                var loaded = (AgentsInfoData)new DataContractSerializer(typeof(AgentsInfoData)).ReadObject(stream);
                lock (this.syncObj)
                {
                    this.data = loaded;
                    // A file without an AgentsInfo element deserializes to a null list, which
                    // would break the finds below.
                    this.data.AgentsInfo = this.data.AgentsInfo ?? new List<AgentInfo>();
                }
            }
        }

        public void SaveAgentsInfo()
        {
            lock (this.syncObj)
            {
                // File.Create overwrites the file; the Data folder must already exist.
                using (var stream = File.Create(this.dataPath))
                {
                    new DataContractSerializer(typeof(AgentsInfoData)).WriteObject(stream, this.data);
                }
            }
        }

        /// <summary>
        /// Replaces the entry with the same ID, keeping its Outdated mark, or adds a new one.
        /// </summary>
        public void UpdateAgentInfo(AgentInfo agent)
        {
            lock (this.syncObj)
            {
                // IDs compare here as exact, case-sensitive strings, unlike in IsAgentOutdated.
                var index = this.data.AgentsInfo.FindIndex(a => a.ID == agent.ID);
                if (index < 0)
                {
                    this.data.AgentsInfo.Add(agent);
                    return;
                }
                agent.Outdated = this.data.AgentsInfo[index].Outdated;
                this.data.AgentsInfo[index] = agent;
            }
        }

        public void UpdateAgentLastRequestInfo(string agentId, DateTime lastRequest)
        {
            lock (this.syncObj)
            {
                // An unknown agent is ignored, not added.
                var agent = this.data.AgentsInfo.Find(a => a.ID == agentId);
                if (agent != null)
                {
                    agent.LastRequest = lastRequest;
                }
            }
        }

        public bool IsAgentOutdated(string agentId)
        {
            lock (this.syncObj)
            {
                // Matches the exact string, or the same GUID written in another form. A braced
                // upper-case GUID and the same GUID in lower case without braces parse to one
                // value, so both find the entry.
                var agent = this.data.AgentsInfo.Find(a => a.ID == agentId || Guid.TryParse(a.ID, out var id) && Guid.TryParse(agentId, out var requested) && id == requested);
                // An unknown agent counts as not outdated.
                return agent != null && agent.Outdated;
            }
        }
    }
}
