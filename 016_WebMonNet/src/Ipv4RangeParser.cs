/*
 * Common contract for the single, CIDR and wildcard IPv4 parsers, each returning a start and end
 * address.
 */
using System;
using System.Net;

namespace WebMon.Net
{
    internal interface Ipv4RangeParser
    {
        Tuple<IPAddress, IPAddress> Parse(string ipRange);
    }
}
