/*
 * Protobuf message carrying only an agent ID under tag 1.
 */
using ProtoBuf;

namespace WebMon.Common.Data
{
    [ProtoContract]
    public class LicenseRequestMessage
    {
        [ProtoMember(1)]
        public string AgentID { get; set; }
    }
}
