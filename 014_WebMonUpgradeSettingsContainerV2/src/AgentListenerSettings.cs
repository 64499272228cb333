/*
 * Carries the listener's log folder, buffer size, bind address, connection and message-length
 * limits and port as a data contract under the shared service namespace; the properties do no
 * range or null checks.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContractAttribute(Namespace = Constants.ServiceNamespace)]
    public class AgentListenerSettings
    {
        [DataMemberAttribute]
        public string AgentLogsFolder { get; set; }

        [DataMemberAttribute]
        public int BufferSize { get; set; }

        [DataMemberAttribute]
        public string IPAddress { get; set; }

        [DataMemberAttribute]
        public int MaxClientConnections { get; set; }

        [DataMemberAttribute]
        public int MaxMessageLength { get; set; }

        [DataMemberAttribute]
        public int Port { get; set; }
    }
}
