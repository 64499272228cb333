/*
 * Exposes one shared TraceSource named WebMon.AgentListener for the listener's logging.
 */
using System.Diagnostics;
using WebMon.Common;

namespace WebMon.AgentListener
{
    // Provides access to a trace source for logging.
    class Log
    {
        /// <summary>
        /// Defaults to Warning, so the Information and Verbose traces in SocketListener are dropped
        /// unless configuration sets another level for this source.
        /// </summary>
        private static TraceSource traceSource = new TraceSource("WebMon.AgentListener", SourceLevels.Warning);

        /// <summary>
        /// Gets the trace source set at the SourceLevels.Warning level by default.
        /// </summary>
        public static TraceSource Trace
        {
            get
            {
                return traceSource;
            }
        }
    }
}
