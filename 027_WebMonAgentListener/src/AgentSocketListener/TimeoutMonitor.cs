/*
 * Periodically scans the registered socket event args and calls the timeout handler for each one
 * whose current operation has run longer than the timeout. Each operation's start time is read
 * atomically from lastOperationStartTicks on its DataHoldingUserToken, and a value of zero is
 * skipped. The timer is one-shot and rearms itself after each scan, so scans never overlap.
 * StartMonitorTimer must be called once to begin the cycle.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using System.Timers;

namespace WebMon.AgentListener.AgentSocketListener
{
    internal sealed class TimeoutMonitor : IDisposable
    {
        private System.Timers.Timer timer;
        private long timeoutTicks;
        private Action<SocketAsyncEventArgs> timeoutHandler;
		private List<SocketAsyncEventArgs> monitoredSAEA;

        public TimeoutMonitor(Action<SocketAsyncEventArgs> timeoutHandler, int checkIntervalMiliseconds, long timeoutMiliseconds)
        {
			monitoredSAEA = new List<System.Net.Sockets.SocketAsyncEventArgs>();
            // Converts milliseconds to DateTime ticks to match DateTime.Now.Ticks in the scan; for
            // example, 30000 ms becomes 300,000,000 ticks.
            timeoutTicks = timeoutMiliseconds * TimeSpan.TicksPerMillisecond;
            this.timeoutHandler = timeoutHandler;
            timer = new System.Timers.Timer(checkIntervalMiliseconds);
            timer.AutoReset = false;
            timer.Elapsed += Timer_Elapsed;
        }

        public void StartMonitorTimer()
        {
            timer.Start();
        }

        public void AddSAEAToMonitorableObjects(SocketAsyncEventArgs saea)
        {
			monitoredSAEA.Add(saea);
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
			long now = DateTime.Now.Ticks;
            try
            {
                foreach (var saea in monitoredSAEA)
                {
                    var tok = saea.UserToken as DataHoldingUserToken;
                    if(tok != null)
                    {
                        long socketStartTicks = Interlocked.Read(ref tok.lastOperationStartTicks);
                        // The comparison is strict, so an operation that has run for exactly the
                        // timeout has not yet expired.
                        if(socketStartTicks != 0 && (now - socketStartTicks) > timeoutTicks)
                        {
                            timeoutHandler(saea);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0,
                    "Error calling TimeoutManager's timeoutHandler: {0}", exc);
            }

            // The timer is rearmed even after an exception, because AutoReset is off and the timer
            // would otherwise stay stopped.
            timer.Start();
        }

        public void Dispose()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
            }

            if (monitoredSAEA != null)
            {
                monitoredSAEA.Clear();
            }
        }
    }
}
