namespace WebMon.Common.Interfaces
{
    /// <summary>
    /// zlib format (RFC 1950): a deflate stream with its 2-byte header and Adler-32 trailer.
    /// </summary>
    public interface IZLibCompression
    {
        byte[] Compress(byte[] data);

        byte[] Decompress(byte[] data);
    }
}
