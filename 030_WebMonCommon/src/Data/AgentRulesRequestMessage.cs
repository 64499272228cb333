/*
 * Protobuf message with an agent's ID and a 64-bit rules version.
 */
using ProtoBuf;

namespace WebMon.Common.Data
{
    [ProtoContract]
    public class AgentRulesRequestMessage
    {
        [ProtoMember(1)]
        public string AgentID { get; set; }

        [ProtoMember(2)]
        public long RulesVersion { get; set; }
    }
}
