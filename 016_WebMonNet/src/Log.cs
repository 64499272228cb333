/*
 * Holds one process-wide TraceSource named "WebMon.Net" that passes warnings and more severe
 * events.
 */
using System.Diagnostics;

namespace WebMon.Net
{
    class Log
    {
        private static TraceSource traceSource = new TraceSource("WebMon.Net", SourceLevels.Warning);
        public static TraceSource Trace { get { return Log.traceSource; } }
    }
}
