using System;

namespace WebMon.Common.Data
{
    /// <summary>
    /// Traffic totals, current throughput and latency as the just-in-time data process measured them at TimePoint (UTC).
    /// </summary>
    public class BandwidthDataInfo
    {
        public long TotalDownloadInBytes { get; set; }

        public long TotalUploadInBytes { get; set; }

        public long DownloadThroughputInBytes { get; set; }

        public long UploadThroughputInBytes { get; set; }

        public long LatencyInMilliseconds { get; set; }

        public DateTime TimePoint { get; set; }
    }
}
