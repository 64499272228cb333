/*
 * Stand-in for the old synchronous Apache Thrift C# library (outside code): a channel that cannot be opened or read.
 */
using System;

namespace Thrift.Transport
{
    [Serializable]
    public class TTransportException : TException
    {
        public TTransportException(string message) : base(message)
        {
        }
    }
}
