using System;
using System.Linq;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// A class describing the agent listener settings.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AgentListenerSettings
    {
        /// <summary>
        /// Gets or sets the folder in which agent logs are saved.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string AgentLogsFolder { get; set; }

        /// <summary>
        /// Gets or sets the Buffer Size for receiving messages from agents.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int BufferSize { get; set; }
        
        /// <summary>
        /// Gets or sets the HttpListener port for receiving information from/sending commands to the agents.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int HttpListenerPort { get; set; }

        /// <summary>
        /// Gets or sets the IPAddress for receiving information from/sending commands to the agents.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string IPAddress { get; set; }

        /// <summary>
        /// Gets or sets the Max Number of Agent Logs per Agent.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int MaxAgentLogsStored { get; set; }
        
        /// <summary>
        /// Gets or sets the Max number of connections.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int MaxClientConnections { get; set; }

        /// <summary>
        /// Gets or sets the Max length of a message that may be received from client.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int MaxMessageLength { get; set; }
        
        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int Port { get; set; }

        /// <summary>
        /// Gets or sets the encryption key.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string EncryptionKey { get; set; }

        /// <summary>
        /// Gets or sets the settings version.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int Version { get; set; }
    }
}
