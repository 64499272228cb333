/*
 * Stand-in for the old synchronous Apache Thrift C# library (outside code): the binary protocol, big-endian values,
 * strict message headers (version word, name, sequence id) and length-prefixed UTF-8 strings.
 */
using System;
using System.Text;
using Thrift.Transport;

namespace Thrift.Protocol
{
    public class TBinaryProtocol : TProtocol
    {
        private const uint VERSION_MASK = 0xffff0000;
        private const uint VERSION_1 = 0x80010000;

        private readonly byte[] buffer = new byte[8];

        public TBinaryProtocol(TTransport transport) : base(transport)
        {
        }

        public override void WriteMessageBegin(TMessage message)
        {
            WriteI32((int)(VERSION_1 | (uint)message.Type));
            WriteString(message.Name);
            WriteI32(message.SeqID);
        }

        public override void WriteMessageEnd()
        {
        }

        public override void WriteStructBegin(TStruct struc)
        {
        }

        public override void WriteStructEnd()
        {
        }

        public override void WriteFieldBegin(TField field)
        {
            WriteByteValue((byte)field.Type);
            WriteBigEndian(field.ID, 2);
        }

        public override void WriteFieldEnd()
        {
        }

        public override void WriteFieldStop()
        {
            WriteByteValue((byte)TType.Stop);
        }

        public override void WriteListBegin(TList list)
        {
            WriteByteValue((byte)list.ElementType);
            WriteI32(list.Count);
        }

        public override void WriteListEnd()
        {
        }

        public override void WriteI32(int i32)
        {
            WriteBigEndian(i32, 4);
        }

        public override void WriteI64(long i64)
        {
            WriteBigEndian(i64, 8);
        }

        public override void WriteString(string s)
        {
            // This stub writes a null string as an empty one. The Thrift library hands the string
            // straight to Encoding.UTF8.GetBytes, which throws ArgumentNullException on null.
            byte[] bytes = Encoding.UTF8.GetBytes(s ?? "");
            WriteI32(bytes.Length);
            Transport.Write(bytes, 0, bytes.Length);
        }

        public override TMessage ReadMessageBegin()
        {
            int version = ReadI32();
            // A message whose first word carries no version is rejected here. The Thrift library's
            // TBinaryProtocol is built with strictRead false by default, and then reads such a
            // message in the old unversioned form: the name's length, the name, a type byte and
            // the sequence id.
            if (((uint)version & VERSION_MASK) != VERSION_1)
            {
                throw new TProtocolException(TProtocolException.BAD_VERSION, "Missing version in ReadMessageBegin");
            }
            var type = (TMessageType)(version & 0xff);
            string name = ReadString();
            return new TMessage(name, type, ReadI32());
        }

        public override void ReadMessageEnd()
        {
        }

        public override TStruct ReadStructBegin()
        {
            return new TStruct();
        }

        public override void ReadStructEnd()
        {
        }

        public override TField ReadFieldBegin()
        {
            var type = (TType)ReadByte();
            short id = type == TType.Stop ? (short)0 : ReadI16();
            return new TField(null, type, id);
        }

        public override void ReadFieldEnd()
        {
        }

        public override TList ReadListBegin()
        {
            var elementType = (TType)ReadByte();
            return new TList(elementType, ReadSize());
        }

        public override void ReadListEnd()
        {
        }

        public override TSet ReadSetBegin()
        {
            var elementType = (TType)ReadByte();
            return new TSet(elementType, ReadSize());
        }

        public override void ReadSetEnd()
        {
        }

        public override TMap ReadMapBegin()
        {
            var keyType = (TType)ReadByte();
            var valueType = (TType)ReadByte();
            return new TMap(keyType, valueType, ReadSize());
        }

        public override void ReadMapEnd()
        {
        }

        public override bool ReadBool()
        {
            return ReadByte() == 1;
        }

        public override sbyte ReadByte()
        {
            return (sbyte)ReadBigEndian(1);
        }

        public override short ReadI16()
        {
            return (short)ReadBigEndian(2);
        }

        public override int ReadI32()
        {
            return (int)ReadBigEndian(4);
        }

        public override long ReadI64()
        {
            return ReadBigEndian(8);
        }

        public override double ReadDouble()
        {
            return BitConverter.Int64BitsToDouble(ReadI64());
        }

        public override string ReadString()
        {
            int size = ReadSize();
            var bytes = new byte[size];
            Transport.ReadAll(bytes, 0, size);
            return Encoding.UTF8.GetString(bytes);
        }

        private int ReadSize()
        {
            int size = ReadI32();
            if (size < 0)
            {
                throw new TProtocolException(TProtocolException.NEGATIVE_SIZE, "Negative size " + size);
            }
            return size;
        }

        private void WriteByteValue(byte b)
        {
            buffer[0] = b;
            Transport.Write(buffer, 0, 1);
        }

        private void WriteBigEndian(long value, int size)
        {
            for (int i = 0; i < size; i++)
            {
                buffer[i] = (byte)(value >> (8 * (size - 1 - i)));
            }
            Transport.Write(buffer, 0, size);
        }

        // Sign-extends from the top byte, so a 1, 2 or 4 byte value comes back with its own sign.
        private long ReadBigEndian(int size)
        {
            Transport.ReadAll(buffer, 0, size);
            long value = (sbyte)buffer[0];
            for (int i = 1; i < size; i++)
            {
                value = (value << 8) | buffer[i];
            }
            return value;
        }
    }
}
