/*
 * Parses one line of an FTP LIST reply in either the Windows form "08-20-13  01:25AM  92984
 * 1360.pdf" or the Unix "ls -l" form. GetLineType picks the form from the character positions, and
 * the matching parser splits the line on spaces and tabs to read fixed columns into LSLineData.
 * The name is cut from the raw line, so spaces inside it survive, and ExtractTypeAndEsc then
 * splits off symlink targets. Any parse failure is logged and gives null.
 */
using System;
using System.Globalization;
using System.Web;

namespace FtpClient
{
    public enum LineType
    {
        Windows,
        Linux,
        None
    }

    public enum LSItemType
    {
        Directory,
        File,
        Link
    }

    /// <summary>
    /// Date and Time hold display strings, Size holds HTML-ready text, and EscName is the
    /// URL-path-encoded name or link target used in the href.
    /// </summary>
    public class LSLineData
    {
        public string Date;
        public string Time;
        public string Size;
        public string Name;
        public string EscName;
        public LSItemType ItemType = LSItemType.File;
    }

    public class LSParser
    {
        //08-20-13  01:25AM                92984 1360.pdf
        //08-20-13  01:12AM       <DIR>          __PAWS
        public static LSLineData ParseLine(string lsLine)
        {
            LineType line = GetLineType(lsLine);
            switch (line)
            {
                case LineType.Windows:
                    return ParseWindowsLine(lsLine);
                case LineType.Linux:
                    return ParseLinuxLine(lsLine);
                default:
                    return null;
            }
        }

        private static LSLineData ParseWindowsLine(string lsLine)
        {
            try
            {
                LSLineData data = new LSLineData();
                string[] parts = lsLine.Split(new string[] { " ", "\t" }, StringSplitOptions.RemoveEmptyEntries);

                // Windows columns are date, time, size or "<DIR>", then the name.
                if (parts[2].Contains("<DIR>"))
                {
                    data.ItemType = LSItemType.Directory;
                }
                data.Size = parts[2];
                if (LSItemType.File == data.ItemType)//if file, format size
                {
                    FormatSize(ref data.Size);
                }                

                // "08-20-13" becomes "Aug 20 2013", and the 12-hour time is rewritten as 24-hour
                // "HH:mm".
                data.Date = DateTime.ParseExact(parts[0], "MM-dd-yy", CultureInfo.InvariantCulture).ToString("MMM dd yyyy");
                data.Time = DateTime.Parse(parts[1], CultureInfo.InvariantCulture).ToString("HH:mm");
                //rest is file name
                data.Name = GetNameFromLine(lsLine, parts, 3);
                ExtractTypeAndEsc(ref data);
                return data;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException("FtpClient\\LSParser.cs", "ParseWindowsLine", -1, ex);
            }
            return null;
        }

        //drwxr-xr-x   11 user     group       4096 Aug 20 01:56 31-05-2011
        //-rw-r--r--    1 user     group       4096 Jul 23  2011 26-07-2011
        private static LSLineData ParseLinuxLine(string lsLine)
        {
            try
            {
                LSLineData data = new LSLineData();
                string[] parts = lsLine.Split(new string[] { " ", "\t" }, StringSplitOptions.RemoveEmptyEntries);

                // The first character of the permissions column gives the type: 'd' for a
                // directory, 'l' for a link, anything else a file.
                if ('d' == parts[0][0])
                {
                    data.ItemType = LSItemType.Directory;
                }
                else if ('l' == parts[0][0])
                {
                    data.ItemType = LSItemType.Link;
                }

                int nPos = 0;
                int n;
                // In the usual layout the size is the fifth column. When parts[3] already parses
                // as an integer, it is taken as the size and every later column index moves down
                // by one.
                if (int.TryParse(parts[3], out n)) 
                {//some ftp servers (Blue hosting) give extra permission info
                    nPos = -1;
                }

                data.Size = parts[4 + nPos];
                FormatSize(ref data.Size);
                // A "HH:mm" column means the year is omitted: "Aug 20 01:56" gets the current
                // year. Otherwise the column is the year, as in "Jul 23 2011", with time "00:00".
                // The {1,2} format pads single-digit days, as in "Jul  5".
                if (parts[7 + nPos].Contains(":"))
                {
                    data.Date = string.Format("{0} {1,2} {2}", parts[5 + nPos], parts[6 + nPos], DateTime.Now.Year);
                    data.Time = parts[7 + nPos];
                }
                else
                {
                    data.Date = string.Format("{0} {1,2} {2}", parts[5 + nPos], parts[6 + nPos], parts[7 + nPos]);
                    data.Time = "00:00";
                }

                //rest is file name
                data.Name = GetNameFromLine(lsLine, parts, 8 + nPos);
                ExtractTypeAndEsc(ref data);
                return data;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException("FtpClient\\LSParser.cs", "ParseLinuxLine", -1, ex);
            }

            return null;
        }

        private static void ExtractTypeAndEsc(ref LSLineData data)
        {
            if (data.Name.Contains(" -> "))
            {
                data.ItemType = LSItemType.Link;
            }

            if (data.ItemType == LSItemType.Link)
            {
                // For "ln -> /t/x", the text after the last "->" plus its space, "/t/x", becomes
                // EscName, and Name becomes "ln". A Link-typed name without " -> " makes the
                // Substring throw, so the calling parser returns null.
                data.EscName = HttpUtility.UrlPathEncode(data.Name.Substring(data.Name.LastIndexOf("->") + 3));
                data.Name = data.Name.Substring(0, data.Name.IndexOf(" -> "));
            }
            else
            {
                data.EscName = HttpUtility.UrlPathEncode(data.Name);
            }
        }

        private static string GetNameFromParts(string[] parts, int namePos)
        {
            string name = parts[namePos];
            for (int i = namePos + 1; i < parts.Length; i++)
            {
                name += " " + parts[i];
            }

            return name;
        }

        /// <summary>
        /// Advances past each of the first namePos tokens with ordinal searches, then returns the
        /// rest of the raw line from the name token onward. This keeps runs of spaces inside names
        /// that joining the split parts would collapse.
        /// </summary>
        private static string GetNameFromLine(string lsLine, string[] parts, int namePos)
        {
            int pos = 0;
            for (int i = 0; i < namePos; i++)
            {
                pos = lsLine.IndexOf(parts[i], pos, StringComparison.Ordinal) + parts[i].Length;
            }

            return lsLine.Substring(lsLine.IndexOf(parts[namePos], pos, StringComparison.Ordinal));
        }

        private static LineType GetLineType(string lsLine)
        {
            //04-27-12  06:01PM                   597 beryllium2.jpg

            if (lsLine.Length > 8)
            {
                // A Windows date "MM-dd-yy" is 8 characters long, so index 8 is a space. Unix
                // permissions such as "drwxr-xr-x" are 10 characters long, so index 10 is a space.
                Char ch = lsLine[8];
                if (ch.Equals(' '))
                {
                    return LineType.Windows;
                }
                else if (lsLine.Length > 10)
                {
                    if (lsLine[10].Equals(' '))
                    {
                        return LineType.Linux;
                    }
                }
            }
            return LineType.None;

        }

        /// <summary>
        /// Divides by 1024 while the value is over 1024, up to three times: "92984" becomes 90.8
        /// Kb, written "&amp;nbsp;90.8 Kb". Exactly 1024 stays in bytes. Numbers are left-padded
        /// with &amp;nbsp; to five characters, and bytes get a trailing &amp;nbsp; so their unit
        /// lines up with the two-letter ones. Text that is not a number, such as "&lt;DIR&gt;", is
        /// only HTML-encoded.
        /// </summary>
        private static void FormatSize(ref string sSize)
        {
            double dSize;
            if (double.TryParse(sSize, out dSize))
            {
                string sType = "b";

                if (dSize > 1024)
                {
                    dSize /= 1024;
                    sType = "Kb";
                }

                if (dSize > 1024)
                {
                    dSize /= 1024;
                    sType = "Mb";
                }

                if (dSize > 1024)
                {
                    dSize /= 1024;
                    sType = "Gb";
                }

                sSize = dSize.ToString("0.#");

                int nCount = 5 - sSize.Length;
                for (int i = 0; i < nCount; i++)
                {
                    sSize = "&nbsp;" + sSize;
                }

                sSize = string.Format("{0} {1}", sSize, sType);
                if ("b" == sType)
                {
                    sSize += "&nbsp;";
                }
            }
            else
            {
                sSize = HttpUtility.HtmlEncode(sSize);
            }
        }
    }
}
