/*
 * Passes to File.WriteAllBytes, which creates or overwrites the file.
 */
using System.IO;
using WebMon.Common.Interfaces;

namespace WebMon.Service
{
    public class FileWrapper : IFile
    {
        public void WriteAllBytes(string path, byte[] bytes)
        {
            File.WriteAllBytes(path, bytes);
        }
    }
}
