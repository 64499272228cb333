/*
 * Protobuf message in which an agent gives its ID, a resource version, and its own version and
 * build.
 */
using ProtoBuf;

namespace WebMon.Common.Data
{
    [ProtoContract]
    public class AgentResourceRequestMessage2013
    {
        [ProtoMember(1)]
        public string AgentID { get; set; }

        [ProtoMember(2)]
        public int ResourceVersion { get; set; }

        [ProtoMember(3)]
        public int AgentVersion { get; set; }

        [ProtoMember(4)]
        public int AgentBuild { get; set; }
    }
}
