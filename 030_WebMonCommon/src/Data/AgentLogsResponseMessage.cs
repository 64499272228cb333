/*
 * Protobuf reply saying whether an agent's log was saved.
 */
using ProtoBuf;

namespace WebMon.Common.Data
{
    [ProtoContract]
    public class AgentLogsResponseMessage
    {
        [ProtoMember(1)]
        public bool AgentLogSaved { get; set; }
    }
}
