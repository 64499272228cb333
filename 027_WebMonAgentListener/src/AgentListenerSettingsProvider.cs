/*
 * Builds a listener settings object from the values the settings manager returns. It adds fixed
 * socket values: a backlog of 100, 4-byte receive and send length prefixes, and 2 preallocated
 * operations. Each call asks the manager again and returns a new object.
 */
namespace WebMon.AgentListener
{
    using System.ComponentModel.Composition;
    using WebMon.Common.Interfaces;

    [Export(typeof(IAgentListenerSettingsProvider))]
    public class AgentListenerSettingsProvider : IAgentListenerSettingsProvider
    {
        private const char IPsSeparator = ';';

        private IAgentListenerSettingsManager agentListenerSettingsManager;

        [ImportingConstructor]
        public AgentListenerSettingsProvider(IAgentListenerSettingsManager agentListenerSettingsManager)
        {
            this.agentListenerSettingsManager = agentListenerSettingsManager;
        }

        public AgentListenerSettings GetSettings()
        {
            var dbSettings = agentListenerSettingsManager.GetSettings();

            var settings = new AgentListenerSettings
            {
                MaxClientConnections = dbSettings.MaxClientConnections,
                MaxMessageLength = dbSettings.MaxMessageLength,
                Backlog = 100,
                BufferSize = dbSettings.BufferSize,
                ReceivePrefixLength = 4,
                SendPrefixLength = 4,
                OpsToPreAllocate = 2,
                IPAddresses = dbSettings.IPAddress.Split(IPsSeparator),
                SocketListenerPort = dbSettings.Port,
                HttpListenerPort = dbSettings.HttpListenerPort,
                AgentLogsFolder = dbSettings.AgentLogsFolder,
                MaxAgentLogsStored = dbSettings.MaxAgentLogsStored,
                EncryptionKey = dbSettings.EncryptionKey
            };

            return settings;
        }
    }
}
