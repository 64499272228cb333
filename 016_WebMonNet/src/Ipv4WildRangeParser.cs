/*
 * Expands a wildcard range whose last token is "*", such as "10.1.*", into its lowest and highest
 * IPv4 address. The numeric tokens fill the leading bytes, and the remaining bytes are zero for
 * the start and 255 for the end.
 */
using System;
using System.Linq;
using System.Net;

namespace WebMon.Net
{
    internal class Ipv4WildRangeParser : Ipv4RangeParser
    {
        public Tuple<IPAddress, IPAddress> Parse(string ipRange)
        {
            var tokens = ipRange.SplitAndTrim(StringUtils.DotChar);
            ValidateWildFormatTokens(tokens);

            var addressBuffer = ParseValidBytes(tokens);
            var startAddress = new IPAddress(addressBuffer);

            ReplaceWildBytesWithMax(addressBuffer, tokens.Length - 1);

            return Tuple.Create(startAddress, new IPAddress(addressBuffer));
        }

        private static void ReplaceWildBytesWithMax(byte[] addressBuffer, int wildPosition)
        {
            for (int i = wildPosition; i < 4; i++)
            {
                addressBuffer[i] = byte.MaxValue;
            }
        }

        private static byte[] ParseValidBytes(string[] tokens)
        {
            var addressBuffer = BitConverter.GetBytes(0);
            for (int i = 0; i < tokens.Length - 1; i++)
            {
                addressBuffer[i] = byte.Parse(tokens[i]);
            }
            return addressBuffer;
        }

        /// <summary>
        /// Exactly one "*" and two to four tokens are required; a "*" before the last token then
        /// fails in byte.Parse.
        /// </summary>
        private void ValidateWildFormatTokens(string[] tokens)
        {
            if (tokens.Length < 2 || tokens.Length > 4 ||
                tokens.Count(s => s == StringUtils.WildChar.ToString()) != 1)
            {
                throw new FormatException("Invalid wild range format");
            }
        }
    }
}
