/*
 * Compresses and decompresses whole byte arrays in memory.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using WebMon.Common.Interfaces;

namespace WebMon.Service
{
    /// <summary>
    /// zlib streams through SharpZipLib's deflater and inflater (zlib header and trailer on).
    /// </summary>
    public class ZLibCompression : IZLibCompression
    {
        public byte[] Compress(byte[] data)
        {
            using (var output = new MemoryStream())
            {
                // Leaving the deflater's using block finishes the stream, writing the last block
                // and the checksum, so ToArray must come after it. IsStreamOwner false keeps
                // output open for that call.
                using (var deflater = new DeflaterOutputStream(output) { IsStreamOwner = false })
                {
                    deflater.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        public byte[] Decompress(byte[] data)
        {
            // The inflater owns the MemoryStream over data and disposes it.
            using (var inflater = new InflaterInputStream(new MemoryStream(data)))
            using (var output = new MemoryStream())
            {
                inflater.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
