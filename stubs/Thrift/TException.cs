/*
 * Stand-in for the old synchronous Apache Thrift C# library (outside code): base of its exceptions.
 */
using System;

namespace Thrift
{
    [Serializable]
    public class TException : Exception
    {
        public TException(string message) : base(message)
        {
        }
    }
}
