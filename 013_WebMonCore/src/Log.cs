/*
 * Holds one process-wide TraceSource named "WebMon.Core" that passes warnings and more severe
 * events.
 */
using System.Diagnostics;

namespace WebMon.Core
{
    class Log
    {
        private static TraceSource traceSource = new TraceSource("WebMon.Core", SourceLevels.Warning);
        public static TraceSource Trace { get { return Log.traceSource; } }
    }
}
