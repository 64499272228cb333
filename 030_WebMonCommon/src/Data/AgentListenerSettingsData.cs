using System.Runtime.Serialization;

namespace WebMon.Common.Data
{
    /// <summary>
    /// The stored agent listener settings, as the settings container writes them to
    /// Data\AgentListenerSettings.xml.
    /// </summary>
    [DataContract(Name = "AgentListenerSettings", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AgentListenerSettingsData
    {
        [DataMember]
        public string AgentLogsFolder { get; set; }

        [DataMember]
        public int BufferSize { get; set; }

        [DataMember]
        public string EncryptionKey { get; set; }

        [DataMember]
        public int HttpListenerPort { get; set; }

        /// <summary>
        /// One address or several separated by ';'.
        /// </summary>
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
    }
}
