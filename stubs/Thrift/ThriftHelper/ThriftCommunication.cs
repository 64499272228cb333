/*
 * Stand-in for the product's outside ThriftHelper library: opens a Thrift client of type T (a generated service
 * client, constructed from one protocol) over the binary protocol on a named pipe, runs calls through it and closes
 * the pipe on Dispose.
 */
using System;
using Thrift.Protocol;
using Thrift.Transport;

namespace ThriftHelper
{
    public class ThriftCommunication<T> : IDisposable where T : class
    {
        private readonly string pipeName;
        private TTransport transport;
        private T client;

        public ThriftCommunication(string pipeName)
        {
            this.pipeName = pipeName;
        }

        /// <summary>
        /// Milliseconds to wait for the pipe's server when opening the channel.
        /// </summary>
        public int TimeOut { get; set; }

        public void OpenCommunicationChannel()
        {
            transport = new TNamedPipeClientTransport(pipeName, TimeOut);
            transport.Open();
            client = (T)Activator.CreateInstance(typeof(T), new TBinaryProtocol(transport));
        }

        public TResult WithClient<TResult>(Func<T, TResult> call)
        {
            return call(client);
        }

        public void WithClient(Action<T> call)
        {
            call(client);
        }

        public void Dispose()
        {
            if (transport != null)
            {
                transport.Close();
            }
        }
    }
}
