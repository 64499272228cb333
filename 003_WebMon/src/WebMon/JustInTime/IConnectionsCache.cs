/*
 * Contract for a cache of connection snapshots: adding a snapshot returns a DateTime, and
 * bandwidth usage is read over a given interval.
 */
using System;
using System.Collections.Generic;

using WebMon.Common.Data;

namespace WebMon.JustInTime
{
    public interface IConnectionsCache
    {
        DateTime AddConnectionsSnapshot(List<ConnectionData> connections);
        List<ConnectionData> GetLastConnectionsSnapshot();
        BandwidthUsage GetBandwidthUsage(TimeSpan interval);
        void TriggerCacheMaintenance();
        void Reset();
    }
}
