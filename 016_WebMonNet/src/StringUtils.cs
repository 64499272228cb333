/*
 * Separator characters shared by the range parsers, plus a split helper that trims tokens and
 * drops blank ones.
 */
using System.Linq;

namespace WebMon.Net
{
    internal static class StringUtils
    {
        public static readonly char DashChar = '-';

        public static readonly char DotChar = '.';

        public static readonly char SlashChar = '/';

        public static readonly char WildChar = '*';

        public static string[] SplitAndTrim(this string target, char separator)
        {
            var tokens = target.Split(separator);
            // Example: " 10 . . * " split on '.' yields "10" and "*", so doubled or trailing
            // separators never produce empty tokens.
            return tokens.Where(s => !string.IsNullOrWhiteSpace(s.Trim())).Select(s => s.Trim()).ToArray();
        }
    }
}
