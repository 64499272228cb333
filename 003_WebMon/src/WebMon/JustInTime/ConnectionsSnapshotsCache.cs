/*
 * Turns each incoming list of connections into one record of per-second byte rates and connection
 * counts, queues those records, and keeps the latest list keyed by connection ID.
 * AddConnectionsSnapshot compares every connection with its entry in the previous list to get its
 * rate, then replaces that list. GetBandwidthUsage averages the records inside a requested window
 * and blends the average with the speeds it returned last time. TriggerCacheMaintenance trims the
 * queue by size and age, at most once every few seconds. The queue is also the lock that guards
 * the queue, the previous list and its time, and all times come from the injected ITime.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using WebMon.Common.Data;
using WebMon.Common.Interfaces;

namespace WebMon.JustInTime
{
    /// <summary>
    /// CreationPolicy.Shared makes MEF give one instance to every importer, so all callers feed and
    /// read the same queue and snapshot.
    /// </summary>
    [Export(typeof(IConnectionsCache))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ConnectionsSnapshotsCache : IConnectionsCache
    {
        #region Fields

        /// <summary>
        /// Records are enqueued with the current time as they arrive, so the head is always the
        /// oldest; cleanup relies on this by inspecting only the head.
        /// </summary>
        private Queue<BandwidthStatistics> statisticsDataPoints;

        /// <summary>
        /// Replaced as a whole by every non-null snapshot; it supplies the byte counts to subtract
        /// and the list returned by GetLastConnectionsSnapshot.
        /// </summary>
        private Dictionary<long, ConnectionData> previousConnectionsSnapshot;

        /// <summary>
        /// Rates are divided by the seconds between this time and the current snapshot's time.
        /// </summary>
        private DateTime previousConnectionsSnapshotTime;

        /// <summary>
        /// Starting at MinValue makes the first maintenance call always clean up.
        /// </summary>
        private DateTime lastCleanupTime;

        private ITime time;

        private Settings settings;

        /// <summary>
        /// These start at zero and hold the speeds from the previous GetBandwidthUsage call, which
        /// form the base of the next blend.
        /// </summary>
        private double previousDownloadSpeed;

        private double previousUploadSpeed;

        /// <summary>
        /// Stays false until the first snapshot has been processed, so the first snapshot (or the
        /// first after Reset) yields counts but zero byte rates, having nothing to subtract from.
        /// </summary>
        bool atLeastOneSnapshotRead;

        #endregion Fields

        #region Constructors

        [ImportingConstructor]
        public ConnectionsSnapshotsCache(ITime time)
        {
            this.time = time;
            this.settings = new Settings();
            this.previousConnectionsSnapshot = new Dictionary<long, ConnectionData>();
            this.lastCleanupTime = DateTime.MinValue;

            this.statisticsDataPoints = new Queue<BandwidthStatistics>();

            this.atLeastOneSnapshotRead = false;
        }

        #endregion Constructors

        #region Classes

        class Settings
        {
            /// <summary>
            /// Cleanup runs only when strictly more than this many seconds have passed since the
            /// last one.
            /// </summary>
            public int CleanupIntervalInSeconds = 3;

            /// <summary>
            /// A queued record this many seconds old or older is dropped at cleanup.
            /// </summary>
            public uint SecondsBeforeStale = 15;

            /// <summary>
            /// The queue is cut to this size only at cleanup, so between cleanups it can hold more.
            /// </summary>
            public byte MaximumSnapshots = 15;
        }

        /// <summary>
        /// Share of the newly averaged speed in the blend; the rest comes from the previous result,
        /// so 1.0 means no smoothing.
        /// </summary>
        public struct WeightingFactor
        {
            public const double Default = 1.0;

            public const double OneSecondInterval = 0.3;

            public const double ThreeSecondsInterval = 0.5;

            public const double FiveSecondsInterval = 0.8;

            public const double TenSecondsInterval = 1.0;
        }

        /// <summary>
        /// One record per snapshot; the byte fields hold bytes per second summed over that
        /// snapshot's connections, not running totals.
        /// </summary>
        class BandwidthStatistics
        {
            public DateTime Timestamp = DateTime.MinValue;

            public ulong TotalBytesReceived;

            public ulong TotalBytesSent;

            public ulong TotalConnections;

            public ulong NewConnections;
        }

        #endregion Classes

        #region Interface

        /// <summary>
        /// The flag is set only after computing, so the very first snapshot contributes connection
        /// counts but no byte rates; the returned time is the record's timestamp.
        /// </summary>
        public DateTime AddConnectionsSnapshot(List<ConnectionData> snapshot)
        {
            var now = time.GetCurrentTime();

            BandwidthStatistics statistics;
            lock (statisticsDataPoints)
            {
                statistics = ComputeBandwidthStatistics(snapshot, now);
                statisticsDataPoints.Enqueue(statistics);
                atLeastOneSnapshotRead = true;
            }

            return now;
        }

        /// <summary>
        /// Returns a new list of connections with a non-empty URL from the latest snapshot, or an
        /// empty list before the first snapshot or after Reset.
        /// </summary>
        public List<ConnectionData> GetLastConnectionsSnapshot()
        {
            var connections = new List<ConnectionData>();

            lock (statisticsDataPoints)
            {
                if (atLeastOneSnapshotRead)
                {
                    connections = previousConnectionsSnapshot.Values.Where(con => !string.IsNullOrEmpty(con.URL)).ToList();
                }
            }

            return connections;
        }

        /// <summary>
        /// Averages the per-snapshot rates of records inside the window, then blends with the last
        /// result; connection count is the connections present at the window's start plus those
        /// that appeared later.
        /// </summary>
        public BandwidthUsage GetBandwidthUsage(TimeSpan interval)
        {
            var usage = new BandwidthUsage();
            var now = time.GetCurrentTime();

            ulong totalConnectionsInInterval = 0;
            var downloadSpeed = 0d;
            var uploadSpeed = 0d;
            lock (statisticsDataPoints)
            {
                uint samples = 0;
                ulong totalBytesReceived = 0;
                ulong totalBytesSent = 0;
                // Elapsed time is truncated to whole seconds and must be below this, so for a
                // 3-second interval a record 3.9 seconds old counts and one 4.0 seconds old does
                // not.
                var intervalInSeconds = (ulong)(interval.TotalSeconds + 1);
                foreach (var statistics in statisticsDataPoints)
                {
                    if (IsWithinInterval(intervalInSeconds, now, statistics))
                    {
                        // The oldest matching record contributes all its connections and later
                        // ones only new ones; for 10, then 2 new, then 1 new, the count is 13.
                        var accountForInitialConnections = (samples == 0);
                        totalConnectionsInInterval += accountForInitialConnections ? statistics.TotalConnections : statistics.NewConnections;
                        totalBytesReceived += statistics.TotalBytesReceived;
                        totalBytesSent += statistics.TotalBytesSent;
                        samples++;
                    }
                }

                if (samples != 0)
                {
                    // Integer division before conversion truncates, so 1001 bytes over 2 samples
                    // gives 500.
                    downloadSpeed = (totalBytesReceived / samples);
                    uploadSpeed = (totalBytesSent / samples);
                }

                // For a 1-second interval with 1000 before and 2000 now the result is 0.7×1000 +
                // 0.3×2000 = 1300; intervals other than 1, 3, 5 or 10 whole seconds take 1.0.
                var weightingFactor = GetAverageWeightingFactor((int)interval.TotalSeconds);
                downloadSpeed = previousDownloadSpeed * (1.0 - weightingFactor) + downloadSpeed * weightingFactor;
                uploadSpeed = previousUploadSpeed * (1.0 - weightingFactor) + uploadSpeed * weightingFactor;
            }
            // Stored whatever the interval, so calls with different intervals blend with each
            // other's results.
            previousDownloadSpeed = downloadSpeed;
            previousUploadSpeed = uploadSpeed;

            // Math.Round rounds halves to the even neighbour, so 2.5 becomes 2.
            usage.DownloadSpeed = (ulong)(Math.Round(downloadSpeed));
            usage.UploadSpeed = (ulong)(Math.Round(uploadSpeed));
            usage.ConnectionsCount = totalConnectionsInInterval;

            return usage;
        }

        private static double GetAverageWeightingFactor(int interval)
        {
            switch (interval)
            {
                case 1: return WeightingFactor.OneSecondInterval;
                case 3: return WeightingFactor.ThreeSecondsInterval;
                case 5: return WeightingFactor.FiveSecondsInterval;
                case 10: return WeightingFactor.TenSecondsInterval;
                default: return WeightingFactor.Default;
            }
        }

        private static bool IsWithinInterval(ulong samplingInterval, DateTime now, BandwidthStatistics statistics)
        {
            ulong secondsElapsedSinceSnapshot = (ulong)((now - statistics.Timestamp).TotalSeconds);
            return secondsElapsedSinceSnapshot < samplingInterval;
        }

        /// <summary>
        /// Clears the previous snapshot and the flag but keeps queued records and previous speeds;
        /// the next snapshot is then treated as the first, with every connection counted as new.
        /// </summary>
        public void Reset()
        {
            lock (statisticsDataPoints)
            {
                this.atLeastOneSnapshotRead = false;
                this.previousConnectionsSnapshot.Clear();
                previousConnectionsSnapshotTime = DateTime.MinValue;
            }
        }

        public void TriggerCacheMaintenance()
        {
            var now = time.GetCurrentTime();

            if(IsCleanupTime(now))
            {
                CleanupCache();
                lastCleanupTime = now;
            }
        }

        #endregion Interface

        #region Private

        /// <summary>
        /// With the 3-second setting, a call exactly 3.0 seconds after the last cleanup does
        /// nothing and one at 3.1 cleans.
        /// </summary>
        private bool IsCleanupTime(DateTime now)
        {
            var secondsSinceLastCleanup = (now - lastCleanupTime).TotalSeconds;
            return (secondsSinceLastCleanup > settings.CleanupIntervalInSeconds);
        }

        private void CleanupCache()
        {
            lock (statisticsDataPoints)
            {
                // Removes from the head while the queue is too long or the head is stale; since
                // the head is the oldest, stopping at a fresh head leaves only fresh records.
                while (statisticsDataPoints.Count > settings.MaximumSnapshots || IsFirstDataPointStale())
                {
                    statisticsDataPoints.Dequeue();
                }
            }
        }

        private bool IsFirstDataPointStale()
        {
            // An empty queue counts as not stale, which ends the cleanup loop.
            if (statisticsDataPoints.Count == 0)
            {
                return false;
            }

            var firstDataPoint = statisticsDataPoints.Peek();
            var secondsSinceFirstSnapshot = (time.GetCurrentTime() - firstDataPoint.Timestamp).TotalSeconds;
            var maximumAgeReached = (secondsSinceFirstSnapshot >= settings.SecondsBeforeStale);

            return maximumAgeReached;
        }

        /// <summary>
        /// A null snapshot yields a timestamped record of zeros and keeps the previous snapshot, so
        /// the next one is compared with the last non-null list and its elapsed time counts from
        /// then.
        /// </summary>
        private BandwidthStatistics ComputeBandwidthStatistics(List<ConnectionData> connections, DateTime now)
        {
            var statistics = new BandwidthStatistics();
            statistics.Timestamp = now;

            if (connections == null)
            {
                return statistics;
            }

            var currentSnapshot = new Dictionary<long, ConnectionData>();
            foreach (var connection in connections)
            {
                // Dictionary.Add throws on a repeated ID, which leaves the previous snapshot
                // unchanged and enqueues nothing.
                currentSnapshot.Add(connection.ID, connection);
                UpdateBandwidthStatistics(statistics, connection, now);
            }

            // The swap comes after the loop because each connection above is compared with the old
            // snapshot.
            previousConnectionsSnapshot = currentSnapshot;
            previousConnectionsSnapshotTime = now;

            return statistics;
        }

        /// <summary>
        /// Rate is the counter difference divided by seconds since the previous snapshot rounded to
        /// hundredths: 5000 then 8000 bytes over 2.0 seconds adds 1500.
        /// </summary>
        private void UpdateBandwidthStatistics(BandwidthStatistics statistics, ConnectionData connection, DateTime now)
        {
            var isNewConnection = IsNewConnection(connection);

            if (atLeastOneSnapshotRead)
            {
                var secondsElapsedSinceLatestSnapshot = Math.Round((now - previousConnectionsSnapshotTime).TotalSeconds, 2);
                var previousConnection = GetPreviousConnectionOrDefault(connection.ID, isNewConnection);

                statistics.TotalBytesReceived += (ulong)((connection.BytesReceived - previousConnection.BytesReceived) / secondsElapsedSinceLatestSnapshot);
                statistics.TotalBytesSent += (ulong)((connection.BytesSent - previousConnection.BytesSent) / secondsElapsedSinceLatestSnapshot);
            }

            statistics.TotalConnections++;
            statistics.NewConnections += (uint)(isNewConnection ? 1 : 0);
        }

        /// <summary>
        /// A connection absent from the previous snapshot is compared with zero counters, so all
        /// its bytes count as traffic of this interval.
        /// </summary>
        private ConnectionData GetPreviousConnectionOrDefault(long connectionId, bool isNewConnection)
        {
            if (isNewConnection)
            {
                return new ConnectionData()
                {
                    ID = connectionId,
                    BytesReceived = 0,
                    BytesSent = 0
                };
            }

            return previousConnectionsSnapshot[connectionId];
        }

        private bool IsNewConnection(ConnectionData connection)
        {
            var isNewConnection = true;
            // Presence of the ID alone decides newness.
            if (previousConnectionsSnapshot != null && previousConnectionsSnapshot.ContainsKey(connection.ID))
            {
                isNewConnection = false;
            }

            return isNewConnection;
        }

        #endregion Private
    }
}
