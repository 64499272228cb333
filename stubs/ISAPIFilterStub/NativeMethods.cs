// Stand-ins for the kernel32 heap functions and the Visual C++ 8 runtime's operator delete that
// ISAPITranslator calls through P/Invoke; those DLLs do not exist on Linux. The allocation is real
// (Marshal.AllocHGlobal / FreeHGlobal); a null heap handle stands for the process heap.
using System;
using System.Runtime.InteropServices;

public static unsafe class KERNEL32
{
    [ThreadStatic]
    private static uint m_lastError;

    public static void* HeapAlloc(void* hHeap, uint dwFlags, ulong dwBytes)
    {
        return Marshal.AllocHGlobal(new IntPtr((long)dwBytes)).ToPointer();
    }

    public static int HeapFree(void* hHeap, uint dwFlags, void* lpMem)
    {
        Marshal.FreeHGlobal(new IntPtr(lpMem));
        return 1;
    }

    public static int HeapDestroy(void* hHeap)
    {
        return 1;
    }

    public static uint GetLastError()
    {
        return m_lastError;
    }

    /// <summary>What the native filter leaves as the thread's last error before it reports RT_FILTER_ERROR.</summary>
    public static void SetLastError(uint errorCode)
    {
        m_lastError = errorCode;
    }
}

public static unsafe class MSVCR80
{
    public static void delete(void* p)
    {
        if (p != null)
        {
            Marshal.FreeHGlobal(new IntPtr(p));
        }
    }
}
