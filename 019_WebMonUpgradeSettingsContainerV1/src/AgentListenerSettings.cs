/*
 * Data contract for the agent listener's settings: its address and ports, connection and message
 * limits, buffer size, the folder and count limit for stored agent logs, an encryption key and a
 * container version; ToString turns them into a readable summary.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AgentListenerSettings
    {    
        [DataMember]
        public string AgentLogsFolder { get; set; }
        
        [DataMember]
        public int BufferSize { get; set; }
        
        [DataMember]
        public string EncryptionKey { get; set; }
        
        [DataMember]
        public int HttpListenerPort { get; set; }
        
        [DataMember]
        public string IPAddress { get; set; }

        [DataMember]
        public int MaxAgentLogsStored { get; set; }

        [DataMember]
        public int MaxClientConnections { get; set; }

        [DataMember]
        public int MaxMessageLength { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public int Version { get; set; }

        /// <summary>
        /// EncryptionKey and Version are left out; since the format is a verbatim string, its line
        /// break and the indentation after it appear in the result, so the summary spans two lines.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
@"IPAddress: {0}, Port: {1}, HttpListenerPort: {2}, MaxClientConnections: {3}, 
                MaxMessageLength: {4}, BufferSize: {5}, AgentLogsFolder: {6}, MaximumAgentLogsStored: {7}",
                IPAddress, Port, HttpListenerPort, MaxClientConnections, MaxMessageLength,
                BufferSize, AgentLogsFolder, MaxAgentLogsStored
                );
        }
    }
}
