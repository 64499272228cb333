/*
 * Stand-in for the old synchronous Apache Thrift C# library (outside code): the client end of a named pipe on this
 * machine. Under Mono on Linux System.IO.Pipes carries a named pipe over a Unix domain socket (/tmp/CoreFxPipe_<name>),
 * so the pipe name stays the address.
 */
using System.IO;
using System.IO.Pipes;

namespace Thrift.Transport
{
    public class TNamedPipeClientTransport : TTransport
    {
        private readonly string pipeName;
        private readonly int timeout;

        public TNamedPipeClientTransport(string pipe, int timeout)
        {
            this.pipeName = pipe;
            this.timeout = timeout;
        }

        public override bool IsOpen
        {
            get { return OutputStream != null; }
        }

        public override void Open()
        {
            var client = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut);
            try
            {
                client.Connect(timeout);
            }
            catch (System.Exception ex) when (ex is System.TimeoutException || ex is IOException)
            {
                client.Dispose();
                throw new TTransportException("Cannot connect to pipe " + pipeName + ": " + ex.Message);
            }
            OutputStream = client;
            InputStream = new BufferedStream(client);
        }
    }
}
