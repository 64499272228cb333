/*
 * Holds one process-wide TraceSource named "WebMonDataImporterTool" that passes warnings and more
 * severe events, and the event ids its callers give.
 */
using System.Diagnostics;

namespace WebMonDataImporterTool
{
    class Log
    {
        public enum Event
        {
            Issue = 1,
        }

        private static TraceSource traceSource = new TraceSource("WebMonDataImporterTool", SourceLevels.Warning);
        public static TraceSource Trace { get { return Log.traceSource; } }
    }
}
