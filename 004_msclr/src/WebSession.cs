/*
 * Keeps the state of one client connection. Header, server-variable and callback accessors forward
 * to a WebRequest that is created on first use and is given the stored write-to-client callback.
 * Memory blocks that last for the whole session, the notification masks, the last status code and
 * a user token are held here. EndRequest disposes the current request, so the next accessor call
 * starts a fresh one. SessionSpecificCleanup deletes the native filter context, disposes the
 * request, frees every session block and lowers a process-wide session count under a shared lock.
 * Dispose and the finalizer both run it.
 */
using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;


public class WebSession : IDisposable
{
    /// <summary>
    /// Native filter context. Cleanup releases it with MSVCR80.delete and then sets it to null.
    /// </summary>
    private unsafe _WPX_FILTER_CONTEXT* m_pFilterContext;
    private Int32 m_sessionId;
    /// <summary>
    /// Pointers returned by AllocMem. They stay valid until session cleanup, unlike per-request
    /// blocks, which belong to the WebRequest.
    /// </summary>
    private List<IntPtr> m_allocatedMemory;
    /// <summary>
    /// Bit mask tested by IsNotificationDisabled. A notification counts as disabled when any bit of
    /// its flag is set here.
    /// </summary>
    private UInt64 m_disabledNotifications;
    /// <summary>
    /// Same rule for the WPX notification flags, tested by IsWPXNotificationDisabled.
    /// </summary>
    private UInt64 m_disabledWPXNotifications;
    /// <summary>
    /// Status code returned by GetLastError. It starts at 200 and changes only through
    /// SetLastError.
    /// </summary>
    private UInt32 m_lastErrorCode;
    private WebRequest m_activeRequest;
    private unsafe void* m_userToken;
    /// <summary>
    /// Kept so that a request created after EndRequest gets the same write-to-client callback as
    /// the one it replaces.
    /// </summary>
    private WriteToClientPf m_writeToClientPf;
    /// <summary>
    /// Count of live sessions shared by all instances. It changes only inside a lock on m_lockVar
    /// and is logged after each cleanup.
    /// </summary>
    private static int m_sessionCount = 0;
    private static string m_lockVar = "Lock var session count";
            
    public unsafe WebSession(Int32 sessionId)
    {
        m_pFilterContext = null;
        m_sessionId = sessionId;
        m_allocatedMemory = new List<IntPtr>();
        m_lastErrorCode = 200;
        m_activeRequest = null;
        m_userToken = null;
        m_writeToClientPf = null;

        // Atomic increment
        lock (m_lockVar)
        {
            m_sessionCount += 1;
        }
    }

    /// <summary>
    /// Releases what the session owns in a fixed order: the native context, then the active request
    /// with its per-request memory, then every AllocMem block, then the session count.
    /// </summary>
    private unsafe void SessionSpecificCleanup()
    {
        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\websession.cpp",
            "WebSession::!WebSession",
            m_sessionId,
            "Cleaning up after a session ...");

        MSVCR80.delete(m_pFilterContext);
        // Cleared right after the delete so the field never holds a released address.
        m_pFilterContext = null;

        // Request specific cleanup
        // request objects are part of the session and thus longer live than the clients connections
        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\websession.cpp",
            "WebSession::!WebSession",
            m_sessionId,
            "Releasing {0} blocks of memory",
            m_allocatedMemory.Count);

        // The request is disposed before the session blocks are freed, because it returns its own
        // blocks itself.
        if (null != m_activeRequest)
        {
            m_activeRequest.Dispose();
            m_activeRequest = null;
        }

        // Cleanup the allocated memory list
        for (Int32 idx = 0; idx < m_allocatedMemory.Count; ++idx)
        {
            // Each block goes back to MemoryAllocator along with this session's id, which the
            // allocator uses only in its log lines.
            IntPtr pMem = m_allocatedMemory[idx];
            MemoryAllocator.free_mem(m_sessionId, pMem.ToPointer());
        }

        // Emptied after the loop so the list no longer refers to freed memory.
        m_allocatedMemory.Clear();

        // Atomic decrement
        lock (m_lockVar)
        {
            m_sessionCount -= 1;
        }

        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\websession.cpp",
            "WebSession::!WebSession",
            m_sessionId,
            "There are still {0} sessions left",
            m_sessionCount);
    }

    /// <summary>
    /// Runs the same cleanup when Dispose was never called, so native memory is still returned.
    /// </summary>
    ~WebSession()
    {
        this.SessionSpecificCleanup();
    }

    /// <summary>
    /// Makes sure a WebRequest exists before its headers are read, so a call before any header was
    /// set still gets an answer from a request object.
    /// </summary>
    public Dictionary<string, string> GetHeaders()
    {
        if (null == m_activeRequest)
        {
            CreateActiveRequestIfNecessary();
        }

        return m_activeRequest.GetHeaders();
    }

    public void SetHeaders(Dictionary<string, string> headers)
    {
        CreateActiveRequestIfNecessary();
        m_activeRequest.SetHeaders(headers);
    }

    public string GetHeader(string name)
    {
        CreateActiveRequestIfNecessary();
        return m_activeRequest.GetHeader(name);
    }

    public void SetHeader(string name, string value)
    {
        CreateActiveRequestIfNecessary();
        m_activeRequest.SetHeader(name, value);
    }

    public Dictionary<string, string> GetServerVars()
    {
        CreateActiveRequestIfNecessary();
        return m_activeRequest.GetServerVars();
    }

    public void SetServerVars(Dictionary<string, string> serverVars)
    {
        CreateActiveRequestIfNecessary();
        m_activeRequest.SetServerVars(serverVars);
    }

    public string GetServerVar(string name)
    {
        CreateActiveRequestIfNecessary();
        return m_activeRequest.GetServerVar(name);
    }

    public void SetServerVar(string name, string value)
    {
        CreateActiveRequestIfNecessary();
        m_activeRequest.SetServerVar(name, value);
    }

    /// <summary>
    /// For example, AllocMem(64) takes a 64-byte block from the allocator's heap and records it in
    /// m_allocatedMemory, so it lives until Dispose or the finalizer.
    /// </summary>
    public unsafe void* AllocMem(Int32 size)
    {
        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\websession.cpp",
            "WebSession::AllocMem",
            m_sessionId,
            "Allocating memory ...");

        IntPtr pMem = new IntPtr(MemoryAllocator.alloc_mem(m_sessionId, (ulong)size));

        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\websession.cpp",
            "WebSession::AllocMem",
            m_sessionId,
            "Adding to list ...");

        m_allocatedMemory.Add(pMem);

        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\websession.cpp",
            "WebSession::AllocMem",
            m_sessionId,
            "Memory allocation completed");

        return pMem.ToPointer();
    }

    /// <summary>
    /// Per-request counterpart of AllocMem. The block belongs to the active request and is released
    /// when EndRequest disposes that request, not when the session ends.
    /// </summary>
    public unsafe void* AllocMemPerRequest(Int32 size)
    {
        CreateActiveRequestIfNecessary();
        return m_activeRequest.AllocMem(size);
    }

    public void SetWriteToClientPf(WriteToClientPf writeToClientPf)
    {
        // The field is set first so that a request created on the next line already gets the
        // callback. The explicit call after that also updates a request that existed before.
        m_writeToClientPf = writeToClientPf;
        this.CreateActiveRequestIfNecessary();
        m_activeRequest.SetWriteToClientPf(writeToClientPf);
    }

    public WriteToClientPf GetWriteToClientPf()
    {
        CreateActiveRequestIfNecessary();
        return m_activeRequest.GetWriteToClientPf();
    }

    public void SetSendResponseHeadersPf(SendResponseHeadersPf pfSendResponseHeaders)
    {
        CreateActiveRequestIfNecessary();
        m_activeRequest.SetSendResponseHeadersPf(pfSendResponseHeaders);
    }

    public SendResponseHeadersPf GetSendResponseHeadersPf()
    {
        CreateActiveRequestIfNecessary();
        return m_activeRequest.GetSendResponseHeadersPf();
    }

    public void SetDisabledNotifications(UInt64 notifications)
    {
        m_disabledNotifications = notifications;
    }

    public void SetDisabledWPXNotifications(UInt64 notifications)
    {
        m_disabledWPXNotifications = notifications;
    }

    /// <summary>
    /// Example: with a mask of 0x6, flag 0x2 gives true and flag 0x1 gives false.
    /// </summary>
    public bool IsNotificationDisabled(UInt64 notificationFlag)
    {
        return (0 == (m_disabledNotifications & notificationFlag)) ? false : true;
    }

    public bool IsWPXNotificationDisabled(UInt64 notificationFlag)
    {
        return (0 == (m_disabledWPXNotifications & notificationFlag)) ? false : true;
    }

    public void SetLastError(UInt32 code)
    {
        m_lastErrorCode = code;
    }

    public Int32 GetLastError()
    {
        return (Int32)m_lastErrorCode;
    }

    /// <summary>
    /// Drops the current request and its per-request memory. Session memory, the masks, the token
    /// and the callback field stay as they are, and the next accessor call builds a new request.
    /// </summary>
    public void EndRequest()
    {
        if (null != m_activeRequest)
        {
            m_activeRequest.Dispose();
            m_activeRequest = null;
        }
    }

    public bool GetHeadersMod()
    {
        CreateActiveRequestIfNecessary();
        return m_activeRequest.GetHeadersMod();
    }

    public unsafe void* GetUserToken()
    {
        return m_userToken;
    }

    public unsafe void SetUserToken(IntPtr userToken)
    {
        m_userToken = userToken.ToPointer();
    }

    /// <summary>
    /// Copies the stored write-to-client callback into the new request, because a request that
    /// replaces one ended by EndRequest would otherwise start without it.
    /// </summary>
    private void CreateNewActiveRequest()
    {
        m_activeRequest = new WebRequest(m_sessionId);
        m_activeRequest.SetWriteToClientPf(m_writeToClientPf);
    }

    private void CreateActiveRequestIfNecessary()
    {
        if (null == m_activeRequest)
        {
            CreateNewActiveRequest();
        }
    }

    // .NET2 Dispose pattern implementation
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Both branches run the same cleanup, so explicit disposal and finalization release the
        // same resources.
        if (disposing)
        {
            SessionSpecificCleanup();
        }
        else
        {
            SessionSpecificCleanup();
        }
    }

    // .NET2 Explicit disposer implementation
    public void Dispose()
    {
        Dispose(true);

        // Suppress Finalization only after the object has been disposed
        System.GC.SuppressFinalize(this);
    }
}
