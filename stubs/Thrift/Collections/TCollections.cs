/*
 * Stand-in for the old synchronous Apache Thrift C# library (outside code): reads and writes a list value, as the
 * generated code of a list field does.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace Thrift.Collections
{
    public static class TCollections
    {
        public static List<T> ReadList<T>(TProtocol iprot, Func<TProtocol, T> readElement)
        {
            TList list = iprot.ReadListBegin();
            var result = new List<T>(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                result.Add(readElement(iprot));
            }
            iprot.ReadListEnd();
            return result;
        }

        public static void WriteList<T>(TProtocol oprot, TType elementType, List<T> list, Action<TProtocol, T> writeElement)
        {
            oprot.WriteListBegin(new TList(elementType, list.Count));
            foreach (T element in list)
            {
                writeElement(oprot, element);
            }
            oprot.WriteListEnd();
        }
    }
}
