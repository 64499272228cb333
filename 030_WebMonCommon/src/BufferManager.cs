/*
 * One large byte array cut into equal slices, one slice for each SocketAsyncEventArgs, so that
 * socket I/O does not fragment the heap. Freed slices are handed out again first.
 */
using System.Collections.Generic;
using System.Net.Sockets;

namespace WebMon.Common
{
    public class BufferManager
    {
        private readonly int totalBytes;
        private readonly int bufferBytesAllocatedForEachSaea;
        private readonly Stack<int> freeIndexPool = new Stack<int>();
        private byte[] bufferBlock;
        private int currentIndex;

        public BufferManager(int totalBytes, int totalBufferBytesInEachSaeaObject)
        {
            this.totalBytes = totalBytes;
            this.bufferBytesAllocatedForEachSaea = totalBufferBytesInEachSaeaObject;
        }

        public void InitBuffer()
        {
            this.bufferBlock = new byte[this.totalBytes];
        }

        /// <summary>
        /// Gives the args object its slice; false when every slice is taken.
        /// </summary>
        public bool SetBuffer(SocketAsyncEventArgs args)
        {
            if (this.freeIndexPool.Count > 0)
            {
                args.SetBuffer(this.bufferBlock, this.freeIndexPool.Pop(), this.bufferBytesAllocatedForEachSaea);
                return true;
            }
            if (this.currentIndex + this.bufferBytesAllocatedForEachSaea > this.totalBytes)
            {
                return false;
            }
            args.SetBuffer(this.bufferBlock, this.currentIndex, this.bufferBytesAllocatedForEachSaea);
            this.currentIndex += this.bufferBytesAllocatedForEachSaea;
            return true;
        }

        public void FreeBuffer(SocketAsyncEventArgs args)
        {
            this.freeIndexPool.Push(args.Offset);
            args.SetBuffer(null, 0, 0);
        }
    }
}
