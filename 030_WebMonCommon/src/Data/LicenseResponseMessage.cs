/*
 * Protobuf reply carrying a licence key string under tag 1.
 */
using ProtoBuf;

namespace WebMon.Common.Data
{
    [ProtoContract]
    public class LicenseResponseMessage
    {
        [ProtoMember(1)]
        public string LicenseKey { get; set; }
    }
}
