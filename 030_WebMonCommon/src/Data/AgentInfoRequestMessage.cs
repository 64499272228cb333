/*
 * Protobuf message in which an agent reports its ID, version, build, host name and IPs as unsigned
 * integers; each ProtoMember number fixes a field's wire tag.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace WebMon.Common.Data
{
    [ProtoContract]
    public class AgentInfoRequestMessage
    {
        [ProtoMember(1)]
        public string AgentID { get; set; }

        [ProtoMember(2)]
        public int AgentVersion { get; set; }

        [ProtoMember(3)]
        public int AgentBuild { get; set; }

        [ProtoMember(4)]
        public string Hostname { get; set; }

        [ProtoMember(5)]
        public List<uint> IPs { get; set; }
    }
}
