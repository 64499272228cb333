/*
 * Gives the agent listener's settings; AgentListenerSettingsManager reads them from an XML file.
 */
using WebMon.Common.Data;

namespace WebMon.Common.Interfaces
{
    public interface IAgentListenerSettingsManager
    {
        AgentListenerSettingsData GetSettings();
    }
}
