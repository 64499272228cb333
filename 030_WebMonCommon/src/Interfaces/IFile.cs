namespace WebMon.Common.Interfaces
{
    /// <summary>
    /// File system calls behind an interface, so that callers can be given another one.
    /// </summary>
    public interface IFile
    {
        void WriteAllBytes(string path, byte[] bytes);
    }
}
