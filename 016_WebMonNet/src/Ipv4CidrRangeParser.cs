using System;
using System.Net;

namespace WebMon.Net
{
    internal class Ipv4CidrRangeParser : Ipv4RangeParser
    {
        private IPAddress StartAddress { get; set; }
        private IPAddress EndAddress { get; set; }

        public Tuple<IPAddress, IPAddress> Parse(string ipRange)
        {
            var tokens = ipRange.SplitAndTrim(StringUtils.SlashChar);
            ValidateTokens(tokens);

            var baseAddress = IPAddress.Parse(tokens[0]);
            ConvertToAddressRange(baseAddress, ParsePrefix(tokens[1]));

            return Tuple.Create(StartAddress, EndAddress);
        }

        private static byte ParsePrefix(string token)
        {
            return byte.Parse(token);
        }

        private static void ValidateTokens(string[] tokens)
        {
            if (tokens.Length != 2)
            {
                throw new FormatException("Invalid CIDR range format");
            }
        }

        private void ConvertToAddressRange(IPAddress baseAddress, byte prefix)
        {
            var mask = (uint)GenerateMask(prefix);
            var numberAddress = ConvertAddressToUInt(baseAddress) & mask;

            StartAddress = new IPAddress(numberAddress);
            EndAddress = new IPAddress(numberAddress + ~mask);
        }

        public static int GenerateMask(byte prefix)
        {
            var result = SetSignificantBits(prefix);
            return IPAddress.HostToNetworkOrder(result);
        }

        private static int SetSignificantBits(byte bitsCount)
        {
            return bitsCount >= 32 ? -1 : ~(int)(uint.MaxValue >> bitsCount);
        }

        private static uint ConvertAddressToUInt(IPAddress address)
        {
            return BitConverter.ToUInt32(address.GetAddressBytes(), 0);
        }
    }
}
