/*
 * The default LinesReader: it returns every line of an existing file and throws CsvParserException
 * naming the path when the file does not exist.
 */
using System.Collections.Generic;
using System.IO;

namespace WebMon.Upgrade.Common
{
    public class FileLinesReader : LinesReader
    {
        public IEnumerable<string> ReadLines(string filePath)
        {
            if (File.Exists(filePath))
                return File.ReadAllLines(filePath);
            throw new CsvParserException(string.Format("file not found: {0}", filePath));
        }
    }
}
