/*
 * Holds the state of one request in a session: header and server-variable dictionaries, two
 * callbacks for writing to the client and sending response headers, and the unmanaged blocks
 * allocated under the session id. The single-value setters change a dictionary only if one has
 * already been assigned. SetHeader also raises a flag that GetHeadersMod reads and clears. Blocks
 * from AllocMem stay owned by the request until Cleanup frees all of them and sets the session id
 * to -1, so CleanupIfActive and Dispose(true) skip a second pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Net;

public class WebRequest : IDisposable
{
    Dictionary<string, string> m_headers;
    Dictionary<string, string> m_serverVars;

    WriteToClientPf m_writeToClientPf;
    SendResponseHeadersPf m_sendResponseHeadersPf;

    /// <summary>
    /// Pointers handed out by AllocMem; they are freed together in Cleanup, not one by one.
    /// </summary>
    List<IntPtr> m_allocatedMemory;
    /// <summary>
    /// Set by SetHeader and cleared when GetHeadersMod reads it.
    /// </summary>
    bool m_headersMod;

    /// <summary>
    /// -1 marks a request already cleaned up; any other value is the session passed to
    /// MemoryAllocator and the log.
    /// </summary>
    int m_parentSessionId;

    public WebRequest(int sessionId)
    {
        m_serverVars = null;
        m_headers = null;
        m_headersMod = false;
        m_parentSessionId = sessionId;
        m_allocatedMemory = new List<IntPtr>();
    }

    unsafe private void Cleanup()
    {
        LANDETROLog.LogInfo("c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webrequest.cpp", "WebRequest::!WebRequest", m_parentSessionId, "Cleaning up after a request");

        LANDETROLog.LogInfo("c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webrequest.cpp", "WebRequest::!WebRequest", m_parentSessionId, "Releasing {0} blocks of memory",
            m_allocatedMemory.Count);
        for (int i = 0; i < m_allocatedMemory.Count; i++)
        {
            IntPtr mem = m_allocatedMemory[i];

            MemoryAllocator.free_mem(m_parentSessionId, mem.ToPointer());
        }
        m_allocatedMemory.Clear();

        // Marks the request as cleaned so later guarded calls do not free the same blocks again.
        m_parentSessionId = -1;
    }

    private void CleanupIfActive()
    {
        if (m_parentSessionId != -1)
            Cleanup();
    }

    public Dictionary<string, string> GetHeaders()
    {
        return m_headers;
    }

    public void SetHeaders(Dictionary<string, string> headers)
    {
        m_headers = headers;
    }

    /// <summary>
    /// Returns null when no dictionary is set and an empty string for a missing name. For example,
    /// with headers set but no "Host" key, GetHeader("Host") gives "".
    /// </summary>
    public string GetHeader(string name)
    {
        if (m_headers == null)
            return null;
        if (m_headers.ContainsKey(name))
            return m_headers[name];

        return "";
    }

    public void SetHeader(string name, string value)
    {
        // With no assigned dictionary the call does nothing, and the modified flag stays
        // unchanged.
        if (m_headers != null)
        {
            if (m_headers.ContainsKey(name))
                m_headers[name] = value;
            else
                m_headers.Add(name, value);

            m_headersMod = true;
        }
    }




    public Dictionary<string, string> GetServerVars()
    {
        return m_serverVars;
    }

    public void SetServerVars(Dictionary<string, string> serverVars)
    {
        m_serverVars = serverVars;
    }


    public string GetServerVar(string name)
    {
        if (m_serverVars == null)
            return null;
        if (m_serverVars.ContainsKey(name))
            return m_serverVars[name];

        return "";
    }

    public void SetServerVar(string name, string value)
    {
        // Like SetHeader, this does nothing with no dictionary, but it never sets the modified
        // flag.
        if (m_serverVars != null)
        {
            if (m_serverVars.ContainsKey(name))
                m_serverVars[name] = value;
            else
                m_serverVars.Add(name, value);
        }
    }


    unsafe public void* AllocMem(int size)
    {
        LANDETROLog.LogInfo("c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webrequest.cpp", "WebRequest::AllocMem", m_parentSessionId, "Allocating memory ...");

        IntPtr mem = new IntPtr(MemoryAllocator.alloc_mem(m_parentSessionId, (ulong)size));
        

        LANDETROLog.LogInfo("c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webrequest.cpp", "WebRequest::AllocMem", m_parentSessionId, "Adding to list ...");
        // Recorded so that Cleanup frees this block with the rest under the same session id.
        m_allocatedMemory.Add(mem);

        LANDETROLog.LogInfo("c:\\buildagent\\work\\webmonitor.build\\sources\\src\\isapitranslator\\webrequest.cpp", "WebRequest::AllocMem", m_parentSessionId, "Memory allocation completed");

        return mem.ToPointer();
    }

    public void SetWriteToClientPf(WriteToClientPf writeToClientPf)
    {

        m_writeToClientPf = writeToClientPf;
    }

    public WriteToClientPf GetWriteToClientPf()
    {
        return m_writeToClientPf;
    }

    public void SetSendResponseHeadersPf(SendResponseHeadersPf pfSendResponseHeaders)
    {
        m_sendResponseHeadersPf = pfSendResponseHeaders;
    }

    public SendResponseHeadersPf GetSendResponseHeadersPf()
    {
        return m_sendResponseHeadersPf;
    }

    /// <summary>
    /// Read-and-reset: returns whether SetHeader changed a header since the last call, then clears
    /// the flag, so two calls in a row with no header change in between give true then false.
    /// </summary>
    public bool GetHeadersMod()
    {
        bool ret = m_headersMod;
        m_headersMod = false;
        return ret;
    }



    /// <summary>
    /// With disposing true, cleanup runs only while the request is still active; the false branch
    /// calls Cleanup without that check.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (m_parentSessionId != -1)
                Cleanup();
        }
        else
        {
            Cleanup();
        }
    }

    /// <summary>
    /// Disposes off the managed and unmanaged resources used.
    /// </summary>
    public void Dispose()
    {
        // Call the private Dispose(bool) helper and indicate 
        // that we are explicitly disposing
        this.Dispose(true);

        // Tell the garbage collector that the object doesn't require any
        // cleanup when collected since Dispose was called explicitly.
        GC.SuppressFinalize(this);
    }

}


/// <summary>
/// The bool result is marshalled as a single byte for unmanaged callers.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
public delegate bool WriteToClientPf(int sessionId, byte[] data);

public delegate void SendResponseHeadersPf(int sessionId, string status, string[] extraHeaders);
