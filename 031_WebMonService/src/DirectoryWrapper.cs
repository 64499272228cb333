/*
 * Passes file enumeration to Directory.EnumerateFiles, whose paths arrive lazily as the caller
 * iterates.
 */
using System.Collections.Generic;
using System.IO;
using WebMon.Common.Interfaces;

namespace WebMon.Service
{
    public class DirectoryWrapper : IDirectory
    {
        public IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return Directory.EnumerateFiles(path, searchPattern, searchOption);
        }
    }
}
