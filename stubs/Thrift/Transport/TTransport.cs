/*
 * Stand-in for the old synchronous Apache Thrift C# library (outside code): a byte channel that a protocol reads and
 * writes; writes are buffered until Flush.
 */
using System;
using System.IO;

namespace Thrift.Transport
{
    public abstract class TTransport : IDisposable
    {
        private MemoryStream writeBuffer = new MemoryStream();

        protected Stream InputStream { get; set; }

        protected Stream OutputStream { get; set; }

        public abstract bool IsOpen { get; }

        public abstract void Open();

        public virtual void Close()
        {
            // The input stream may buffer over the output stream, so it goes first.
            if (InputStream != null)
            {
                InputStream.Dispose();
            }
            if (OutputStream != null)
            {
                OutputStream.Dispose();
            }
            InputStream = null;
            OutputStream = null;
        }

        public void ReadAll(byte[] buf, int off, int len)
        {
            while (len > 0)
            {
                int got = InputStream.Read(buf, off, len);
                if (got <= 0)
                {
                    throw new TTransportException("Cannot read, remote side has closed");
                }
                off += got;
                len -= got;
            }
        }

        public void Write(byte[] buf, int off, int len)
        {
            writeBuffer.Write(buf, off, len);
        }

        public void Flush()
        {
            OutputStream.Write(writeBuffer.GetBuffer(), 0, (int)writeBuffer.Length);
            OutputStream.Flush();
            writeBuffer.SetLength(0);
        }

        public void Dispose()
        {
            Close();
        }
    }
}
