/*
 * Stand-in for the just-in-time data process (a server that can't be had here): the data it serves, handed in by
 * the example or test that starts it.
 */
using System;
using System.Collections.Generic;
using Contracts;

namespace JITServiceStub
{
    public class JITData
    {
        public List<JITSessionRecord> Sessions { get; set; } = new List<JITSessionRecord>();

        public List<QuotaEntity> Quotas { get; set; } = new List<QuotaEntity>();
    }

    /// <summary>
    /// One web session as the data process recorded it: who, where, what the policy did and the bytes moved.
    /// </summary>
    public class JITSessionRecord
    {
        public long Id { get; set; }
        public string Username { get; set; }
        public string Url { get; set; }
        public string Category { get; set; }
        public string Application { get; set; }
        public PolicyAction Action { get; set; }
        public string BlockingRule { get; set; }
        public string Threat { get; set; }
        public long BytesReceived { get; set; }
        public long BytesSent { get; set; }
        public long LatencyInMilliseconds { get; set; }
        public DateTime StartTime { get; set; }
    }
}
