/*
 * Stand-in for the old synchronous Apache Thrift C# library (outside code): kinds of message.
 */
namespace Thrift.Protocol
{
    public enum TMessageType
    {
        Call = 1,
        Reply = 2,
        Exception = 3,
        Oneway = 4
    }
}
