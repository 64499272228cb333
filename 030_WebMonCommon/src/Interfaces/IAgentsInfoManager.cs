using System;
using WebMon.Common.Data;

namespace WebMon.Common.Interfaces
{
    /// <summary>
    /// The registry of agents that have contacted the agent listener.
    /// </summary>
    public interface IAgentsInfoManager
    {
        void LoadAgentsInfo();

        void SaveAgentsInfo();

        void UpdateAgentInfo(AgentInfo agent);

        void UpdateAgentLastRequestInfo(string agentId, DateTime lastRequest);

        bool IsAgentOutdated(string agentId);
    }
}
