/*
 * A source of text lines for a path. CsvSerializer reads through it, so lines can come from
 * somewhere other than a file on disk.
 */
using System.Collections.Generic;

namespace WebMon.Upgrade.Common
{
    public interface LinesReader
    {
        IEnumerable<string> ReadLines(string filePath);
    }
}
