/*
 * Stand-in for the old synchronous Apache Thrift C# library (outside code): a malformed or incomplete message.
 */
using System;

namespace Thrift.Protocol
{
    [Serializable]
    public class TProtocolException : TException
    {
        public const int INVALID_DATA = 1;
        public const int NEGATIVE_SIZE = 2;
        public const int BAD_VERSION = 4;

        public int Type { get; private set; }

        public TProtocolException(int type, string message = null) : base(message ?? "Thrift protocol error " + type)
        {
            Type = type;
        }
    }
}
