namespace WebMon.Common.Data
{
    /// <summary>
    /// Download and upload speeds in bytes per second and the number of connections over an interval.
    /// </summary>
    public class BandwidthUsage
    {
        public ulong DownloadSpeed { get; set; }

        public ulong UploadSpeed { get; set; }

        public ulong ConnectionsCount { get; set; }
    }
}
