/*
 * Deserializes the agent listener settings with DataContractSerializer from a file in the install
 * folder's Data folder. The file is read anew on every GetSettings call, so a change to it shows
 * at the next call.
 */
using System.IO;
using System.Runtime.Serialization;
using WebMon.Common.Data;
using WebMon.Common.Interfaces;

namespace WebMon.Service
{
    /// <summary>
    /// Reads Data\AgentListenerSettings.xml of the install folder.
    /// </summary>
    public class AgentListenerSettingsManager : IAgentListenerSettingsManager
    {
        private readonly string settingsPath;

        public AgentListenerSettingsManager(string installFolder)
        {
            this.settingsPath = Path.Combine(installFolder, "Data", "AgentListenerSettings.xml");
        }

        public AgentListenerSettingsData GetSettings()
        {
            // File.OpenRead throws if the file is missing, and nothing here catches it.
            using (var stream = File.OpenRead(this.settingsPath))
            {
                return (AgentListenerSettingsData)new DataContractSerializer(typeof(AgentListenerSettingsData)).ReadObject(stream);
            }
        }
    }
}
