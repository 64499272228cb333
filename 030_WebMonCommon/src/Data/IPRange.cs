using System.Net;

namespace WebMon.Common.Data
{
    /// <summary>
    /// An inclusive IPv4 address range; a single address has the same start and end.
    /// </summary>
    public class IPRange
    {
        public IPAddress StartAddress { get; set; }

        public IPAddress EndAddress { get; set; }
    }
}
