/*
 * Checks ResetableScheduler's round counting. Start runs the first round before returning, and a
 * Reset while active keeps the scheduler running. The series must end after three rounds, with the
 * start handler called once and the stop handler signalled.
 */
using System.Threading;
using WebMon.JustInTime;
using Xunit;

namespace WebMon.Tests.JustInTime
{
    public class ResetableSchedulerTests
    {
        [Fact]
        public void RunsRoundsUpToTheLimitAndResetExtendsTheSeries()
        {
            using (var scheduler = new ResetableScheduler())
            {
                int rounds = 0, starts = 0;
                var stopped = new SemaphoreSlim(0);
                scheduler.Initialize(() => rounds++, 1, 2);
                scheduler.SetStartHandler(() => starts++);
                scheduler.SetStopHandler(() => stopped.Release());

                scheduler.Start();
                Assert.Equal(1, rounds);
                scheduler.Reset();
                Assert.True(scheduler.IsActive());

                // The wait is capped at 30 seconds, so a scheduler that never stops fails the
                // test.
                Assert.True(stopped.Wait(30000));
                Assert.Equal(new[] { 3, 1 }, new[] { rounds, starts });
                Assert.False(scheduler.IsActive());
            }
        }
    }
}
