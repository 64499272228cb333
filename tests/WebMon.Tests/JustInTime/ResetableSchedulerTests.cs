using System.Threading;
using WebMon.JustInTime;
using Xunit;

namespace WebMon.Tests.JustInTime
{
    public class ResetableSchedulerTests
    {
        [Fact]
        public void RunsRoundsUpToTheLimitAndResetRunsAnotherSeries()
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
                Assert.True(stopped.Wait(5000));
                Assert.Equal(2, rounds);
                Assert.False(scheduler.IsActive());

                scheduler.Reset();
                Assert.True(stopped.Wait(5000));
                Assert.Equal(new[] { 4, 2 }, new[] { rounds, starts });
            }
        }
    }
}
