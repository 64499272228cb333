using System;

namespace WebMon.Common.Data
{
    /// <summary>
    /// One web connection (session) and its byte counters so far.
    /// </summary>
    public class ConnectionData
    {
        public long ID { get; set; }

        public string UserName { get; set; }

        public string URL { get; set; }

        public long BytesReceived { get; set; }

        public long BytesSent { get; set; }

        public DateTime StartTime { get; set; }
    }
}
