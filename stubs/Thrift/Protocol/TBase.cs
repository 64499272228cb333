/*
 * Stand-in for the old synchronous Apache Thrift C# library (outside code): a struct that reads and writes itself.
 */
namespace Thrift.Protocol
{
    public interface TBase
    {
        void Read(TProtocol iprot);
        void Write(TProtocol oprot);
    }
}
