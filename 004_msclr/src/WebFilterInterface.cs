/*
 * Entry point the proxy calls. It can load the native filter, keeps a static map from session id
 * to WebSession, and forwards header, server-variable and callback calls to the matching session.
 * Most entry points do nothing, or return a neutral value, when ISAPIFilterLoader reports no
 * filter loaded. GetOrAddSession creates sessions on demand; DiscardSession removes one, and
 * releasing the interface removes all of them and then unloads the filter. ConvertResult turns a
 * filter callback result into a small return code, records a status code on the session for errors
 * and calls OnEndSession at end of request. The map and its lock are static, so every instance
 * shares the same sessions.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.InteropServices;


public partial class WebFilterInterface : IDisposable
{
    /// <summary>
    /// Shared by all instances. It is null before the first constructor runs and again after
    /// ReleaseInterface; ReleaseInterfaceIfActive tests for that.
    /// </summary>
    private static Dictionary<Int32, WebSession> m_sessions = null;
    /// <summary>
    /// Lock object taken by GetSession, AddSession, DiscardSession and DiscardAllSessions around
    /// every lookup or change of the map.
    /// </summary>
    private static string m_lockVar = "Lock var";

    /// <summary>
    /// With loadFilter false, the constructor only makes sure the session map exists and logs that
    /// the filter is disabled.
    /// </summary>
    unsafe public WebFilterInterface([MarshalAs(UnmanagedType.U1)] bool loadFilter)
    {
        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
            "WebFilterInterface::WebFilterInterface",
            -1,
            "Initializing web filter interface");

        // The map is created only if it is missing, so a second instance reuses the sessions of
        // the first.
        if (null == m_sessions)
            m_sessions = new Dictionary<Int32, WebSession>();

        if (true == loadFilter)
        {
            LANDETROLog.LogInfo(
                "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                "WebFilterInterface::WebFilterInterface",
                -1,
                "Loading filter...");

            ISAPIFilterLoader.LoadEx();
        }
        else
        {
            LANDETROLog.LogInfo(
                "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                "WebFilterInterface::WebFilterInterface",
                -1,
                "The filter is disabled");
        }

        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
            "WebFilterInterface::WebFilterInterface",
            -1,
            "Web filter initialization sequence completed");
    }
    
    /// <summary>
    /// Releases only while the map still exists, as Dispose(true) does.
    /// </summary>
    ~WebFilterInterface()
    {
        ReleaseInterfaceIfActive();
    }

    /// <summary>
    /// The order matters: sessions are discarded while the filter is still loaded, then the map is
    /// dropped, and the filter is unloaded last.
    /// </summary>
    private void ReleaseInterface()
    {
        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
            "WebFilterInterface::!WebFilterInterface",
            -1,
            "Destroying web filter interface");

        // Clear pending sessions
        DiscardAllSessions();

        // Setting the map to null marks the interface as released, so ReleaseInterfaceIfActive
        // skips any later release.
        m_sessions = null;

        // Unload filter
        if (ISAPIFilterLoader.IsFilterLoaded())
        {
            ISAPIFilterLoader.Unload();
        }

        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
            "WebFilterInterface::!WebFilterInterface",
            -1,
            "Filter interface destroyed");
    }

    /// <summary>
    /// Used for explicit disposal, so a second Dispose call does not try to discard sessions from a
    /// null map.
    /// </summary>
    private void ReleaseInterfaceIfActive()
    {
        if (null != m_sessions)
        {
            ReleaseInterface();
        }
    }

    /// <summary>
    /// Creates the session if needed and hands it the callback. Exceptions are logged and swallowed
    /// so the caller keeps running. When no filter is loaded, the call does nothing at all.
    /// </summary>
    public void SetWriteToClient(Int32 sessionId, WriteToClientPf pfWriteToClient)
    {
        if (true == ISAPIFilterLoader.IsFilterLoaded())
        {
            try
            {
                LANDETROLog.LogInfo(
                    "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                    "WebFilterInterface::SetWriteToClient",
                    sessionId,
                    "Begin SetWriteToClient");

                GetOrAddSession(sessionId).SetWriteToClientPf(pfWriteToClient);
            }
            catch (System.Exception e)
            {
                LANDETROLog.LogError(
                    "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                    "WebFilterInterface::SetWriteToClient",
                    sessionId,
                    e.Message);
            }

            LANDETROLog.LogInfo(
                "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                "WebFilterInterface::SetWriteToClient",
                sessionId,
                "End SetWriteToClient");
        }
    }

    /// <summary>
    /// Same pattern as SetWriteToClient: the session is created on demand, errors are logged and
    /// swallowed, and nothing happens when no filter is loaded.
    /// </summary>
    public void SetServerVars(Int32 sessionId, Dictionary<string, string> serverVars)
    {
        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
            "WebFilterInterface::SetServerVars",
            sessionId,
            "Begin SetServerVars");

        if (true == ISAPIFilterLoader.IsFilterLoaded())
        {
            try
            {
                GetOrAddSession(sessionId).SetServerVars(serverVars);
            }
            catch (System.Exception e)
            {
                LANDETROLog.LogError(
                    "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                    "WebFilterInterface::SetServerVars",
                    sessionId,
                    e.Message);
            }

            LANDETROLog.LogInfo(
                "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                "WebFilterInterface::SetServerVars",
                sessionId,
                "End SetServerVars");
        }
    }

    /// <summary>
    /// Returns 0 when no filter is loaded and 500 for an unknown session id. Otherwise it returns
    /// the session's stored code, which is 200 unless ConvertResult replaced it with 405 or 500
    /// after a filter error.
    /// </summary>
    public Int32 GetLastErrorCode(Int32 sessionId)
    {
        if (false == ISAPIFilterLoader.IsFilterLoaded())
        {
            return 0;
        }

        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
            "WebFilterInterface::GetLastErrorCode",
            -1,
            "Get last error code invoked");

        WebSession session = GetSession(sessionId);

        if (null == session)
        {
            return 500;
        }

        return session.GetLastError();
    }

    /// <summary>
    /// Unlike the setters, this never creates a session. An unknown id, or no loaded filter, gives
    /// null.
    /// </summary>
    public Dictionary<string, string> GetServerVars(Int32 sessionId)
    {
        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
            "WebFilterInterface::GetServerVars",
            -1,
            "Get server vars invoked");

        if (false == ISAPIFilterLoader.IsFilterLoaded())
        {
            return null;
        }

        WebSession session = GetSession(sessionId);

        if (null == session)
        {
            LANDETROLog.LogInfo(
                "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                "WebFilterInterface::GetServerVars",
                sessionId,
                "Session not found");

            return null;
        }

        return session.GetServerVars();
    }

    /// <summary>
    /// Reads headers through the session, which creates its request on first use. An unknown id, or
    /// no loaded filter, gives null.
    /// </summary>
    public Dictionary<string, string> GetHeaders(Int32 sessionId)
    {
        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
            "WebFilterInterface::GetHeaders",
            -1,
            "Get headers invoked");
        if (false == ISAPIFilterLoader.IsFilterLoaded())
        {
            return null;
        }

        WebSession session = GetSession(sessionId);

        if (null == session)
        {
            LANDETROLog.LogInfo(
                "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                "WebFilterInterface::GetHeaders",
                sessionId,
                "Session not found");

            return null;
        }

        return session.GetHeaders();
    }

    /// <summary>
    /// The lookup and the insert each take the lock separately, so two threads may both miss.
    /// AddSession checks again inside its lock, and both threads then get the same session.
    /// </summary>
    internal static WebSession GetOrAddSession(Int32 sessionId)
    {
        WebSession session = GetSession(sessionId);

        if (session == null)
        {
            LANDETROLog.LogInfo(
                "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                "WebFilterInterface::GetOrAddSession",
                sessionId,
                "Session not found, adding");

            session = AddSession(sessionId);
        }

        return session;
    }
    
    /// <summary>
    /// AddSession calls this while already holding the same lock. C# lock lets the owning thread
    /// enter it again, so this does not deadlock.
    /// </summary>
    internal static WebSession GetSession(Int32 sessionId)
    {
        lock (m_lockVar)
        {
            if (false == m_sessions.ContainsKey(sessionId))
            {
                return null;
            }

            return m_sessions[sessionId];
        }
    }

    /// <summary>
    /// A duplicate id is allowed: the existing entry is kept and returned instead of being
    /// replaced.
    /// </summary>
    internal static WebSession AddSession(Int32 sessionId)
    {
        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
            "WebFilterInterface::AddSession",
            sessionId,
            "Creating session");

        lock (m_lockVar)
        {
            // Create and insert session with sessionId.
            if (false == m_sessions.ContainsKey(sessionId))
                m_sessions.Add(sessionId, new WebSession(sessionId));

            return GetSession(sessionId);
        }
    }

    /// <summary>
    /// Takes the lock and hands the work to DiscardSessionNoLock. An unknown id is only logged.
    /// </summary>
    internal static void DiscardSession(Int32 sessionId)
    {
        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
            "WebFilterInterface::DiscardSession",
            sessionId,
            "Destroying session");

        lock (m_lockVar)
        {
            if (m_sessions.ContainsKey(sessionId))
            {
                DiscardSessionNoLock(sessionId);
            }
            else
            {
                LANDETROLog.LogInfo(
                    "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                    "WebFilterInterface::DiscardSession",
                    sessionId,
                    "Session id not found in discard session");
            }
        }
    }

    /// <summary>
    /// The caller must hold m_lockVar and the id must be present, since the dictionary indexer
    /// throws KeyNotFoundException otherwise. The request is ended first, then the session is
    /// disposed, which runs its cleanup and suppresses its finalizer. Only after that is the entry
    /// removed from the map.
    /// </summary>
    internal static void DiscardSessionNoLock(Int32 sessionId)
    {
        // First cleanup response and request
        m_sessions[sessionId].EndRequest();
        
        IDisposable disposableSession = m_sessions[sessionId];

        if (null != disposableSession)
        {
            disposableSession.Dispose();
        }

        // Remove the session
        m_sessions.Remove(sessionId);

        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
            "WebFilterInterface::DiscardSessionNoLock",
            sessionId,
            "Session destroyed");
    }

    internal static void DiscardAllSessions()
    {
        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
            "WebFilterInterface::DiscardAllSessions",
            -1,
            "Destroying all sessions");

        lock (m_lockVar)
        {
            LANDETROLog.LogInfo(
                "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                "WebFilterInterface::DiscardAllSessions",
                -1,
                "Session count: {0}",
                m_sessions.Count);

            // Keys are copied first, because removing entries while enumerating the dictionary
            // would throw InvalidOperationException.
            List<Int32> sessionIdList = new List<Int32>();
            foreach(KeyValuePair<Int32, WebSession> sessionItem in m_sessions) {
                sessionIdList.Add(sessionItem.Key);
            }

            foreach(Int32 sessionId in sessionIdList) {
                LANDETROLog.LogInfo(
                    "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                    "WebFilterInterface::DiscardAllSessions",
                    sessionId,
                    "Destroying session");

                DiscardSessionNoLock(sessionId);
            }

            LANDETROLog.LogInfo(
                "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                "WebFilterInterface::DiscardAllSessions",
                -1,
                "All sessions destroyed");
        }
    }

    /// <summary>
    /// Maps a filter callback result to a return code. All-notifications-handled gives 1,
    /// end-of-request gives 3 after OnEndSession releases request resources, error gives 2, and any
    /// other value gives 0. Example: RT_FILTER_ERROR with Win32 last error 5 returns 2 and leaves
    /// 405 on the session.
    /// </summary>
    internal Int32 ConvertResult(Int32 sessionId, Int32 callbackResult)
    {
        switch (callbackResult)
        {
            case (Int32)WPX_FILTER_NOTIFICATIONS.RT_FILTER_ALL_NOTIFICATIONS_HANDLED:
                {
                    LANDETROLog.LogInfo(
                        "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                        "WebFilterInterface::ConvertResult",
                        sessionId,
                        "Finished notification");

                    return 1;
                }

            case (Int32)WPX_FILTER_NOTIFICATIONS.RT_END_OF_REQUEST_NOTIFICATION:
                {
                    LANDETROLog.LogInfo(
                        "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                        "WebFilterInterface::ConvertResult",
                        sessionId,
                        "Request handled notifications");

                    // Deallocate resources applicable for the current request
                    OnEndSession(sessionId);

                    return 3;
                }

            case (Int32)WPX_FILTER_NOTIFICATIONS.RT_FILTER_ERROR:
                {
                    // The thread's Win32 last error. Value 5 is stored on the session as 405 and
                    // any other value as 500; nothing is stored for an unknown session id.
                    uint lastError = KERNEL32.GetLastError();
                    WebSession session = GetSession(sessionId);

                    if (null != session)
                    {
                        if (5u == lastError)
                        {
                            session.SetLastError(405u);
                        }
                        else
                        {
                            session.SetLastError(500u);
                        }
                    }

                    LANDETROLog.LogInfo(
                        "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
                        "WebFilterInterface::ConvertResult",
                        sessionId,
                        "Error");

                    return 2;
                }
        }

        LANDETROLog.LogInfo(
            "c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webfilterinterface.cpp",
            "WebFilterInterface::ConvertResult",
            sessionId,
            "Default");

        return 0;
    }

    /// <summary>
    /// Ends the session's active request, which releases its per-request memory; the session stays
    /// in the map for its next request.
    /// </summary>
    internal static void OnEndSession(Int32 sessionId)
    {
        WebSession session = GetSession(sessionId);
        if (null != session)
        {
            session.EndRequest();
        }
    }

    // .NET2 Dispose pattern implementation
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Explicit disposal releases only if the interface is still active; Dispose(false) releases
        // without that check.
        if (disposing)
        {
            ReleaseInterfaceIfActive();
        }
        else
        {
            ReleaseInterface();
        }
    }

    // .NET2 Explicit disposer implementation
    public void Dispose()
    {
        this.Dispose(true);

        // Suppress Finalization only after the object has been disposed
        System.GC.SuppressFinalize(this);
    }
}
