/*
 * Maps the three entry kinds onto numeric levels for LogWriter.AddLogEntry: 0 for errors, 3 for
 * warnings and 9 for information. It also forwards the two settings reads to LogUtils. Any
 * exception is caught and reported through DumpDiag, so a logging failure does not propagate to
 * the caller.
 */
using System;

internal static class LogFunctions
{
    internal static void LogError(string fileName, string functionName, Int32 sessionId, string message, params object[] args)
    {
        try
        {
            LogWriter.AddLogEntry(LogWriter.E_ERROR, fileName, functionName, sessionId, message, args);
        }
        catch (Exception ex)
        {
            LogUtils.DumpDiag("LogError" + ":" + ex.Message);
        }
    }

    internal static void LogWarning(string fileName, string functionName, Int32 sessionId, string message, params object[] args)
    {
        try
        {
            LogWriter.AddLogEntry(LogWriter.E_WARNING, fileName, functionName, sessionId, message, args);
        }
        catch (Exception ex)
        {
            LogUtils.DumpDiag("LogWarning" + ":" + ex.Message);
        }
    }

    internal static void LogInformation(string fileName, string functionName, Int32 sessionId, string message, params object[] args)
    {
        try
        {
            LogWriter.AddLogEntry(LogWriter.E_INFO, fileName, functionName, sessionId, message, args);
        }
        catch (Exception ex)
        {
            LogUtils.DumpDiag("LogInformation" + ":" + ex.Message);
        }
    }

    internal static Int32 GetLogLevel()
    {
        try
        {
            return LogUtils.GetLogLevel();
        }
        catch (Exception ex)
        {
            LogUtils.DumpDiag("GetLogLevel" + ":" + ex.Message);
            // A failed read returns 0, the same value as the lowest level.
            return 0;
        }
    }

    internal static Int32 GetSessionLog()
    {
        try
        {
            return LogUtils.GetSessionLog();
        }
        catch (Exception ex)
        {
            LogUtils.DumpDiag("GetSessionLog" + ":" + ex.Message);
            // Returning 0 on failure makes IsSessionLoggingEnabled report session logging as
            // disabled.
            return 0;
        }
    }
}
