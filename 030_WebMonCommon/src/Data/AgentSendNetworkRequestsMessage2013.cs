/*
 * Protobuf message carrying an agent's name and request log file bytes for one day given as Year,
 * Month and Day; unlike AgentLogsRequestMessage, it has no agent ID.
 */
using ProtoBuf;

namespace WebMon.Common.Data
{
    [ProtoContract]
    public class AgentSendNetworkRequestsMessage2013
    {
        [ProtoMember(1)]
        public string AgentName { get; set; }

        [ProtoMember(2)]
        public int Year { get; set; }

        [ProtoMember(3)]
        public int Month { get; set; }

        [ProtoMember(4)]
        public int Day { get; set; }

        [ProtoMember(5)]
        public byte[] RequestsLogFileContent { get; set; }
    }
}
