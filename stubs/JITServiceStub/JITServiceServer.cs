/*
 * Stand-in for the just-in-time data process (a server that can't be had here): serves JITService on a named pipe
 * (under Mono on Linux a Unix domain socket named after the pipe) over the binary protocol. Each connection is read
 * call by call: the method named in the message is looked up on JITService.Iface, its args struct is read by the
 * parameters' types, the handler answers, and the return value goes back as field 0 of the result struct.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO.Pipes;
using System.Reflection;
using System.Threading;
using Contracts;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace JITServiceStub
{
    public class JITServiceServer : IDisposable
    {
        private readonly string pipeName;
        private readonly JITService.Iface handler;
        private NamedPipeServerStream waiting;
        private Thread listener;
        private volatile bool stopping;

        public JITServiceServer(string pipeName, JITService.Iface handler)
        {
            this.pipeName = pipeName;
            this.handler = handler;
        }

        /// <summary>
        /// The first pipe instance exists when Start returns, so a client may connect at once.
        /// </summary>
        public void Start()
        {
            waiting = NewPipe();
            listener = new Thread(Listen) { IsBackground = true, Name = "JITServiceServer" };
            listener.Start();
        }

        public void Dispose()
        {
            stopping = true;
            // Wakes the listener from WaitForConnection.
            using (var wake = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut))
            {
                wake.Connect(1000);
            }
            listener.Join();
        }

        private NamedPipeServerStream NewPipe()
        {
            return new NamedPipeServerStream(pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte);
        }

        private void Listen()
        {
            while (true)
            {
                var pipe = waiting;
                pipe.WaitForConnection();
                if (stopping)
                {
                    pipe.Dispose();
                    return;
                }
                waiting = NewPipe();
                new Thread(() => Serve(pipe)) { IsBackground = true }.Start();
            }
        }

        private void Serve(NamedPipeServerStream pipe)
        {
            using (var transport = new TStreamTransport(pipe))
            {
                var prot = new TBinaryProtocol(transport);
                try
                {
                    while (true)
                    {
                        Process(prot);
                    }
                }
                catch (Exception ex) when (ex is TTransportException || ex is System.IO.IOException)
                {
                    // The client closed its end.
                }
            }
        }

        private void Process(TProtocol prot)
        {
            TMessage msg = prot.ReadMessageBegin();
            // A name not declared on JITService.Iface makes GetMethod return null here, so the
            // next line throws. A Thrift-generated processor instead skips the args struct and
            // replies with an Exception message holding a TApplicationException of type
            // UnknownMethod.
            MethodInfo method = typeof(JITService.Iface).GetMethod(msg.Name);
            ParameterInfo[] parameters = method.GetParameters();
            var args = new object[parameters.Length];
            prot.ReadStructBegin();
            while (true)
            {
                TField field = prot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                if (field.ID >= 1 && field.ID <= parameters.Length)
                {
                    args[field.ID - 1] = ReadValue(prot, parameters[field.ID - 1].ParameterType);
                }
                else
                {
                    TProtocolUtil.Skip(prot, field.Type);
                }
                prot.ReadFieldEnd();
            }
            prot.ReadStructEnd();
            prot.ReadMessageEnd();

            object result = method.Invoke(handler, args);

            prot.WriteMessageBegin(new TMessage(msg.Name, TMessageType.Reply, msg.SeqID));
            prot.WriteStructBegin(new TStruct(msg.Name + "_result"));
            if (method.ReturnType != typeof(void))
            {
                prot.WriteFieldBegin(new TField("success", TypeOf(method.ReturnType), 0));
                WriteValue(prot, method.ReturnType, result);
                prot.WriteFieldEnd();
            }
            prot.WriteFieldStop();
            prot.WriteStructEnd();
            prot.WriteMessageEnd();
            prot.Transport.Flush();
        }

        private static TType TypeOf(Type type)
        {
            if (type == typeof(long)) return TType.I64;
            if (type == typeof(int) || type.IsEnum) return TType.I32;
            if (type == typeof(string)) return TType.String;
            if (typeof(IList).IsAssignableFrom(type)) return TType.List;
            return TType.Struct;
        }

        private static object ReadValue(TProtocol prot, Type type)
        {
            switch (TypeOf(type))
            {
                case TType.I64: return prot.ReadI64();
                case TType.I32: return type.IsEnum ? Enum.ToObject(type, prot.ReadI32()) : prot.ReadI32();
                case TType.String: return prot.ReadString();
                case TType.List:
                    var list = (IList)Activator.CreateInstance(type);
                    TCollections.ReadList(prot, p => ReadValue(p, type.GetGenericArguments()[0])).ForEach(e => list.Add(e));
                    return list;
                default:
                    var value = (TBase)Activator.CreateInstance(type);
                    value.Read(prot);
                    return value;
            }
        }

        private static void WriteValue(TProtocol prot, Type type, object value)
        {
            switch (TypeOf(type))
            {
                case TType.I64: prot.WriteI64((long)value); break;
                case TType.I32: prot.WriteI32(Convert.ToInt32(value)); break;
                case TType.String: prot.WriteString((string)value); break;
                case TType.List:
                    Type elementType = type.GetGenericArguments()[0];
                    TCollections.WriteList(prot, TypeOf(elementType), new List<object>(((IList)value).Cast<object>()), (p, e) => WriteValue(p, elementType, e));
                    break;
                default: ((TBase)value).Write(prot); break;
            }
        }
    }
}
