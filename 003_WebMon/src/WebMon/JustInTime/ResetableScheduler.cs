/*
 * Runs a worker delegate in rounds on a one-shot System.Timers.Timer that is re-armed after each
 * run until a round limit is reached. An optional start handler runs when a series of rounds
 * begins and an optional stop handler when it ends. Initialize must come first since it creates
 * the timer. Start runs a round at once on the caller's thread, later rounds run on timer threads,
 * and Reset sets the round count back to zero to extend the series. Worker exceptions are logged
 * and do not stop the schedule.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Timers;
using WebMon.Common.Logging;

namespace WebMon.JustInTime
{
    /// <summary>
    /// NonShared gives each importer its own instance, so schedules do not share counts or timers.
    /// </summary>
    [Export(typeof(IResetableScheduler))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ResetableScheduler : IResetableScheduler, IDisposable
    {
        private WorkerHandler workerHandler;

        private WorkerHandler startHandler;

        private WorkerHandler stopHandler;

        private uint intervalSeconds;

        private uint maximumIterations;

        private bool isStarted;

        private uint currentIteration;

        private Timer innerTimer;

        /// <summary>
        /// Serializes rounds and the start/stop state between the caller's thread and timer threads.
        /// </summary>
        private readonly object syncLock = new object();

        /// <summary>
        /// Cleared after every successful worker run and handed to Log.LogIf with each failure.
        /// </summary>
        private ErrState isLogWorkerHandlerError = new ErrState();

        /// <summary>
        /// AutoReset false makes the timer fire once per arming, and re-arming happens only after
        /// the worker returns, so rounds never overlap; defaults give one round a second for 60
        /// rounds.
        /// </summary>
        public void Initialize(WorkerHandler worker, uint scheduleIntervalInSeconds = 1, uint maximumIterations = 60)
        {
            isStarted = false;
            workerHandler = worker;
            intervalSeconds = scheduleIntervalInSeconds;
            this.maximumIterations = maximumIterations;
            innerTimer = new Timer();
            innerTimer.Interval = (intervalSeconds * 1000);
            innerTimer.AutoReset = false;
            innerTimer.Elapsed += new ElapsedEventHandler(innerTimer_Elapsed);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Setting the count to the limit makes IsActive false, so a callback already running
        /// finishes without re-arming the timer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                currentIteration = maximumIterations;
                innerTimer.Stop();
                innerTimer.Elapsed -= innerTimer_Elapsed;
                innerTimer.Dispose();
            }
        }

        /// <summary>
        /// The start handler runs only on the first Start of a series; each call runs one round
        /// immediately, which counts toward the limit.
        /// </summary>
        public void Start()
        {
            lock (syncLock)
            {
                if (!isStarted)
                {
                    isStarted = true;
                    LaunchHandler(startHandler);
                }
                TriggerRepeatableWorker();
            }
        }

        /// <summary>
        /// The finally block resets the count and re-arms even if the start handler throws, though
        /// the exception still propagates; the next round waits one interval.
        /// </summary>
        public void Reset()
        {
            lock (syncLock)
            {
                try
                {
                    if (!isStarted)
                    {
                        LaunchHandler(startHandler);
                        isStarted = true;
                    }
                }
                finally
                {
                    currentIteration = 0;
                    RescheduleRepeatableWorker();
                }
            }
        }

        public void SetStartHandler(WorkerHandler startHandler)
        {
            this.startHandler = startHandler;
        }

        public void SetStopHandler(WorkerHandler stopHandler)
        {
            this.stopHandler = stopHandler;
        }

        private void innerTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (syncLock)
            {
                TriggerRepeatableWorker();
            }
        }

        /// <summary>
        /// The count rises before the run, so with a limit of 60 the 60th run leaves it at 60 and
        /// ends the series; the finally block reschedules even if logging throws.
        /// </summary>
        private void TriggerRepeatableWorker()
        {
            currentIteration++;

            try
            {
                try
                {
                    this.workerHandler();
                    if (isLogWorkerHandlerError.State)
                    {
                        isLogWorkerHandlerError.State = false;
                    }
                }
                catch (Exception ex)
                {
                    Log.LogIf(isLogWorkerHandlerError, TraceEventType.Warning, 0, "Error while executing scheduled work: {0} - {1}", ex.Message, ex.StackTrace);
                }
            }
            finally
            {
                RescheduleRepeatableWorker();
            }
        }

        /// <summary>
        /// The stop handler runs once per series because isStarted is cleared right after it; a
        /// limit of 0 ends a series at once.
        /// </summary>
        private void RescheduleRepeatableWorker()
        {
            if (IsActive())
            {
                innerTimer.Enabled = true;

            }
            else
            {
                if (isStarted)
                {
                    LaunchHandler(stopHandler);
                    isStarted = false;
                }
            }
        }

        public bool IsActive()
        {
            return (currentIteration < maximumIterations);
        }

        /// <summary>
        /// A handler that was never set is ignored.
        /// </summary>
        private void LaunchHandler(WorkerHandler workerHandler)
        {
            if (workerHandler != null)
            {
                workerHandler();
            }
        }
    }
}
