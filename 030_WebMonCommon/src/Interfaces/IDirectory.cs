/*
 * File enumeration behind an interface; DirectoryWrapper passes it to Directory.EnumerateFiles.
 */
using System.Collections.Generic;
using System.IO;

namespace WebMon.Common.Interfaces
{
    public interface IDirectory
    {
        IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOption);
    }
}
