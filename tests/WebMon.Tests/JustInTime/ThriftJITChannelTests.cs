/*
 * Reads each summary the channel offers over the stub's three sessions and checks the totals,
 * rankings and connection handling.
 */
using System.Collections.Generic;
using System.Linq;
using WebMon.JustInTime;
using Xunit;

namespace WebMon.Tests.JustInTime
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, which keeps fixtures that share the
    /// fixed pipe name from overlapping.
    /// </summary>
    [Collection("JIT pipe")]
    public class ThriftJITChannelTests
    {
        [Fact]
        public void ChannelGetsTheDataProcessAnswersOverThePipe()
        {
            using (var jit = new JITParts())
            {
                var channel = jit.Get<IJITChannel>();
                channel.ConfigureTimeSlot(2000);
                var bandwidth = channel.GetBandwidthDataInfo();
                // 12000000 is the sum of the two allowed sessions' received bytes; the expected
                // throughput is half of that.
                Assert.Equal(12000000, bandwidth.TotalDownloadInBytes);
                Assert.Equal(6000000, bandwidth.DownloadThroughputInBytes);
                var sessions = channel.GetWebSessionsCount();
                Assert.Equal(new long[] { 2, 1 }, new[] { sessions.Allowed, sessions.Blocked });
                Assert.Equal(2, channel.GetMonitoredUsers());
                Assert.Equal(new[] { "bob", "alice" }, channel.GetTopUsersByBandwidth(5).Items.Select(i => i.Key));
                // The category total counts both directions: 9000000 received plus 300000 sent.
                Assert.Equal(new KeyValuePair<string, long>("Streaming", 9300000), channel.GetTopCategoriesByBandwidth(1).Items.Single());
                Assert.Equal(new KeyValuePair<string, long>("No games", 1), channel.GetTopBlockingRules().Rules.Single());
                Assert.Equal(1, channel.GetWebSecurityStatus().ThreatsBlocked);
                var bob = channel.GetLicensedUsers().Single(u => u.Name == "bob");
                Assert.Equal(JITParts.BobLastSeen, bob.LastSeen);

                Assert.Empty(channel.GetActiveConnections());
                channel.StartActiveWebSessionMonitoring(60);
                channel.TerminateConnection(3);
                // Before monitoring starts, no connections are reported; after it starts,
                // terminating session 3 leaves sessions 1 and 2.
                Assert.Equal(new long[] { 1, 2 }, channel.GetActiveConnections().Select(c => c.ID));
            }
        }
    }
}
