/*
 * Wraps a Win32 heap. alloc_mem and free_mem call HeapAlloc and HeapFree on the shared m_hHeap
 * handle, log each call with the session id and keep a running count of outstanding blocks.
 * shutdown destroys the heap, after which no block from it may be used.
 */
using System;

using System.Runtime.CompilerServices;
using System.Threading;

internal class MemoryAllocator
{
    private static unsafe void* m_hHeap;
    /// <summary>
    /// Goes up by one per alloc_mem and down by one per free_mem, so three allocations and one free
    /// leave 2.
    /// </summary>
    private static Int32 m_blockCount;

    // Functions
    public unsafe static void* alloc_mem(Int32 sessionId, UInt64 size)
    {
        void* pMem = KERNEL32.HeapAlloc(m_hHeap, 0U, size);

        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\memoryallocator.cpp",
            "MemoryAllocator::alloc_mem",
            sessionId,
            "Allocated {0} bytes for pointer {1}",
            size, (uint)pMem);

        Interlocked.Increment(ref m_blockCount);

        return pMem;
    }

    public unsafe static void free_mem(Int32 sessionId, void* pMem)
    {
        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\memoryallocator.cpp",
            "MemoryAllocator::free_mem",
            sessionId,
            "Freeing pointer {0}",
            (uint)pMem);

        Int32 blocksLeft = Interlocked.Decrement(ref m_blockCount);

        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\memoryallocator.cpp",
            "MemoryAllocator::free_mem",
            sessionId,
            "There are {0} blocks left",
            blocksLeft);

        KERNEL32.HeapFree(m_hHeap, 0U, pMem);
    }

    public unsafe static void shutdown()
    {
        KERNEL32.HeapDestroy(m_hHeap);
    }
}
