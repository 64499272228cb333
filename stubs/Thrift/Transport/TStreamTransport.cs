/*
 * Stand-in for the old synchronous Apache Thrift C# library (outside code): a transport over a stream that is
 * already connected (a server's end of a pipe).
 */
using System.IO;

namespace Thrift.Transport
{
    public class TStreamTransport : TTransport
    {
        public TStreamTransport(Stream stream)
        {
            InputStream = new BufferedStream(stream);
            OutputStream = stream;
        }

        public override bool IsOpen
        {
            get { return OutputStream != null; }
        }

        public override void Open()
        {
        }
    }
}
