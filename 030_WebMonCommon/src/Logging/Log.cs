/*
 * The shared TraceSource named WebMon for the common components' logging.
 */
using System.Diagnostics;

namespace WebMon.Common.Logging
{
    public static class Log
    {
        private static readonly TraceSource traceSource = new TraceSource("WebMon", SourceLevels.Warning);

        public static TraceSource Trace
        {
            get { return traceSource; }
        }

        /// <summary>
        /// Traces the event only if errState is not yet set, then sets it, so the same error is not logged again until
        /// the caller clears errState.State.
        /// </summary>
        public static void LogIf(ErrState errState, TraceEventType eventType, int id, string format, params object[] args)
        {
            if (!errState.State)
            {
                errState.State = true;
                traceSource.TraceEvent(eventType, id, format, args);
            }
        }
    }
}
