/*
 * Parses IPv4 range strings into IPRange objects and answers questions about them. Parse passes
 * the text to Ipv4MultiFormatRangeParser, which picks a format-specific parser from the characters
 * in the string, runs it, and rejects ranges whose start is above their end. Membership tests and
 * address listing turn addresses into 32-bit big-endian integers so ranges can be compared and
 * counted as numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using WebMon.Common.Data;

namespace WebMon.Net
{
    public class IPRangeHelper
    {
        public static IPRange Parse(string ipRangeString)
        {
            var parser = new Ipv4MultiFormatRangeParser();
            var parsedRange = parser.Parse(ipRangeString);
            
            var ipRange = new IPRange { StartAddress = parsedRange.Item1, EndAddress = parsedRange.Item2 };
            return ipRange;
        }

        /// <summary>
        /// Any exception from parsing, including FormatException from range validation, gives false
        /// and a null result.
        /// </summary>
        public static bool TryParse(string ipString, out IPRange result)
        {
            try
            {
                result = Parse(ipString);
                return true;
            }
            catch (Exception) { }

            result = null;
            return false;
        }

        /// <summary>
        /// Text that is not an address counts as out of range. Bounds are inclusive, so
        /// StartAddress and EndAddress themselves match.
        /// </summary>
        public static bool IsInRange(string ipString, IPRange ipRange)
        {
            IPAddress ipAddress;
            if (IPAddress.TryParse(ipString, out ipAddress) == false)
            {
                return false;
            }

            return Compare(ipAddress, ipRange.StartAddress) >= 0 &&
                Compare(ipAddress, ipRange.EndAddress) <= 0;
        }

        //inefficient
        public static List<string> IPRangeToIPList(IPRange ipRange)
        {
            var addresses = new List<string>();

            var allIPs = GetAllIPs(ipRange);
            addresses = allIPs.Select(ip =>
            { 
                var str = ip.ToString();
                return str;
            }).ToList();
            
            return addresses;
        }

        /// <summary>
        /// Counts the addresses from the byte arrays, then makes each one by adding an offset to
        /// the start as an integer and splitting it back into four bytes, most significant first.
        /// Math.Max keeps the list capacity valid if the count is negative.
        /// </summary>
        static IEnumerable<IPAddress> GetAllIPs(IPRange ipRange)
        {
            var rangeStartBytes = ipRange.StartAddress.GetAddressBytes();
            var rangeEndBytes = ipRange.EndAddress.GetAddressBytes();

            int ipAddressesCount = GetIPRangeCount(rangeStartBytes, rangeEndBytes);
            var ipList = new List<IPAddress>(Math.Max(ipAddressesCount, 0));

            uint rangeStart = ToUint(ipRange.StartAddress);
            for (int i = 0; i < ipAddressesCount; i++)
            {
                uint ip = rangeStart + (uint)i;
                ipList.Add(new IPAddress(new byte[] { (byte)(ip >> 24), (byte)(ip >> 16), (byte)(ip >> 8), (byte)ip }));
            }

            return ipList;
        }

        const int iPV4AddressBytes = 4;

        static int GetIPRangeCount(byte[] startAddress, byte[] endAddress)
        {
            long count = 0;
            for (int i = 0; i < iPV4AddressBytes; i++)
            {
                count = count * 256 + endAddress[i] - startAddress[i];
            }
            return (int)(count + 1);
        }


        static uint ToUint(IPAddress IP)
        {
            uint outIp = 0;
            byte[] bytes = IP.GetAddressBytes();
            outIp = (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
            return outIp;
        }

        /// <summary>
        /// Returns 1, -1 or 0 from comparing the packed values.
        /// </summary>
        static int Compare(IPAddress IP1, IPAddress IP2)
        {
            uint o_IP1 = ToUint(IP1);
            uint o_IP2 = ToUint(IP2);

            if (o_IP1 != o_IP2)
            {
                return o_IP1 >= o_IP2 ? 1 : -1;
            }

            return 0;
        } 
    }


    /// <summary>
    /// Supports:
    /// CIDR format
    /// single IP
    /// dash format
    /// wild char
    /// </summary>
    class Ipv4MultiFormatRangeParser : Ipv4RangeParser
    {
        public Tuple<IPAddress, IPAddress> Parse(string ipRange)
        {
            var innerParser = CreateInnerParser(ipRange);
            var result = innerParser.Parse(ipRange);
            ValidateRange(result);
            return result;
        }

        //gets right implementation of IPRangeParser to convert string to address range
        static Ipv4RangeParser CreateInnerParser(string range)
        {
            // The checks run in this order, so a string holding both a dash and a slash is parsed
            // as a dash range. The wildcard counts only at the end.
            if (range.Contains(StringUtils.DashChar))
            {
                return new Ipv4DashRangeParser(); //dash
            }
            if (range.Contains(StringUtils.SlashChar))
            {
                return new Ipv4CidrRangeParser(); //CIDR
            }
            if (range.EndsWith(StringUtils.WildChar.ToString()))
            {
                return new Ipv4WildRangeParser(); //Wild
            }
            return new Ipv4SingleRangeParser(); //single address
        }

        /// <summary>
        /// Throws FormatException when the start address is numerically above the end.
        /// </summary>
        static void ValidateRange(Tuple<IPAddress, IPAddress> result)
        {
            uint startIp = ConvertAddressToUIntNetworkOrder(result.Item1);
            uint endIp = ConvertAddressToUIntNetworkOrder(result.Item2);

            if (startIp > endIp)
            {
                throw new FormatException("Invalid range");
            }
        }        

        static uint ConvertAddressToUIntNetworkOrder(IPAddress address)
        {
            // Reversing the bytes before BitConverter gives the big-endian value on a
            // little-endian machine, the same number ToUint produces.
            var ipAdressuInt = BitConverter.ToUInt32(address.GetAddressBytes().Reverse().ToArray(), 0);
            return ipAdressuInt;
        }
    }   


    class Ipv4DashRangeParser : Ipv4RangeParser
    {
        public Tuple<IPAddress, IPAddress> Parse(string ipRange)
        {
            // The text must split into exactly two parts around the dash.
            var ipSplit = StringUtils.SplitAndTrim(ipRange, StringUtils.DashChar);
            if (ipSplit.Length != 2)
            {
                throw new FormatException("Invalid dash range format");
            }

            var startAddress = IPAddress.Parse(ipSplit[0]);
            if (ipSplit[1].Contains(StringUtils.DotChar))
            {
                var endAddress = IPAddress.Parse(ipSplit[1]);
                return Tuple.Create(startAddress, endAddress);
            }

            return Tuple.Create(startAddress, ChangeAddressLastByte(startAddress, byte.Parse(ipSplit[1])));
        }

        /// <summary>
        /// Copies the address bytes and replaces only the final byte.
        /// </summary>
        static IPAddress ChangeAddressLastByte(IPAddress source, byte lastByte)
        {
            var sourceBytes = source.GetAddressBytes();
            sourceBytes[sourceBytes.Length - 1] = lastByte;
            return new IPAddress(sourceBytes);
        }
    }
}
