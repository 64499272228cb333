/*
 * Exposes the logging entry points. The general Log methods forward to LogFunctions. The session
 * methods keep one open writer and one temporary file per session id, held in static dictionaries
 * guarded by m_sessLockVar. Each session must run BeginSession, then any number of LogSessionMsg
 * or LogRawData calls, then EndSession, which appends the session file to the shared sessions log
 * and deletes it. The first BeginSession creates the shared log and both dictionaries.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class LANDETROLog
{
    /// <summary>
    /// Writer for the shared sessions log; a non-null value marks session logging as initialised,
    /// and no method here closes it.
    /// </summary>
    private static StreamWriter m_mainSessionStream = null;
    private static Dictionary<int, string> m_sessionFiles = null;
    private static Dictionary<int, StreamWriter> m_sessionStreams = null;
    /// <summary>
    /// Lock object for all session state; C# locks are reentrant, so BeginSession can call helpers
    /// that take the same lock again.
    /// </summary>
    private static string m_sessLockVar = "sess lock var";

    public LANDETROLog()
    {
    }

    public static void LogInfo(string fileName, string functionName, int sessionId, string message, params object[] args)
    {
        LogFunctions.LogInformation(fileName, functionName, sessionId, message, args);
    }

    public static void LogWarning(string fileName, string functionName, int sessionId, string message, params object[] args)
    {
        LogFunctions.LogWarning(fileName, functionName, sessionId, message, args);
    }

    public static void LogError(string fileName, string functionName, int sessionId, string message, params object[] args)
    {
        LogFunctions.LogError(fileName, functionName, sessionId, message, args);
    }

    public static void LogException(string fileName, string functionName, int sessionId, Exception ex)
    {
        string message = string.Format("Unexpected exception: {0}", ex.Message);
        LogFunctions.LogError(fileName, functionName, sessionId, message, new object[0]);
    }

    public static void LogExceptionAsWarning(string fileName, string functionName, int sessionId, Exception ex)
    {
        lock (m_sessLockVar)
        {
            string message = string.Format("Warning, an exception occured: {0}", ex.Message);
            LogFunctions.LogWarning(fileName, functionName, sessionId, message, new object[0]);
        }
    }

    public static void BeginSession(int sessionId)
    {
        lock (m_sessLockVar)
        {
            if (!IsSessionLoggingInit())
            {
                InitSessionLogging();
            }

            string fileName = "log_session_" + sessionId.ToString();
            fileName = LogUtils.GetLogFileName(fileName);
            // Reusing a session id replaces both dictionary entries.
            m_sessionFiles[sessionId] = fileName;
            m_sessionStreams[sessionId] = new StreamWriter(fileName);
        }
    }

    public static void LogSessionMsg(int sessionId, string message, params object[] args)
    {
        lock (m_sessLockVar)
        {
            // Formatting runs only when arguments are given, so messages containing braces are
            // written as they are; for example, "x={0}" with 5 becomes "x=5" and then gets a
            // timestamp and comma prefix.
            if (args.Length > 0)
            {
                message = string.Format(message, args);
            }
            message = DateTime.Now.ToString() + "," + message;

            // The indexer throws KeyNotFoundException for an id without BeginSession, or
            // NullReferenceException before any session has begun, and the exception reaches the
            // caller.
            StreamWriter stream = m_sessionStreams[sessionId];
            stream.WriteLine(message);
            stream.Flush();
        }
    }

    public static void LogRawData(int sessionId, string rawData)
    {
        lock (m_sessLockVar)
        {
            StreamWriter stream = m_sessionStreams[sessionId];
            int length = rawData.Length;
            string header = DateTime.Now.ToString() + ",Raw data - len:" + length.ToString();

            stream.WriteLine(header + " - begin");
            // A session log level above 0 writes all the data. Otherwise data over 200 characters
            // keeps only its first and last 100; a 250-character string keeps characters 0–99 and
            // 150–249 around a dotted line.
            if (LogUtils.GetSessionLogLevel() > 0)
            {
                stream.WriteLine(rawData);
            }
            else if (rawData.Length > 200)
            {
                stream.WriteLine(rawData.Substring(0, 100));
                stream.WriteLine(".......");
                stream.WriteLine(rawData.Substring(rawData.Length - 100));
            }
            else
            {
                stream.WriteLine(rawData);
            }
            stream.WriteLine(header + " - end");
            stream.Flush();
        }
    }

    public static void EndSession(int sessionId)
    {
        lock (m_sessLockVar)
        {
            string fileName = m_sessionFiles[sessionId];
            StreamWriter stream = m_sessionStreams[sessionId];
            m_sessionFiles.Remove(sessionId);
            m_sessionStreams.Remove(sessionId);
            // Closing first flushes the session file and releases it, so it can be reopened for
            // reading and then deleted.
            stream.Close();

            StreamReader reader = new StreamReader(fileName);
            // Begin and end markers carrying the id separate this session's lines inside the
            // shared log.
            m_mainSessionStream.WriteLine(string.Format("Session {0} data - begin", sessionId));
            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                m_mainSessionStream.WriteLine(line);
            }
            m_mainSessionStream.WriteLine(string.Format("Session {0} data - end", sessionId));
            m_mainSessionStream.Flush();
            reader.Close();

            File.Delete(fileName);
        }
    }

    public static bool IsSessionLoggingEnabled()
    {
        // Only the value 1 enables session logging; BeginSession does not check it, so callers
        // decide whether to start sessions.
        return LogFunctions.GetSessionLog() == 1;
    }

    private static bool IsSessionLoggingInit()
    {
        lock (m_sessLockVar)
        {
            return null != m_mainSessionStream;
        }
    }

    private static void InitSessionLogging()
    {
        lock (m_sessLockVar)
        {
            m_mainSessionStream = new StreamWriter(LogUtils.GetLogFileName("log_sessions"));
            m_sessionFiles = new Dictionary<int, string>();
            m_sessionStreams = new Dictionary<int, StreamWriter>();
        }
    }
}
