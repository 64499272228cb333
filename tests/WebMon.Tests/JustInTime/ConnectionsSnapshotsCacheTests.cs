/*
 * Feeds two connection snapshots two seconds apart through a settable clock, then checks the byte
 * rates and connection count over a time window.
 */
using System;
using System.Collections.Generic;
using WebMon.Common.Data;
using WebMon.Common.Interfaces;
using WebMon.JustInTime;
using Xunit;

namespace WebMon.Tests.JustInTime
{
    public class ConnectionsSnapshotsCacheTests
    {
        /// <summary>
        /// ITime whose current time the test sets directly through the public Now field, so the
        /// elapsed time is exact.
        /// </summary>
        class Clock : ITime
        {
            public DateTime Now = new DateTime(2026, 12, 1, 10, 0, 0);

            public DateTime GetCurrentTime()
            {
                return Now;
            }
        }

        [Fact]
        public void TwoSnapshotsGiveByteRatesAndConnectionCounts()
        {
            var clock = new Clock();
            var cache = new ConnectionsSnapshotsCache(clock);
            cache.AddConnectionsSnapshot(new List<ConnectionData> { new ConnectionData { ID = 1, URL = "http://a/", BytesReceived = 5000, BytesSent = 1000 } });
            clock.Now = clock.Now.AddSeconds(2);
            cache.AddConnectionsSnapshot(new List<ConnectionData>
            {
                new ConnectionData { ID = 1, URL = "http://a/", BytesReceived = 8000, BytesSent = 1400 },
                new ConnectionData { ID = 2, BytesReceived = 600 }
            });

            // The first snapshot gives no rates; the second 1500 + 300 down and 200 up per second; both in the window.
            var usage = cache.GetBandwidthUsage(TimeSpan.FromSeconds(10));
            // The window holds both snapshots, so the expected rates are averages over two: 1800 /
            // 2 = 900 down and 200 / 2 = 100 up, with 2 connections counted.
            Assert.Equal(new ulong[] { 900, 100, 2 }, new[] { usage.DownloadSpeed, usage.UploadSpeed, usage.ConnectionsCount });
            Assert.Single(cache.GetLastConnectionsSnapshot());
        }
    }
}
