/*
 * Stand-in for the old synchronous Apache Thrift C# library (outside code): the protocol a struct or client reads
 * and writes through, with only the members that the contracts, the client and the skipping of fields call.
 */
using Thrift.Transport;

namespace Thrift.Protocol
{
    public abstract class TProtocol
    {
        protected TProtocol(TTransport transport)
        {
            Transport = transport;
        }

        public TTransport Transport { get; private set; }

        public abstract void WriteMessageBegin(TMessage message);
        public abstract void WriteMessageEnd();
        public abstract void WriteStructBegin(TStruct struc);
        public abstract void WriteStructEnd();
        public abstract void WriteFieldBegin(TField field);
        public abstract void WriteFieldEnd();
        public abstract void WriteFieldStop();
        public abstract void WriteListBegin(TList list);
        public abstract void WriteListEnd();
        public abstract void WriteI32(int i32);
        public abstract void WriteI64(long i64);
        public abstract void WriteString(string s);

        public abstract TMessage ReadMessageBegin();
        public abstract void ReadMessageEnd();
        public abstract TStruct ReadStructBegin();
        public abstract void ReadStructEnd();
        public abstract TField ReadFieldBegin();
        public abstract void ReadFieldEnd();
        public abstract TList ReadListBegin();
        public abstract void ReadListEnd();
        public abstract TSet ReadSetBegin();
        public abstract void ReadSetEnd();
        public abstract TMap ReadMapBegin();
        public abstract void ReadMapEnd();
        public abstract bool ReadBool();
        public abstract sbyte ReadByte();
        public abstract short ReadI16();
        public abstract int ReadI32();
        public abstract long ReadI64();
        public abstract double ReadDouble();
        public abstract string ReadString();
    }
}
