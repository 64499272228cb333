/*
 * Marks one activity in a TraceSource: a Start event and a new correlation activity id when it is
 * created, a Stop event and the caller's activity id back when it is disposed.
 */
using System;
using System.Diagnostics;

namespace WebMon.Common
{
    public class ActivityTracerScope : IDisposable
    {
        private readonly TraceSource traceSource;
        private readonly string activityName;
        private readonly Guid previousActivityId;

        public ActivityTracerScope(TraceSource traceSource, string activityName)
        {
            this.traceSource = traceSource;
            this.activityName = activityName;
            this.previousActivityId = Trace.CorrelationManager.ActivityId;
            Trace.CorrelationManager.ActivityId = Guid.NewGuid();
            this.traceSource.TraceEvent(TraceEventType.Start, 0, this.activityName);
        }

        public void Dispose()
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0, this.activityName);
            Trace.CorrelationManager.ActivityId = this.previousActivityId;
        }
    }
}
