/*
 * Protobuf reply pairing a 64-bit rules version with the rules file's raw bytes.
 */
using ProtoBuf;

namespace WebMon.Common.Data
{
    [ProtoContract]
    public class AgentRulesResponseMessage
    {
        [ProtoMember(1)]
        public long RulesVersion { get; set; }

        [ProtoMember(2)]
        public byte[] RulesFileContent { get; set; }
    }
}
