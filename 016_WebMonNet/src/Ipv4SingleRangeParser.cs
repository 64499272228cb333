/*
 * Accepts a plain IPv4 address and returns it as both ends of a one-address range; malformed text
 * makes IPAddress.Parse throw.
 */
using System;
using System.Net;

namespace WebMon.Net
{
    internal class Ipv4SingleRangeParser : Ipv4RangeParser
    {
        public Tuple<IPAddress, IPAddress> Parse(string ipRange)
        {
            var singleAddress = IPAddress.Parse(ipRange);
            return Tuple.Create(singleAddress, singleAddress);
        }
    }
}
